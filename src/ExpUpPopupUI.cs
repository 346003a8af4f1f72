/// <summary>
/// Lets the player spend four kinds of experience items on one hero, with a preview before
/// confirming. SetHero binds the hero, finds buttons, labels and item slots by child name, and
/// reads the owned counts. Plus, Minus and Max call SetTargetLv, which resets the preview and has
/// UseItem add or remove single items until the previewed experience reaches the wanted level
/// range. m_CurExp, m_Level and each slot's m_UserItemNum hold that preview, and Refresh redraws
/// from them. Confirming sends one request per item kind in use and counts the replies in
/// NetworkAckCount; the level-up effect follows the last reply, and Update closes the popup two
/// seconds later.
/// </summary>
public class ExpUpPopupUI : UIBase
{
    /// <summary>
    /// One experience item slot. m_HaveItemNum is the owned count read in SetItemIcon, and m_Exp is
    /// the experience one unit gives. m_UserItemNum is the count chosen for the preview; it never
    /// exceeds m_HaveItemNum, because UseItem adds only while the two differ.
    /// </summary>
    public struct ItemInfo
    {
        public UnityEngine.Transform m_ItemTransform;
        public UILabel m_ItemNumLabel;
        public JCItemMaterial m_ItemMaterial;
        public int m_UserItemNum;
        public int m_HaveItemNum;
        public int m_Exp;
    }

    private JCItemCharacter m_pServerUnit;
    private CharacterData m_pClientData;
    /// <summary>
    /// Slots 0 to 3 correspond to items 2013 to 2016, in the order SetHero passes them to
    /// SetItemIcon.
    /// </summary>
    private const int ITEM_SIZE = 4;
    [UnityEngine.SerializeField]
    private ExpUpPopupUI.ItemInfo[] m_ItemInfo = new ExpUpPopupUI.ItemInfo[4];
    private UILabel m_LevelLabel;
    /// <summary>
    /// The level implied by the preview experience, as opposed to the hero's stored level from
    /// GetMyLv.
    /// </summary>
    private int m_Level;
    /// <summary>
    /// Bounds of the target level, set by SetTargetLv; UseItem moves m_CurExp relative to these two
    /// values.
    /// </summary>
    private int m_GoalBeginExp;
    private int m_GoalNextExp;
    /// <summary>
    /// The hero's stored experience plus the experience of every item chosen so far; Clear resets
    /// it to the stored value.
    /// </summary>
    private int m_CurExp;
    /// <summary>
    /// Set once the level-up effect starts; it blocks clicks and makes Update close the popup.
    /// </summary>
    private bool m_CloseState;
    /// <summary>
    /// Where the level-up effect appears; it stays the zero vector when no HeroIcon child exists.
    /// </summary>
    private UnityEngine.Vector3 HeroPositon = default(UnityEngine.Vector3);
    private UI2DEffect m_LvUpEffect;
    private UIButton m_LvDownButton;
    private UIButton m_LvUpButton;
    private UIButton m_LvMaxButton;
    private UIButton m_OkButton;
    /// <summary>
    /// -1 when no request is in flight; otherwise the number of level requests still awaiting a
    /// reply.
    /// </summary>
    private int NetworkAckCount = -1;
    /// <summary>
    /// When set, Update runs Refresh once and clears the flag.
    /// </summary>
    private bool m_RefreshReservation;

    public ExpUpPopupUI()
    {
    }

