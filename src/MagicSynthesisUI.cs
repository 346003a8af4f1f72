/*
 * Drives a synthesis screen where the player picks a target stone through SetInfo, then fills up
 * to four material slots by clicking, by holding a button down, or with the auto button. It buys
 * as many stones as the slotted total divides into. Slot contents live in parallel ID and count
 * arrays, which Refresh draws into the slots, the price and count labels and the buy button, while
 * a separate drag grid tracks which inventory items are in use. Confirming the purchase popup
 * sends a synthesis request and clears the screen. A later SetBuyInfo call starts a per-frame
 * state machine in Update that plays an effect, shows the result icons and blocks input until it
 * finishes, while a character model reacts to touches and to the dismissed result.
 */
using System;
using UnityEngine;

internal class MagicSynthesisUI : UIBase
{
    /// <summary>
    /// Number of material slots, MaterialSlot1 to MaterialSlot4. The three slot arrays below are
    /// all indexed by it.
    /// </summary>
    private const int SIZE = 4;

    /// <summary>
    /// Item ID held by each material slot. 0 marks an empty slot, which Refresh draws empty and
    /// ClickMaterial may fill with a new ID.
    /// </summary>
    private int[] m_MaterialItemID = new int[SIZE];

    /// <summary>
    /// Count placed in each slot, parallel to m_MaterialItemID. DeductionItemNum clears the
    /// matching ID when this drops to 0.
    /// </summary>
    private int[] m_MaterialItemNum = new int[SIZE];

    /// <summary>
    /// Filled when a purchase is confirmed: true for each slot that gave up material. The purchase
    /// effect uses it to show the matching itemNN child.
    /// </summary>
    private bool[] m_MaterialState = new bool[SIZE];

    /// <summary>
    /// Index into m_Info's item list of the stone being made. -1 means none is selected, and this
    /// index is skipped when auto-filling materials.
    /// </summary>
    private int m_SelectIndex = -1;

    private int m_Pay;

    /// <summary>
    /// Recipe of the selected stone: its item list, how many materials make one stone and the gold
    /// per stone. Init sets it back to null.
    /// </summary>
    private SynthesisStone m_Info;

    private MagicSynthesisMaterialDragGrid m_MaterialDragGrid = new MagicSynthesisMaterialDragGrid();

    private GameUnit m_pUnit;

    private CharacterData m_pClientData;

    private eAniType m_ePrvAniType;

    protected SpeechBoxUI m_pSpeechBoxUI;

    private GameObject m_pEffect;

    private GameObject m_pCreateEffect;

    private GameObject m_SynthesisResult;

    private GameObject m_ResultSynthesisIcon1;

    private GameObject m_ResultSynthesisIcon2;

    private int m_ResultID;

    private int m_ResultCount;

    private int m_ResultBonusID;

    private int m_ResultBonusCount;

    private UICamera m_ResultCamera;

    private UICamera m_ResultBackCamera;

    /// <summary>
    /// Any value other than None makes OnClick and CloseUI return at once, until UpdateButEffect
    /// brings it back to None.
    /// </summary>
    private MagicSynthesisUI.BuyEffectState m_ButEffectState;

    /// <summary>
    /// Countdown in unscaled seconds, set to 0.5 when the result view is dismissed. When it reaches
    /// zero, Update_Unit plays the character's reaction.
    /// </summary>
    private float m_ResultEffectTime;

    /// <summary>
    /// How long the current button has been held, in unscaled seconds. Update uses it for
    /// auto-repeat.
    /// </summary>
    private float m_ButtonPressTime;

    private bool m_ButtonPressState;

    private GameObject m_ButtonPressObject;

    public MagicSynthesisUI()
    {
    }

    public override void Create()
    {
        base.Create();
        // Without a parent there is nothing to search, so every scene reference and the character
        // unit stay null.
        if (this.m_pParent == null)
        {
            return;
        }
        // Inactive children are included (true), because the result panel and effect template are
        // found while hidden.
        Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            string name = componentsInChildren[i].name;
            if (name != null)
            {
                if (name == "UIGrid")
                {
                    this.m_MaterialDragGrid.Create(componentsInChildren[i].gameObject, 1);
                    this.m_MaterialDragGrid.Refresh();
                    this.m_MaterialDragGrid.SetTipBaseUI(this);
                    continue;
                }
                else if (name == "eff_synthesis")
                {
                    this.m_pEffect = componentsInChildren[i].gameObject;
                    continue;
                }
                else if (name == "SynthesisResult")
                {
                    this.m_SynthesisResult = componentsInChildren[i].gameObject;
                    continue;
                }
                else if (name == "ResultSynthesisIcon1")
                {
                    this.m_ResultSynthesisIcon1 = componentsInChildren[i].gameObject;
                    continue;
                }
                else if (name == "ResultSynthesisIcon2")
                {
                    this.m_ResultSynthesisIcon2 = componentsInChildren[i].gameObject;
                    continue;
                }
            }
        }

