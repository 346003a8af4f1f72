/*
 * Shows attendance rewards as a grid in which each panel is one row, and only the panel matching
 * the requested week is active at a time. ResetUICount sizes the rows from the cell count and
 * allocates an AttendItemInfo of per-column arrays for each row. SetInfo stores each cell's
 * attendance state, day and reward records. SetIcon looks up the item data and stores its name,
 * icon path, count, rarity, level and grade. Update then switches the active panel when the week
 * changes, writes labels and sprites for each visible cell, and loads icon textures lazily across
 * calls. m_iWeek carries the last shown week between Update calls, and ResetUICount must run
 * before SetInfo or SetIcon.
 */
using System.Collections.Generic;

/// <summary>
/// Holds one row's data as parallel arrays indexed by column, each sized to the column count by
/// ListPanelAttend.ResetUICount.
/// </summary>
public class AttendItemInfo
{
	public ItemBase[] 	pItemBase;
	public string[]		sIconPath;
	
	public string[]  	sName;
	public int[]     	iLevel;
	public int[]		iRare;
	public int[]		iGrade;
	public int[] 		iNumber;
	/// <summary>
	/// Update reads the per-cell attendance state as follows: 1 is checked, 2 is today, any
	/// positive value shows the check mark, and 0 shows neither.
	/// </summary>
	public byte[]		iAttendCheck;
    /// <summary>
    /// Update displays the day number with two digits.
    /// </summary>
    public byte[]       iAttendDay;

    /// <summary>
    /// Holds the normal and VIP reward records passed to SetInfo for each cell.
    /// </summary>
    public AttendanceReward[] pAttendNormal;
    public AttendanceReward[] pAttendVIP;

    public bool 			bBeforeActive;
}

public class ListPanelAttend : DragPanel
{
    protected int m_iType;

	
	/// <summary>
    /// Row개수 = m_iNumber(등록된 개수) / (m_iIconCnt)2 + 나머지가 생기면 하나더 추가.
	/// </summary>
	protected int m_iRow;

	/// <summary>
	/// 몇개의 Icon이 Setting 되는지 표시 (Slot하나에 m_iIconCnt개 보여지므로 나누기를 해줘야함)
	/// </summary>
	protected int m_iNumber;

	/// <summary>
	/// 선택된 슬롯
	/// </summary>
	protected int m_iSelectSlot;

    /// <summary>
    /// Holds the week shown by the previous Update. Its starting value of -1 differs from any
    /// non-negative week, so the first Update after construction switches panels.
    /// </summary>
    protected int m_iWeek = - 1;
	
	/// <summary>
	/// Holds one entry per row and is rebuilt by ResetUICount; SetInfo, SetIcon and Update all
	/// index it by row.
	/// </summary>
	protected List<AttendItemInfo> m_pItemInfo = new List<AttendItemInfo>();

	/// <summary>
	///  Rew, iIconCnt(Col)개수에 맞춰 리셋을 시킨다.
	/// </summary>
	public void ResetUICount(int iNumber, bool bCreateUIForce = true)
	{
		// m_iIconCnt must be non-zero here, because it divides the cell count below.
		m_iNumber = iNumber;

        // Rows round up; for example, 10 days with 7 columns give 10 / 7 = 1, and the remainder of
        // 3 adds a second row that holds three cells.
        m_iRow = m_iNumber / m_iIconCnt;

		// +1은 나머지가 1개 이상이 실제로 관리 panel은 (m_iIconCnt)Cnt개씩 관리
		if(m_iNumber % m_iIconCnt > 0)
		{
			m_iRow++;
		}

		base.ResetUICount(m_iRow, bCreateUIForce);

        // Clearing discards every earlier SetInfo and SetIcon result, so both must be called again
        // after a reset.
        m_pItemInfo.Clear();

        for(int i = 0; i < m_iRow; i++)
        {
            AttendItemInfo pInfo = new AttendItemInfo();
            m_pItemInfo.Add(pInfo);

            // Every array has one slot per column, which matches the j range that Update iterates
            // over.
            pInfo.pItemBase = new ItemBase[m_iIconCnt];
            pInfo.sIconPath = new string[m_iIconCnt];
            pInfo.sName = new string[m_iIconCnt];
            pInfo.iLevel = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iRare = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.iNumber = new int[m_iIconCnt];
            pInfo.iAttendCheck = new byte[m_iIconCnt];
            pInfo.iAttendDay = new byte[m_iIconCnt];
            pInfo.pAttendNormal = new AttendanceReward[m_iIconCnt];
            pInfo.pAttendVIP = new AttendanceReward[m_iIconCnt];
        }
	}