    /// <summary>
    /// Both arguments are stored first, but nothing after the null check runs when either one is
    /// null.
    /// </summary>
    public void SetHero(JCItemCharacter ServerUnit, CharacterData ClientData)
    {
        m_pServerUnit = ServerUnit;
        m_pClientData = ClientData;

        if (m_pServerUnit == null || m_pClientData == null)
            return;

        UnityEngine.Transform heroIcon = null;
        m_Level = m_pServerUnit.m_Level;
        m_CurExp = m_pServerUnit.m_EXP;

        // Slot links and selections are reset here, but m_Exp is kept and later rewritten by
        // SetItemIcon.
        for (int i = 0; i < ITEM_SIZE; i++)
        {
            m_ItemInfo[i].m_ItemTransform = null;
            m_ItemInfo[i].m_ItemNumLabel = null;
            m_ItemInfo[i].m_ItemMaterial = null;
            m_ItemInfo[i].m_UserItemNum = 0;
            m_ItemInfo[i].m_HaveItemNum = 0;
        }

        // Child searches include inactive objects, and the last child with a given name wins.
        UnityEngine.Transform[] transforms = m_pParent.GetComponentsInChildren<UnityEngine.Transform>(true);
        for (int i = 0; i < transforms.Length; i++)
        {
            string childName = transforms[i].name;
            if (childName == "HeroIcon")
            {
                heroIcon = transforms[i];
            }
            else if (childName == "ItemButton1")
            {
                m_ItemInfo[0].m_ItemTransform = transforms[i];
            }
            else if (childName == "ItemButton2")
            {
                m_ItemInfo[1].m_ItemTransform = transforms[i];
            }
            else if (childName == "ItemButton3")
            {
                m_ItemInfo[2].m_ItemTransform = transforms[i];
            }
            else if (childName == "ItemButton4")
            {
                m_ItemInfo[3].m_ItemTransform = transforms[i];
            }
        }

        UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            string buttonName = buttons[i].name;
            if (buttonName == "MinusButton")
            {
                m_LvDownButton = buttons[i];
            }
            else if (buttonName == "PlusButton")
            {
                m_LvUpButton = buttons[i];
            }
            else if (buttonName == "MaxButton")
            {
                m_LvMaxButton = buttons[i];
            }
            else if (buttonName == "PopupOKButton")
            {
                m_OkButton = buttons[i];
            }
        }

        UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].name == "LevelLabel")
            {
                m_LevelLabel = labels[i];
            }
        }

        UISprite[] sprites = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == "BoxSprite")
            {
                sprites[i].spriteName = "HeroIcon" + m_pServerUnit.m_Grade;
            }
            else if (sprites[i].name == "RareImg")
            {
                sprites[i].spriteName = "StarSmall" + DataManager.Instance().GetCharRare(m_pServerUnit.m_TID, (int)m_pServerUnit.m_Rare);
                sprites[i].MakePixelPerfect();
            }
        }

        if (heroIcon != null)
        {
            UITexture[] textures = heroIcon.GetComponentsInChildren<UITexture>(true);
            for (int i = 0; i < textures.Length; i++)
            {
                if (textures[i].name == "ItemCard")
                {
                    UITextureInfo texInfo = UIManager.Instance().GetUITex(m_pClientData.GetIconFileName(false, true, 1));
                    if (texInfo != null)
                    {
                        textures[i].SetCustomTexture(texInfo);
                    }
                }
            }

            UILabel[] levelLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
            for (int i = 0; i < levelLabels.Length; i++)
            {
                if (levelLabels[i].name == "LevelLabel")
                {
                    // This label gets the stored level with the Word_LV prefix; Refresh at the end
                    // then rewrites m_LevelLabel with the previewed level number.
                    levelLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + GetMyLv();
                }
            }

            // The icon's CenterPosition is shifted by constants, converted with UIManager's 2D
            // effect helpers and added to the dialog's local position, one unit further on z.
            // LevelUpEffect places its effect at the result.
            UnityEngine.Vector3 centerPos = GetUIPos(heroIcon.gameObject, "CenterPosition");
            UnityEngine.Vector3 parentPos = m_pParent.transform.localPosition;
            HeroPositon = new UnityEngine.Vector3(
                parentPos.x + UIManager.Get2DEffectPosX((int)(centerPos.x - 640f)),
                parentPos.y + UIManager.Get2DEffectPosY((int)(centerPos.y - 360f)),
                parentPos.z + 1f);
        }

        // The slot order here fixes which item each slot shows and which item ID each OkFunc
        // request sends.
        SetItemIcon(2013, 0);
        SetItemIcon(2014, 1);
        SetItemIcon(2015, 2);
        SetItemIcon(2016, 3);

        Refresh();
    }

    /// <summary>
    /// An item the player does not own leaves m_ItemMaterial null and m_HaveItemNum 0, so the slot
    /// shows 0/0 and UseItem never picks it. The per-unit experience is the item's first iNums
    /// value, and it is set even when the slot has no transform.
    /// </summary>
    private void SetItemIcon(int ItemID, int Index)
    {
        if (m_ItemInfo[Index].m_ItemTransform != null)
        {
            UITexture[] textures = m_ItemInfo[Index].m_ItemTransform.GetComponentsInChildren<UITexture>(true);
            for (int i = 0; i < textures.Length; i++)
            {
                if (textures[i].name == "ItemCard")
                {
                    ItemBase itemData = DataManager.Instance().GetItemData(ItemID);
                    if (itemData == null)
                        continue;

                    UITextureInfo texInfo = UIManager.Instance().GetUITex(itemData.GetIconFileName(false, true, 1));
                    if (texInfo != null)
                    {
                        textures[i].SetCustomTexture(texInfo);
                    }
                }
            }

            UILabel[] labels = m_ItemInfo[Index].m_ItemTransform.GetComponentsInChildren<UILabel>(true);
            for (int i = 0; i < labels.Length; i++)
            {
                if (labels[i].name == "QuantityLabel")
                {
                    m_ItemInfo[Index].m_ItemNumLabel = labels[i];
                    JCItemMaterial material = JCNetworkManager.Instance.GetItemMaterialInfo(ItemID);
                    if (material != null)
                    {
                        m_ItemInfo[Index].m_ItemMaterial = material;
                        m_ItemInfo[Index].m_HaveItemNum = material.m_Count;
                    }
                }
                else if (labels[i].name == "ExpCountLabel")
                {
                    ItemEtcData etcData = DataManager.Instance().GetItemEtcData(ItemID);
                    if (etcData == null)
                        continue;

                    // Shows the experience one unit of the item gives.
                    labels[i].text = etcData.iNums[0].ToString() + DataManager.Instance().GetGameText("Word_Exp");
                }
            }
        }

        ItemEtcData expData = DataManager.Instance().GetItemEtcData(ItemID);
        if (expData != null)
        {
            m_ItemInfo[Index].m_Exp = expData.iNums[0];
        }
    }

    /// <summary>
    /// Minus and OK stay disabled until at least one item is chosen. Plus and Max are disabled once
    /// the preview reaches the maximum experience for the hero's rarity. The level label is capped
    /// at that rarity's maximum level.
    /// </summary>
    private void Refresh()
    {
        for (int i = 0; i < ITEM_SIZE; i++)
        {
            if (m_ItemInfo[i].m_ItemNumLabel == null || m_ItemInfo[i].m_ItemMaterial == null)
            {
                if (m_ItemInfo[i].m_ItemNumLabel != null)
                {
                    m_ItemInfo[i].m_ItemNumLabel.text = "0/0";
                }
            }
            else
            {
                m_ItemInfo[i].m_ItemNumLabel.text = m_ItemInfo[i].m_UserItemNum + "/" + m_ItemInfo[i].m_ItemMaterial.m_Count;
            }
        }

        if (m_LevelLabel != null)
        {
            m_LevelLabel.text = UnityEngine.Mathf.Min(m_Level, DataManager.Instance().GetMaxLevel(m_pServerUnit.m_Rare)).ToString();
        }

        SetDisable(m_LvDownButton, !IsUserItem());

        bool isMaxExp = m_CurExp >= GetMaxExp();
        SetDisable(m_LvUpButton, isMaxExp);
        SetDisable(m_LvMaxButton, isMaxExp);

        SetDisable(m_OkButton, !IsUserItem());
    }

    /// <summary>
    /// Picks one mode from the preview. NextState adds items until m_CurExp passes m_GoalNextExp.
    /// Otherwise, experience at or below m_GoalBeginExp adds items until it passes that bound, and
    /// experience above m_GoalNextExp removes items until it drops below it. Experience already
    /// inside the range matches no mode, so the loop stops at once.
    /// </summary>
    private void UseItem(bool DownState, bool NextState)
    {
        bool raiseToBegin = false;
        bool lowerBelowNext = false;
        bool passNext = false;

        if (NextState)
        {
            passNext = true;
        }
        else if (m_CurExp <= m_GoalBeginExp)
        {
            raiseToBegin = true;
        }
        else if (m_CurExp > m_GoalNextExp)
        {
            lowerBelowNext = true;
        }

        // Each pass moves exactly one unit. The loop also ends when no slot can change, so running
        // out of items stops it.
        while (true)
        {
            if ((m_CurExp > m_GoalBeginExp && raiseToBegin)
                || (m_CurExp < m_GoalNextExp && lowerBelowNext)
                || (m_CurExp > m_GoalNextExp && passNext))
            {
                break;
            }

            bool noChange = true;
            if (raiseToBegin || passNext)
            {
                // Adding takes from the lowest slot that still has unchosen stock, so slot 0 is
                // used up before slot 1. For example, starting from 0 experience with a goal of
                // 500 and 200 per unit in slot 0, three units give 600 and the loop stops.
                for (int i = 0; i < ITEM_SIZE; i++)
                {
                    if (m_ItemInfo[i].m_HaveItemNum != m_ItemInfo[i].m_UserItemNum)
                    {
                        m_ItemInfo[i].m_UserItemNum++;
                        m_CurExp += m_ItemInfo[i].m_Exp;
                        noChange = false;
                        break;
                    }
                }
            }
            else if (lowerBelowNext)
            {
                // Removing starts from the highest slot with a chosen unit, the reverse of the
                // adding order.
                for (int i = 0; i < ITEM_SIZE; i++)
                {
                    int index = ITEM_SIZE - 1 - i;
                    if (m_ItemInfo[index].m_UserItemNum > 0)
                    {
                        m_ItemInfo[index].m_UserItemNum--;
                        m_CurExp -= m_ItemInfo[index].m_Exp;
                        noChange = false;
                        break;
                    }
                }
            }

            if (noChange)
                break;
        }

        // For Minus, chosen units are then dropped from the highest slot while the preview stays
        // at or above m_GoalNextExp. This gives back a large item that overshoots the lower level.
        if (DownState)
        {
            while (m_CurExp >= m_GoalNextExp)
            {
                bool noChange = true;
                for (int i = 0; i < ITEM_SIZE; i++)
                {
                    int index = ITEM_SIZE - 1 - i;
                    if (m_ItemInfo[index].m_UserItemNum > 0)
                    {
                        m_ItemInfo[index].m_UserItemNum--;
                        m_CurExp -= m_ItemInfo[index].m_Exp;
                        noChange = false;
                        break;
                    }
                }

                if (noChange)
                    break;
            }
        }

        // The previewed level is recomputed from the new experience before the redraw.
        m_Level = GetCurLevel();
        Refresh();
    }

    /// <summary>
    /// Only the preview is reset; owned counts and per-unit experience are kept.
    /// </summary>
    private void Clear()
    {
        m_CurExp = m_pServerUnit.m_EXP;
        for (int i = 0; i < ITEM_SIZE; i++)
        {
            m_ItemInfo[i].m_UserItemNum = 0;
        }
    }

    /// <summary>
    /// The selection always restarts from the stored experience, so each button press recomputes
    /// the whole choice instead of adding to the previous one. Nothing happens when Lv has no
    /// experience data.
    /// </summary>
    public void SetTargetLv(int Lv, bool DownState = false, bool NextState = false)
    {
        CharacterExpData expData = DataManager.Instance().GetCharacterExpData(Lv);
        if (expData == null)
            return;

        int curLevel = GetCurLevel();
        int prevExp = m_CurExp;
        Clear();

        // With neither flag set and the preview already at the maximum level, the call is treated
        // like Plus.
        if (!DownState && !NextState && curLevel == GetMaxLv())
        {
            NextState = true;
        }

        m_GoalBeginExp = expData.iBeginExp;
        m_GoalNextExp = expData.iNextExp;
        UseItem(DownState, NextState);

        // An unchanged preview means nothing could move. If all four owned counts are zero, the
        // popup shows AddExp_NoExpItem_Info; otherwise it shows AddExp_MaxExp_Info.
        if (prevExp == m_CurExp)
        {
            if (m_ItemInfo[0].m_HaveItemNum == 0 && m_ItemInfo[1].m_HaveItemNum == 0 && m_ItemInfo[2].m_HaveItemNum == 0 && m_ItemInfo[3].m_HaveItemNum == 0)
            {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("AddExp_NoExpItem_Info"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            }
            else
            {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("AddExp_MaxExp_Info"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            }
        }
    }

    /// <summary>
    /// Start of a level's experience range, or 0 when that level has no data.
    /// </summary>
    private int GetExp(int Lv)
    {
        CharacterExpData expData = DataManager.Instance().GetCharacterExpData(Lv);
        if (expData == null)
            return 0;

        return expData.iBeginExp;
    }

    private int GetMaxLv()
    {
        if (m_pServerUnit == null)
            return 0;

        return DataManager.Instance().GetMaxLevel(m_pServerUnit.m_Rare);
    }

    private int GetMaxExp()
    {
        if (m_pServerUnit == null)
            return 0;

        return DataManager.Instance().GetMaxExp(m_pServerUnit.m_Rare);
    }

    /// <summary>
    /// Returns the first level, from 1 up to one below the rarity's maximum, whose inclusive range
    /// holds m_CurExp, so a value on a shared edge goes to the lower level. Missing data or no
    /// match yields the maximum level.
    /// </summary>
    private int GetCurLevel()
    {
        int maxLv = GetMaxLv();
        for (int lv = 1; lv < maxLv; lv++)
        {
            CharacterExpData expData = DataManager.Instance().GetCharacterExpData(lv);
            if (expData == null)
                break;

            if (expData.iBeginExp <= m_CurExp && expData.iNextExp >= m_CurExp)
                return lv;
        }
        return maxLv;
    }

    public override void Create()
    {
        base.Create();
    }

    public override void OnClick(UnityEngine.GameObject gs)
    {
        // Clicks are ignored while the server is awaited, during the close delay after leveling
        // up, and while level requests are in flight.
        if (m_bWaitServer)
            return;
        if (gs == null)
            return;
        if (m_CloseState)
            return;
        if (NetworkAckCount != -1)
            return;

        if (gs.name == "PopupCancelButton")
        {
            CloseUI();
        }
        else if (gs.name == "PlusButton")
        {
            // Plus aims past the end of the previewed level. Minus rebuilds toward the level below
            // with DownState trimming. Max aims past the end of the top level, using as many items
            // as stock allows.
            SetTargetLv(m_Level, false, true);
        }
        else if (gs.name == "MinusButton")
        {
            SetTargetLv(m_Level - 1, true, false);
        }
        else if (gs.name == "MaxButton")
        {
            SetTargetLv(GetMaxLv(), false, true);
        }
        else if (gs.name == "PopupOKButton")
        {
            OpenLevelUpPopup();
        }
    }

    /// <summary>
    /// Always returns true. An open CharacterInfoUI is told to refresh its data.
    /// </summary>
    public override bool CloseUI()
    {
        UIManager.Instance().RemoveUI("ExpUpPopupUI");

        CharacterInfoUI characterInfo = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
        if (characterInfo != null)
        {
            characterInfo.RefreshAllChInfo();
        }
        return true;
    }

    public int GetLevel()
    {
        return m_Level;
    }

    /// <summary>
    /// OkFunc runs when the player answers this confirmation.
    /// </summary>
    public void OpenLevelUpPopup()
    {
        UIManager.Instance().OpenPopup(new PopupCallBack(OkFunc), null, DataManager.Instance().GetGameText("AddExp_Confirm_Messeage"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
    }

    /// <summary>
    /// Plays the effect at HeroPositon, reveals LVUpLabel, then sets m_CloseState so that Update
    /// closes the popup once the effect is more than two seconds old.
    /// </summary>
    private void LevelUpEffect()
    {
        m_LvUpEffect = UIManager.Instance().Create2DEffect("FxHeroLevelUp", false);
        UIManager.Instance().SetUI2DEffectPos(m_LvUpEffect, HeroPositon);

        UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].name == "LVUpLabel")
            {
                labels[i].gameObject.SetActive(true);
            }
            else if (labels[i].name == "LevelLabel")
            {
                labels[i].text = DataManager.Instance().GetGameText("Word_LV") + GetMyLv();
            }
        }

        m_CloseState = true;
    }

    /// <summary>
    /// The gain shown is the capped preview level minus the stored level. For example, a preview of
    /// 7 on a level 5 hero shows the Word_LV text followed by 2UP!.
    /// </summary>
    public void OkFunc(bool bOK)
    {
        if (!bOK)
            return;

        UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].name == "LVUpLabel")
            {
                int targetLv = UnityEngine.Mathf.Min(m_Level, DataManager.Instance().GetMaxLevel(m_pServerUnit.m_Rare));
                labels[i].text = DataManager.Instance().GetGameText("Word_LV") + (targetLv - GetMyLv()) + "UP!";
            }
        }

        // The count starts at 0 and rises once per request sent, one for each slot with chosen
        // units; OnNetworkSend counts it back down.
        NetworkAckCount = 0;

        if (m_ItemInfo[0].m_UserItemNum > 0)
        {
            JCNetworkManager.Instance.SendCharacterLevelReq(new JCCallbackFunc(OnNetworkSend), 2013, m_pServerUnit.m_TID, m_ItemInfo[0].m_UserItemNum);
            NetworkAckCount++;
        }
        if (m_ItemInfo[1].m_UserItemNum > 0)
        {
            JCNetworkManager.Instance.SendCharacterLevelReq(new JCCallbackFunc(OnNetworkSend), 2014, m_pServerUnit.m_TID, m_ItemInfo[1].m_UserItemNum);
            NetworkAckCount++;
        }
        if (m_ItemInfo[2].m_UserItemNum > 0)
        {
            JCNetworkManager.Instance.SendCharacterLevelReq(new JCCallbackFunc(OnNetworkSend), 2015, m_pServerUnit.m_TID, m_ItemInfo[2].m_UserItemNum);
            NetworkAckCount++;
        }
        if (m_ItemInfo[3].m_UserItemNum > 0)
        {
            JCNetworkManager.Instance.SendCharacterLevelReq(new JCCallbackFunc(OnNetworkSend), 2016, m_pServerUnit.m_TID, m_ItemInfo[3].m_UserItemNum);
            NetworkAckCount++;
        }
    }

    /// <summary>
    /// Only the reply that brings the count to zero resets it to -1 and starts the level-up effect.
    /// </summary>
    public void OnNetworkSend(short sError)
    {
        NetworkAckCount--;
        if (NetworkAckCount != 0)
            return;

        NetworkAckCount = -1;
        LevelUpEffect();
    }

    public override bool Update()
    {
        // realtimeSinceStartup ignores the time scale, so the two-second delay runs even while
        // game time is slowed or paused. Update returns false after closing.
        if (m_CloseState && m_LvUpEffect != null && UnityEngine.Time.realtimeSinceStartup - m_LvUpEffect.m_fCreateTime > 2f)
        {
            m_CloseState = false;
            CloseUI();
            return false;
        }

        if (m_RefreshReservation)
        {
            m_RefreshReservation = false;
            Refresh();
        }
        return true;
    }

    /// <summary>
    /// The hero's stored level, as opposed to the previewed m_Level.
    /// </summary>
    private int GetMyLv()
    {
        if (m_pServerUnit == null)
            return 0;

        return m_pServerUnit.m_Level;
    }

    /// <summary>
    /// True when any slot has at least one chosen unit; Refresh uses it to enable Minus and OK.
    /// </summary>
    private bool IsUserItem()
    {
        for (int i = 0; i < ITEM_SIZE; i++)
        {
            if (m_ItemInfo[i].m_UserItemNum > 0)
                return true;
        }
        return false;
    }
}