        UICamera[] uICameraArray = this.m_pParent.GetComponentsInChildren<UICamera>(true);
        for (int j = 0; j < uICameraArray.Length; j++)
        {
            string str = uICameraArray[j].name;
            if (str != null)
            {
                if (str == "ResultCamera")
                {
                    this.m_ResultCamera = uICameraArray[j];
                    continue;
                }
                else if (str == "ResultBackCamera")
                {
                    this.m_ResultBackCamera = uICameraArray[j];
                }
            }
        }

        this.m_pSpeechBoxUI = new SpeechBoxUI(this.m_pParent);
        // The character comes from fixed data. If its model is missing, m_pUnit stays null, and
        // Update_Unit, OnPress and Release then skip it.
        this.m_pClientData = DataManager.Instance().GetCharacterData(1982);
        ModelInfo model = ModelManager.Instance().GetModel(this.m_pClientData.pResoureceFileName);
        if (model != null)
        {
            this.m_pUnit = new GameUnit();
            this.m_pUnit.Create();
            int num = this.m_pClientData.iDisplayID;
            // Display ids below 1 are clamped to 1 before the model data is prepared.
            if (num < 1)
            {
                num = 1;
            }
            model.PrepareLoadAniData(false);
            model.PrepareLoadData(num);
            model.PrepareDataDefAni(num);
            this.m_pUnit.CreateModelDrawData(this.m_pClientData.iID, 1f);
            Vector3 vector3 = new Vector3();
            Camera[] componentsInChildren1 = this.m_pParent.GetComponentsInChildren<Camera>(true);
            for (int k = 0; k < componentsInChildren1.Length; k++)
            {
                string str1 = componentsInChildren1[k].name;
                if (str1 != null && str1 == "ChCamera")
                {
                    vector3 = componentsInChildren1[k].transform.position;
                }
            }
            this.m_pUnit.SetPosition(-4991.756f, -5000.544f, -4997.878f);
            this.m_pUnit.SetRotation(180);
            this.m_ePrvAniType = this.m_pUnit.GetDraw().GetAnimType();
            // The unit starts inactive. Update_Unit turns it on once SetActiveCount reports it
            // ready, and plays its entrance animation then.
            this.m_pUnit.SetActive(false);
        }
        // At this point m_Info is still null, so every slot draws empty and the price and count
        // labels show 0.
        this.Refresh();
    }

    public override void OnClick(GameObject gs)
    {
        // Input is ignored while the purchase effect runs, so the slots cannot change under it.
        if (this.m_ButEffectState != MagicSynthesisUI.BuyEffectState.None)
        {
            return;
        }
        if (gs == null)
        {
            return;
        }
        string name = gs.name;
        switch (name)
        {
            case "CloseButton":
            {
                this.CloseUI();
                return;
            }
            case "MaterialSlot5":
            {
                // The target slot opens the stone picker and clears the current slots and recipe
                // through Init. A new SetInfo call is needed before buying.
                UIManager.Instance().AddUI("MagicSynthesisHeroUI", null, 0);
                this.Init();
                return;
            }
            case "MaterialSlot1":
            {
                // NotUseItem must read the ID before DeductionItemNum runs, because removing the
                // last piece resets the slot's ID to 0. Each click removes one piece.
                this.m_MaterialDragGrid.NotUseItem(this.m_MaterialItemID[0]);
                this.DeductionItemNum(0);
                this.Refresh();
                return;
            }
            case "MaterialSlot2":
            {
                this.m_MaterialDragGrid.NotUseItem(this.m_MaterialItemID[1]);
                this.DeductionItemNum(1);
                this.Refresh();
                return;
            }
            case "MaterialSlot3":
            {
                this.m_MaterialDragGrid.NotUseItem(this.m_MaterialItemID[2]);
                this.DeductionItemNum(2);
                this.Refresh();
                return;
            }
            case "MaterialSlot4":
            {
                this.m_MaterialDragGrid.NotUseItem(this.m_MaterialItemID[3]);
                this.DeductionItemNum(3);
                this.Refresh();
                return;
            }
            case "AotoButton":
            {
                // Auto-fill clears the slots, then hands the grid whole multiples of the recipe
                // size, taken from the player's owned materials.
                SynthesisStone mInfo = this.m_Info;
                if (mInfo == null)
                {
                    return;
                }
                this.Reset();
                int num = 0;
                // Sums owned counts of every recipe item except the target itself. Items the
                // player does not own (null info) count as 0.
                for (int i = 0; i < mInfo.GetItemSize(); i++)
                {
                    if (this.m_SelectIndex == i)
                    {
                        continue;
                    }
                    JCItemMaterial itemMaterialInfo = JCNetworkManager.Instance.GetItemMaterialInfo(mInfo.GetItem(i));
                    if (itemMaterialInfo == null)
                    {
                        continue;
                    }
                    num = num + itemMaterialInfo.m_Count;
                }
                if (num == 0)
                {
                    return;
                }
                // Rounds the owned total down to a multiple of the recipe size. Example: 17 owned
                // with 5 needed gives 3 stones and 15 materials to place.
                int needStoneNum = num / mInfo.GetNeedStoneNum();
                int num1 = needStoneNum * mInfo.GetNeedStoneNum();
                for (int j = 0; j < mInfo.GetItemSize(); j++)
                {
                    if (this.m_SelectIndex == j)
                    {
                        continue;
                    }
                    JCItemMaterial itemMaterialInfo1 = JCNetworkManager.Instance.GetItemMaterialInfo(mInfo.GetItem(j));
                    if (itemMaterialInfo1 == null)
                    {
                        continue;
                    }
                    // Items are taken in recipe order, each fully until the budget would go
                    // negative. Example: with budget 15 and owned counts 8 then 9, the first gives
                    // 8, leaving 7, and the second gives only 7.
                    if (num1 - itemMaterialInfo1.m_Count < 0)
                    {
                        this.m_MaterialDragGrid.UseItem(mInfo.GetItem(j), num1);
                        break;
                    }
                    else
                    {
                        this.m_MaterialDragGrid.UseItem(mInfo.GetItem(j), itemMaterialInfo1.m_Count);
                        num1 = num1 - itemMaterialInfo1.m_Count;
                    }
                }
                this.Refresh();
                return;
            }
            case "BuyButton":
            {
                // Stones to make = slotted total / recipe size, using integer division. IsBuyCheck
                // is given the gold cost of that many stones and stops here when it fails.
                int num2 = this.GetTotalMaterialItemNum() / this.m_Info.GetNeedStoneNum();
                if (!UIManager.Instance().IsBuyCheck(2004, num2 * this.m_Info.GetPayGold(), true))
                {
                    return;
                }
                // Works out how much of each slot is actually consumed: only total rounded down to
                // a whole multiple, spent in slot order.
                int[] materialItemNum = new int[SIZE];
                int totalMaterialItemNum = num2 * this.m_Info.GetNeedStoneNum();
                for (int k = 0; k < this.m_MaterialItemNum.Length; k++)
                {
                    if (this.m_MaterialItemNum[k] <= 0)
                    {
                        continue;
                    }
                    // Example: slots 4, 3, 0, 2 with 4 needed give 2 stones and a budget of 8.
                    // Slot 1 takes 4, leaving 4; slot 2 takes 3, leaving 1; slot 4 would go to -1,
                    // so it gives 2 + (-1) = 1.
                    totalMaterialItemNum = totalMaterialItemNum - this.m_MaterialItemNum[k];
                    if (totalMaterialItemNum >= 0)
                    {
                        materialItemNum[k] = this.m_MaterialItemNum[k];
                    }
                    else
                    {
                        materialItemNum[k] = this.m_MaterialItemNum[k] + totalMaterialItemNum;
                    }
                }
                // Builds the comma-separated list of consumed materials for the popup. Each entry
                // reads as name, stone label and piece count.
                string empty = string.Empty;
                for (int l = 0; l < materialItemNum.Length; l++)
                {
                    if (materialItemNum[l] > 0)
                    {
                        if (empty != string.Empty)
                        {
                            empty = string.Concat(empty, ", ");
                        }
                        ItemBase itemData = DataManager.Instance().GetItemData(this.m_MaterialItemID[l]);
                        string str = empty;
                        string[] pItemName = new string[] { itemData.pItemName, " (", DataManager.Instance().GetGameText("SummonStone"), ") ", string.Format(DataManager.Instance().GetGameText("Piece"), materialItemNum[l]) };
                        empty = string.Concat(str, string.Concat(pItemName));
                    }
                }
                // Text for the stone being produced and how many, shown together with the material
                // list in the confirmation popup.
                string str1 = string.Concat(new string[] { DataManager.Instance().GetItemData(this.m_Info.GetItem(this.m_SelectIndex)).pItemName, " (", DataManager.Instance().GetGameText("SummonStone"), ") ", string.Format(DataManager.Instance().GetGameText("Piece"), this.GetTotalMaterialItemNum() / this.m_Info.GetNeedStoneNum()) });
                UIManager.Instance().OpenPopup((bool bOk) => {
                    if (bOk)
                    {
                        // The request carries the recipe index, target item, stone count and all
                        // four slot ID/count pairs. Empty slots send ID 0.
                        JCNetworkManager.Instance.SendSynthesisReq(this.m_Info.GetIndex(), this.m_Info.GetItem(this.m_SelectIndex), this.GetTotalMaterialItemNum() / this.m_Info.GetNeedStoneNum(), this.m_MaterialItemID[0], materialItemNum[0], this.m_MaterialItemID[1], materialItemNum[1], this.m_MaterialItemID[2], materialItemNum[2], this.m_MaterialItemID[3], materialItemNum[3], null);
                        // Records which slots gave material, so the later purchase effect can
                        // light the matching item markers.
                        for (int i = 0; i < materialItemNum.Length; i++)
                        {
                            if (materialItemNum[i] > 0)
                            {
                                this.m_MaterialState[i] = true;
                            }
                            else
                            {
                                this.m_MaterialState[i] = false;
                            }
                        }
                        // Clears the slots and recipe right after sending. The screen then waits
                        // for SetBuyInfo to show the result.
                        this.Init();
                    }
                }, null, string.Format(DataManager.Instance().GetGameText("Synthesis_Stone_Message"), empty, str1), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
                return;
            }
            case "ConfirmButton":
            {
                // Dismissing the result hides both result cameras and starts the half-second timer
                // for the character's reaction in Update_Unit.
                SetActive(this.m_ResultCamera.gameObject, false);
                SetActive(this.m_ResultBackCamera.gameObject, false);
                this.m_ResultEffectTime = 0.5f;
                return;
            }
        }
        // Any other name, such as inventory buttons, is passed to the material grid.
        this.m_MaterialDragGrid.OnClick(gs);
    }

    public void SetBuyInfo(int TID, int Count, int BonusTID, int BonusCount)
    {
        this.m_ResultID = TID;
        this.m_ResultCount = Count;
        this.m_ResultBonusID = BonusTID;
        this.m_ResultBonusCount = BonusCount;
        // Start makes the next UpdateButEffect spawn the effect and blocks clicks and closing
        // until the result is shown.
        this.m_ButEffectState = MagicSynthesisUI.BuyEffectState.Start;
    }

    private void DeductionItemNum(int Index)
    {
        // Removes one piece from a slot. An empty slot is left untouched. When the count reaches
        // 0, the ID is cleared, so the slot reads as empty.
        if (this.m_MaterialItemNum[Index] <= 0)
        {
            return;
        }
        this.m_MaterialItemNum[Index] = this.m_MaterialItemNum[Index] - 1;
        if (this.m_MaterialItemNum[Index] == 0)
        {
            this.m_MaterialItemID[Index] = 0;
        }
    }

    public override bool CloseUI()
    {
        // Closing is refused while the effect runs.
        if (this.m_ButEffectState != MagicSynthesisUI.BuyEffectState.None)
        {
            return false;
        }
        // If the result view is still open, the first close only dismisses it, the same as
        // ConfirmButton, and keeps the screen.
        if (this.m_ResultCamera.gameObject.activeSelf)
        {
            SetActive(this.m_ResultCamera.gameObject, false);
            SetActive(this.m_ResultBackCamera.gameObject, false);
            this.m_ResultEffectTime = 0.5f;
            return false;
        }
        // Removes this screen and shows the lobby again if it exists, before the base close runs.
        UIManager.Instance().RemoveUI("MagicSynthesisUI");
        LobbyUI uI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (uI != null)
        {
            uI.SetActive(true);
        }
        return base.CloseUI();
    }

    public override bool Update()
    {
        // Hold-to-repeat: after a press lasts over 1.2 seconds, a click fires and the time drops
        // by 0.2, so clicks keep firing about every 0.2 seconds until OnRelease.
        if (this.m_ButtonPressState)
        {
            this.m_ButtonPressTime = this.m_ButtonPressTime + Time.unscaledDeltaTime;
            float single = 1f;
            float single1 = 0.2f;
            if (this.m_ButtonPressTime > single + single1)
            {
                this.m_ButtonPressTime = this.m_ButtonPressTime - single1;
                // Only material slots 1 to 4 repeat. MaterialSlot5 is excluded so holding it does
                // not reopen the stone picker over and over.
                if (this.m_ButtonPressObject.name.IndexOf("MaterialSlot") >= 0 && this.m_ButtonPressObject.name.IndexOf("MaterialSlot5") < 0)
                {
                    this.OnClick(this.m_ButtonPressObject);
                }
                if (this.m_ButtonPressObject.name.IndexOf("ItemButton") >= 0)
                {
                    this.m_MaterialDragGrid.OnClick(this.m_ButtonPressObject);
                }
            }
        }
        // The grid, the character and the purchase effect all advance each frame, whether or not a
        // button is held.
        this.m_MaterialDragGrid.Update();
        this.Update_Unit();
        this.UpdateButEffect();
        return true;
    }

    private void UpdateButEffect()
    {
        if (this.m_ButEffectState == MagicSynthesisUI.BuyEffectState.None)
        {
            return;
        }
        switch (this.m_ButEffectState)
        {
            case MagicSynthesisUI.BuyEffectState.Start:
            {
                if (this.m_pEffect != null)
                {
                    // The hidden template is cloned under the same parent, with the same scale and
                    // position. The clone, not the template, plays the effect.
                    GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_pEffect);
                    if (gameObject != null)
                    {
                        gameObject.transform.parent = this.m_pEffect.transform.parent;
                        gameObject.SetActive(true);
                        gameObject.transform.localScale = this.m_pEffect.transform.localScale;
                        gameObject.transform.localPosition = this.m_pEffect.transform.localPosition;
                        Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>(true);
                        for (int i = 0; i < componentsInChildren.Length; i++)
                        {
                            for (int j = 0; j < this.m_MaterialItemNum.Length; j++)
                            {
                                // Children named item01 to item04 (slot index + 1, two digits) are
                                // shown only for slots marked in m_MaterialState.
                                if (componentsInChildren[i].name == string.Format("item{0:00}", j + 1) && this.m_MaterialState[j])
                                {
                                    componentsInChildren[i].gameObject.SetActive(true);
                                }
                            }
                        }
                    }
                    this.m_pCreateEffect = gameObject;
                    SoundManager.Instance().PlayEffect("HERO_EVOLVESTONE", false);
                    SetActive(this.m_ResultCamera.gameObject, true);
                    SetActive(this.m_ResultBackCamera.gameObject, true);
                    SetActive(this.m_SynthesisResult, false);
                }
                // Moves to Effect even when there is no template. In that case nothing is spawned
                // this time.
                this.m_ButEffectState = MagicSynthesisUI.BuyEffectState.Effect;
                return;
            }
            case MagicSynthesisUI.BuyEffectState.Effect:
            {
                // Waits until the clone is gone. Unity compares destroyed objects equal to null,
                // so the result appears once the clone has been destroyed.
                if (this.m_pCreateEffect == null)
                {
                    SetActive(this.m_SynthesisResult, true);
                    // A bonus ID of 0 or less uses the single-icon panel. Otherwise the two-icon
                    // panel shows the main result in Item1 and the bonus in Item2.
                    if (this.m_ResultBonusID <= 0)
                    {
                        SetActive(this.m_ResultSynthesisIcon1, true);
                        SetActive(this.m_ResultSynthesisIcon2, false);
                        Transform[] componentsInChildren1 = this.m_ResultSynthesisIcon1.GetComponentsInChildren<Transform>(true);
                        for (int k = 0; k < componentsInChildren1.Length; k++)
                        {
                            string name = componentsInChildren1[k].name;
                            if (name != null && name == "Item1")
                            {
                                this.SetIconUI(this.m_ResultID, componentsInChildren1[k].gameObject, 0, 0, 0, this.m_ResultCount, 1, null, 1f, false);
                                this.SetIconTip(this.m_ResultID, componentsInChildren1[k].gameObject, 0, 0.5f);
                            }
                        }
                    }
                    else
                    {
                        SetActive(this.m_ResultSynthesisIcon2, true);
                        SetActive(this.m_ResultSynthesisIcon1, false);
                        Transform[] transformArray = this.m_ResultSynthesisIcon2.GetComponentsInChildren<Transform>(true);
                        for (int l = 0; l < transformArray.Length; l++)
                        {
                            string str = transformArray[l].name;
                            if (str != null)
                            {
                                if (str == "Item1")
                                {
                                    this.SetIconUI(this.m_ResultID, transformArray[l].gameObject, 0, 0, 0, this.m_ResultCount, 1, null, 1f, false);
                                    this.SetIconTip(this.m_ResultID, transformArray[l].gameObject, 0, 0.5f);
                                }
                                else if (str ==  "Item2")
                                {
                                    this.SetIconUI(this.m_ResultBonusID, transformArray[l].gameObject, 0, 0, 0, this.m_ResultBonusCount, 1, null, 1f, false);
                                    this.SetIconTip(this.m_ResultBonusID, transformArray[l].gameObject, 0, 0.5f);
                                }
                            }
                        }
                    }
                    this.m_ButEffectState = MagicSynthesisUI.BuyEffectState.None;
                    return;
                }
                else
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Plain sum of the four slot counts. Empty slots hold 0.
    /// </summary>
    private int GetTotalMaterialItemNum()
    {
        int num = 0;
        for (int i = 0; i < this.m_MaterialItemNum.Length; i++)
        {
            num = num + this.m_MaterialItemNum[i];
        }
        return num;
    }

    public void Refresh()
    {
        // Redraws everything from the slot arrays and m_Info, so callers change state first and
        // call this afterwards.
        Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            string name = componentsInChildren[i].name;
            if (name != null)
            {
                if (name == "MaterialSlot5")
                {
                    // The target slot shows the selected stone with count 0, or empty when nothing
                    // is selected or the recipe was cleared by Init.
                    if (this.m_SelectIndex != -1)
                    {
                        SynthesisStone mInfo = this.m_Info;
                        if (mInfo != null)
                        {
                            this.SetSlot(mInfo.GetItem(this.m_SelectIndex), componentsInChildren[i].gameObject, 0);
                        }
                        else
                        {
                            this.EmptySlot(componentsInChildren[i].gameObject);
                        }
                    }
                    else
                    {
                        this.EmptySlot(componentsInChildren[i].gameObject);
                    }
                    continue;
                }
                else if (name == "MaterialSlot1")
                {
                    if (this.m_MaterialItemID[0] != 0)
                    {
                        this.SetSlot(this.m_MaterialItemID[0], componentsInChildren[i].gameObject, this.m_MaterialItemNum[0]);
                    }
                    else
                    {
                        this.EmptySlot(componentsInChildren[i].gameObject);
                    }
                    continue;
                }
                else if (name == "MaterialSlot2")
                {
                    if (this.m_MaterialItemID[1] != 0)
                    {
                        this.SetSlot(this.m_MaterialItemID[1], componentsInChildren[i].gameObject, this.m_MaterialItemNum[1]);
                    }
                    else
                    {
                        this.EmptySlot(componentsInChildren[i].gameObject);
                    }
                    continue;
                }
                else if (name == "MaterialSlot3")
                {
                    if (this.m_MaterialItemID[2] != 0)
                    {
                        this.SetSlot(this.m_MaterialItemID[2], componentsInChildren[i].gameObject, this.m_MaterialItemNum[2]);
                    }
                    else
                    {
                        this.EmptySlot(componentsInChildren[i].gameObject);
                    }
                    continue;
                }
                else if (name == "MaterialSlot4")
                {
                    if (this.m_MaterialItemID[3] != 0)
                    {
                        this.SetSlot(this.m_MaterialItemID[3], componentsInChildren[i].gameObject, this.m_MaterialItemNum[3]);
                    }
                    else
                    {
                        this.EmptySlot(componentsInChildren[i].gameObject);
                    }
                    continue;
                }
                else if (name == "fxpromoteactive")
                {
                    // The ready glow follows the same rule as the buy button.
                    if (this.BuyActivationState())
                    {
                        SetActive(componentsInChildren[i], true);
                    }
                    else
                    {
                        SetActive(componentsInChildren[i], false);
                    }
                }
            }
        }

        UILabel[] uILabelArray = this.m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int j = 0; j < uILabelArray.Length; j++)
        {
            string name1 = uILabelArray[j].name;
            if (name1 != null)
            {
                if (name1 == "PriceLabel")
                {
                    if (this.m_Info != null)
                    {
                        // Dividing before multiplying charges only whole stones. Example: 9
                        // materials, 4 needed, 100 gold gives 2 × 100 = 200. These divisions rely
                        // on GetNeedStoneNum being non-zero.
                        uILabelArray[j].text = (this.GetTotalMaterialItemNum() / this.m_Info.GetNeedStoneNum() * this.m_Info.GetPayGold()).ToString();
                    }
                    else
                    {
                        uILabelArray[j].text = "0";
                    }
                    continue;
                }
                else if (name1 == "MakeNumLabel")
                {
                    if (this.m_SelectIndex != -1)
                    {
                        SynthesisStone mInfo1 = this.m_Info;
                        if (mInfo1 != null)
                        {
                            uILabelArray[j].text = (this.GetTotalMaterialItemNum() / mInfo1.GetNeedStoneNum()).ToString();
                        }
                        else
                        {
                            uILabelArray[j].text = "0";
                        }
                    }
                    else
                    {
                        uILabelArray[j].text = "0";
                    }
                    continue;
                }
                else if (name1 == "MaterialInfoLabel")
                {
                    // The hint label is shown unless the recipe lists more than one positive item
                    // ID. It stays visible when there is no recipe.
                    SetActive(uILabelArray[j].gameObject, true);
                    int num = 0;
                    if (this.m_Info != null)
                    {
                        for (int k = 0; k < this.m_Info.GetItemSize(); k++)
                        {
                            if (this.m_Info.GetItem(k) <= 0)
                            {
                                continue;
                            }
                            num++;
                            if (num > 1)
                            {
                                SetActive(uILabelArray[j].gameObject, false);
                                break;
                            }
                        }
                    }
                    continue;
                }
            }
        }

        UIButton[] uIButtonArray = this.m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int l = 0; l < uIButtonArray.Length; l++)
        {
            string name2 = uIButtonArray[l].name;
            if (name2 != null && name2 == "BuyButton")
            {
                // The buy button is disabled until at least one whole stone can be made.
                if (!this.BuyActivationState())
                {
                    uIButtonArray[l].EnableButton(false);
                }
                else
                {
                    uIButtonArray[l].EnableButton(true);
                    uIButtonArray[l].UpdateColor(true, true);
                }
            }
        }
    }

    /// <summary>
    /// True only with a recipe and enough slotted material for at least one stone. Example: 3
    /// materials with 4 needed gives 3 / 4 = 0, so false.
    /// </summary>
    private bool BuyActivationState()
    {
        SynthesisStone mInfo = this.m_Info;
        if (mInfo == null)
        {
            return false;
        }
        int totalMaterialItemNum = this.GetTotalMaterialItemNum();
        if (totalMaterialItemNum == 0)
        {
            return false;
        }
        if (totalMaterialItemNum / mInfo.GetNeedStoneNum() == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Hides the card and quantity, turns off tooltips on the slot, and hides the shared tip popups
    /// so a tip cannot stay open over an emptied slot.
    /// </summary>
    public void EmptySlot(GameObject IconObject)
    {
        Transform[] componentsInChildren = IconObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            string name = componentsInChildren[i].name;
            if (name != null)
            {
                if (name == "ItemCard")
                {
                    SetActive(componentsInChildren[i], false);
                    continue;
                }
                else if (name == "QuantityLabel")
                {
                    SetActive(componentsInChildren[i], false);
                    continue;
                }
            }
        }

        UITip[] uITipArray = IconObject.GetComponentsInChildren<UITip>(true);
        for (int j = 0; j < uITipArray.Length; j++)
        {
            uITipArray[j].enabled = false;
        }
        SetActive(this.m_pTipNormal, false);
        SetActive(this.m_pTipLarge, false);
        SetActive(this.m_pButtonTipSkill, false);
    }

    public void SetInfo(SynthesisStone Info, int Index)
    {
        this.m_Info = Info;
        this.m_SelectIndex = Index;
        // Choosing a new stone drops any slotted materials and tells the grid which recipe and
        // target to offer.
        this.Reset();
        this.m_MaterialDragGrid.SetInfo(Info, Index);
        this.Refresh();
    }

    /// <summary>
    /// Adds Num of item ID to the slots. The scan stops at the first slot that holds ID or is
    /// empty. When all four slots hold other IDs, nothing changes.
    /// </summary>
    public void ClickMaterial(int ID, int Num = 1)
    {
        int num = 0;
        JCItemMaterial itemMaterialInfo = JCNetworkManager.Instance.GetItemMaterialInfo(ID);
        if (itemMaterialInfo == null)
        {
            return;
        }
        num = itemMaterialInfo.m_Count;
        for (int i = 0; i < SIZE; i++)
        {
            if (this.m_MaterialItemID[i] == ID)
            {
                // An existing slot grows only while its count is below the amount the player owns.
                // Items the player does not own at all are ignored.
                if (this.m_MaterialItemNum[i] < num)
                {
                    this.m_MaterialItemNum[i] = this.m_MaterialItemNum[i] + Num;
                }
                break;
            }
            else if (this.m_MaterialItemID[i] == 0)
            {
                this.m_MaterialItemID[i] = ID;
                this.m_MaterialItemNum[i] = Num;
                break;
            }
        }
        this.Refresh();
    }

    /// <summary>
    /// Unlike Init, this keeps m_Info and m_SelectIndex, and it resets only the grid's in-use
    /// marks.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < SIZE; i++)
        {
            this.m_MaterialItemID[i] = 0;
            this.m_MaterialItemNum[i] = 0;
        }
        this.m_MaterialDragGrid.InitUseItem();
    }

    public void Update_Unit()
    {
        if (this.m_pUnit == null)
        {
            return;
        }
        // Activates the unit once it reports ready. Its entrance animation and greeting play a
        // single time.
        if (!this.m_pUnit.GetActive())
        {
            this.m_pUnit.SetActiveCount();
            if (this.m_pUnit.GetActive())
            {
                this.m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill3, false, false, 0.2f);
                this.m_pUnit.SetActive(true);
                this.m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_INN);
            }
        }
        // When no animation is playing, it falls back to the looping idle, so one-shot reactions
        // return to idle by themselves.
        if (this.m_pUnit.GetDraw().GetOwnwerModel() != null && !this.m_pUnit.GetDraw().IsPlayAnimation())
        {
            this.m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.5f);
        }
        this.m_pUnit.Update();
        // Counts down after the result is dismissed. A bonus result gets a different animation and
        // speech than a plain one.
        if (this.m_ResultEffectTime > 0f)
        {
            this.m_ResultEffectTime = this.m_ResultEffectTime - Time.unscaledDeltaTime;
            if (this.m_ResultEffectTime <= 0f)
            {
                if (this.m_ResultBonusID > 0)
                {
                    this.m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill4, false, false, 0.2f);
                    this.m_pUnit.SetActive(true);
                    this.m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_READY);
                }
                else
                {
                    this.m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill1, false, false, 0.2f);
                    this.m_pUnit.SetActive(true);
                    this.m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_BUY);
                }
            }
        }
        this.m_pSpeechBoxUI.Updata();
    }

    public override void OnPress(GameObject gs)
    {
        // Any button other than the character area starts hold tracking for Update's auto-repeat,
        // with the timer reset to 0.
        if (gs.name != "TouchUI")
        {
            this.m_ButtonPressTime = 0f;
            this.m_ButtonPressState = true;
            this.m_ButtonPressObject = gs;
            return;
        }
        // Touching the character plays a reaction only from idle, so it does not cut into another
        // animation. The speech plays either way.
        if (this.m_pUnit != null && this.m_pUnit.GetDraw() != null)
        {
            if (this.m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_AttackIdle)
            {
                this.m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill2, true, false, 0.2f);
            }
            this.m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_CLICK);
        }
    }

    public override void Release()
    {
        // Frees the speech box and the character before the base release. m_pUnit is nulled so
        // later updates skip it.
        this.m_pSpeechBoxUI.Release();
        if (this.m_pUnit != null)
        {
            this.m_pUnit.Release();
            this.m_pUnit = null;
        }
        base.Release();
    }

    /// <summary>
    /// Full clear: slots, recipe and grid. m_SelectIndex is kept, but with m_Info null, Refresh
    /// still draws the target slot empty.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < SIZE; i++)
        {
            this.m_MaterialItemID[i] = 0;
            this.m_MaterialItemNum[i] = 0;
        }
        this.m_Info = null;
        this.Refresh();
        this.m_MaterialDragGrid.Init();
    }

    /// <summary>
    /// Draws the item icon with its count, attaches its tooltip and re-enables the tip components
    /// that EmptySlot turned off.
    /// </summary>
    private void SetSlot(int ID, GameObject Obj, int Num)
    {
        this.SetIconUI(ID, Obj, 0, 0, 0, Num, 1, null, 1f, false);
        this.SetIconTip(ID, Obj, 0, 0.5f);
        UITip[] componentsInChildren = Obj.GetComponentsInChildren<UITip>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            componentsInChildren[i].enabled = true;
        }
    }

    public override void OnRelease(GameObject gs)
    {
        // Any release stops auto-repeat, whichever object was pressed.
        this.m_ButtonPressState = false;
    }

    /// <summary>
    /// Purchase-effect phases run by UpdateButEffect: Start spawns the effect, Effect waits for it
    /// to end and shows the result, then the state returns to None.
    /// </summary>
    private enum BuyEffectState
    {
        None,
        Start,
        Effect,
        Result
    }
}