    public void SetInfo(int iRow, int iCol, int iCheck, int iDay, AttendanceReward pNormalData, AttendanceReward pVIPData)
    {
        // Values are narrowed to byte, so in the default unchecked context anything outside 0 to
        // 255 keeps only its low 8 bits; the row and column must be within the sizes from the last
        // ResetUICount.
        m_pItemInfo[iRow].iAttendCheck[iCol] = (byte)iCheck;
        m_pItemInfo[iRow].iAttendDay[iCol] = (byte)iDay;
        m_pItemInfo[iRow].pAttendNormal[iCol] = pNormalData;
        m_pItemInfo[iRow].pAttendVIP[iCol] = pVIPData;
    }

	public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade, int iNumber)
	{
		// An unknown item id is logged and leaves the cell untouched, and Update later skips that
		// cell as empty.
		ItemBase pItemBase = DataManager.Instance().GetItemData(iItemID);
		if(null == pItemBase)
		{
            DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
			return;
		}

		ItemUpgradeRequirementData pUpData 	= pItemBase as ItemUpgradeRequirementData;
		ItemEquipData pEquipData 			= pItemBase as ItemEquipData;
		CharacterData pCharacterData 		= pItemBase as CharacterData;
		ItemEtcData pItemEtcData 			= pItemBase as ItemEtcData;
		
		// Items that are none of the four handled data types are also logged and left out of the
		// cell.
		if(null == pUpData && null == pEquipData && null == pCharacterData && null == pItemEtcData)
		{
			DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
			return;
		}

		// Storing the item base is what makes Update treat the cell as filled.
		m_pItemInfo[iRow].pItemBase[iCol] = pItemBase;
		
		m_pItemInfo[iRow].sName[iCol] = pItemBase.GetItemColorName();
		m_pItemInfo[iRow].iNumber[iCol] = iNumber;

		// The casts are checked in this order, so the first non-null one decides which extra
		// fields are filled.
		if(null != pUpData)
		{
            // Upgrade materials store only their rarity; their level and grade keep the defaults
            // from ResetUICount.
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
			m_pItemInfo[iRow].iRare[iCol] = iRare;
		}
		else if(null != pCharacterData)
		{
            // Counts of 999 or more select the other icon variant, with the second flag false;
            // Update uses the same 999 threshold for the box sprite, the stars and the card
            // sprite.
            if (iNumber < 999)
            {
                m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
            }
            else
            {
                m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, false);
            }
			
			// A rarity of 0 falls back to the character's starting rarity.
			if(0 == iRare)
			{
				m_pItemInfo[iRow].iRare[iCol] = pCharacterData.iStartRare;
			}
			else
			{
				m_pItemInfo[iRow].iRare[iCol] = iRare;
			}

			m_pItemInfo[iRow].iGrade[iCol] = iGrade;
		}
		else if(null != pEquipData)
		{
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
			m_pItemInfo[iRow].iLevel[iCol] = iLevel;
			// A negative rarity falls back to the equipment's own rarity, while 0 is stored as
			// given.
			if(iRare >= 0) 
			{
				m_pItemInfo[iRow].iRare[iCol] = iRare;
			}
			else
			{
				m_pItemInfo[iRow].iRare[iCol] = pEquipData.iRare;
			}

			m_pItemInfo[iRow].iGrade[iCol] = iGrade;
		}
        else if (null != pItemEtcData)
        {
            // Miscellaneous items get only an icon path beyond the shared name and count.
            m_pItemInfo[iRow].sIconPath[iCol] = pItemBase.GetIconFileName(false, true);
        }
	}

	

	/// <summary>
	/// 1Row에 몇개의 UI가 보이는지 
	/// </summary>
	/// <returns></returns>
	public int GetCol()
	{	
		return m_iIconCnt;
	}


    /// <summary>
    /// Activates only the panel root at iRow and deactivates every other one; an out-of-range iRow
    /// hides all panels, and every panel must already have a root object.
    /// </summary>
    public void SetShowRow(int iRow)
    {
        for(int i = 0; i < m_Panels.Count; ++i)
        {
            if(i == iRow)
            {
                m_Panels[i].pPanelRootObj.SetActive(true);
            }
            else
            {
                m_Panels[i].pPanelRootObj.SetActive(false);
            }
        }
    }

	/// <summary>
	/// 선택된 슬롯 설정.
	/// </summary>
	/// <param name="iSelectSlot"></param>
	public void SetSelectSlot(int iSelectSlot)
	{
		m_iSelectSlot = iSelectSlot;
	}

	/// <summary>
	/// 해당 itemGameObject 반환.
	/// </summary>
	/// <param name="iRow"></param>
	/// <param name="iCol"></param>
	/// <returns></returns>
	public UnityEngine.GameObject GetItemObject(int iRow, int iCol)
	{
		// Returns null when the button array or the button is missing, but out-of-range indexes
		// still throw.
		if(null == m_Panels[iRow].pButtons || null == m_Panels[iRow].pButtons[iCol])
		{
			return null;
		}

		return m_Panels[iRow].pButtons[iCol].gameObject;
	}
	
	/// <summary>
	/// 해당 itemBase 반환.
	/// </summary>
	/// <param name="iRow"></param>
	/// <param name="iCol"></param>
	/// <returns></returns>
	public ItemBase GetItemBase(int iRow, int iCol)
	{
		// Returns null for an empty row or cell, but the indexes must still be in range.
		if(null == m_pItemInfo[iRow] || null == m_pItemInfo[iRow].pItemBase[iCol])
		{
			return null;
		}
	
		return m_pItemInfo[iRow].pItemBase[iCol];
	}

	// 맨 마지막에 라벨,아이콘 갱신
	public void Update(UIBase pUI, int iWeek, bool bAll = false)
    {
        // Runs on each refresh: it builds at most one missing panel, activates only the panel
        // whose index equals iWeek, fills every visible cell's labels and sprites, and retries
        // icon loads that have not completed.
        float fPos = 0f;

        UITextureInfo tex = null;

        // While a tutorial is visible, the owner's drag amount is reset to zero on every call.
        if (TutorialManager.IsVisible() == true)
        {
            m_pOwnerDraggable.SetDragAmount(0f, 0f, false);
        }

        for (int i = 0; i < m_Panels.Count; ++i)
        {
            //bAll 이 true인 경우는 DataSetting중인 경우 
            if (null == m_Panels[i].pPanelRootObj)
            {
                // An unbuilt panel is built only when it is the first panel or the previous
                // panel's hide object is active; the short-circuit avoids reading index -1.
                if ((0 == i) || (m_Panels[i - 1].pHideObj.gameObject.activeSelf))
                {
                    //Slot이 변동된 경우에 모든 Slot개수를 체크하여 다시 SettingPanelInfo해야함.
                    SettingPanelInfo(m_Panels[i], i + 1);
                    Reposition(false);

                    // A newly built panel is active only when it is the requested week, and its
                    // icon load flags are cleared so textures are applied on later passes; any
                    // other new panel starts inactive.
                    if (iWeek == i)
                    {
                        m_Panels[i].pPanelRootObj.SetActive(true);
                        for (int j = 0; j < m_Panels[i].bIconLoad.Length; ++j)
                        {
                            m_Panels[i].bIconLoad[j] = false;
                        }

                        m_iWeek = iWeek;
                    }
                    else
                    {
                        m_Panels[i].pPanelRootObj.SetActive(false);
                    }
                }

                // The loop stops at the first unbuilt panel, so later panels are built by later
                // calls.
                break;
            }

            // When the requested week changes, every built panel is switched so that only index
            // iWeek stays active, and that panel's load flags are reset so its icons are
            // reapplied; for example, moving from week 0 to week 1 hides panel 0 and shows panel
            // 1.
            if (m_iWeek != iWeek)
            {
                if (iWeek == i)
                {
                    m_Panels[i].pPanelRootObj.SetActive(true);
                    for (int j = 0; j < m_Panels[i].bIconLoad.Length; ++j)
                    {
                        m_Panels[i].bIconLoad[j] = false;
                    }
                }
                else
                {
                    m_Panels[i].pPanelRootObj.SetActive(false);
                }
            }

            fPos = GetUIPosY(m_Panels[i].pPanelRootObj.gameObject, 2);				// 상대 좌표

            if (null == m_Panels[i].pHideObj)
            {
                continue;
            }

            // The visibility band is relative Y strictly between -170 and 720, and bAll forces the
            // refresh regardless of position.
            if (bAll || 0.0f < fPos + 170f && fPos < 720f)
            {
                if (!m_Panels[i].pHideObj.gameObject.activeSelf)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(true);
                    m_Panels[i].bBeforeActive = true;
                }

                //iIconCnt는 가로 개수
                for (int j = 0; j < m_iIconCnt; ++j)
                {
                    // Cells without a button are skipped entirely.
                    if (null == m_Panels[i].pButtons[j]) continue;
                    //Slot 구하기
                    int iItemSlot = i * m_iIconCnt + j;
                    // The slot index is row * columns + column; with 10 days and 7 columns, row 1
                    // column 3 gives slot 10, so its button is hidden.
                    if (iItemSlot >= m_iNumber)
                    {
                        m_Panels[i].pButtons[j].gameObject.SetActive(false);
                        continue;
                    }
                    else
                    {
                        // Components are gathered from the button itself, so each cell updates
                        // only its own children.
                        UnityEngine.Transform[] pArray = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UnityEngine.Transform>(true);;
                        UILabel[] arrLabel = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
                        UISprite[] arrSprite = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
                        UITexture[] arrTexture = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UITexture>(true);
                        UIButton[] arrBtn = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UIButton>(true);

                        ItemBase pItemBase = m_pItemInfo[i].pItemBase[j];
                        int iItemNumber = m_pItemInfo[i].iNumber[j];

                        // Item is Empty
                        if (null == pItemBase)
                        {
                            continue;
                        }

                        m_Panels[i].pButtons[j].gameObject.SetActive(true);

                        pUI.SetIconTip(pItemBase.iID, m_Panels[i].pButtons[j].gameObject, m_pItemInfo[i].iNumber[j], 0.5f);

                        arrLabel = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);

                        for (int k = 0; k < arrLabel.Length; k++)
                        {
                            if (arrLabel[k].name == "NameLabel")
                            {
                                arrLabel[k].text = pItemBase.pItemName;
                            }
                            else if (arrLabel[k].name == "QuantityLabel")
                            {
                                // Quantity text is empty for a count of 0 or for equipment.
                                // Characters show x1 at 999 or more and otherwise x followed by
                                // the count. The item with id 2004 shows the bare count, and
                                // everything else shows x followed by the count; for example, a
                                // count of 5 becomes x5.
                                if (0 == iItemNumber || (int)ei_ItemType.TYPE_ITEM_EQUIP == pItemBase.iItemGroup)
                                {
                                    arrLabel[k].text = string.Empty;
                                }
                                else if ((int)ei_ItemType.TYPE_ITEM_CHARACTER == pItemBase.iItemGroup)
                                {
                                    if (iItemNumber >= 999)
                                    {
                                        arrLabel[k].text = "x1";
                                    }
                                    else
                                    {
                                        arrLabel[k].text = "x" + iItemNumber;
                                    }
                                }
                                else if (pItemBase.iID == 2004)
                                {
                                    arrLabel[k].text = string.Empty + iItemNumber;
                                }
                                else
                                {
                                    arrLabel[k].text = "x" + iItemNumber;
                                }
                            }
                            else if (arrLabel[k].name == "EnhanceLabel")
                            {
                                // The enhancement label is shown only for equipment with a
                                // positive level, for example +3, and is hidden otherwise.
                                if ((int)ei_ItemType.TYPE_ITEM_EQUIP == pItemBase.iItemGroup && m_pItemInfo[i].iLevel[j] > 0)
                                {
                                    arrLabel[k].text = "+" + m_pItemInfo[i].iLevel[j];
                                    arrLabel[k].gameObject.SetActive(true);
                                }
                                else
                                {
                                    arrLabel[k].text = string.Empty;
                                    arrLabel[k].gameObject.SetActive(false);
                                }
                            }
                            else if (arrLabel[k].name == "DayLabel")
                            {
                                // The day is padded to two digits, so day 3 shows as 03.
                                arrLabel[k].text = string.Format("{0:00}", m_pItemInfo[i].iAttendDay[j]);
                            }
                        }

                        arrSprite = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);

                        for (int k = 0; k < arrSprite.Length; k++)
                        {
                            if (arrSprite[k].name == "BoxSprite")
                            {
                                // The box sprite is chosen by item group, with the grade index
                                // taken from DataManager. Each branch falls back to its "1"
                                // variant when the cast to the expected data type fails.
                                if ((int)ei_ItemType.TYPE_ITEM_SOURCE == pItemBase.iItemGroup)
                                {
                                    ItemUpgradeRequirementData pUpData = pItemBase as ItemUpgradeRequirementData;
                                    if (null != pUpData)
                                    {
                                        arrSprite[k].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pUpData.iGrade);
                                    }
                                    else
                                    {
                                        arrSprite[k].spriteName = "SourceIcon1";
                                    }
                                }
                                else if ((int)ei_ItemType.TYPE_ITEM_EQUIP == pItemBase.iItemGroup)
                                {
                                    ItemEquipData pEquipData = pItemBase as ItemEquipData;
                                    if (null != pEquipData)
                                    {
                                        arrSprite[k].spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pEquipData.iRare);
                                    }
                                    else
                                    {
                                        arrSprite[k].spriteName = "EquipIcon1";
                                    }
                                }
                                else if ((int)ei_ItemType.TYPE_ITEM_ETC == pItemBase.iItemGroup)
                                {
                                    ItemEtcData pItemEtc = pItemBase as ItemEtcData;
                                    if (null != pItemEtc)
                                    {
                                        // Miscellaneous items with rarity 0 use SourceIcon1 rather
                                        // than asking DataManager for an index.
                                        if (0 == pItemEtc.iRare)
                                        {
                                            arrSprite[k].spriteName = "SourceIcon1";
                                        }
                                        else
                                        {
                                            arrSprite[k].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pItemEtc.iRare);
                                        }
                                    }
                                    else
                                    {
                                        arrSprite[k].spriteName = "SourceIcon1";
                                    }
                                }
                                else if ((int)ei_ItemType.TYPE_ITEM_CHARACTER == pItemBase.iItemGroup)
                                {
                                    // Characters below 999 get CharIcon, and characters at 999 or
                                    // more get HeroIcon.
                                    if (iItemNumber < 999)
                                    {
                                        arrSprite[k].spriteName = "CharIcon";
                                    }
                                    else
                                    {
                                        arrSprite[k].spriteName = "HeroIcon";
                                    }
                                }
                            }
                            else if (arrSprite[k].name == "RareImg")
                            {
                                // Stars appear only for characters at 999 or more. Rarity 0 is
                                // treated as 1 before the lookup, and every other case hides the
                                // sprite.
                                if ((int)ei_ItemType.TYPE_ITEM_CHARACTER == pItemBase.iItemGroup && iItemNumber >= 999)
                                {
                                    int iRare = m_pItemInfo[i].iRare[j];
                                    if (0 == iRare)
                                    {
                                        iRare = 1;
                                    }

                                    int iGradeSlot = DataManager.Instance().GetCharRare(m_pItemInfo[i].pItemBase[j].iID, iRare);

                                    arrSprite[k].spriteName = "StarSmall" + iGradeSlot;
                                    arrSprite[k].MakePixelPerfect();	//- 그림 Size에 맞게 조절
                                    arrSprite[k].gameObject.SetActive(true);
                                }
                                else
                                {
                                    arrSprite[k].gameObject.SetActive(false);
                                }
                            }
                            else if (arrSprite[k].name == "CardSprite")
                            {
                                // The checks run in priority order: checked (1), then today (2),
                                // then a character at 999 or more, then CardNone.
                                if (m_pItemInfo[i].iAttendCheck[j] == 1)
                                {
                                    arrSprite[k].spriteName = "CardChecked";
                                }
                                else if (m_pItemInfo[i].iAttendCheck[j] == 2) // 오늘 출석?
                                {
                                    arrSprite[k].spriteName = "CardToday";
                                }
                                else if ((int)ei_ItemType.TYPE_ITEM_CHARACTER == pItemBase.iItemGroup && iItemNumber >= 999)
                                {
                                    arrSprite[k].spriteName = "SpecialCard";
                                }
                                else
                                {
                                    arrSprite[k].spriteName = "CardNone";
                                }
                            }
                            else if (arrSprite[k].name == "CheckSprite")
                            {
                                // Any positive attendance state, whether 1 or 2, shows the check
                                // mark.
                                if (m_pItemInfo[i].iAttendCheck[j] > 0)
                                {
                                    pUI.SetActive(arrSprite[k], true);
                                }
                                else
                                {
                                    pUI.SetActive(arrSprite[k], false);
                                }
                            }
                            else if (arrSprite[k].name == "HighLightSprite")
                            {
                                if (m_pItemInfo[i].iAttendCheck[j] == 2) // 오늘 출석?
                                {
                                    arrSprite[k].gameObject.SetActive(true);
                                }
                                else
                                {
                                    arrSprite[k].gameObject.SetActive(false);
                                }
                            }
                        }

                        pArray = m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UnityEngine.Transform>(true);
                        for (int k = 0; k < pArray.Length; k++)
                        {
                            // The ComPlete object is active for states 1 and 2 and hidden
                            // otherwise.
                            if (pArray[k].name == "ComPlete")
                            {
                                if (m_pItemInfo[i].iAttendCheck[j] == 1)
                                {
                                    pArray[k].gameObject.SetActive(true);
                                }
                                else if (m_pItemInfo[i].iAttendCheck[j] == 2)
                                {
                                    pArray[k].gameObject.SetActive(true);
                                }
                                else
                                {
                                    pArray[k].gameObject.SetActive(false);
                                }
                            }
                        }

                        // 이미지 Load Check		// bIconLoad 설정되어 있지 않고 ICON Path 셋팅이 되어 있으면
                        if (m_Panels[i].bIconLoad[j] == false && null != m_pItemInfo[i].sIconPath[j])
                        {
                            string sTex = m_pItemInfo[i].sIconPath[j];

                            tex = UIManager.Instance().GetUITex(sTex);
                            if (null != tex && tex.IsLoad())
                            {
                                m_Panels[i].bIconLoad[j] = true;
                                m_Panels[i].pIconTexture[j].m_OriginColor = UnityEngine.Color.white;
                                m_Panels[i].pIconTexture[j].SetCustomTexture(tex);
                            }
                            else if (null != m_Panels[i].pIconTexture[j])
                            {
                                m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                            }
                        }

                        // An icon that is marked loaded but currently inactive gets its own Update
                        // call on each pass.
                        if (null != m_Panels[i].pIconTexture[j] && m_Panels[i].pIconTexture[j].gameObject.activeSelf == false && m_Panels[i].bIconLoad[j] == true)
                        {
                            m_Panels[i].pIconTexture[j].Update();

                        }
                    }
                }
            }
            else if (!bAll && m_Panels[i].pHideObj.gameObject.activeSelf)
            {
                // A panel that leaves the band is hidden once, and its load flags are cleared so
                // its textures are fetched and applied again when it returns.
                m_Panels[i].pHideObj.gameObject.SetActive(false);
                for (int j = 0; j < m_iIconCnt; ++j)
                {
                    if (null != m_Panels[i].pIconTexture[j])
                    {
                        m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                    }

                    m_Panels[i].bIconLoad[j] = false;
                }
            }
        }

        // Records the week so that the next call switches panels only if iWeek changes.
        m_iWeek = iWeek;
    }
}
