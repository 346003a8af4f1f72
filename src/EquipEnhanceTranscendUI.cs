/*
 * Drives the equipment transcendence screen: it loads an item either from a character's equipment
 * slots or from the inventory, offers up to four stone options, and previews the success rate,
 * gold cost and stat gain for the chosen stone. SetMainItem wires up the widgets by child name,
 * then calls SetItemInfo and Refresh, which in turn call RefreshSmithyButton, SetStat and
 * SetTranscendence. The fields hold the item state those methods share. A successful server reply
 * starts a timed effect through PlayEffect. Update counts that timer down, shakes the panel, then
 * shows the result effect chosen by SetSuccess and reloads the item. Update also re-checks every
 * frame whether the forge shortcut on the main button can be used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//==================================================================//
// Class : EquipEnhanceTranscendUI
//
// Equip/Enhance Transcendence UI
//
// create : 2013.04.16
//==================================================================//
public class EquipEnhanceTranscendUI : UIBase
{
    /// <summary>
    /// Sizes every per-stone array below; the slot indices 0 to 3 used by the smithy methods are
    /// checked against it.
    /// </summary>
    protected static int SMITHYBUTTONCOUNT = 4;
    /// <summary>
    /// When true, the item is read from m_pEquipUnit's equipment array using m_iItem as the slot;
    /// when false, m_iItem is looked up through the network manager's equipment inventory.
    /// </summary>
    public    bool m_bEqupedItem          = false;
    protected JCItemCharacter m_pEquipUnit;

    /// <summary>
    /// Either an equipment slot index (below 4) or an inventory lookup key, depending on
    /// m_bEqupedItem.
    /// </summary>
    protected int m_iItem = 0;
    protected int m_iItemGrade = 0;
    protected int m_iItemLevel = 0;
    /// <summary>
    /// Used as a bonus success rate on the same hundredths-of-a-percent scale as the table rates:
    /// it is added to iRateOfSuccess and divided by 10000 for the gauge.
    /// </summary>
    protected int m_iItemExp = 0;
    protected int m_iItemTID = 0;
    /// <summary>
    /// Stone item id of the current selection; 0 means no stone is selected, and SetTranscendence
    /// compares it with the slot's stone to toggle the choice.
    /// </summary>
    protected int m_iMaterialTID = 0;
    /// <summary>
    /// Last slot index passed to SetTranscendence, or -1; Refresh reapplies it after the item
    /// changes.
    /// </summary>
    protected int m_iSmityhID = -1;

    protected UIButton  m_pMyButton;
    protected GameObject[] m_pSmithyIcons = new GameObject[SMITHYBUTTONCOUNT];
    protected UIButton[] m_pSmithySelButtons = new UIButton[SMITHYBUTTONCOUNT];
    protected UISprite[] m_pSmithySelSprites = new UISprite[SMITHYBUTTONCOUNT];

    /// <summary>
    /// Per slot, the stone item id from the data tables and the quantity the player owns, filled by
    /// RefreshSmithyButton and compared with iRequiredItemCount.
    /// </summary>
    protected int[] m_iSmityhItems = new int[SMITHYBUTTONCOUNT];
    protected int[] m_iSmityhItemsCount = new int[SMITHYBUTTONCOUNT];

    protected UILabel m_pSuccessLabel;
    protected UILabel m_pBonusLabel;
    protected UILabel m_pFailedBonusLabel;
    protected UILabel m_pPayLabel;

    protected UILabel m_pTitleLabel;
    protected UILabel m_pNowGradeLabel;
    protected UILabel m_pNextGradeLabel;

    protected UILabel m_pTotalSuccessLabel;
    protected UISprite m_pTotalSuccessGuage;
    /// <summary>
    /// Full-rate width of the gauge, read once from the sprite's x scale; later rates scale from
    /// this value and never from the already-shrunk scale.
    /// </summary>
    protected float m_fTotalSuccessGuageWidth = 0.0f;

    protected UISprite m_pBaseSuccessGuage;
    protected float m_fBaseSuccessGuageWidth  = 0.0f;

    /// <summary>
    /// Table row for the current selection, or null; OnClick reads its gold cost and
    /// SetTranscendence reads its rates.
    /// </summary>
    protected TranscendenceItem m_pNow;
    protected UIButton             m_pEnhanceButton;

    /// <summary>
    /// Three stat rows: current values, next-level previews and their backing boxes, indexed by
    /// option slot.
    /// </summary>
    protected GameObject[] m_pObjectStat = new GameObject[3];
    protected GameObject[] m_pObjectNextStat = new GameObject[3];
    protected GameObject[] m_pObjectNextBox = new GameObject[3];
    /// <summary>
    /// Templates cloned by PlayEffect: slot 0 and 1 are the enchant effects, slot 2 the fade-out.
    /// </summary>
    protected GameObject[] m_pEffects = new GameObject[3];
    protected GameObject m_pFadeCamera;
    protected GameObject m_pAllObject;
    protected GameObject m_pSuccessEffect;
    protected GameObject m_pFailEffect;
    protected GameObject m_pClickEffect;
    protected GameObject m_pClickEffect2;
    protected UI2DEffect m_pMake2DEffect;
    protected GameObject m_pMake3DEffect;
    /// <summary>
    /// Seconds left in the result animation; while above zero, CloseUI refuses to close and Update
    /// runs the shake and reveal.
    /// </summary>
    protected float m_fEffectTime = 0.0f;
    /// <summary>
    /// Set through SetSuccess and read only when the timer in Update runs out, to pick the fail or
    /// success effect and sound.
    /// </summary>
    protected bool m_bSuccess;
    /// <summary>
    /// True when Refresh finds the item has reached its upgrade cap and the forge is available,
    /// which turns the main button into a forge shortcut.
    /// </summary>
    bool m_bEquipForgeLevel = false;
    /// <summary>
    /// Upgrade cap from the equipment table, set in SetMainItem; selection is refused once
    /// m_iItemLevel reaches it.
    /// </summary>
    int m_iEquipMaxLevel = 0;

    //==================================================================//
    //==================================================================//
    public override void Create()
    {
        base.Create();
    }
    /// <summary>
    /// Removes the result effects created when the animation ends, so they do not linger over
    /// another screen; the null checks let it run when nothing was created.
    /// </summary>
    public void DestroyMakeEffect()
    {
        if (m_pMake2DEffect != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pMake2DEffect);
            m_pMake2DEffect = null;
        }
        if (m_pMake3DEffect != null)
        {
            GameObject.Destroy(m_pMake3DEffect);
            m_pMake3DEffect = null;
        }
    }

    //==================================================================//
    //==================================================================//
    public override bool CloseUI()
    {
        // Closing is blocked while the animation timer runs, so the result effect and the reload
        // in Update are never skipped.
        if (m_fEffectTime > 0.0f)
            return false;

        // Both enhance screens are removed together, since the magic screen is opened from here
        // and keeps the same item.
        UIManager.Instance().RemoveUI("EquipEnhanceMagicUI");
        UIManager.Instance().RemoveUI("EquipEnhanceTranscendUI");
        InvenUI pInvenUI = (InvenUI)UIManager.Instance().GetUI("InvenUI");
        if (pInvenUI != null)
        {
            pInvenUI.SetActive(true);
            pInvenUI.RefreshEquip(false);
            // Reselects the inventory slot holding the item's uid; when it is not found (-1), the
            // first slot is used instead.
            int iSel = pInvenUI.GetFindSlot(pInvenUI.GetSelectItemUID());
            if (iSel < 0)
            {
                iSel = 0;
            }

            pInvenUI.SelectEquipSlot(iSel);
        }
        CharacterInfoUI pCharInfoUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");

        // With the forge screen open, character info is hidden; otherwise its item list is
        // re-sorted so it shows the item's new level.
        ForgeUI pForgeUI = UIManager.Instance().GetUI(ePopupType.ePopup_ForgeUI.ToString()) as ForgeUI;
        if(pForgeUI != null)
        {
            if (pCharInfoUI != null)
                pCharInfoUI.SetActive(false);
        }
        else
            if (pCharInfoUI != null)
                pCharInfoUI.RefreshItemList(pCharInfoUI.m_iEquipSortType, false);

        return true;
    }

    //==================================================================//
    //==================================================================//
    public void SetMainItem(int iItem, bool bEquipedItem = false, JCItemCharacter pServer = null)
    {
        // Stores the item source first, because SetItemInfo needs it to load the TID and level
        // that the panel setup and stone lookups below depend on.
        m_iItem = iItem;

        m_bEqupedItem = bEquipedItem;
        m_pEquipUnit = pServer;

        SetItemInfo();

        // Collected with inactive children included, so widgets that are currently hidden are
        // still found and cached by name.
        UISprite[] sprites = m_pParent.GetComponentsInChildren<UISprite>(true);
        UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>(true);
        Transform[] transforms = m_pParent.GetComponentsInChildren<Transform>(true);
        UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);

        var itemEquipDatas = DataManager.Instance().GetItemEquipData(m_iItemTID);

        // 연성 최대 레벨 UI표시
        m_iEquipMaxLevel = itemEquipDatas.iUpgradeMaxLevel;

        // The enhance panel caches the item icon button, and the smithy panel builds each stone
        // slot, which needs m_iItemTID already loaded.
        for (int i = 0; i < transforms.Length; i++)
        {
            if (transforms[i].name == "EnchancePanel")
                SetOwnItemUI(transforms[i].gameObject);
            else if (transforms[i].name == "SmithyPanel")
                SetSmithyItemUI(transforms[i].gameObject);
        }

        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].name == "SuccessLabel")
                m_pSuccessLabel = labels[i];
            else if (labels[i].name == "BonusLabel")
                m_pBonusLabel = labels[i];
            else if (labels[i].name == "FailedBonusLabel")
                m_pFailedBonusLabel = labels[i];
            else if (labels[i].name == "TotalBonusLabel")
                m_pTotalSuccessLabel = labels[i];
            else if (labels[i].name == "CountLabel")
            {
                m_pPayLabel = labels[i];
                m_pPayLabel.text = string.Empty;
            }
            else if (labels[i].name == "TitleLabel")
            {
                m_pTitleLabel = labels[i];
                if (itemEquipDatas != null)
                    m_pTitleLabel.text = itemEquipDatas.GetItemColorName();
            }
            else if (labels[i].name == "GradeLabel")
            {
                m_pNowGradeLabel = labels[i];
                // Both grade labels start at the current level; SetTranscendence raises the next
                // one by 1 while a valid stone is selected.
                m_pNowGradeLabel.text = m_iItemLevel.ToString();
            }
            else if (labels[i].name == "NextGradeLabel")
            {
                m_pNextGradeLabel = labels[i];
                m_pNextGradeLabel.text = m_iItemLevel.ToString();
            }
        }

        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == "BonusGuageBar")
            {
                m_pTotalSuccessGuage = sprites[i];
                // Widths are captured only while still zero, so calling SetMainItem again does not
                // take a gauge that an earlier rate already shrank as the full width.
                if (m_fTotalSuccessGuageWidth <= 0)
                    m_fTotalSuccessGuageWidth = m_pTotalSuccessGuage.transform.localScale.x;
            }
            else if (sprites[i].name == "TotalGuageBar")
            {
                m_pBaseSuccessGuage = sprites[i];
                if (m_fBaseSuccessGuageWidth <= 0)
                    m_fBaseSuccessGuageWidth = m_pBaseSuccessGuage.transform.localScale.x;
            }
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].name == "EnhanceButton")
            {
                m_pEnhanceButton = buttons[i];
            }
            else if (buttons[i].name == "MagicBlinButton")
            {
                buttons[i].gameObject.SetActive(false);
            }
        }

        int k = 0;
        for (int i = 0; i < transforms.Length; i++)
        {
            if (transforms[i].name == "Stat1")
                m_pObjectStat[0] = transforms[i].gameObject;
            else if (transforms[i].name == "Stat2")
                m_pObjectStat[1] = transforms[i].gameObject;
            else if (transforms[i].name == "Stat3")
                m_pObjectStat[2] = transforms[i].gameObject;
            else if (transforms[i].name == "NextStat1")
                m_pObjectNextStat[0] = transforms[i].gameObject;
            else if (transforms[i].name == "NextStat2")
                m_pObjectNextStat[1] = transforms[i].gameObject;
            else if (transforms[i].name == "NextStat3")
                m_pObjectNextStat[2] = transforms[i].gameObject;
            else if (transforms[i].name == "NextStatBox1")
                m_pObjectNextBox[0] = transforms[i].gameObject;
            else if (transforms[i].name == "NextStatBox2")
                m_pObjectNextBox[1] = transforms[i].gameObject;
            else if (transforms[i].name == "NextStatBox3")
                m_pObjectNextBox[2] = transforms[i].gameObject;
            else if (transforms[i].name == "EffFadeOut")
                m_pEffects[2] = transforms[i].gameObject;
            else if (transforms[i].name == "FadeCamera")
                m_pFadeCamera = transforms[i].gameObject;
            else if (transforms[i].name == "eff_equipment_enchant")
                m_pEffects[0] = transforms[i].gameObject;
            else if (transforms[i].name == "eff_clickenchant")
                m_pClickEffect = transforms[i].gameObject;
            else if (transforms[i].name == "eff_equip_button")
                m_pClickEffect2 = transforms[i].gameObject;
            else if (transforms[i].name == "eff_enchant")
                m_pEffects[1] = transforms[i].gameObject;
            else if (transforms[i].name == "eff_success")
            {
                // For the success and fail effects, only the Korean-language variants are kept
                // when the language is Korean, and only the plain variants otherwise.
                if (DataManager.Instance().m_eLanguageType != ELanguageType.ELanguageType_Korea)
                    m_pSuccessEffect = transforms[i].gameObject;
            }
            else if (transforms[i].name == "eff_fail")
            {
                if (DataManager.Instance().m_eLanguageType != ELanguageType.ELanguageType_Korea)
                    m_pFailEffect = transforms[i].gameObject;
            }
            else if (transforms[i].name == "eff_success_kor")
            {
                if (DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_Korea)
                    m_pSuccessEffect = transforms[i].gameObject;
            }
            else if (transforms[i].name == "eff_fail_kor")
            {
                if (DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_Korea)
                    m_pFailEffect = transforms[i].gameObject;
            }
            else if (transforms[i].name == "AllObject")
                m_pAllObject = transforms[i].gameObject;
        }

        // Tints the StatBox sprite inside each next-stat box with a fixed color; boxes that were
        // not found are skipped.
        for (int i = 0; i < 3; i++)
        {
            if (m_pObjectNextBox[i] == null)
                continue;

            UISprite[] pSpriteList = m_pObjectNextBox[i].GetComponentsInChildren<UISprite>(true);

            for (k = 0; k < pSpriteList.Length; k++)
            {
                if (pSpriteList[k].name == "StatBox")
                    SetColor(pSpriteList[k], new Color32(4, 67, 81, 255));
            }
        }

        // Fills the stone slots, stats, button and gauges from the data loaded above.
        Refresh();
    }
    public void PlayEffect()
    {
        // Starts a 3.3-second timer that Update counts down; the shake windows and the result
        // reveal in Update are timed against this value.
        m_fEffectTime = 3.3f;

        if (m_pFadeCamera != null)
            m_pFadeCamera.SetActive(true);

        for (int i = 0; i < 3; i++)
        {
            if (m_pEffects[i] == null)
                continue;

            // Clones each template under the same parent with the same scale and position, leaving
            // the template free to be cloned on later runs.
            GameObject pNew = (GameObject)GameObject.Instantiate(m_pEffects[i]);
            if (pNew != null)
            {
                pNew.transform.parent = m_pEffects[i].transform.parent;
                pNew.SetActive(true);
                pNew.transform.localScale = m_pEffects[i].transform.localScale;
                pNew.transform.localPosition = m_pEffects[i].transform.localPosition;
            }
        }
        // The click hints are hidden for the duration of the animation; SetTranscendence shows
        // m_pClickEffect again when a stone is selected.
        if (m_pClickEffect != null)
            m_pClickEffect.SetActive(false);

        if (m_pClickEffect2 != null)
            m_pClickEffect2.SetActive(false);

        SoundManager.Instance().PlayEffect("TRANSCENDENCE", false);
    }

    //==================================================================//
    //==================================================================//
    public void SetStat(bool bViewNextStat)
    {
        UILabel[] labels = null;
        // The three option rows come from the same source as SetItemInfo, equipped slot or
        // inventory item; when that source is missing, the newly allocated array is used as is.
        DB_EQUIPMENT_OPTION_DATA[] pDBData = new DB_EQUIPMENT_OPTION_DATA[3];
        if (m_bEqupedItem == true)
        {
            if (m_pEquipUnit != null && m_iItem < 4)
                pDBData = m_pEquipUnit.m_Equipment[m_iItem].m_DefaultOption;
        }
        else
        {
            JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
            if (pItem != null)
                pDBData = pItem.m_DefaultOption;
        }
        // Counts only the non-empty options, so the label suffix follows display order: the second
        // filled option looks for SLabel2 and StatLabel2 whatever its slot.
        int index = 1;
        for (int i = 0; i < 3; i++)
        {
            // An option type of 0 marks an empty slot; both its current and preview rows are
            // hidden.
            if (pDBData[i].m_Type == 0)
            {
                SetActive(m_pObjectStat[i], false);
                SetActive(m_pObjectNextStat[i], false);
            }
            else
            {
                SetActive(m_pObjectStat[i], true);
                labels = m_pObjectStat[i].GetComponentsInChildren<UILabel>(true);
                for (int k = 0; k < labels.Length; k++)
                {
                    if (labels[k].name == "SLabel" + index)
                    {
                        labels[k].text = DataManager.Instance().GetStatString(pDBData[i].m_Type);
                    }

                    if (labels[k].name == "StatLabel" + index)
                    {
                        // Shows the base value plus the level bonus, m_Expand times the level;
                        // base 100, expand 5 at level 3 shows 100 then +15.
                        labels[k].text = pDBData[i].m_Base.ToString() + "[1FFFFC] +" + pDBData[i].m_Expand * m_iItemLevel;
                    }
                }
                if (bViewNextStat == true)
                {
                    SetActive(m_pObjectNextStat[i], true);
                    labels = m_pObjectNextStat[i].GetComponentsInChildren<UILabel>(true);
                    for (int k = 0; k < labels.Length; k++)
                    {
                        if (labels[k].name == "NextStatLabel" + index)
                        {
                            // The preview is the bonus one level up; with expand 5 at level 3 it
                            // reads +20.
                            labels[k].text = "+" + pDBData[i].m_Expand * (m_iItemLevel + 1);
                        }
                    }
                }
                else
                {
                    SetActive(m_pObjectNextStat[i], false);
                }
                // At most three labelled options are filled; the loop stops once the suffix passes
                // 3.
                index++;
                if (index > 3)
                    break;
            }
        }
    }

    //==================================================================//
    //==================================================================//
    public void SetOwnItemUI(GameObject pObj)
    {
        // Only the ItemButton1 button is kept; Refresh draws the item icon on it.
        if (pObj == null)
            return;

        int index = 0;
        UIButton[] buttons = pObj.GetComponentsInChildren<UIButton>(true);

        for (index = 0; index < buttons.Length; index++)
        {
            if (buttons[index].name == "ItemButton1")
                m_pMyButton = buttons[index];
        }
    }

    //==================================================================//
    //==================================================================//
    public void SetSmithyItemUI(GameObject pObj)
    {
        // Maps the child objects named Smithy1 to Smithy4 to slots 0 to 3; other children get -1
        // and are ignored.
        if (pObj == null)
            return;
        int index = 0;
        int myIndex = -1;
        Transform[] transforms = pObj.GetComponentsInChildren<Transform>(true);

        for (index = 0; index < transforms.Length; index++)
        {
            myIndex = -1;
            if (transforms[index].name == "Smithy1")
                myIndex = 0;
            else if (transforms[index].name == "Smithy2")
                myIndex = 1;
            else if (transforms[index].name == "Smithy3")
                myIndex = 2;
            else if (transforms[index].name == "Smithy4")
                myIndex = 3;

            if (myIndex != -1)
                SetSmityButtonUI(transforms[index].gameObject, myIndex);
        }
    }
    public void SetSmityButtonUI(GameObject pObj, int iIndex)
    {
        // Out-of-range slots are ignored, so the per-slot arrays are never indexed beyond
        // SMITHYBUTTONCOUNT.
        if (iIndex < 0 || iIndex >= SMITHYBUTTONCOUNT)
            return;
        var itemEquipData = DataManager.Instance().GetItemEquipData(m_iItemTID);

        // The stone for each slot depends on the slot index and on the equipment's rarity and
        // upgrade type.
        m_iSmityhItems[iIndex] = DataManager.Instance().GetSmithyStone(iIndex, itemEquipData.iRare, itemEquipData.iUpgradeType);

        var itemData = DataManager.Instance().GetItemData(m_iSmityhItems[iIndex]);

        // A slot whose stone has no item data is hidden and keeps no widget references, so later
        // refreshes skip it through the null icon check.
        if (itemData == null)
        {
            SetActive(pObj, false);
            return;
        }

        UILabel[] labels = pObj.GetComponentsInChildren<UILabel>(true);
        UIButton[] buttons = pObj.GetComponentsInChildren<UIButton>(true);
        Transform[] transforms = pObj.GetComponentsInChildren<Transform>(true);
        int index = 0;
        int j = 0;

        for (index = 0; index < buttons.Length; index++)
        {
            if (buttons[index].name == "SelectButton")
                m_pSmithySelButtons[iIndex] = buttons[index];
        }
        for (index = 0; index < transforms.Length; index++)
        {
            if (transforms[index].name == "ItemIcon")
            {
                m_pSmithyIcons[iIndex] = transforms[index].gameObject;

                UISprite[] pSpriteList = m_pSmithyIcons[iIndex].GetComponentsInChildren<UISprite>(true);

                for (j = 0; j < pSpriteList.Length; j++)
                {
                    if (pSpriteList[j].name == "SelectSprite")
                    {
                        m_pSmithySelSprites[iIndex] = pSpriteList[j];
                        // The selection highlight starts hidden; SetTranscendence turns it on only
                        // for the selected slot.
                        m_pSmithySelSprites[iIndex].gameObject.SetActive(false);
                    }
                }
            }
        }


        for (index = 0; index < labels.Length; index++)
        {
            if (labels[index].name == "StoneNameLabel")
            {
                if (itemData != null)
                    labels[index].text = itemData.pItemName;
            }
            else if (labels[index].name == "StoneInfoLabel")
            {
                if (itemData != null)
                    labels[index].text = itemData.pItemDescription;
            }
        }

        // Fills the slot's icon, quantity label and disabled state once its widgets are cached.
        RefreshSmithyButton(iIndex);
    }

    //==================================================================//
    //==================================================================//
    public void Refresh()
    {
        int index = 0;
        // Stone counts are reloaded first, because the selection check at the end compares them
        // with the required count.
        for (index = 0; index < SMITHYBUTTONCOUNT; index++)
        {
            RefreshSmithyButton(index);
        }

        Transform[] transforms = m_pParent.GetComponentsInChildren<Transform>(true);
        for (index = 0; index < transforms.Length; index++)
        {
            // Only the first two slots are shown or hidden here, according to whether a table row
            // exists for the next level with that slot's stone.
            if (transforms[index].name == "Smithy1")
            {
                if (GetNowTranscendenceInfo(0) != null)
                    SetActive(transforms[index], true);
                else
                    SetActive(transforms[index], false);
            }
            else if (transforms[index].name == "Smithy2")
            {
                if (GetNowTranscendenceInfo(1) != null)
                    SetActive(transforms[index], true);
                else
                    SetActive(transforms[index], false);
            }
        }

        // Redraws the item icon with the level loaded by SetItemInfo.
        if (m_pMyButton != null)
            SetIconUI(m_iItemTID, m_pMyButton.gameObject, m_iItemLevel);

        // Set Stat UI
        SetStat(false);

        JCItemEquip itemEquipServerPacket = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);

        var itemEquipData = DataManager.Instance().GetItemEquipData(m_iItemTID);

        int iLevel = 0;

        if (itemEquipServerPacket != null)
            iLevel = itemEquipServerPacket.m_Level;

        int iMaxLevel = 0;

        if (itemEquipData != null)
            iMaxLevel = itemEquipData.iUpgradeMaxLevel;

        
        // The forge shortcut is offered when the forge accepts this equipment and its inventory
        // level has reached the cap; the button label then switches to the forge text.
        if (DataManager.Instance().CheckForgeIn(itemEquipData) && m_iEquipMaxLevel <= iLevel)
        {
            m_bEquipForgeLevel = true;

            UISprite sprite = m_pEnhanceButton.GetComponentInChildren<UISprite>();
            UILabel label = m_pEnhanceButton.GetComponentInChildren<UILabel>();

            sprite.spriteName = "BtnEnhanceGo";
            label.text = DataManager.Instance().GetGameText("FORGE_MENU_MAKE");
        }
        else
        {
            m_bEquipForgeLevel = false;

            UISprite sprite = m_pEnhanceButton.GetComponentInChildren<UISprite>();
            UILabel label = m_pEnhanceButton.GetComponentInChildren<UILabel>();

            label.text = DataManager.Instance().GetGameText("Absorb");
        }

        // Refresh passes the stored slot to SetTranscendence twice. If that slot was selected, the
        // first call toggles it off, and the second reselects it only when the item is below the
        // cap, a row exists and enough stones are owned.
        int iSmithy = m_iSmityhID;
        SetTranscendence(iSmithy);

        if (iSmithy >= 0)
        {
            TranscendenceItem pInfo = GetNowTranscendenceInfo(iSmithy);

            if ((m_iItemLevel < m_iEquipMaxLevel) && (pInfo != null) && (m_iSmityhItemsCount[iSmithy] >= pInfo.iRequiredItemCount))
            {
                SetTranscendence(iSmithy);
            }
        }
    }

    //==================================================================//
    //==================================================================//
    public void RefreshSmithyButton(int iItemCount)
    {
        // The argument is a slot index, not a count; out-of-range or unbuilt slots are skipped.
        if (iItemCount < 0 || iItemCount >= SMITHYBUTTONCOUNT)
            return;
        if (m_pSmithyIcons[iItemCount] == null)
            return;

        var itemEquipData = DataManager.Instance().GetItemEquipData(m_iItemTID);

        m_iSmityhItems[iItemCount] = DataManager.Instance().GetSmithyStone(iItemCount, itemEquipData.iRare, itemEquipData.iUpgradeType);

        // The owned count is reset to 0 before any early return, so a slot that fails a lookup
        // below counts as having no stones.
        m_iSmityhItemsCount[iItemCount] = 0;
        if (m_iSmityhItems[iItemCount] <= 0)
        {
            m_pSmithyIcons[iItemCount].gameObject.SetActive(false);
        }
        else
        {
            var itemData = DataManager.Instance().GetItemData(m_iSmityhItems[iItemCount]);

            JCItemMaterial itemMaterial = JCNetworkManager.Instance.GetItemMaterialInfo(m_iSmityhItems[iItemCount]);

            if (itemData == null)
                return;

            Dictionary<int, TranscendenceItem> sTranscendences = DataManager.Instance().GetTranscendenceDic();

            TranscendenceItem pInfo = null;
            // At the cap the lookup uses the cap itself, so quantities stay visible: with a cap of
            // 10 at level 10 the next level 11 becomes 10.
            int iNextLevel = m_iItemLevel + 1;

            if (iNextLevel == m_iEquipMaxLevel + 1)
                iNextLevel = m_iEquipMaxLevel;

            foreach (TranscendenceItem trancInfo in sTranscendences.Values)
            {
                // A row matches on target level, equipment rarity and required stone; the first
                // match is used.
                if (trancInfo.iGrade == iNextLevel && trancInfo.iEquipItemGrade == m_iItemGrade && itemData.iID == trancInfo.iRequiredItem)
                {
                    pInfo = trancInfo;
                    break;
                }
            }

            if (pInfo == null)
                return;

            // The count stays 0 when the player has no material entry for this stone.
            if(itemMaterial != null)
                m_iSmityhItemsCount[iItemCount] = itemMaterial.m_Count;

            SetIconUI(m_iSmityhItems[iItemCount], m_pSmithyIcons[iItemCount].gameObject, 0, 0, 0, m_iSmityhItemsCount[iItemCount]);

            UILabel[] labels = m_pSmithyIcons[iItemCount].GetComponentsInChildren<UILabel>(true);
            int i = 0;
            for (i = 0; i < labels.Length; i++)
            {
                if (labels[i].name == "QuantityLabel")
                {
                    labels[i].text = m_iSmityhItemsCount[iItemCount] + "/" + pInfo.iRequiredItemCount;
                }
            }

            UISprite[] pSpriteList = m_pSmithyIcons[iItemCount].GetComponentsInChildren<UISprite>(true);

            for (i = 0; i < pSpriteList.Length; i++)
            {
                if (pSpriteList[i].name == "DisableSprite")
                {
                    // The disabled overlay hides only when the owned count reaches the required
                    // count; 3 of 5 stays covered, 5 of 5 does not.
                    if (m_iSmityhItemsCount[iItemCount] >= pInfo.iRequiredItemCount)
                    {
                        pSpriteList[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        pSpriteList[i].gameObject.SetActive(true);
                    }
                }
            }
        }

    }

    //==================================================================//
    //==================================================================//
    public void SetItemInfo()
    {
        // Reads TID, level and experience from the same source as GetItemInfo; when that source is
        // missing, the previous values stay unchanged.
        if (m_bEqupedItem == true)
        {
            if (m_pEquipUnit == null || m_iItem >= 4)
                return;
            m_iItemTID = m_pEquipUnit.m_Equipment[m_iItem].m_TID;
            m_iItemLevel = m_pEquipUnit.m_Equipment[m_iItem].m_Level;
            m_iItemExp = m_pEquipUnit.m_Equipment[m_iItem].m_EXP;
        }
        else
        {
            JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
            if (pItem == null)
                return;
            m_iItemTID = pItem.m_TID;
            m_iItemLevel = pItem.m_Level;
            m_iItemExp = pItem.m_EXP;
        }
        var itemEquipData = DataManager.Instance().GetItemEquipData(m_iItemTID);

        if (itemEquipData != null)
        {
            m_iItemGrade = itemEquipData.iRare;
            if (m_pTitleLabel != null)
            {
                if(m_iItemLevel>0)
                    m_pTitleLabel.text = itemEquipData.GetItemColorName() + " [1FFFFC]+" + m_iItemLevel;
                else
                    m_pTitleLabel.text = itemEquipData.GetItemColorName();
            }
        }

        if (m_pNowGradeLabel != null)
            m_pNowGradeLabel.text = m_iItemLevel.ToString();

        if (m_pNextGradeLabel != null)
            m_pNextGradeLabel.text = m_iItemLevel.ToString();
    }

    //==================================================================//
    //==================================================================//
    public TranscendenceItem GetNowTranscendenceInfo(int iSmityhID)
    {
        // Unlike RefreshSmithyButton, the lookup uses level plus one without a clamp, so at the
        // cap no row matches and null is returned.
        if (iSmityhID < 0 || iSmityhID >= SMITHYBUTTONCOUNT)
            return null;

        Dictionary<int, TranscendenceItem> sTranscendences = DataManager.Instance().GetTranscendenceDic();

        foreach (TranscendenceItem pInfo in sTranscendences.Values)
        {
            if ((pInfo.iGrade == m_iItemLevel + 1) && 
                (pInfo.iEquipItemGrade == m_iItemGrade) && 
                (m_iSmityhItems[iSmityhID] == pInfo.iRequiredItem))
            {
                return pInfo;
            }
        }

        return null;
        
    }

    //==================================================================//
    //==================================================================//
    public void SetTranscendence(int iSmityhID)
    {
        // The stored slot is set before the toggle below, so it keeps the slot even when the
        // choice is cleared.
        m_iSmityhID = iSmityhID;

        // A negative slot clears the stone; a different stone selects it; the same stone again
        // toggles the selection off, and -1 then makes the row lookup return null.
        if (iSmityhID < 0)
        {
            m_iMaterialTID = 0;
        }
        else if (m_iMaterialTID != m_iSmityhItems[iSmityhID])
        {
            m_iMaterialTID = m_iSmityhItems[iSmityhID];
        }
        else
        {
            m_iMaterialTID = 0;
            iSmityhID = -1;
        }

        Dictionary<int, TranscendenceItem> sTranscendences = DataManager.Instance().GetTranscendenceDic();

        m_pNow = GetNowTranscendenceInfo(iSmityhID);

        float fRate = 0;

        if (m_pNow != null)
        {
            // Combined rate from the bonus plus the base rate, in ten-thousandths and capped at 1;
            // bonus 1500 and base 3000 give 0.45, so a 200-wide gauge becomes 90.
            fRate = (float)(m_iItemExp + m_pNow.iRateOfSuccess) / 10000.0f;

            if (fRate > 1.0f)
                fRate = 1.0f;

            // A zero-width result hides the gauge instead of scaling it to nothing.
            if (m_fBaseSuccessGuageWidth * fRate == 0)
            {
                m_pBaseSuccessGuage.gameObject.SetActive(false);
            }
            else
            {
                m_pBaseSuccessGuage.gameObject.SetActive(true);
                m_pBaseSuccessGuage.transform.localScale = new Vector3(m_fBaseSuccessGuageWidth * fRate, m_pBaseSuccessGuage.transform.localScale.y, m_pBaseSuccessGuage.transform.localScale.z);
            }

            // This gauge shows the stone's base rate alone, so with the same numbers it becomes 60
            // of 200.
            if (m_fTotalSuccessGuageWidth * ((float)m_pNow.iRateOfSuccess / 10000.0f) == 0)
            {
                m_pTotalSuccessGuage.gameObject.SetActive(false);
            }
            else
            {
                m_pTotalSuccessGuage.gameObject.SetActive(true);
                m_pTotalSuccessGuage.transform.localScale = new Vector3(m_fTotalSuccessGuageWidth * ((float)m_pNow.iRateOfSuccess / 10000.0f), m_pTotalSuccessGuage.transform.localScale.y, m_pTotalSuccessGuage.transform.localScale.z);
            }
            // The percentage text is capped at 10000, so it never reads above 100.
            if (m_iItemExp == 0)
                m_pTotalSuccessLabel.text = GetRateString(Math.Min(m_pNow.iRateOfSuccess, 10000)) + "%";
            else
                m_pTotalSuccessLabel.text = GetRateString(Math.Min(m_iItemExp + m_pNow.iRateOfSuccess, 10000)) + "%";

            m_pSuccessLabel.text = DataManager.Instance().GetGameText("ENHANCE_BASICRATE") + " " + GetRateString(m_pNow.iRateOfSuccess) + "%";
            m_pBonusLabel.text = DataManager.Instance().GetGameText("ENHANCE_ADDRATE") + " " + GetRateString(m_iItemExp) + "%";

            string _str = DataManager.Instance().GetGameText("ENHANCE_SAVERATE2");
            if (_str != null)
                m_pFailedBonusLabel.text = string.Format(_str, GetRateString(m_pNow.iProbaiity));

            m_pPayLabel.text = m_pNow.iGoldAmmount.ToString();

            if(m_pEnhanceButton != null)
            {
                // The button is enabled and recolored only when its state changes, which skips
                // repeated updates.
                if (!m_pEnhanceButton.enableButton)
                {
                    m_pEnhanceButton.EnableButton(true);

                    m_pEnhanceButton.UpdateColor(true, true);
                }
            }

            // Set Stat UI
            SetStat(true);

            if (m_pNextGradeLabel != null)
                m_pNextGradeLabel.text = (m_iItemLevel + 1).ToString();

            if (m_pClickEffect != null)
                m_pClickEffect.SetActive(true);
        }
        else
        {
            // With no stone chosen, only the item's bonus rate fills the gauge, and the base-rate
            // gauge and cost are cleared.
            fRate = (float)m_iItemExp / 10000.0f;

            if (fRate > 1.0f)
                fRate = 1.0f;

            if (m_fBaseSuccessGuageWidth * fRate == 0)
            {
                m_pBaseSuccessGuage.gameObject.SetActive(false);
            }
            else
            {
                m_pBaseSuccessGuage.gameObject.SetActive(true);
                m_pBaseSuccessGuage.transform.localScale = new Vector3(m_fBaseSuccessGuageWidth * fRate, m_pBaseSuccessGuage.transform.localScale.y, m_pBaseSuccessGuage.transform.localScale.z);
            }
            m_pTotalSuccessGuage.gameObject.SetActive(false);
            m_pTotalSuccessLabel.text = GetRateString(Math.Min(m_iItemExp, 10000)) + "%";
            m_pSuccessLabel.text = DataManager.Instance().GetGameText("ENHANCE_BASICRATE");
            m_pBonusLabel.text = DataManager.Instance().GetGameText("ENHANCE_ADDRATE") + " " + GetRateString(m_iItemExp) + "%";
            m_pFailedBonusLabel.text = DataManager.Instance().GetGameText("ENHANCE_SAVERATE");
            m_pPayLabel.text = string.Empty;

            if (m_pEnhanceButton != null)
            {
                if (m_pEnhanceButton.enableButton)
                {
                    m_pEnhanceButton.EnableButton(false);

                    m_pEnhanceButton.UpdateColor(false, true);
                }
            }

            // Set Stat UI
            SetStat(false);

            if (m_pNextGradeLabel != null)
                m_pNextGradeLabel.text = m_iItemLevel.ToString();

            if (m_pClickEffect != null)
                m_pClickEffect.SetActive(false);
        }
        // Only the slot being shown with a valid row is highlighted; every other slot is cleared,
        // including after a toggle-off.
        for (int i = 0; i < SMITHYBUTTONCOUNT; i++)
        {
            if (m_pSmithySelSprites[i] == null)
                continue;

            if (m_pNow != null && i == iSmityhID)
                m_pSmithySelSprites[i].gameObject.SetActive(true);
            else
                m_pSmithySelSprites[i].gameObject.SetActive(false);
        }

    }

    //==================================================================//
    //==================================================================//
    public string GetRateString(int iRate)
    {
        // Turns a hundredths value into percent text: 1200 gives "12" and 1250 gives "12.50".
        if (iRate % 100 == 0)
            return (iRate / 100).ToString();

        return (iRate / 100).ToString() + "." + (iRate % 100);
    }

    //==================================================================//
    //==================================================================//
    public bool GetItemInfo(out int iTID, out int iLevel, out int iEXP)
    {
        // All outputs are zeroed first, so callers get 0 values along with the false return when
        // the item source is missing.
        iTID = 0;
        iLevel = 0;
        iEXP = 0;

        if (m_bEqupedItem == true)
        {
            if (m_pEquipUnit == null || m_iItem >= 4)
                return false;
            iTID = m_pEquipUnit.m_Equipment[m_iItem].m_TID;
            iLevel = m_pEquipUnit.m_Equipment[m_iItem].m_Level;
            iEXP = m_pEquipUnit.m_Equipment[m_iItem].m_EXP;
        }
        else
        {
            JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
            if (pItem == null)
                return false;
            iTID = pItem.m_TID;
            iLevel = pItem.m_Level;
            iEXP = pItem.m_EXP;
        }
        return true;
    }

    //==================================================================//
    //==================================================================//
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;

        int index = 0;
        // Clicks are ignored while IsTip reports true.
        if (IsTip())
            return;



        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "MagicBlinButton")
        {
            DestroyMakeEffect();
            EquipEnhanceMagicUI pMagicUI = (EquipEnhanceMagicUI)UIManager.Instance().GetUI("EquipEnhanceMagicUI");
            if (pMagicUI == null)
            {
                UIManager.Instance().AddUI("EquipEnhanceMagicUI", OnEquipEnhanceMagicUI, 0);
            }
            else
            {
                pMagicUI.SetActive(true);
                pMagicUI.SetMainItem(m_iItem, m_bEqupedItem, m_pEquipUnit);
                pMagicUI.SetExpand();
                SetActive(false);
            }
        }

        // Checks the stone buttons after the named buttons, so the close or magic button still
        // falls through to this loop.
        for (index = 0; index < m_pSmithySelButtons.Length; index++)
        {
            if (m_pSmithySelButtons[index] == null)
                continue;

            if (m_pSmithySelButtons[index].gameObject == gs)
            {
                TranscendenceItem pInfo = GetNowTranscendenceInfo(index);

                // Selection is refused at the level cap or when no table row exists for this
                // stone.
                if ((m_iItemLevel >= m_iEquipMaxLevel) || (pInfo == null))
                {
                    string _str = DataManager.Instance().GetGameText("EErrorType_EquipmentEXPShortage");
                    UIManager.Instance().OpenPopup(null, null, _str, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                    return;
                }

                if (m_iSmityhItemsCount[index] < pInfo.iRequiredItemCount)
                {
                    string _str = DataManager.Instance().GetGameText("EErrorType_TranscendenceShortage");
                    UIManager.Instance().OpenPopup(null, null, _str, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                    return;
                }

                // A second click on the same slot deselects it through the toggle in
                // SetTranscendence.
                SetTranscendence(index);

                return;
            }
        }

        if (m_pEnhanceButton != null && gs == m_pEnhanceButton.gameObject)
        {
            // At the forge level the main button opens the forge for this item instead, but only
            // for unequipped items; an equipped one gets a popup asking to unequip it first.
            if (m_bEquipForgeLevel)
            {
                if (m_bEqupedItem)
                {
                    string _str = DataManager.Instance().GetGameText("Equip_Unequipfirst");
                    UIManager.Instance().OpenPopup(null, null, _str, ePopupType.ePopup_Basic, ePopupButtonType.eOK);

                    return;
                }

                UIManager.Instance().AddUI(ePopupType.ePopup_ForgeUI.ToString(), OnForgeUI, m_iItem);
            }
            else if (m_pNow != null)
            {
                // With a stone selected, a gold balance below the row's cost opens the
                // not-enough-money popup.
                if (GameMoney.Instance().GamePoint < m_pNow.iGoldAmmount)
                {
                    UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2004);
                    return;
                }
            }
        }
    }
    //==================================================================//
    //==================================================================//
    public void OnEquipEnhanceMagicUI(UIBase pUI, int iSel)
    {
        ((EquipEnhanceMagicUI)pUI).SetMainItem(m_iItem, m_bEqupedItem, m_pEquipUnit);
        ((EquipEnhanceMagicUI)pUI).SetExpand();
        // Hides this screen once the magic screen has been given the same item.
        SetActive(false);
    }

    //==================================================================//
    //==================================================================//
    public void SetEquipEnhanceNormalCamera()
    {
    }

    //==================================================================//
    //==================================================================//
    public void SetEquipEnhanceMagicCamera()
    {
    }

    //==================================================================//
    //==================================================================//
    public void OnTranscendnce(short sError)
    {
        // A non-zero error code skips the effect; success starts the animation and refreshes the
        // character info.
        if (sError != 0)
            return;

        PlayEffect();

        CharacterInfoUI pCharInfoUI = UIManager.Instance().GetUI(ePopupType.ePopup_CharacterInfoUI.ToString()) as CharacterInfoUI;
        if(pCharInfoUI != null)
        {
            pCharInfoUI.RefreshNowChInfo(true);
        }
    }

    //==================================================================//
    //==================================================================//
    public void SetSuccess(bool bSuccess)
    {
        // Must be called before the animation timer runs out, since Update reads the flag only at
        // that moment.
        m_bSuccess = bSuccess;
    }

    //==================================================================//
    //==================================================================//
    public override bool Update()
    {
        // The timer runs only after PlayEffect sets it; each frame subtracts the frame time.
        if (m_fEffectTime > 0)
        {
            m_fEffectTime -= Time.deltaTime;

            if (m_fEffectTime <= 0.0f)
            {
                m_fEffectTime = 0.0f;

                GameObject pObj = null;

                // A fail also creates a 2D effect, stored so DestroyMakeEffect can remove it.
                if (!m_bSuccess)
                {
                    UI2DEffect pEffect = UIManager.Instance().Create2DEffect("FxEenchant_fail", true);
                    if (pEffect != null)
                    {
                        UIManager.Instance().SetUI2DEffectPos(pEffect, new Vector3(-1991.285f, -2999.827f, -100.0f));
                        m_pMake2DEffect = pEffect;
                    }
                    pObj = m_pFailEffect;

                    SoundManager.Instance().PlayEffect("TRANSCENDENCE_FAIL", false);
                }
                else
                {
                    pObj = m_pSuccessEffect;

                    SoundManager.Instance().PlayEffect("TRANSCENDENCE_SUCCESS", false);
                }

                // The result template is cloned the same way as in PlayEffect, and the clone is
                // kept for DestroyMakeEffect.
                if (pObj != null)
                {
                    GameObject pNew = (GameObject)GameObject.Instantiate(pObj);

                    if (pNew != null)
                    {
                        pNew.transform.parent = pObj.transform.parent;
                        pNew.SetActive(true);
                        pNew.transform.localScale = pObj.transform.localScale;
                        pNew.transform.localPosition = pObj.transform.localPosition;
                    }
                    m_pMake3DEffect = pNew;
                }

                if (m_pFadeCamera != null)
                    m_pFadeCamera.SetActive(false);

                // Reloads the item after the animation, so the new level and rates appear only
                // once the result is revealed.
                SetItemInfo();
                Refresh();

                if (m_pAllObject != null)
                    m_pAllObject.transform.localPosition = Vector3.zero;
            }
            else if (m_pAllObject != null)
            {
                // Shakes the panel during two short windows, with 2.75 to 2.65 and 1.88 to 1.78
                // seconds left, offsetting it by a random point within 10 units; outside them it
                // stays at the origin.
                if ((m_fEffectTime <= 2.75f && m_fEffectTime >= 2.65f) || (m_fEffectTime <= 1.88f && m_fEffectTime >= 1.78f))
                    m_pAllObject.transform.localPosition = Vector3.zero + (UnityEngine.Vector3)UnityEngine.Random.insideUnitSphere * 10;
                else
                    m_pAllObject.transform.localPosition = Vector3.zero;
            }
        }

        #region Compare Forge Level
        // While the forge shortcut is shown, the button and its hint are enabled only when the
        // player level reaches the forge benefit's start level; this is re-checked every frame.
        int iForgeLimitLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Forge);

        if (m_bEquipForgeLevel)
        {
            if (JCNetworkManager.Instance.GetLV() >= iForgeLimitLevel)
            {
                SetEnabled(m_pEnhanceButton, true, true);

                SetActive(m_pClickEffect2, true);
            }
            else
            {
                SetEnabled(m_pEnhanceButton, false, true);

                SetActive(m_pClickEffect2, false);
            }
        }
        #endregion
        return base.Update();
    }

    public override void SetActive(bool bActive)
    {
        // Hides both click hints whenever the screen is deactivated, so they do not stay visible
        // on top of other screens.
        if(!bActive)
        {
            if(m_pClickEffect != null)
            {
                m_pClickEffect.gameObject.SetActive(false);
            }
            if(m_pClickEffect2 != null)
            {
                m_pClickEffect2.gameObject.SetActive(false);
            }
        }

        base.SetActive(bActive);
    }

    public void OnForgeUI(UIBase pUI, int iSel)
    {
        // Closes the inventory, hands the forge screen the selection, then closes this screen,
        // which also removes the magic screen.
        UIBase ui = UIManager.Instance().GetUI(ePopupType.ePopup_InvenUI.ToString());

        if (ui != null)
            ui.CloseUI();

        ((ForgeUI)pUI).SelectEquipComplete(iSel, false);
        // CloseUI returns early while the animation timer is still running.
        this.CloseUI();
    }
}
