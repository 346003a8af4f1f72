/// <summary>
/// Runs the dice board of an event screen on top of the inherited board logic. Create builds a
/// table of face pairs for each move total, finds effect objects by child name, loads six dice
/// textures and shows the player's count of item 20154 as points. On each roll, DiceAnimation picks
/// a shot effect and a face pair matching m_iMoveCount, then paints the two die meshes with the
/// matching textures. TextAnimation spawns the result effect for the same total and sets
/// m_fActionFrame. The current action's m_ExtraChance marks a double in both steps, and CloseUI
/// only tears the screen down once play has settled.
/// </summary>
public class EventThanksGivingUI : EventNewyearUI
{
    /// <summary>
    /// Face pairs indexed by move count plus 4 (see GetDiceTotlaIndex). After Create, list i holds
    /// every pair of unequal faces from -2 to 3 whose sum is i - 4, so lists 1 to 9 cover totals -3
    /// to 5 and list 0 stays empty.
    /// </summary>
    private System.Collections.Generic.List<System.Collections.Generic.List<EventThanksGivingUI.Dice>> DiceNumberCases = new System.Collections.Generic.List<System.Collections.Generic.List<EventThanksGivingUI.Dice>>();
    [UnityEngine.SerializeField]
    private UITextureInfo[] DiceTexture = new UITextureInfo[6];

    public EventThanksGivingUI()
    {
    }

    public override void Create()
    {
        base.Create();

        // Ten lists, so every index GetDiceTotlaIndex gives for move counts -4 to 5 is in range;
        // list 0 is never filled.
        for (int i = 0; i < 10; i++)
        {
            DiceNumberCases.Add(new System.Collections.Generic.List<EventThanksGivingUI.Dice>());
        }

        // Each pair is stored in both orders so either die can show the larger face, and
        // GetDiceCasesRandom picks every entry of a list with equal chance.
        DiceNumberCases[1].Add(new EventThanksGivingUI.Dice(-1, -2));
        DiceNumberCases[1].Add(new EventThanksGivingUI.Dice(-2, -1));

        DiceNumberCases[2].Add(new EventThanksGivingUI.Dice(-2, 0));
        DiceNumberCases[2].Add(new EventThanksGivingUI.Dice(0, -2));

        DiceNumberCases[3].Add(new EventThanksGivingUI.Dice(-1, 0));
        DiceNumberCases[3].Add(new EventThanksGivingUI.Dice(0, -1));
        DiceNumberCases[3].Add(new EventThanksGivingUI.Dice(-2, 1));
        DiceNumberCases[3].Add(new EventThanksGivingUI.Dice(1, -2));

        DiceNumberCases[4].Add(new EventThanksGivingUI.Dice(2, -2));
        DiceNumberCases[4].Add(new EventThanksGivingUI.Dice(-2, 2));
        DiceNumberCases[4].Add(new EventThanksGivingUI.Dice(1, -1));
        DiceNumberCases[4].Add(new EventThanksGivingUI.Dice(-1, 1));

        DiceNumberCases[5].Add(new EventThanksGivingUI.Dice(1, 0));
        DiceNumberCases[5].Add(new EventThanksGivingUI.Dice(0, 1));
        DiceNumberCases[5].Add(new EventThanksGivingUI.Dice(3, -2));
        DiceNumberCases[5].Add(new EventThanksGivingUI.Dice(-2, 3));
        DiceNumberCases[5].Add(new EventThanksGivingUI.Dice(2, -1));
        DiceNumberCases[5].Add(new EventThanksGivingUI.Dice(-1, 2));

        DiceNumberCases[6].Add(new EventThanksGivingUI.Dice(3, -1));
        DiceNumberCases[6].Add(new EventThanksGivingUI.Dice(-1, 3));
        DiceNumberCases[6].Add(new EventThanksGivingUI.Dice(2, 0));
        DiceNumberCases[6].Add(new EventThanksGivingUI.Dice(0, 2));

        DiceNumberCases[7].Add(new EventThanksGivingUI.Dice(1, 2));
        DiceNumberCases[7].Add(new EventThanksGivingUI.Dice(2, 1));
        DiceNumberCases[7].Add(new EventThanksGivingUI.Dice(3, 0));
        DiceNumberCases[7].Add(new EventThanksGivingUI.Dice(0, 3));

        DiceNumberCases[8].Add(new EventThanksGivingUI.Dice(3, 1));
        DiceNumberCases[8].Add(new EventThanksGivingUI.Dice(1, 3));

        DiceNumberCases[9].Add(new EventThanksGivingUI.Dice(2, 3));
        DiceNumberCases[9].Add(new EventThanksGivingUI.Dice(3, 2));

        // The search includes inactive children; when two children share a name, the later one in
        // the array wins.
        UnityEngine.Transform[] children = m_pParent.GetComponentsInChildren<UnityEngine.Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            string childName = children[i].name;
            if (childName == "eff_dice_block")
            {
                m_pUserEffect = children[i].gameObject;
            }
            else if (childName == "eff_dice_block_npc")
            {
                m_pEnemyEffect = children[i].gameObject;
            }
            else if (childName == "eff_dice_block_arrow")
            {
                m_pArrowEffect = children[i].gameObject;
            }
            else if (childName == "eff_dice_start")
            {
                m_pStartEffect = children[i].gameObject;
            }
        }

