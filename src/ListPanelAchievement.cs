/*
 * Keeps one achievement record per row of a scrolling list and writes it onto that row's widgets.
 * Callers run ResetUICount to size the rows and rebuild the records, fill each row with SetInfo
 * and each column with SetIcon, then call Update repeatedly with the owning UI. Update creates
 * missing row panels one per call. It shows rows whose Y position falls in a fixed band and fills
 * their labels, sprites, textures and buttons from the stored record. Rows that leave the band are
 * hidden and their icon-loaded flags are reset, so their textures are applied again when they come
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data for one list row. The array fields are indexed by column and allocated by ResetUICount with
/// m_iIconCnt entries. The achievement fields hold one value per row and are shared by every
/// column.
/// </summary>
public class AchievementItemInfo
{
    public ItemBase[] pItemBase = null;
    public string[] sIconPath = null;
    public string[] sName = null;
    public int[] iButtonType = null;
    public int[] iLevel = null;
    public int[] iRare = null;
    public int[] iGrade = null;
    public int[] iNumber = null;
    public AchievementData pAchievementData = null;
    public EAchievementMainType iAchievementMainType = 0;
    /// <summary>
    /// Update uses this pair for the "curr/max" text, for the gauge fill ratio and for the
    /// completion checks.
    /// </summary>
    public long iAchievementCurr = 0L;
    public long iAchievementMax = 0L;
    /// <summary>
    /// Controls whether the row's "NewImg" sprite is shown.
    /// </summary>
    public bool bIsGo = false;
    public bool bBeforeActive = false;
};
public class ListPanelAchievement : DragPanel
{
    protected int m_iType = 0;
    /// <summary>
    /// Number of rows, which is the item count divided by the icon count per row, rounded up.
    /// </summary>
    protected int m_iRow = 0;
    /// <summary>
    /// Total item count. Update hides every button whose flat index (row times icon count plus
    /// column) is this value or higher.
    /// </summary>
    protected int m_iNumber = 0;
    protected int m_iSelectSlot = 0;
    /// <summary>
    /// One record per row, using the same row index as m_Panels.
    /// </summary>
    protected List<AchievementItemInfo> m_pItemInfo = new List<AchievementItemInfo>();

    /// <summary>
    /// Must run before SetInfo or SetIcon, because it clears m_pItemInfo and creates new records.
    /// With m_iIconCnt at 3, an iNumber of 7 gives 7/3 = 2 with remainder 1, so 3 rows. An iNumber
    /// of 0 gives no rows. m_iIconCnt must not be zero, since it is an integer divisor.
    /// </summary>
    public void ResetUICount(int iNumber, bool bCreateUIForce = true)
    {
        m_iNumber = iNumber;

        m_iRow = m_iNumber / m_iIconCnt;
        if ((m_iNumber % m_iIconCnt) > 0)
            m_iRow++;

        // The base class gets the row count, not the item count.
        base.ResetUICount(m_iRow, bCreateUIForce);

        m_pItemInfo.Clear();

        for (int i = 0; i < m_iRow; ++i)
        {
            AchievementItemInfo pInfo = new AchievementItemInfo();
            m_pItemInfo.Add(pInfo);

            pInfo.pItemBase = new ItemBase[m_iIconCnt];
            pInfo.sIconPath = new string[m_iIconCnt];
            pInfo.sName = new string[m_iIconCnt];
            pInfo.iButtonType = new int[m_iIconCnt];
            pInfo.iLevel = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iRare = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iNumber = new int[m_iIconCnt];
        }
    }

    /// <summary>
    /// The row must have had SetInfo called, because the result is read from its pAchievementData.
    /// </summary>
    public int GetTID(int iRow)
    {
        return m_pItemInfo[iRow].pAchievementData.TID;
    }

    /// <summary>
    /// Overwrites all achievement fields of the row. The column arrays set by SetIcon are left
    /// alone.
    /// </summary>
    public void SetInfo(int iRow, AchievementData pData, EAchievementMainType iAchievementMainType, long iAchievementCurr, long iAchievementMax,bool bIsGo)
    {
        m_pItemInfo[iRow].pAchievementData = pData;
        m_pItemInfo[iRow].iAchievementMainType = iAchievementMainType;
        m_pItemInfo[iRow].iAchievementCurr = iAchievementCurr;
        m_pItemInfo[iRow].iAchievementMax = iAchievementMax;
        m_pItemInfo[iRow].bIsGo = bIsGo;
    }
    /// <summary>
    /// Looks up the item and returns without storing anything if it is missing or is not one of the
    /// four data types below. The type checks run upgrade, character, equipment, then etc, and the
    /// first match decides which fields are filled.
    /// </summary>
    public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade, int iNumber)
    {
        ItemBase pItemData = DataManager.Instance().GetItemData(iItemID);
        if (pItemData == null)
        {
            DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
            return;
        }
        ItemUpgradeRequirementData pUpgradeData = pItemData as ItemUpgradeRequirementData;
        ItemEquipData pEquipData = pItemData as ItemEquipData;
        CharacterData pCharData = pItemData as CharacterData;
        ItemEtcData pEtcData = pItemData as ItemEtcData;
        if (pUpgradeData == null && pEquipData == null && pCharData == null && pEtcData == null)
        {
            DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
            return;
        }

        // Item, colored name and count are stored for every accepted type. Rare, level and grade
        // are stored only by the branches below.
        m_pItemInfo[iRow].pItemBase[iCol] = pItemData;
        m_pItemInfo[iRow].sName[iCol] = pItemData.GetItemColorName();
        m_pItemInfo[iRow].iNumber[iCol] = iNumber;

        if (pUpgradeData != null)
        {
            m_pItemInfo[iRow].sIconPath[iCol] = pItemData.GetIconFileName(false, true);
            m_pItemInfo[iRow].iRare[iCol] = iRare;
        }
        else if (pCharData != null)
        {
            // Character entries with a count below 999 use GetIconFileName(false, true). Counts of
            // 999 or more use (false, false), and Update uses the same threshold for the frame and
            // star sprites.
            if (iNumber < 999)
            {
                m_pItemInfo[iRow].sIconPath[iCol] = pItemData.GetIconFileName(false, true);
            }
            else
            {
                m_pItemInfo[iRow].sIconPath[iCol] = pItemData.GetIconFileName(false, false);
            }

            // A rare of 0 is replaced by the character's iStartRare. Any other value is stored as
            // given.
            if (iRare == 0)
            {
                m_pItemInfo[iRow].iRare[iCol] = pCharData.iStartRare;
            }
            else
            {
                m_pItemInfo[iRow].iRare[iCol] = iRare;
            }
            m_pItemInfo[iRow].iGrade[iCol] = iGrade;
        }
        else if (pEquipData != null)
        {
            m_pItemInfo[iRow].sIconPath[iCol] = pItemData.GetIconFileName(false, true);
            m_pItemInfo[iRow].iLevel[iCol] = iLevel;
            // Zero and positive rare values are kept as given. A negative value is replaced by the
            // equipment's own iRare.
            if (iRare >= 0)
            {
                m_pItemInfo[iRow].iRare[iCol] = iRare;
            }
            else
            {
                m_pItemInfo[iRow].iRare[iCol] = pEquipData.iRare;
            }
            m_pItemInfo[iRow].iGrade[iCol] = iGrade;
        }
        else if (pEtcData != null)
        {
            // Etc items store only the icon path, so rare, level and grade keep whatever the
            // column held before.
            m_pItemInfo[iRow].sIconPath[iCol] = pItemData.GetIconFileName(false, true);
        }
    }

    public int GetCol()
    {
        return m_iIconCnt;
    }

    public void SetSelectSlot(int iSelectSlot)
    {
        m_iSelectSlot = iSelectSlot;
    }



    /// <summary>
    /// Returns null when the row panel has no buttons yet. Both indexes must be in range.
    /// </summary>
    public GameObject GetItemObject(int iRow, int iCol)
    {
        if (m_Panels[iRow].pButtons == null)
            return null;

        return m_Panels[iRow].pButtons[iCol].gameObject;
    }

    public void Update(UIBase pUI, bool bAll = false)
    {
        float fPosY = 0.0f;
        UITextureInfo pUITexture = null;

        // While the tutorial is visible, the drag amount is set back to zero on every call.
        if (TutorialManager.IsVisible())
        {
            m_pOwnerDraggable.SetDragAmount(0.0f, 0.0f);
        }

        for (int i = 0; i < m_Panels.Count; ++i)
        {
            // The first panel without a root object is created only if it is row 0 or the row
            // before it is active. The loop then stops, so at most one panel is created per call
            // and the rows after it are left for later calls.
            if (m_Panels[i].pPanelRootObj == null)
            {
                if (i == 0 || m_Panels[i - 1].pHideObj.gameObject.activeSelf == true)
                {
                    SettingPanelInfo(m_Panels[i], i + 1);
                    Reposition(false, false);
                }

                break;
            }

            fPosY = GetUIPosY(m_Panels[i].pPanelRootObj.gameObject);

            if (m_Panels[i].pHideObj == null)
                continue;


            // A row counts as visible when fPosY + 170 is above 0 and fPosY is below 720, or when
            // bAll is true. For example, fPosY of -100 gives 70 and is shown, while -200 gives -30
            // and is not.
            if (bAll == true || (0.0f < (fPosY + 170.0f) && fPosY < 720.0f))
            {
                if (m_Panels[i].pHideObj.gameObject.activeSelf == false)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(true);
                    m_Panels[i].bBeforeActive = true;
                }

                for (int j = 0; j < m_iIconCnt; ++j)
                {
                    // With an icon count of 3, row 2 column 1 gives index 7. If m_iNumber is 7,
                    // that button is hidden.
                    int iTmpIdx = (i * m_iIconCnt) + j;
                    if (iTmpIdx >= m_iNumber)
                    {
                        m_Panels[i].pButtons[j].gameObject.SetActive(false);
                        continue;
                    }

                    UILabel[] pLabels = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
                    UISprite[] pSprite = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
                    UITexture[] pTexture = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UITexture>(true);
                    UIButton[] pButton = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UIButton>(true);
                    ItemBase pData = m_pItemInfo[i].pItemBase[j];
                    int iNum = m_pItemInfo[i].iNumber[j];
                    // A column that SetIcon never filled is skipped without being shown or hidden,
                    // so its button keeps its previous active state.
                    if (pData == null)
                        continue;

                    m_Panels[i].pButtons[j].gameObject.SetActive(true);
                    pUI.SetIconTip(pData.iID, m_Panels[i].pButtons[j].gameObject, m_pItemInfo[i].iNumber[j]);
                    pLabels = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
                    for (int k = 0; k < pLabels.Length; ++k)
                    {
                        // An empty label is shown for a zero count or item group 3. Item 2004
                        // shows the bare number, and every other item shows "x" plus the count,
                        // such as "x5".
                        if (pLabels[k].name == "QuantityLabel")
                        {
                            if (iNum == 0 || pData.iItemGroup == 3)
                            {
                                pLabels[k].text = string.Empty;
                            }
                            else if (pData.iID == 2004)
                            {
                                pLabels[k].text = string.Empty + iNum;
                            }
                            else
                            {
                                pLabels[k].text = "x" + iNum;
                            }
                        }
                        else if (pLabels[k].name == "EnhanceLabel")
                        {
                            // Only group 3 items with a level above 0 show the label, as "+" plus
                            // the level, for example "+2". All other items hide it.
                            if (pData.iItemGroup == 3 && m_pItemInfo[i].iLevel[j] > 0)
                            {
                                pLabels[k].text = "+" + m_pItemInfo[i].iLevel[j];
                                pLabels[k].gameObject.SetActive(true);
                            }
                            else
                            {
                                pLabels[k].text = string.Empty;
                                pLabels[k].gameObject.SetActive(false);
                            }
                        }
                        else if (pLabels[k].name == "AcheiveTitleLabel")
                        {
                            pLabels[k].text = m_pItemInfo[i].pAchievementData.Title;
                        }
                        else if (pLabels[k].name == "AcheiveContentLabel")
                        {
                            pLabels[k].text = m_pItemInfo[i].pAchievementData.Description;
                        }
                        else if (pLabels[k].name == "GaugeLabel")
                        {
                            // Shows progress as "current/max", for example "3/10".
                            pLabels[k].text = m_pItemInfo[i].iAchievementCurr + "/" + m_pItemInfo[i].iAchievementMax;
                        }
                        else if (pLabels[k].name == "IncompleteLabel")
                        {
                            // Casts pUI to AchievementUI, so this label only works when the owner
                            // is one. On the Quest main type, only subtype 37 can show it, and
                            // only while progress is below max. On any other main type it is shown
                            // whenever progress is below max.
                            if (((AchievementUI)pUI).m_AchievementMainType == EAchievementMainType.Quest)
                            {
                                if(m_pItemInfo[i].pAchievementData.AchievementSubType == 37)
                                {
                                    if (m_pItemInfo[i].iAchievementCurr >= m_pItemInfo[i].iAchievementMax)
                                    {
                                        pUI.SetActive(pLabels[k], false);
                                    }
                                    else
                                    {
                                        pUI.SetActive(pLabels[k], true);
                                    }
                                }
                                else
                                {
                                    pUI.SetActive(pLabels[k], false);
                                }
                            }
                            else
                            {
                                if (m_pItemInfo[i].iAchievementCurr >= m_pItemInfo[i].iAchievementMax)
                                {
                                    pUI.SetActive(pLabels[k], false);
                                }
                                else
                                {
                                    pUI.SetActive(pLabels[k], true);
                                }
                            }
                        }
                    }

                    pSprite = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
                    for (int k = 0; k < pSprite.Length; ++k)
                    {
                        // The frame depends on item group. Group 4 uses the upgrade grade, group 3
                        // the equipment rare, and group 2 the etc rare, with rare 0 giving
                        // "SourceIcon1". Group 1 uses "CharIcon" below a count of 999 and
                        // "HeroIcon" otherwise. Any other group leaves the sprite name unchanged.
                        if (pSprite[k].name == "BoxSprite")
                        {
                            if (pData.iItemGroup == 4)
                            {
                                ItemUpgradeRequirementData pUpgradeData = pData as ItemUpgradeRequirementData;
                                if (pUpgradeData != null)
                                {
                                    pSprite[k].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pUpgradeData.iGrade);
                                }
                                else
                                {
                                    pSprite[k].spriteName = "SourceIcon1";
                                }
                            }
                            else if (pData.iItemGroup == 3)
                            {
                                ItemEquipData pEquipData = pData as ItemEquipData;
                                if (pEquipData != null)
                                {
                                    pSprite[k].spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pEquipData.iRare);
                                }
                                else
                                {
                                    pSprite[k].spriteName = "EquipIcon1";
                                }
                            }
                            else if (pData.iItemGroup == 2)
                            {
                                ItemEtcData pEtcData = pData as ItemEtcData;
                                if (pEtcData != null)
                                {
                                    if (pEtcData.iRare == 0)
                                    {
                                        pSprite[k].spriteName = "SourceIcon1";
                                    }
                                    else
                                    {
                                        pSprite[k].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pEtcData.iRare);
                                    }
                                }
                                else
                                {
                                    pSprite[k].spriteName = "SourceIcon1";
                                }
                            }
                            else if (pData.iItemGroup == 1)
                            {
                                if (iNum < 999)
                                {
                                    pSprite[k].spriteName = "CharIcon";
                                }
                                else
                                {
                                    pSprite[k].spriteName = "HeroIcon";
                                }
                            }
                        }
                        else if (pSprite[k].name == "RareImg")
                        {
                            // Stars appear only for group 1 entries with a count of 999 or more. A
                            // stored rare of 0 is passed to GetCharRare as 1, and the result is
                            // added to "StarSmall".
                            if (pData.iItemGroup == 1)
                            {
                                if (iNum >= 999)
                                {
                                    int iTmpRare = m_pItemInfo[i].iRare[j];
                                    if (iTmpRare == 0)
                                    {
                                        iTmpRare = 1;
                                    }
                                    int iDisplayRare = DataManager.Instance().GetCharRare(m_pItemInfo[i].pItemBase[j].iID, iTmpRare);
                                    pSprite[k].spriteName = "StarSmall" + iDisplayRare;
                                    pSprite[k].MakePixelPerfect();
                                    pSprite[k].gameObject.SetActive(true);
                                }
                                else
                                {
                                    pSprite[k].gameObject.SetActive(false);
                                }



                            }
                            else
                            {
                                pSprite[k].gameObject.SetActive(false);
                            }
                        }
                        else if (m_pItemInfo[i].iAchievementMainType == EAchievementMainType.Quest)
                        {
                            // Any sprite not named BoxSprite or RareImg reaches this check. Rows
                            // whose stored main type is Quest show "Icon1" and hide "Icon2", and
                            // all other rows do the opposite.
                            if (pSprite[k].name == "Icon1") pSprite[k].gameObject.SetActive(true);
                            else if (pSprite[k].name == "Icon2") pSprite[k].gameObject.SetActive(false);
                        }
                        else
                        {
                            if (pSprite[k].name == "Icon1") pSprite[k].gameObject.SetActive(false);
                            else if (pSprite[k].name == "Icon2") pSprite[k].gameObject.SetActive(true);
                        }

                        // This is a separate if, so it runs after the Icon1/Icon2 check. At 3 of
                        // 10 the fill is 0.3, and 12 of 10 is clamped to 1. A ratio of zero or
                        // below hides the bar.
                        if (pSprite[k].name == "GaugeBar")
                        {
                            Vector3 v3 = pSprite[k].transform.localScale;
                            float fTmp = (float)m_pItemInfo[i].iAchievementCurr / (float)m_pItemInfo[i].iAchievementMax;
                            if (fTmp <= 0f)
                            {
                                pSprite[k].gameObject.SetActive(false);
                            }
                            else
                            {
                                if (fTmp >= 1f) fTmp = 1f;
                                pSprite[k].gameObject.SetActive(true);
                                pSprite[k].type = UISprite.Type.Filled;
                                pSprite[k].fillDirection = UISprite.FillDirection.Horizontal;
                                pSprite[k].fillAmount = fTmp;
                            }                           
                        }
                        else if (pSprite[k].name == "CompleteSprite")
                        {
                            // Shown once current progress reaches or passes max.
                            if (m_pItemInfo[i].iAchievementCurr >= m_pItemInfo[i].iAchievementMax)
                            {
                                pUI.SetActive(pSprite[k], true);
                            }
                            else
                            {
                                pUI.SetActive(pSprite[k], false);
                            }
                        }
                        else if (pSprite[k].name == "NewImg") 
                        {
                            // Shown when the row's bIsGo flag is true and hidden otherwise.
                            if (m_pItemInfo[i].bIsGo)
                            {
                                pUI.SetActive(pSprite[k], true);
                            }
                            else
                            {
                                pUI.SetActive(pSprite[k], false);
                            }
                        }
                    }

                    pTexture = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UITexture>(true);

                    for (int l = 0; l < pTexture.Length; ++l)
                    {
                        
                        // The subtype is formatted to four digits, so subtype 5 loads
                        // "acheiveicon/icon_0005". If GetUITex returns null, the texture is left
                        // unchanged.
                        if (pTexture[l].name == "AcheivementIcon")
                        {
                            UITextureInfo TmpTexture = UIManager.Instance().GetUITex(
                            string.Format("acheiveicon/icon_{0:0000}", m_pItemInfo[i].pAchievementData.AchievementSubType));
                            if (TmpTexture != null)
                            {                                
                                pTexture[l].SetCustomTexture(TmpTexture);                                
                            }

                        }
                    }

                    pButton = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UIButton>(true);

                    for (int k = 0; k < pButton.Length; ++k)
                    {
                        // Shown only when current progress is at or above max.
                        if (pButton[k].name == "CompleteButton")
                        {
                            if (m_pItemInfo[i].iAchievementCurr >= m_pItemInfo[i].iAchievementMax)
                            {
                                pUI.SetActive(pButton[k], true);
                            }
                            else
                            {
                                pUI.SetActive(pButton[k], false);
                            }
                        }
                        else if (pButton[k].name == "Item1")
                        {
                            // Both reward buttons read the achievement data again by TID. Item1
                            // gets only the tip, while Item2 gets the icon setup as well as the
                            // tip.
                            AchievementData TmpData = DataManager.Instance().GetAchievementData(m_pItemInfo[i].pAchievementData.TID);
                            if (TmpData != null)
                            {
                                pUI.SetIconTip(TmpData.ItemTID1, pButton[k].gameObject, TmpData.ItemCount1);
                            }

                        }
                        else if (pButton[k].name == "Item2")
                        {
                            AchievementData TmpData = DataManager.Instance().GetAchievementData(m_pItemInfo[i].pAchievementData.TID);
                            if (TmpData != null)
                            {
                                pUI.SetIconUI(TmpData.ItemTID2, pButton[k].gameObject, 0, 0, 0, TmpData.ItemCount2, 1, null);
                                pUI.SetIconTip(TmpData.ItemTID2, pButton[k].gameObject, TmpData.ItemCount2);
                            }
                        }
                        else if (pButton[k].name == "GoButton")
                        {
                            // Shown only for Quest achievements that are not finished and whose
                            // subtype is in the list below. It is hidden when current progress
                            // equals max exactly.
                            if (m_pItemInfo[i].pAchievementData.AchievementMainType == (int)EAchievementMainType.Quest)
                            {
                                if (m_pItemInfo[i].iAchievementCurr == m_pItemInfo[i].iAchievementMax)
                                {
                                    pUI.SetActive(pButton[k], false);
                                }
                                else
                                {
                                    switch (m_pItemInfo[i].pAchievementData.AchievementSubType)
                                    {
                                        case 12:
                                        case 13:
                                        case 14:
                                        case 15:
                                        case 17:
                                        case 18:
                                        case 19:
                                        case 21:
                                        case 22:
                                        case 30:
                                        case 0:
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 46:
                                        case 47:
                                            pUI.SetActive(pButton[k], true);
                                            break;
                                        default:
                                            pUI.SetActive(pButton[k], false);
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                pUI.SetActive(pButton[k], false);
                            }
                        }
                    }



                    // Each column's icon is applied once. If the texture is not loaded yet, the
                    // icon object is hidden and bIconLoad stays false, so the next Update tries
                    // again.
                    if (m_Panels[i].bIconLoad[j] == false && m_pItemInfo[i].sIconPath[j] != null)
                    {
                        string sTmpIcon = m_pItemInfo[i].sIconPath[j];
                        pUITexture = UIManager.Instance().GetUITex(sTmpIcon);
                        if (pUITexture != null && pUITexture.IsLoad() == true)
                        {
                            m_Panels[i].bIconLoad[j] = true;
                            m_Panels[i].pIconTexture[j].m_OriginColor = Color.white;
                            m_Panels[i].pIconTexture[j].SetCustomTexture(pUITexture);
                            // Group 1 icons with a count of 999 or more are raised 4 units. All
                            // others are placed back at the origin.
                            if (pData.iItemGroup == 1 && iNum >= 999)
                            {
                                this.m_Panels[i].pIconTexture[j].gameObject.transform.localPosition = new Vector3(0, 4f, 0);
                            }
                            else
                            {
                                this.m_Panels[i].pIconTexture[j].gameObject.transform.localPosition = new Vector3(0, 0, 0);
                            }
                            
                        }
                        else
                        {
                            if(m_Panels[i].pIconTexture[j] != null)
                            {
                                m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                            }
                            
                        }
                    }

                    // A loaded icon whose object is inactive gets its own Update call.
                    if (m_Panels[i].pIconTexture[j] != null && m_Panels[i].pIconTexture[j].gameObject.activeSelf == false && m_Panels[i].bIconLoad[j] == true)
                    {
                        m_Panels[i].pIconTexture[j].Update();
                    }
                }
            }
            else if (bAll == false && m_Panels[i].pHideObj.gameObject.activeSelf == true)
            {
                // When bAll is false, a row that leaves the visible band is hidden and every icon
                // in it is marked unloaded, so its texture is applied again when the row becomes
                // visible.
                m_Panels[i].pHideObj.gameObject.SetActive(false);
                for (int j = 0; j < m_iIconCnt; ++j)
                {
                    if (m_Panels[i].pIconTexture[j] != null)
                    {
                        m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                    }
                    m_Panels[i].bIconLoad[j] = false;
                }
            }
        }
    }
}
