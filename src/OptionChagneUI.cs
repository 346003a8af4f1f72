/// <summary>
/// Rerolls the default options of one equipped or inventory item and animates the result.
/// SetOptionChange picks the item from a character slot or the inventory, and SetData fills the
/// card, classifies each option through FindOptionDataCount and shows the current values and ticket
/// cost. A successful option-change reply starts the timeline that Update and PlayEvent drive. At
/// 1.5 seconds SetNewData shows the values in new_ItemInfo, so SetNewOptionData must have stored
/// them by then. After the first run, m_bReplay makes each later run first redraw the previous
/// result as the "before" column.
/// </summary>
public class OptionChagneUI : UIBase {
    /// <summary>
    /// The value names build text keys in RefreshOptionData, so Sgrade2 reads
    /// "Change_Option_Sgrade2". S is chosen when the first stat's base range varies and R when it
    /// is fixed. 1 or 2 depends on whether one or several stat types are possible.
    /// </summary>
    public enum eOptionChangeType : int {
        Sgrade1,
        Sgrade2,
        Rgrade1,
        Rgrade2,
        MAX,
    }

    private int m_EquipItemID;

    private int m_CharacterID;

    /// <summary>
    /// Set by FindOptionDataCount for an item with a single option that has one fixed value.
    /// RequestOptionChange then shows a popup instead of sending.
    /// </summary>
    private bool m_bOptionChangeBlock;

    /// <summary>
    /// True while the result animation runs; it blocks closing and new requests.
    /// </summary>
    private bool m_bEvent;

    /// <summary>
    /// Ensures SetNewData runs only once per animation, even though PlayEvent stays in that phase
    /// for several frames.
    /// </summary>
    private bool m_bSettingData;

    /// <summary>
    /// Set at the end of the first animation and never cleared here, so every later run takes the
    /// delayed replay path.
    /// </summary>
    private bool m_bReplay;

    private PriceData m_pCurruntData;

    private JCItemMaterial m_pCurruntItem;

    /// <summary>
    /// Counts refreshes that found at least one ticket. A positive count lets RefreshOptionData
    /// show the out-of-ticket popup once, after which the count is reset.
    /// </summary>
    private int m_iTicketCount;

    /// <summary>
    /// Number of positive option TIDs counted by FindOptionDataCount. RefreshOptionData fills that
    /// many new-stat labels with placeholder text.
    /// </summary>
    private int m_iOptionCount;

    private UISprite m_pSpriteTicket;

    private UILabel m_pLabelNowTitle;

    private UILabel m_pLabelNextTitle;

    private UILabel m_pLabelPrice;

    private float fDelay;

    private float fTime;

    private string m_strItemName;

    private UnityEngine.GameObject m_pEffectOptionChange;

    private UnityEngine.GameObject m_pEffectOptionChangeClone;

    private UnityEngine.GameObject m_pEffectLight_Big;

    private UnityEngine.GameObject m_pEffectLight_BigClone;

    private UnityEngine.GameObject m_pEffectLight_Back;

    private EItemRankType curruntItemRank;

    private OptionChagneUI.eOptionChangeType[] prev_ItemType = new OptionChagneUI.eOptionChangeType[3];

    private DB_EQUIPMENT_OPTION_DATA[] prev_ItemDefault = new DB_EQUIPMENT_OPTION_DATA[3];

    private DB_EQUIPMENT_DATA prev_ItemInfo = default(DB_EQUIPMENT_DATA);

    private DB_EQUIPMENT_DATA new_ItemInfo = default(DB_EQUIPMENT_DATA);

    private UILabel[] m_pLabelStatNow = new UILabel[3];

    private UILabel[] m_pLabelStatNew = new UILabel[3];

    /// <summary>
    /// PlayEvent's phases are offset from this value: the new values appear at 1.5 s and the back
    /// light at 2.0 s, and the run ends at 3 s.
    /// </summary>
    private float fEffectEndTime = 2.5f;

    private int m_iPriceType;