        for (int i = 0; i < 6; i++)
        {
            // Textures are fetched once here and released by the same paths in CloseUI, so the two
            // loops must build identical names.
            DiceTexture[i] = UIManager.Instance().GetUITex("dice/dice_" + (i + 1));
        }

        // Points come from the player's stock of item 20154; a missing entry counts as zero.
        JCItemMaterial coinItem = JCNetworkManager.Instance.GetItemMaterialInfo(20154);
        if (coinItem != null)
        {
            UpdateGamePoint(coinItem.m_Count);
        }
        else
        {
            UpdateGamePoint(0);
        }
    }

    /// <summary>
    /// Four shot slots match the indices DiceAnimation can choose: 0 to 2 for ordinary rolls and 3
    /// for doubles. No text effects are kept, because TextAnimation creates its effect on every
    /// roll.
    /// </summary>
    protected override void InitDice()
    {
        m_pShotEffect = new UnityEngine.GameObject[4];
        m_pTextEffect = new UnityEngine.GameObject[0];

        UnityEngine.Transform[] children = m_pParent.GetComponentsInChildren<UnityEngine.Transform>(true);
        // A slot stays null when its child is missing, and DiceAnimation then paints nothing for
        // that shot.
        for (int i = 0; i < children.Length; i++)
        {
            string childName = children[i].name;
            if (childName == "eff_dice_shot01")
            {
                m_pShotEffect[0] = children[i].gameObject;
            }
            else if (childName == "eff_dice_shot02")
            {
                m_pShotEffect[1] = children[i].gameObject;
            }
            else if (childName == "eff_dice_shot03")
            {
                m_pShotEffect[2] = children[i].gameObject;
            }
            else if (childName == "eff_dice_shot04")
            {
                m_pShotEffect[3] = children[i].gameObject;
            }
        }
    }

    protected override void DiceAnimation()
    {
        // Doubles always use the fourth shot effect. Other rolls pick one of the first three at
        // random, since Random.Range with int bounds excludes the upper bound.
        if (GetDiceDubleState())
        {
            m_iEffectShotID = GetDiceDubleIndex();
        }
        else
        {
            m_iEffectShotID = GetDiceBaseIndex();
        }

        // The face pair is drawn before the checks below, so its debug log lines are written even
        // when no shot effect can be painted.
        EventThanksGivingUI.Dice dice = GetDiceCasesRandom();

        if (m_pShotEffect.Length <= m_iEffectShotID)
            return;

        if (m_pShotEffect[m_iEffectShotID] == null)
            return;

        // Only skinned meshes named dice_01 and dice_02 are painted. For example, an ordinary roll
        // with a move count of 2 reads list 6; if (2, 0) is drawn, dice_01 gets DiceTexture[4] and
        // dice_02 gets DiceTexture[2].
        UnityEngine.SkinnedMeshRenderer[] renderers = m_pShotEffect[m_iEffectShotID].GetComponentsInChildren<UnityEngine.SkinnedMeshRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].name == "dice_01")
            {
                // Reading material gives this renderer its own material instance, so the texture
                // change does not reach other renderers sharing the asset.
                renderers[i].material.mainTexture = DiceTexture[GetDiceIndex(dice.OneDice)].GetTex();
            }
            else if (renderers[i].name == "dice_02")
            {
                renderers[i].material.mainTexture = DiceTexture[GetDiceIndex(dice.TwoDice)].GetTex();
            }
        }
    }

    /// <summary>
    /// Index i is the result effect for a move count of i - 4. Indices 0 to 3 give the M-prefixed
    /// names, 4 to 10 the plain ones, and any other index gives an empty name.
    /// </summary>
    private string GetTextEffectName(int Index)
    {
        switch (Index)
        {
            case 0: return "FxDiceNumberM04";
            case 1: return "FxDiceNumberM03";
            case 2: return "FxDiceNumberM02";
            case 3: return "FxDiceNumberM01";
            case 4: return "FxDiceNumber00";
            case 5: return "FxDiceNumber01";
            case 6: return "FxDiceNumber02";
            case 7: return "FxDiceNumber03";
            case 8: return "FxDiceNumber04";
            case 9: return "FxDiceNumber05";
            case 10: return "FxDiceNumber06";
            default: return string.Empty;
        }
    }

    protected override void TextAnimation()
    {
        // Nothing is shown when the shot index falls outside the four shot slots, or when the text
        // index is past the eleven named effects.
        if (4 <= m_iEffectShotID)
            return;

        m_iEffectTextID = GetDiceTotlaIndex();
        if (11 <= m_iEffectTextID)
            return;

        UI2DEffect textEffect = UIManager.Instance().Create2DEffect(GetTextEffectName(m_iEffectTextID), false);
        if (textEffect != null)
        {
            UnityEngine.Vector3 parentPos = m_pParent.transform.localPosition;
            UIManager.Instance().SetUI2DEffectPos(textEffect, new UnityEngine.Vector3(parentPos.x, parentPos.y, parentPos.z));
        }

        // CloseUI refuses to close while m_fActionFrame is above zero, so this value keeps the
        // screen open after the result appears, even when the effect failed to load.
        m_fActionFrame = 1.5f;

        // The child text_dubble is shown for doubles and hidden otherwise; if several children
        // carry that name, the last one found is used.
        UnityEngine.Transform doubleText = null;
        if (textEffect != null)
        {
            UnityEngine.Transform[] children = textEffect.m_pEffect.GetComponentsInChildren<UnityEngine.Transform>(true);
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].name == "text_dubble")
                {
                    doubleText = children[i];
                }
            }
        }

        if (GetDiceDubleState())
        {
            SoundManager.Instance().PlayEffect("BOARD_CASTRESULT2", false);
            if (doubleText != null)
            {
                SetActive(doubleText, true);
            }
        }
        else
        {
            SoundManager.Instance().PlayEffect("BOARD_CASTRESULT2", false);
            if (doubleText != null)
            {
                SetActive(doubleText, false);
            }
        }
    }

    /// <summary>
    /// Doubles are built straight from m_iMoveCount, so a move count of 4 gives (2, 2). Other rolls
    /// draw from the list for the total. An index at or above the table size, or the empty list 0
    /// (move count -4), falls back to (0, 0), because Random.Range(0, 0) returns 0 and then fails
    /// the count check.
    /// </summary>
    private EventThanksGivingUI.Dice GetDiceCasesRandom()
    {
        int diceIndex = GetDiceTotlaIndex();

        DataManager.Log("m_DiceValue " + m_nowAction.m_DiceValue);
        DataManager.Log("m_ExtraChance " + m_nowAction.m_ExtraChance);
        DataManager.Log("m_iMoveCount " + m_iMoveCount);
        DataManager.Log("DiceIndex " + diceIndex);

        if (GetDiceDubleState())
        {
            return new EventThanksGivingUI.Dice(m_iMoveCount / 2, m_iMoveCount / 2);
        }

        if (DiceNumberCases.Count <= diceIndex)
        {
            return new EventThanksGivingUI.Dice(0, 0);
        }

        int randomNum = UnityEngine.Random.Range(0, DiceNumberCases[diceIndex].Count);
        DataManager.Log("RandomNum " + randomNum);

        if (DiceNumberCases[diceIndex].Count <= randomNum)
        {
            return new EventThanksGivingUI.Dice(0, 0);
        }

        return DiceNumberCases[diceIndex][randomNum];
    }

    /// <summary>
    /// Number of face pairs stored for a total index, or 0 for an index past the table.
    /// </summary>
    private int DiceCaseSize(int DiceIndex)
    {
        if (DiceNumberCases.Count <= DiceIndex)
            return 0;

        return DiceNumberCases[DiceIndex].Count;
    }

    /// <summary>
    /// A roll counts as a double only when the current action's m_ExtraChance is exactly 1.
    /// </summary>
    private bool GetDiceDubleState()
    {
        return m_nowAction.m_ExtraChance == 1;
    }

    private int GetDiceDubleIndex()
    {
        return 3;
    }

    private int GetDiceBaseIndex()
    {
        return UnityEngine.Random.Range(0, 3);
    }

    private int GetDiceTotlaIndex()
    {
        // Shifts the move count so that -4 maps to 0. The face table and the result effect names
        // share this index.
        return m_iMoveCount + 4;
    }

    private int GetDiceIndex(int DiceValue)
    {
        // Maps a face value to its texture slot, for example -2 to 0 and 3 to 5.
        return DiceValue + 2;
    }

    /// <summary>
    /// Returns true on both paths. Teardown runs only when no roll has started, no queued actions
    /// remain, no reward is pending, m_FActionFrame has run out and the portrait is hidden. It then
    /// releases the six dice textures loaded in Create, clears piece textures and asks Unity to
    /// unload unused assets.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_bStart
            || (m_pAction != null && m_iAction < m_pAction.Length)
            || m_RewardType != EventNewyearUI.eRewardType.MAX
            || m_fActionFrame > 0f
            || m_pPortrait.activeSelf)
        {
            return true;
        }

        base.CloseUI();
        UIManager.Instance().RemoveUI("EventThanksGivingUI");

        for (int i = 0; i < 6; i++)
        {
            UIManager.Instance().RemoveTextureAsset("dice/dice_" + (i + 1));
        }

        UIManager.Instance().ClearPieceTexture();
        UnityEngine.Resources.UnloadUnusedAssets();
        return true;
    }

    /// <summary>
    /// These overrides hand the inherited screen the text keys, the coin effect name and the enemy
    /// ID for this event.
    /// </summary>
    protected override string GetOpponentText1ID()
    {
        return "Minigame_Opponent_Text01_Chuseok";
    }

    protected override string GetOpponentText2ID()
    {
        return "Minigame_Opponent_Text02_Chuseok";
    }

    protected override string GetCatchChuseokTextID()
    {
        return "Minigame_Catch_Chuseok";
    }

    protected override string GetCaughtChuseokTextID()
    {
        return "Minigame_Caught_Chuseok";
    }

    protected override string GetCaughtTextID()
    {
        return "Minigame_Caught_Text_Chuseok";
    }

    protected override string GetSongpyeonAlertTextID()
    {
        return "Minigame_DiceLack_Popup";
    }

    protected override string GetCoinEffectName()
    {
        return "FxDiceCoinConsume";
    }

    protected override int GetEnemyID()
    {
        return 1020;
    }

    /// <summary>
    /// One face value per die; the values in the face table range from -2 to 3.
    /// </summary>
    private struct Dice
    {
        public int OneDice;
        public int TwoDice;

        public Dice(int one, int two)
        {
            OneDice = one;
            TwoDice = two;
        }
    }

    /// <summary>
    /// Its values equal the limits written as literals above: three ordinary shot effects, four
    /// shot slots, eleven result effects and six dice textures.
    /// </summary>
    private enum DiceBaseInfo
    {
        DiceBaseMax = 3,
        DiceTotalMax = 4,
        TextTotalMax = 11,
        DiceNumMax = 6,
    }
}
