/*
 * Lays out conquest stages in a drag-scrolled grid, with one ConquestItemInfo per row.
 * ResetUICount sizes the grid and allocates each row's slot arrays. SetInfo attaches a conquest
 * record and friend to a row, and SetIcon fills one slot's item data. Update reads that state, so
 * both must run for a row before Update reaches it. Update is called repeatedly: it builds at most
 * one missing panel per call, fills panels inside the visible band with stage names, progress
 * sprites, friend buttons and icons, and hides panels outside it, clearing their icon-loaded flags
 * so the icons are reassigned when the rows scroll back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListPanelConquest : DragPanel
{
    /// <summary>
    /// Stored nowhere else in this class.
    /// </summary>
    protected int	m_iType;
    /// <summary>
    /// Row count, derived from m_iNumber and the per-row icon count in ResetUICount.
    /// </summary>
    protected int   m_iRow;
    /// <summary>
    /// Total slot count; Update hides every slot whose flat index is at or past this value.
    /// </summary>
    protected int   m_iNumber;

    protected int   m_iSelectSlot;

    /// <summary>
    /// Indexed by row, parallel to m_Panels; each entry's arrays are indexed by column.
    /// </summary>
    protected List<ConquestItemInfo> m_pItemInfo = new List<ConquestItemInfo>();

    /// <summary>
    /// Row count is rounded up. For example, 10 items at 4 per row gives 10 / 4 = 2, and the
    /// remainder 2 adds a row, so there are 3 rows. The last row's slots 10 and 11 are later hidden
    /// by Update. bCreateUIForce is passed unchanged to the base class.
    /// </summary>
    public void ResetUICount(int iNumber, bool bCreateUIForce = true)
    {
        m_iNumber = iNumber;
        m_iRow = m_iNumber / m_iIconCnt;
        if (m_iNumber % m_iIconCnt > 0) m_iRow++;
        base.ResetUICount(m_iRow, bCreateUIForce);

        // Appends one info object per row, each with one array element per column, so SetIcon and
        // Update can index them by [row][col].
        for (int a = 0; a < m_iRow; a++)
        {
            ConquestItemInfo pInfo = new ConquestItemInfo();
            m_pItemInfo.Add(pInfo);
            
            pInfo.pItemBase = new ItemBase[m_iIconCnt];
            pInfo.sIconPath = new string[m_iIconCnt];
            pInfo.sName = new string[m_iIconCnt];
            pInfo.iLevel = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iRare = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iNumber = new int[m_iIconCnt];
        }
    }
    /// <summary>
    /// Update reads pConquestInfo.ConquestName for every visible row and pFriendInfo for the friend
    /// button and card, so each row needs this call before it is shown.
    /// </summary>
    public void SetInfo(int iRow, ConquestInfo pInfo, JCFriend pFriend)
    {
        m_pItemInfo[iRow].pConquestInfo = pInfo;
        m_pItemInfo[iRow].pFriendInfo = pFriend;
    }
    /// <summary>
    /// Writes nothing when the ID has no item data or the item is none of the four handled types;
    /// both cases only log the ID.
    /// </summary>
    public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade, int iNumber)
    {
        ItemBase pItemBase = DataManager.Instance().GetItemData(iItemID);
        if (pItemBase == null)
        {
            DataManager.Log("ListPanelConquest.SetIcon() : " + iItemID);
            return;
        }

        // At most one of these casts is used: the else-if chain below checks them in the order
        // upgrade, character, equipment, other.
        ItemUpgradeRequirementData pUpgradeItem = pItemBase as ItemUpgradeRequirementData;
        ItemEquipData pItemEquip = pItemBase as ItemEquipData;
        CharacterData pCharData = pItemBase as CharacterData;
        ItemEtcData pEtcData = pItemBase as ItemEtcData;

        if (pUpgradeItem == null && pItemEquip == null && pCharData == null && pEtcData == null)
        {
            DataManager.Log("ListPanelConquest.SetIcon() : " + iItemID);
            return;
        }

        // Name and count are stored for every accepted type, before the type-specific fields.
        m_pItemInfo[iRow].pItemBase[iCol] = pItemBase;
        m_pItemInfo[iRow].sName[iCol] = pItemBase.GetItemColorName();
        m_pItemInfo[iRow].iNumber[iCol] = iNumber;

        if (pUpgradeItem != null)
        {
            // Upgrade materials keep the caller's rarity as given and set no level or grade.
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
            m_pItemInfo[iRow].iRare[iCol] = iRare;
        }
        else if (pCharData != null)
        {
            // Counts of 999 or more switch to the other icon variant (second argument false) and
            // store the count as 1. For example, a count of 1200 is stored as 1, while 998 is kept
            // and uses the (false, true) icon.
            if (iNumber < 999)
                m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
            else
            {
                m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, false);
                m_pItemInfo[iRow].iNumber[iCol] = 1;
            }

            // A rarity of 0 falls back to the character's starting rarity from its data.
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
            // A negative rarity falls back to the equipment's own iRare. For example, -1 with item
            // data iRare 4 stores 4, while 0 is kept as 0.
            if (iRare >= 0)
                m_pItemInfo[iRow].iRare[iCol] = iRare;
            else
                m_pItemInfo[iRow].iRare[iCol] = pItemEquip.iRare;
            m_pItemInfo[iRow].iGrade[iCol] = iGrade;
        }
        else if (pEtcData != null)
        {
            // Other items only get an icon path; level, rarity and grade stay at their array
            // defaults.
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
        }
    }
    /// <summary>
    /// Columns per row, the same count used to split items into rows.
    /// </summary>
    public int GetCol()
    {
        return m_iIconCnt;
    }
    public void SetSelectSlot(int iSelectSlot)
    {
        m_iSelectSlot = iSelectSlot;
    }
    /// <summary>
    /// Returns null while the row's panel has no buttons yet, for example before Update has built
    /// it.
    /// </summary>
    public GameObject GetItemObject(int iRow, int iCol)
    {
        if (m_Panels[iRow].pButtons == null)
            return null;

        return m_Panels[iRow].pButtons[iCol].gameObject;
    }

    /// <summary>
    /// bAll treats every row as visible, which fills all built panels and skips the hiding branch.
    /// </summary>
    public void Update(UIBase pUI, bool bAll = false)
    {
        float fUPosY = 0.0f;
        UITextureInfo pTexInfo = null;

        // While a tutorial is visible, the owner's drag amount is set to zero on every call, which
        // holds the list in place.
        if (TutorialManager.IsVisible())
            m_pOwnerDraggable.SetDragAmount(0, 0f, false);

        // Panels are visited top to bottom, and the loop stops at the first unbuilt one, so rows
        // after it wait for a later call.
        for (int i = 0; i < m_Panels.Count; i++)
        {
            // 만들어지지 않은 UI는 생성한다.
            // 최초 생성시에 화면을 못 가리는 문제를 해결
            if (m_Panels[i].pPanelRootObj == null)
            {
                // A panel is built only when it is the first one or the panel above it is shown,
                // so panels are built one per call, in order, as the list is displayed.
                if (i == 0 || m_Panels[i - 1].pHideObj.gameObject.activeSelf == true)
                {
                    // SettingPanelInfo receives a 1-based panel number. Reposition then lays the
                    // list out again to include the new panel.
                    SettingPanelInfo(m_Panels[i], i + 1);
                    Reposition(false, false, 0.0f);
                }
                break;
            }

            // The row's vertical UI position decides below whether it is inside the visible band.
            fUPosY = GetUIPosY(m_Panels[i].pPanelRootObj.gameObject);
            if (m_Panels[i].pHideObj == null) continue;
            // A row counts as visible when -170 < fUPosY < 720, that is, when fUPosY + 170 is
            // above zero and fUPosY is below 720.
            if (bAll == true || (0.0f < fUPosY + 170.0f && fUPosY < 720.0f))
            {
                // bBeforeActive is set only when a hidden row is switched on here.
                if (m_Panels[i].pHideObj.gameObject.activeSelf == false)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(true);
                    m_Panels[i].bBeforeActive = true;
                }
                for (int j = 0; j < m_iIconCnt; j++)
                {
                    // Flat slot index across the whole grid. With 4 per row, row 2 column 1 is 9.
                    int iNumber = i * m_iIconCnt + j;
                    // Slots past the item count, in the last partial row, are turned off.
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
                        UIButton[] pButton = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UIButton>(true);

                        CharacterData pData = null;
                        if (m_pItemInfo[i].pFriendInfo != null)
                        {
                            pData = DataManager.Instance().GetCharacterData(m_pItemInfo[i].pFriendInfo.m_LeaderSlot.m_TID);
                        }

                        // The button is activated before its labels, sprites and textures are
                        // collected again, so inactive children are included in the search.
                        m_Panels[i].pButtons[j].gameObject.SetActive(true);
                        pLabel = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
                        for (int k = 0; k < pLabel.Length; k++)
                        {
                            // Every column of a row shows the same stage name, which comes from
                            // SetInfo.
                            if (pLabel[k].name == "LayerLabel")
                            {
                                pLabel[k].text = m_pItemInfo[i].pConquestInfo.ConquestName;
                            }
                        }

                        pSprite = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
                        for (int k = 0; k < pSprite.Length; k++)
                        {
                            // Rows are compared with the zero-based stage index m_ConquestTID - 1.
                            // For example, with TID 3, row 2 gets "ListActive", rows 0 and 1 get
                            // "ListClear", and later rows keep their sprite name.
                            if (pSprite[k].name == "BoxSprite")
                            {
                                if (i == JCNetworkManager.Instance.m_ConquestData.m_ConquestTID - 1)
                                {
                                    pSprite[k].spriteName = "ListActive";
                                }
                                else if (i < JCNetworkManager.Instance.m_ConquestData.m_ConquestTID - 1)
                                {
                                    pSprite[k].spriteName = "ListClear";
                                }
                            }
                        }

                        pButton = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UIButton>(true);
                        for (int k = 0; k < pButton.Length; k++)
                        {
                            // The match uses IndexOf, so a button already renamed with a row
                            // number still matches on later calls. The new name carries the
                            // 1-based row, for example "FriendButton3" for row 2.
                            if (pButton[k].name.IndexOf("FriendButton") >= 0 && m_pItemInfo[i].pFriendInfo != null)
                            {
                                pButton[k].name = "FriendButton" + (i + 1);
                                pUI.SetActive(pButton[k], true);
                            }
                        }

                        pTexture = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UITexture>(true);
                        for (int k = 0; k < pTexture.Length; k++)
                        {
                            if (pTexture[k].name == "ItemCard")
                            {
                                // The card texture is set only for rows that have a friend; it
                                // uses the leader slot's character.
                                if (m_pItemInfo[i].pFriendInfo == null) continue;
                                CharacterData pCharacterData = DataManager.Instance().GetCharacterData(m_pItemInfo[i].pFriendInfo.m_LeaderSlot.m_TID);
                                if (pCharacterData != null)
                                {
                                    // The icon ID is zero-padded to four digits, so iIconID 7
                                    // requests "unit/icon_0007".
                                    UITextureInfo pUITex = UIManager.Instance().GetUITex("unit/icon_" + string.Format("{0:0000}", pCharacterData.iIconID));
                                    if (pUITex != null)
                                    {
                                        pTexture[k].SetCustomTexture(pUITex);
                                    }
                                }
                            }
                        }
                        // bIconLoad marks a slot whose texture is already assigned, so each slot's
                        // texture is requested once until the row is hidden again.
                        if (m_Panels[i].bIconLoad[j] == false && m_pItemInfo[i].sIconPath[j] != null)
                        {
                            string sIconPath = m_pItemInfo[i].sIconPath[j];
                            pTexInfo = UIManager.Instance().GetUITex(sIconPath);
                            // When the texture is not ready, the icon object is hidden and
                            // bIconLoad stays false, so the next Update call tries again.
                            if (pTexInfo != null && pTexInfo.IsLoad() == true)
                            {
                                m_Panels[i].bIconLoad[j] = true;
                                m_Panels[i].pIconTexture[j].m_OriginColor = Color.white;

                                m_Panels[i].pIconTexture[j].SetCustomTexture(pTexInfo);
                            }
                            else
                            {
                                if (m_Panels[i].pIconTexture[j] != null)
                                    m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                            }
                        }
                        // A loaded icon whose object is inactive gets its own Update call.
                        if ( m_Panels[i].pIconTexture[j] != null &&
                             m_Panels[i].pIconTexture[j].gameObject.activeSelf == false &&
                             m_Panels[i].bIconLoad[j] == true)
                        {
                            m_Panels[i].pIconTexture[j].Update();
                        }
                    }
                }
            }
            else
            {
                // Hiding an off-screen row also clears every column's bIconLoad, so its icons are
                // fetched and assigned again when the row comes back into view.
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
