/*
 * Shows a drag-scrolled grid of enhancement materials, where each slot tracks how many of an item
 * are held and how many are committed. ResetUICount rebuilds the per-row ItemInfoEquipEnhance
 * list. SetIcon loads item data into a slot and zeroes its use count. UseItem, UnuseItem and
 * SetUseNumber change that count; the first two also decide whether the slot stays enabled. Update
 * reads the same state on each call: the remaining count (total minus used) drives the quantity
 * text and frame, disabled slots are darkened, the selected flat slot gets its highlight, and
 * off-screen rows are hidden with their icons marked for reload.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parallel arrays indexed by column for one grid row; each array has one element per icon in the
/// row.
/// </summary>
public class ItemInfoEquipEnhance
{
    public ItemBase[] pItemBase;
    public string[] sIconPath;
    public string[] sName;
    public int[] iButtonType;
    public int[] iLevel;
    public int[] iRare;
    public int[] iGrade;
    /// <summary>
    /// iTotalNumber is the count passed to SetIcon. iUseNumber is how many are committed, kept
    /// between 0 and the total by UseItem and UnuseItem.
    /// </summary>
    public int[] iTotalNumber;
    public int[] iUseNumber;
    /// <summary>
    /// False darkens the slot's textures in Update. UseItem sets it false once the slot is fully
    /// used.
    /// </summary>
    public bool[] bEnabled;
    public bool bBeforeActive;
};

public class ListPanelEquipEnhance : DragPanel
{
    protected int	m_iType;
    protected int   m_iRow;
    protected int   m_iNumber;

    /// <summary>
    /// A flat slot index, row * columns + column. The starting value -1 matches no slot, so no
    /// selection sprite shows until one is set.
    /// </summary>
    protected int   m_iSelectSlot = -1;

    protected List<ItemInfoEquipEnhance> m_pItemInfo = new List<ItemInfoEquipEnhance>();

    /// <summary>
    /// Rows are rounded up. For example, 10 items at 4 per row gives 3 rows, and the two spare
    /// slots in the last row are hidden by Update.
    /// </summary>
    public void ResetUICount(int iNumber, bool bCreateUIForce = true)
    {
        m_iNumber = iNumber;
        m_iRow = m_iNumber / m_iIconCnt;
        if (m_iNumber % m_iIconCnt > 0) m_iRow++;
        base.ResetUICount(m_iRow, bCreateUIForce);

        // Clearing first leaves exactly one info object per current row, discarding earlier slot
        // data and use counts.
        m_pItemInfo.Clear();
        for (int a = 0; a < m_iRow; a++)
        {
            ItemInfoEquipEnhance pInfo = new ItemInfoEquipEnhance();
            m_pItemInfo.Add(pInfo);
            
            pInfo.pItemBase = new ItemBase[m_iIconCnt];
            pInfo.sIconPath = new string[m_iIconCnt];
            pInfo.sName = new string[m_iIconCnt];
            pInfo.iButtonType = new int[m_iIconCnt];
            pInfo.iLevel = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iRare = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iTotalNumber = new int[m_iIconCnt];
            pInfo.iUseNumber = new int[m_iIconCnt];
            pInfo.bEnabled = new bool[m_iIconCnt];
        }
    }
    /// <summary>
    /// Returns 0 for an empty row or column, which is the same value a missing item produces.
    /// </summary>
    public int GetItemTID(int iRow, int iCol)
    {
        if (m_pItemInfo[iRow] == null) return 0;
        if (m_pItemInfo[iRow].pItemBase == null) return 0;
        if (m_pItemInfo[iRow].pItemBase[iCol] == null) return 0;
        return m_pItemInfo[iRow].pItemBase[iCol].iID;
    }
    /// <summary>
    /// Adds to the used count and clamps it at the total. Reaching the total disables the slot;
    /// anything below it enables the slot. For example, total 3, used 2, AddNum 2 gives 4, which is
    /// clamped to 3 and disables the slot.
    /// </summary>
    public void UseItem(int iRow, int iCol, int AddNum = 1)
    {
        m_pItemInfo[iRow].iUseNumber[iCol] += AddNum;
        if (m_pItemInfo[iRow].iUseNumber[iCol] >= m_pItemInfo[iRow].iTotalNumber[iCol])
        {
            m_pItemInfo[iRow].iUseNumber[iCol] = m_pItemInfo[iRow].iTotalNumber[iCol];
            m_pItemInfo[iRow].bEnabled[iCol] = false;
        }
        else
        {
            m_pItemInfo[iRow].bEnabled[iCol] = true;
        }
    }
    /// <summary>
    /// Lowers the used count by one but not below 0. The slot is re-enabled even when nothing was
    /// in use.
    /// </summary>
    public void UnuseItem(int iRow, int iCol)
    {
        m_pItemInfo[iRow].iUseNumber[iCol]--;
        if (m_pItemInfo[iRow].iUseNumber[iCol] < 0)
        {
            m_pItemInfo[iRow].iUseNumber[iCol] = 0;
        }
        m_pItemInfo[iRow].bEnabled[iCol] = true;
    }
    /// <summary>
    /// Searches rows then columns and returns the first slot holding the item ID, so duplicates of
    /// an ID report only their first slot. It returns 0 when the ID is absent.
    /// </summary>
    public int GetUseNumber(int iTID)
    {
        for (int i = 0; i < m_iRow; ++i)
        {
            for ( int j = 0; j < m_iIconCnt; ++j)
            {
                if(m_pItemInfo[i].pItemBase[j] != null && m_pItemInfo[i].pItemBase[j].iID == iTID)
                {
                    return m_pItemInfo[i].iUseNumber[j];
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Writes only the first matching slot and does nothing when the ID is absent. It leaves
    /// bEnabled and the total unchanged and does not clamp the value.
    /// </summary>
    public void SetUseNumber(int iTID, int iNumber)
    {
        for (int i = 0; i < m_iRow; ++i)
        {
            for (int j = 0; j < m_iIconCnt; ++j)
            {
                if (m_pItemInfo[i].pItemBase[j] != null && m_pItemInfo[i].pItemBase[j].iID == iTID)
                {
                    m_pItemInfo[i].iUseNumber[j] = iNumber;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Unknown IDs and unhandled item types are logged and leave the slot as it was. Otherwise the
    /// passed count becomes the total, the used count restarts at 0, and bEnabled is taken from the
    /// caller.
    /// </summary>
    public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade, int iNumber, bool bEnabled = true)
    {
        ItemBase pItemBase = DataManager.Instance().GetItemData(iItemID);
        if (pItemBase == null)
        {
            DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
            return;
        }

        // Only the first matching cast in the else-if chain below is used, checked in the order
        // upgrade, character, equipment, other.
        ItemUpgradeRequirementData pUpgradeItem = pItemBase as ItemUpgradeRequirementData;
        ItemEquipData pItemEquip = pItemBase as ItemEquipData;
        CharacterData pCharData = pItemBase as CharacterData;
        ItemEtcData pEtcData = pItemBase as ItemEtcData;

        if (pUpgradeItem == null && pItemEquip == null && pCharData == null && pEtcData == null)
        {
            DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
            return;
        }

        m_pItemInfo[iRow].pItemBase[iCol] = pItemBase;
        m_pItemInfo[iRow].sName[iCol] = pItemBase.GetItemColorName();
        m_pItemInfo[iRow].iTotalNumber[iCol] = iNumber;
        m_pItemInfo[iRow].iUseNumber[iCol] = 0;
        m_pItemInfo[iRow].bEnabled[iCol] = bEnabled;

        if (pUpgradeItem != null)
        {
            // Upgrade materials store the caller's rarity as given.
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
            m_pItemInfo[iRow].iRare[iCol] = iRare;
        }
        else if (pCharData != null)
        {
            // A count of 999 or more selects the (false, false) icon variant. Unlike the conquest
            // list, the total keeps the passed count, so Update's remaining-count checks against
            // 999 see it.
            if (iNumber < 999)
                m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
            else
                m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, false);

            // A rarity of 0 falls back to the character's starting rarity.
            if (iRare == 0)
                m_pItemInfo[iRow].iRare[iCol] = pCharData.iStartRare;
            else
                m_pItemInfo[iRow].iRare[iCol] = iRare;
            m_pItemInfo[iRow].iGrade[iCol] = iGrade;
        }
        else if (pItemEquip != null)
        {
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
            m_pItemInfo[iRow].iLevel[iCol] = iLevel;
            // A negative rarity uses the equipment data's own iRare; 0 and above are kept.
            if (iRare >= 0)
                m_pItemInfo[iRow].iRare[iCol] = iRare;
            else
                m_pItemInfo[iRow].iRare[iCol] = pItemEquip.iRare;
            m_pItemInfo[iRow].iGrade[iCol] = iGrade;
        }
        else if (pEtcData != null)
        {
            // Other items store only an icon path.
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
        }
    }
    /// <summary>
    /// Columns per row, matching the divisor used in ResetUICount.
    /// </summary>
    public int GetCol()
    {
        return m_iIconCnt;
    }
    /// <summary>
    /// Takes a flat index; Update compares it with row * columns + column.
    /// </summary>
    public void SetSelectSlot(int iSelectSlot)
    {
        m_iSelectSlot = iSelectSlot;
    }
    public int GetSelectSlot()
    {
        return m_iSelectSlot;
    }

    /// <summary>
    /// Returns null while the row's panel has no buttons yet.
    /// </summary>
    public GameObject GetItemObject(int iRow, int iCol)
    {
        if ( m_Panels[iRow].pButtons == null )
            return null;

        return m_Panels[iRow].pButtons[iCol].gameObject;
    }

    /// <summary>
    /// bAll fills every built panel regardless of position and never hides rows.
    /// </summary>
    public void Update(UIBase pUI, bool bAll = false )
    {
        float		fUPosY = 0.0f;
        UITextureInfo pTexInfo = null;

        // While a tutorial is visible, the drag amount is reset to zero on every call.
        if (TutorialManager.IsVisible())
            m_pOwnerDraggable.SetDragAmount(0, 0f, false);

        // The loop stops at the first unbuilt panel, so later rows are handled on later calls.
        for (int i = 0; i < m_Panels.Count; i++)
        {
            // 만들어지지 않은 UI는 생성한다.
            // 최초 생성시에 화면을 못 가리는 문제를 해결
            if (m_Panels[i].pPanelRootObj == null)
            {
                // A panel is built only when it is the first one or the panel above it is shown,
                // so panels appear one per call, in order.
                if (i == 0 || m_Panels[i-1].pHideObj.gameObject.activeSelf == true )
                {
                    SettingPanelInfo(m_Panels[i], i + 1);
                    Reposition(false, false, 0.0f);
                }
                break;
            }
            
            // The row's vertical UI position decides whether it lies in the visible band.
            fUPosY = GetUIPosY(m_Panels[i].pPanelRootObj.gameObject);
            if (m_Panels[i].pHideObj == null) continue;
            // Visible means -170 < fUPosY < 720.
            if (bAll == true || (0.0f < fUPosY + 170.0f && fUPosY < 720.0f))
            {
                if (m_Panels[i].pHideObj.gameObject.activeSelf == false)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(true);
                    m_Panels[i].bBeforeActive = true;
                }
                for (int j = 0; j < m_iIconCnt; j++)
                {
                    // Flat index of the slot; slots at or past m_iNumber are turned off.
                    int iNumber = i * m_iIconCnt + j;
                    if (iNumber >= m_iNumber)
                    {
                        m_Panels[i].pButtons[j].gameObject.SetActive(false);
                        continue;
                    }
                    else
                    {
                        UILabel[] pLabel = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
                        UISprite[] pSprite = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
                        UITexture[] pTexture = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UITexture>(true);

                        ItemBase pBase = m_pItemInfo[i].pItemBase[j];
                        // Remaining quantity drives the quantity text, the group 1 frame and star
                        // choice, and the icon offset below. For example, total 5 with 2 used
                        // leaves 3.
                        int iRestNumber = m_pItemInfo[i].iTotalNumber[j] - m_pItemInfo[i].iUseNumber[j];
                        // A slot inside the item count but without item data is turned off and
                        // logged instead of drawn.
                        if (pBase == null)
                        {
                            m_Panels[i].pButtons[j].gameObject.SetActive(false);
                            DataManager.Log("ListPanelItem.Update() Error Data");
                        }
                        else
                        {
                            m_Panels[i].pButtons[j].gameObject.SetActive(true);
                            pLabel = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
                            for (int k = 0; k < pLabel.Length; k++)
                            {
                                ItemUpgradeRequirementData pUpageData = m_pItemInfo[i].pItemBase[j] as ItemUpgradeRequirementData;
                                if (pLabel[k].name == "QuantityLabel")
                                {
                                    // The quantity is blank when none remain or the item is in
                                    // group 3. Otherwise the remaining number is shown; ID 2004
                                    // takes its own branch but produces the same digits.
                                    if ( iRestNumber == 0 || pBase.iItemGroup == 3 )
                                        pLabel[k].text = string.Empty;
                                    else if (pBase.iID == 2004)
                                        pLabel[k].text = string.Empty + iRestNumber;
                                    else
                                        pLabel[k].text = iRestNumber.ToString();
                                }
                                else if (pLabel[k].name == "EnhanceLabel")
                                {
                                    // Only group 3 items with a level above 0 show the label, for
                                    // example "+5" for level 5. Any other item hides it.
                                    if (pBase.iItemGroup == 3 && m_pItemInfo[i].iLevel[j] > 0)
                                    {
                                        pLabel[k].text = "+" + m_pItemInfo[i].iLevel[j];
                                        pLabel[k].gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        pLabel[k].text = string.Empty;
                                        pLabel[k].gameObject.SetActive(false);
                                    }
                                }
                            }

                            pSprite = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
                            for (int k = 0; k < pSprite.Length; k++)
                            {
                                if (pSprite[k].name == "BoxSprite")
                                {
                                    // The frame name is built from the item group. Groups 4, 3 and
                                    // 2 append the grade icon index for the item data's own grade
                                    // or rarity, not the slot's stored values. They fall back to
                                    // suffix 1 when the cast fails, and group 2 also falls back to
                                    // suffix 1 when its rarity is 0.
                                    if (pBase.iItemGroup == 4)
                                    {
                                        ItemUpgradeRequirementData pUpageData = pBase as ItemUpgradeRequirementData;
                                        if (pUpageData != null)
                                        {
                                            pSprite[k].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pUpageData.iGrade);
                                        }
                                        else
                                            pSprite[k].spriteName = "SourceIcon1";
                                    }
                                    else if (pBase.iItemGroup == 3)
                                    {
                                        ItemEquipData pEquipData = pBase as ItemEquipData;
                                        if (pEquipData != null)
                                        {
                                            pSprite[k].spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pEquipData.iRare);
                                        }
                                        else
                                            pSprite[k].spriteName = "EquipIcon1";
                                    }
                                    else if (pBase.iItemGroup == 2)
                                    {
                                        ItemEtcData pEtcData = pBase as ItemEtcData;
                                        if (pEtcData != null)
                                        {
                                            if (pEtcData.iRare == 0)
                                                pSprite[k].spriteName = "SourceIcon1";
                                            else
                                                pSprite[k].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pEtcData.iRare);
                                        }
                                        else
                                            pSprite[k].spriteName = "SourceIcon1";
                                    }
                                    else if (pBase.iItemGroup == 1)
                                    {
                                        // Group 1 picks its frame from the remaining count: below
                                        // 999 gives "CharIcon", 999 or more gives "HeroIcon".
                                        if (iRestNumber < 999)
                                        {
                                            pSprite[k].spriteName = "CharIcon";
                                        }
                                        else
                                        {
                                            pSprite[k].spriteName = "HeroIcon";
                                        }
                                    }
                                }
                                else if (pSprite[k].name == "SelectSprite")
                                {
                                    // The highlight shows only on the slot whose flat index equals
                                    // m_iSelectSlot. With 4 per row, slot 6 is row 1 column 2.
                                    if (i * m_iIconCnt + j == m_iSelectSlot)
                                    {
                                        pSprite[k].gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        pSprite[k].gameObject.SetActive(false);
                                    }
                                }
                                else if (pSprite[k].name == "RareImg")
                                {
                                    // Stars appear only for group 1 slots with 999 or more
                                    // remaining. A stored rarity of 0 is treated as 1 before
                                    // GetCharRare turns it into the number in the "StarSmall"
                                    // sprite name.
                                    if (pBase.iItemGroup == 1 && iRestNumber >= 999)
                                    {
                                        int iRare = m_pItemInfo[i].iRare[j];
                                        if (iRare == 0) iRare = 1;
                                        int iCharRare = DataManager.Instance().GetCharRare(m_pItemInfo[i].pItemBase[j].iID, iRare);
                                        pSprite[k].spriteName = "StarSmall" + iCharRare;
                                        pSprite[k].MakePixelPerfect();
                                        pSprite[k].gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        pSprite[k].gameObject.SetActive(false);
                                    }
                                }
                            }

                            pTexture = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UITexture>(true);
                            for (int k = 0; k < pTexture.Length; k++)
                            {
                                // Every texture in the slot is tinted on each call: white when
                                // enabled, dark grey (64, 64, 64) when disabled, so enable changes
                                // show without a reload.
                                if (m_pItemInfo[i].bEnabled[j] == true)
                                {
                                    pUI.SetColor(pTexture[k], Color.white);
                                }
                                else
                                {
                                    pUI.SetColor(pTexture[k], new Color32(64, 64, 64, 255));
                                }
                            }

                            if (m_Panels[i].bIconLoad[j] == false && m_pItemInfo[i].sIconPath[j] != null)
                            {
                                string sIconPath = m_pItemInfo[i].sIconPath[j];
                                pTexInfo = UIManager.Instance().GetUITex(sIconPath);
                                if (pTexInfo != null && pTexInfo.IsLoad() == true )
                                {
                                    // The icon's m_OriginColor takes the same enabled or disabled
                                    // tint before the texture is assigned.
                                    m_Panels[i].bIconLoad[j] = true;
                                    if (m_pItemInfo[i].bEnabled[j] == true)
                                        m_Panels[i].pIconTexture[j].m_OriginColor = Color.white;
                                    else
                                        m_Panels[i].pIconTexture[j].m_OriginColor = new Color32(64,64,64,255);
                                    m_Panels[i].pIconTexture[j].SetCustomTexture(pTexInfo);
                                    // Group 1 icons with 999 or more remaining are raised 4 units;
                                    // all others sit at the origin. The offset is applied only
                                    // when the texture is first assigned.
                                    if (pBase.iItemGroup == 1 && iRestNumber >= 999 )
                                    {
                                        m_Panels[i].pIconTexture[j].gameObject.transform.localPosition = new Vector3(0, 4, 0);
                                    }
                                    else
                                    {
                                        m_Panels[i].pIconTexture[j].gameObject.transform.localPosition = new Vector3(0, 0, 0);
                                    }
                                }
                                else
                                {
                                    // An icon that is not ready is hidden, and bIconLoad stays
                                    // false, so the next call retries it.
                                    if (m_Panels[i].pIconTexture[j] != null)
                                        m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                                }
                            }
                            // A loaded but inactive icon gets its own Update call.
                            if (m_Panels[i].pIconTexture[j] != null &&
                                m_Panels[i].pIconTexture[j].gameObject.activeSelf == false && 
                                m_Panels[i].bIconLoad[j] == true)
                            {
                                m_Panels[i].pIconTexture[j].Update();
                            }
                        }
                    }
                }
            }
            else
            {
                // Hiding an off-screen row clears bIconLoad for all its columns, so icons are
                // reassigned, with the current tint and offset, when the row scrolls back.
                if (bAll == false && m_Panels[i].pHideObj.gameObject.activeSelf == true)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(false);
                    for (int j = 0; j < m_iIconCnt; j++)
                    {
                        if (m_Panels[i].pIconTexture[j] != null)
                            m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                        m_Panels[i].bIconLoad[j] = false;
                    }
                }
            }
        }
    }
}