    public OptionChagneUI() {
    }
    public override void Create() {
        base.Create();
        UnityEngine.Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<UnityEngine.Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++) {
            // Effects are matched by their own name and their parent's name. Inactive children are
            // included so hidden templates are found.
            if (componentsInChildren[i].name == "Eff_OptionChange" && componentsInChildren[i].parent.name == "FxCamera") {
                m_pEffectOptionChange = componentsInChildren[i].gameObject;
            } else if (componentsInChildren[i].name == "eff_Light" && componentsInChildren[i].parent.name == "FxCamera") {
                m_pEffectLight_Big = componentsInChildren[i].gameObject;
            } else if (componentsInChildren[i].name == "Eff_Light_Back" && componentsInChildren[i].parent.name == "Anchor - ItemList") {
                m_pEffectLight_Back = componentsInChildren[i].gameObject;
            }
        }
    }
    public override bool Update() {
        if (m_bEvent) {
            // Replays wait 0.5 s before the timeline starts. Between 0.25 and 0.5 s, the "before"
            // column is redrawn every frame from prev_ItemInfo, which holds the result of the
            // previous change.
            if (m_bReplay) {
                fDelay += UnityEngine.Time.deltaTime;
                if (fDelay >= 0.5f) {
                    // The clone is kept in the field, so it is created only once across all
                    // replays.
                    if (m_pEffectOptionChangeClone == null) {
                        m_pEffectOptionChangeClone = CreateCloneEffect(m_pEffectOptionChange);
                    }
                    PlayEvent();
                } else if (fDelay >= 0.25f) {
                    m_pLabelNowTitle.text = DataManager.Instance().GetGameText("Change_Option_Before");
                    SetNowData(prev_ItemInfo.m_DefaultOption, prev_ItemInfo.m_Level);
                }
            } else {
                PlayEvent();
            }
        }
        return true;
    }
    /// <summary>
    /// With fEffectEndTime at 2.5: from 0.5 to 1.5 s the new-stat labels fade by deltaTime,
    /// reaching 0 after one second. From 1.5 to 2.0 s SetNewData fills them once. From 2.0 to 3.0 s
    /// the back light shows and the labels return to full alpha. At 3 s the run ends. Phases are
    /// tested from the latest down, so only one applies per frame.
    /// </summary>
    private void PlayEvent() {
        fTime += UnityEngine.Time.deltaTime;
        if (fTime >= 3) {
            m_bReplay = true;
            m_bEvent = false;
        } else if (fTime >= fEffectEndTime - 0.5f) {
            SetActive(m_pEffectLight_Back, bActive: true);
            for (int i = 0; i < 3; i++) {
                m_pLabelStatNew[i].alpha = 1f;
            }
        } else if (fTime >= fEffectEndTime - 1.0f) {
            if (!m_bSettingData) {
                SetNewData();
                m_bSettingData = true;
            }
        } else if (fTime >= 0.5f) {
            for (int j = 0; j < 3; j++) {
                if (m_pLabelStatNew[j].alpha > 0f) {
                    m_pLabelStatNew[j].alpha -= UnityEngine.Time.deltaTime;
                }
            }
        }
    }
    /// <summary>
    /// With a character, the slot is sent one-based, so iItem 0 becomes slot 1. Without a
    /// character, iItem serves as both the inventory lookup key and the target, and the character
    /// ID is 0. A missing item or missing item data leaves the UI unfilled.
    /// </summary>
    public void SetOptionChange(JCItemCharacter pInfo, int iItem) {
        if (pInfo != null) {
            m_CharacterID = pInfo.m_TID;
            m_EquipItemID = iItem + 1;
            DB_EQUIPMENT_DATA data = pInfo.m_Equipment[iItem];
            ItemEquipData equipData = DataManager.Instance().GetItemEquipData(data.m_TID);
            if (equipData == null) {
                return;
            }
            SetData(equipData, data.m_Level, data.m_DefaultOption);
        } else {
            m_CharacterID = 0;
            m_EquipItemID = iItem;
            JCItemEquip equipItemInfo = JCNetworkManager.Instance.GetEquipItemInfo(iItem);
            if (equipItemInfo == null) {
                return;
            }
            ItemEquipData equipData2 = DataManager.Instance().GetItemEquipData(equipItemInfo.m_TID);
            if (equipData2 == null) {
                return;
            }
            SetData(equipData2, equipItemInfo.m_Level, equipItemInfo.m_DefaultOption);
        }
    }
    /// <summary>
    /// For each positive option TID, counts how many of the first ten probability entries have a
    /// stat type. It then classifies the option by that count and by whether the first entry's
    /// BaseMin and BaseMax differ. For example, one option whose only typed entry has BaseMin =
    /// BaseMax = 10 gives a count of 1 and Rgrade1, which blocks the change. An option with no data
    /// keeps its earlier prev_ItemType value.
    /// </summary>
    private void FindOptionDataCount(ItemEquipData pData) {
        int[] iDefaultOptionTID = pData.iDefaultOptionTID;
        int[] typeCount = new int[iDefaultOptionTID.Length];
        for (int i = 0; i < iDefaultOptionTID.Length; i++) {
            if (iDefaultOptionTID[i] > 0) {
                m_iOptionCount++;
                EquipmentOptionData data = DataManager.Instance().GetEquipmentOptionData(iDefaultOptionTID[i]);
                if (data != null) {
                    for (int j = 0; j < 10; j++) {
                        EQUIPMENT_OPTION_PROBABILITY_DATA statData = data.pData[j];
                        if (statData.m_Type > 0) {
                            typeCount[i]++;
                        }
                    }
                    if (typeCount[i] == 1) {
                        EQUIPMENT_OPTION_PROBABILITY_DATA statData2 = data.pData[0];
                        if (statData2.m_BaseMin != statData2.m_BaseMax) {
                            prev_ItemType[i] = OptionChagneUI.eOptionChangeType.Sgrade1;
                        } else {
                            prev_ItemType[i] = OptionChagneUI.eOptionChangeType.Rgrade1;
                        }
                    } else if (typeCount[i] > 1) {
                        EQUIPMENT_OPTION_PROBABILITY_DATA statData3 = data.pData[0];
                        if (statData3.m_BaseMin != statData3.m_BaseMax) {
                            prev_ItemType[i] = OptionChagneUI.eOptionChangeType.Sgrade2;
                        } else {
                            prev_ItemType[i] = OptionChagneUI.eOptionChangeType.Rgrade2;
                        }
                    }
                }
            }
        }
        if (m_iOptionCount <= 1 && typeCount[0] <= 1 && prev_ItemType[0] == OptionChagneUI.eOptionChangeType.Rgrade1) {
            m_bOptionChangeBlock = true;
        }
    }
    /// <summary>
    /// Every widget looked up here except ItemCard is used without a null check, so the prefab must
    /// contain them all. Classification runs first because RefreshOptionData, called last, reads
    /// prev_ItemType and m_iOptionCount.
    /// </summary>
    private void SetData(ItemEquipData pData, int iLevel, DB_EQUIPMENT_OPTION_DATA[] itemDefault) {
        FindOptionDataCount(pData);
        curruntItemRank = (EItemRankType)pData.iRare;
        UITexture tempTex = null;
        UISprite tempSprite = null;
        UILabel tempLabel = null;
        UILabel levelLabel = null;
        UILabel jobLabel = null;
        UILabel partsLabel = null;
        UITexture[] componentsInChildren = m_pParent.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < componentsInChildren.Length; i++) {
            if (componentsInChildren[i].name == "ItemCard") {
                tempTex = componentsInChildren[i];
                break;
            }
        }
        UISprite[] componentsInChildren2 = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < componentsInChildren2.Length; i++) {
            if (componentsInChildren2[i].name == "BoxSprite") {
                tempSprite = componentsInChildren2[i];
            } else if (componentsInChildren2[i].name == "PriceIcon") {
                m_pSpriteTicket = componentsInChildren2[i];
            }
        }
        UILabel[] componentsInChildren3 = m_pParent.GetComponentsInChildren<UILabel>();
        foreach (UILabel childLabel in componentsInChildren3) {
            if (childLabel.name == "ItemNameLabel") {
                tempLabel = childLabel;
            } else if (childLabel.name == "TitleLabel" && childLabel.transform.parent.name == "Option1") {
                m_pLabelNowTitle = childLabel;
            } else if (childLabel.name == "TitleLabel" && childLabel.transform.parent.name == "Option2") {
                m_pLabelNextTitle = childLabel;
            } else if (childLabel.name == "RequiredLevelLabel") {
                levelLabel = childLabel;
            } else if (childLabel.name == "RequiredClassLabel") {
                jobLabel = childLabel;
            } else if (childLabel.name == "EquipPartsLabel") {
                partsLabel = childLabel;
            } else if (childLabel.name == "PriceLabel ") {
                m_pLabelPrice = childLabel;
            } else if (childLabel.name == "StatLabel1") {
                m_pLabelStatNow[0] = childLabel;
            } else if (childLabel.name == "StatLabel2") {
                m_pLabelStatNow[1] = childLabel;
            } else if (childLabel.name == "StatLabel3") {
                m_pLabelStatNow[2] = childLabel;
            } else if (childLabel.name == "AfterStatLabel1") {
                m_pLabelStatNew[0] = childLabel;
            } else if (childLabel.name == "AfterStatLabel2") {
                m_pLabelStatNew[1] = childLabel;
            } else if (childLabel.name == "AfterStatLabel3") {
                m_pLabelStatNew[2] = childLabel;
            }
        }
        tempSprite.spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pData.iRare);
        tempSprite.bMakePixelPerfect = true;
        tempSprite.MakePixelPerfect();
        // The icon id is zero-padded to four digits, so 37 gives "equip/icon_0037".
        UITextureInfo pTexInfo = UIManager.Instance().GetUITex("equip/icon_" + $"{pData.iIconID:0000}");
        if (tempTex != null && tempTex != null) {
            tempTex.SetCustomTexture(pTexInfo);
        }
        // A positive level is appended in cyan, so level 3 adds " [1FFFFC]+3". Level 0 shows only
        // the colored name.
        tempLabel.text = ((iLevel <= 0) ? pData.GetItemColorName() : (pData.GetItemColorName() + " [1FFFFC]+" + iLevel));
        if (pData.iReqLevel > 0) {
            levelLabel.text = DataManager.Instance().GetGameText("EquipLevel") + " : " + pData.iReqLevel;
        } else {
            levelLabel.text = string.Empty;
        }
        jobLabel.text = DataManager.Instance().GetEquipSubJobString(pData.iReqSubJob);
        partsLabel.text = DataManager.Instance().GetEquipSlotString((EEquipType)pData.iItemType);
        SetNowData(itemDefault, iLevel);
        RefreshOptionData();
    }
    /// <summary>
    /// Copies each shown option into prev_ItemDefault, which SetNewData compares against. A typed
    /// option with base 20, expand 2 and level 3 reads "Stat : 20 [1FFFFC]+6", and an untyped
    /// option hides its label. itemDefault needs at least three entries.
    /// </summary>
    private void SetNowData(DB_EQUIPMENT_OPTION_DATA[] itemDefault, int iLevel) {
        for (int i = 0; i < 3; i++) {
            prev_ItemDefault[i].Set(itemDefault[i]);
            if (itemDefault[i].m_Type > 0) {
                SetActive(m_pLabelStatNow[i], bActive: true);
                if (itemDefault[i].m_Expand != 0 && iLevel != 0) {
                    m_pLabelStatNow[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(itemDefault[i].m_Type) + " : " + itemDefault[i].m_Base + " [1FFFFC]+" + itemDefault[i].m_Expand * iLevel;
                } else {
                    m_pLabelStatNow[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(itemDefault[i].m_Type) + " : " + itemDefault[i].m_Base;
                }
            } else {
                SetActive(m_pLabelStatNow[i], bActive: false);
            }
        }
    }
    /// <summary>
    /// RefreshOptionData runs first; it writes placeholder text into the new-stat labels and
    /// updates the ticket state, and typed options then overwrite that text. A stat name turns
    /// yellow when its type changed, and the value turns yellow when its base changed. For example,
    /// Attack 20 becoming Attack 25 keeps the name white and colors 25.
    /// </summary>
    private void SetNewData() {
        RefreshOptionData();
        DB_EQUIPMENT_OPTION_DATA[] itemDefault = new_ItemInfo.m_DefaultOption;
        int iLevel = new_ItemInfo.m_Level;
        for (int i = 0; i < 3; i++) {
            byte bPrevType = prev_ItemDefault[i].m_Type;
            byte bNowType = itemDefault[i].m_Type;
            int iPrevBase = prev_ItemDefault[i].m_Base;
            int iNowBase = itemDefault[i].m_Base;
            string strValue = string.Empty;
            if (itemDefault[i].m_Type > 0) {
                SetActive(m_pLabelStatNew[i], bActive: true);
                strValue = ((bPrevType != bNowType) ? "[ffd429]" : "[FFFFFF]");
                strValue = strValue + DataManager.Instance().GetStatString(itemDefault[i].m_Type) + " : ";
                strValue += ((iPrevBase != iNowBase) ? "[ffd429]" : "[FFFFFF]");
                strValue += itemDefault[i].m_Base;
                if (itemDefault[i].m_Expand != 0 && iLevel != 0) {
                    strValue = strValue + "[1FFFFC] +" + itemDefault[i].m_Expand * iLevel;
                }
                m_pLabelStatNew[i].text = strValue;
            } else {
                SetActive(m_pLabelStatNew[i], bActive: false);
            }
        }
        if (UIManager.Instance().GetUI("InvenUI") is InvenUI invenUI) {
            invenUI.EquipItemUpdate();
        }
        if (UIManager.Instance().GetUI("CharacterInfoUI") is CharacterInfoUI characterInfoUI) {
            characterInfoUI.RefreshNowChInfo(true);
        }
    }
    /// <summary>
    /// Rank 14 or lower uses sprite IconHammer1 and material 3593, and rank 17 or higher uses
    /// IconHammer2 and material 3594. Ranks 15 and 16 set an empty sprite name and keep the earlier
    /// material. The shown price is 1 when at least one of the material is held, otherwise 0.
    /// </summary>
    private void RefreshOptionData() {
        EUserActionType refreshOption = EUserActionType.EUserActionType_EquipmentOptionChange_S;
        int iNeedPrice = 0;
        string strSpriteName = string.Empty;
        if ((int)curruntItemRank <= 14) {
            strSpriteName = "IconHammer1";
            refreshOption = EUserActionType.EUserActionType_EquipmentOptionChange_S;
            m_pCurruntItem = JCNetworkManager.Instance.GetItemMaterialInfo(3593);
            m_iPriceType = 3593;
        } else if ((int)curruntItemRank >= 17) {
            strSpriteName = "IconHammer2";
            refreshOption = EUserActionType.EUserActionType_EquipmentOptionChange_R;
            m_pCurruntItem = JCNetworkManager.Instance.GetItemMaterialInfo(3594);
            m_iPriceType = 3594;
        }
        for (int i = 0; i < 3; i++) {
            if (m_iOptionCount > i) {
                string strKey = $"Change_Option_{prev_ItemType[i]}";
                m_pLabelStatNew[i].text = DataManager.Instance().GetGameText(strKey);
            } else {
                m_pLabelStatNew[i].text = string.Empty;
            }
        }
        if (m_pCurruntItem != null) {
            ItemEtcData itemEtcData = DataManager.Instance().GetItemEtcData(m_pCurruntItem.m_TID);
            if (itemEtcData != null) {
                m_strItemName = itemEtcData.pItemName;
            }
            if (m_pCurruntItem.m_Count >= 1) {
                iNeedPrice = 1;
                m_iTicketCount++;
            }
        } else if (m_iTicketCount > 0 && m_strItemName != string.Empty) {
            string strMessage = string.Format(DataManager.Instance().GetGameText("Change_Option_Popup1"), m_strItemName);
            UIManager.Instance().OpenPopup(null, null, strMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            m_iTicketCount = 0;
        }
        m_pSpriteTicket.spriteName = strSpriteName;
        m_pSpriteTicket.MakePixelPerfect();
        m_pLabelPrice.text = iNeedPrice.ToString();
    }
    /// <summary>
    /// Before new data is stored, any result already in new_ItemInfo moves to prev_ItemInfo. On the
    /// first call new_ItemInfo has no options yet, so prev_ItemInfo keeps its default.
    /// </summary>
    public void SetNewOptionData(DB_EQUIPMENT_DATA newData) {
        if (new_ItemInfo.m_DefaultOption != null) {
            prev_ItemInfo.Set(new_ItemInfo);
        }
        new_ItemInfo.Set(newData);
    }
    public override bool CloseUI() {
        UIManager.Instance().RemoveUI("OptionChangeUI");
        return true;
    }
    /// <summary>
    /// Close and Confirm are ignored while the animation runs. RequestOptionChange applies the same
    /// check itself.
    /// </summary>
    public override void OnClick(UnityEngine.GameObject gs) {
        if (gs == null) {
            return;
        }
        if (gs.name == "CloseButton") {
            if (!m_bEvent) {
                CloseUI();
            }
        } else if (gs.name == "OptionChangeButton") {
            RequestOptionChange();
        } else if (gs.name == "ConfirmButton" && !m_bEvent) {
            CloseUI();
        }
    }
    /// <summary>
    /// Checks run in order: nothing is sent while animating, then a missing ticket record or a
    /// blocked item shows a popup, and only otherwise are the character ID and slot sent.
    /// </summary>
    private void RequestOptionChange() {
        if (!m_bEvent) {
            if (m_pCurruntItem == null) {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_Shortage_Ticket"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            } else if (m_bOptionChangeBlock) {
                string strMessage = DataManager.Instance().GetGameText("Change_Option_Popup2");
                UIManager.Instance().OpenPopup(null, null, strMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            } else {
                int iCharacterID = m_CharacterID;
                int iTargetSlot = m_EquipItemID;
                JCNetworkManager.Instance.SendEquipmentOptionChangeReq(OnResultOptionChange, iCharacterID, iTargetSlot);
            }
        }
    }
    /// <summary>
    /// Only success starts the animation. It resets the phase flag and timers, and plays the big
    /// light with the second sound on replays, or the option-change effect with the first sound on
    /// the first run. It also hides the back light until PlayEvent shows it again.
    /// </summary>
    private void OnResultOptionChange(short Error) {
        if (Error == 0) {
            m_bEvent = true;
            m_bSettingData = false;
            fDelay = 0f;
            fTime = 0f;
            if (m_bReplay) {
                CreateCloneEffect(m_pEffectLight_Big);
                SoundManager.Instance().PlayEffect("OPTION_CHANGE2", false);
            } else {
                CreateCloneEffect(m_pEffectOptionChange);
                SoundManager.Instance().PlayEffect("OPTION_CHANGE1", false);
            }
            // The cast uses Unity's object test, which is false for a destroyed object as well as
            // for null.
            if ((bool)(UnityEngine.Object)m_pEffectLight_Back) {
                SetActive(m_pEffectLight_Back, bActive: false);
            }
        }
    }
    /// <summary>
    /// The original stays as a template. The copy takes its parent, local position and scale and is
    /// then activated, since the template may be inactive. Returns null for a null template.
    /// </summary>
    private UnityEngine.GameObject CreateCloneEffect(UnityEngine.GameObject pOriginal) {
        if (pOriginal == null) {
            return null;
        }
        UnityEngine.GameObject gs = UnityEngine.Object.Instantiate(pOriginal);
        gs.transform.parent = pOriginal.transform.parent;
        gs.transform.localPosition = pOriginal.transform.localPosition;
        gs.transform.localScale = pOriginal.transform.localScale;
        gs.SetActive(value: true);
        return gs;
    }
}
