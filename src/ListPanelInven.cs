/*
 * Shows an item grid inside a DragPanel. Each Sort...Item method takes a caller's list of
 * equipment or material records, orders it, sizes the grid with ResetUICount, fills every slot
 * through SetIcon, SetInfo and SetCheck, and then calls Refresh. Slot data lives in m_pItemInfo,
 * one entry per row, indexed the same way as m_Panels. Update later copies that data into buttons,
 * sprites and textures, creating panels one at a time and showing or hiding rows by their vertical
 * position. m_bOrder is shared state: some entry points set it before sorting, and the comparers
 * read it to pick the direction of each key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// m_iIconCnt (slots per row), m_Panels, GetPanelCount, Refresh and Reposition come from DragPanel.
/// A flat slot index is always row * m_iIconCnt + column.
/// </summary>
public class ListPanelInven : DragPanel
{
	/// <summary>
	/// Read by every comparer below except SortMaterialTID's siblings that ignore it (SortEquipExp
	/// and the ItemEtcData path are unaffected only in that they never skip it). Entry points that
	/// do not assign it, such as both SortEquipItemTutorial overloads and the first
	/// SortMaterialItem, sort with whatever value the previous call left.
	/// </summary>
	protected bool m_bOrder = false;
	protected int m_iType;	
	protected int m_iRow;
	protected int m_iNumber;
	/// <summary>
	/// Flat slot index; Update shows the SelectSprite only on the slot whose row * m_iIconCnt +
	/// column equals this value.
	/// </summary>
	protected int m_iSelectSlot;
	private int [] iEnhanceID = {2017,2018,2019,2020,2021,7306, 7307, 7308, 7309, 7310}; 
	
	/// <summary>
	/// When true, Update registers a tooltip on each filled slot through pUI.SetIconTip.
	/// </summary>
	protected bool 								m_bTipView 			= true;
	
	/// <summary>
	/// One InvenItemInfo per grid row. ResetUICount rebuilds it, so every per-slot value set
	/// earlier is lost on each resize.
	/// </summary>
	protected List<InvenItemInfo>				m_pItemInfo			= new List<InvenItemInfo>();
				
	public int GetNumber() { return m_iNumber; }
	public void SetTipView(bool bView) { m_bTipView = bView; }
	/// <summary>
	/// Stores the item count that Update uses to hide trailing empty slots, derives the row count,
	/// resizes the base grid and allocates fresh slot arrays.
	/// </summary>
	public void ResetUICount(int iNumber, bool bCreateUIForce = true)
	{
		m_iNumber = iNumber;
		// The row count is the ceiling of count / columns: 10 items in 4 columns gives 10 / 4 = 2
		// with remainder 2, so 3 rows. A count of 0 gives 0 rows, and a column count of 0 makes
		// the division throw.
		m_iRow = m_iNumber / m_iIconCnt;
		if(m_iNumber % m_iIconCnt > 0) m_iRow++;
		// All the Sort...Item methods pass false here.
		base.ResetUICount(m_iRow, bCreateUIForce);	

		// Row data is cleared first so each call rebuilds m_pItemInfo with exactly m_iRow entries.
		// Every slot array is sized to m_iIconCnt, so a column index at or above it throws.
		m_pItemInfo.Clear();
		for(int i=0; i<m_iRow; i++)
		{
			InvenItemInfo info = new InvenItemInfo();
			m_pItemInfo.Add(info);
			info.pItemBase = new ItemBase[m_iIconCnt];
			info.sIconPath = new string[m_iIconCnt];
			info.sName = new string[m_iIconCnt];
			info.iLevel = new int[m_iIconCnt];
			info.iGrade = new int[m_iIconCnt];
			info.iRare = new int[m_iIconCnt];
			info.iNumber = new int[m_iIconCnt];
			info.bInvenNew = new bool[m_iIconCnt];
			info.bCheck = new bool[m_iIconCnt];
		}
	}
	/// <summary>
	/// Used for stackable items. The slot is flagged new when DataManager reports that the item ID
	/// was not held before at this count. The flag is stored for Update's NewImg sprite and is also
	/// returned.
	/// </summary>
	public bool SetInfo(int iRow, int iCol, int iTID, int iCount)			
	{
		if(DataManager.Instance().IsBeforeHaveItem(iTID, iCount) == false)
		{
			m_pItemInfo[iRow].bInvenNew[iCol]	= true;
		}
		else
		{
			m_pItemInfo[iRow].bInvenNew[iCol]	= false;
		}
		return m_pItemInfo[iRow].bInvenNew[iCol];
	}

	/// <summary>
	/// Used for individual equipment by unique ID. The three-int call binds here and the four-int
	/// call binds to the item-ID overload, which is why the tutorial slot passes an item ID plus a
	/// count of 1.
	/// </summary>
	public bool SetInfo(int iRow, int iCol, int iUID)			
	{
		if(DataManager.Instance().IsBeforeHaveEquip(iUID) == false)
		{
			m_pItemInfo[iRow].bInvenNew[iCol]	= true;
		}
		else
		{
			m_pItemInfo[iRow].bInvenNew[iCol]	= false;
		}
		return m_pItemInfo[iRow].bInvenNew[iCol];
	}

	/// <summary>
	/// Walks m_iRow rows, so it clears the grid as sized by the last ResetUICount. The Sort...Item
	/// methods call it before they resize.
	/// </summary>
	public void ClearCheck()
	{
		for(int i=0; i<m_iRow; i++)
		{
			for(int j=0; j<GetCol(); j++)
				m_pItemInfo[i].bCheck[j] = false;
		}
	}
	public bool IsCheck(int iRow, int iCol)
	{
		return m_pItemInfo[iRow].bCheck[iCol];
	}
	public void SetCheck(int iRow, int iCol, bool bCheck)
	{
		m_pItemInfo[iRow].bCheck[iCol] = bCheck;
	}
	/// <summary>
	/// Fills one slot's item, name, count, icon path and type-specific level, rarity and grade. If
	/// the ID has no data, or the data is none of the four handled types, it logs and returns,
	/// leaving the slot's previous values, which are null after a fresh ResetUICount.
	/// </summary>
	public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade,int iNumber)
	{
		ItemBase pItem			= DataManager.Instance().GetItemData(iItemID);
		if(pItem == null)
		{
			DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
			return;
		}

		ItemUpgradeRequirementData	pUpgradeData	=  pItem as ItemUpgradeRequirementData;
		ItemEquipData				pEquip			=  pItem as ItemEquipData;
		CharacterData				pCharacter		=  pItem as CharacterData;
		ItemEtcData					pEtc			=  pItem as ItemEtcData;
		
		if(pUpgradeData == null && pEquip == null && pCharacter == null &&  pEtc==null) 
		{
			DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
			return;
		}

		m_pItemInfo[iRow].pItemBase[iCol]	= pItem;
		m_pItemInfo[iRow].sName[iCol]		= pItem.GetItemColorName();
		m_pItemInfo[iRow].iNumber[iCol]		= iNumber;

		// The branches are tested in this order and only the first match writes, so level is
		// stored only for equipment and grade only for characters and equipment.
		if(pUpgradeData != null)
		{
			m_pItemInfo[iRow].sIconPath[iCol]	= pItem.GetIconFileName(false,true);			
			m_pItemInfo[iRow].iRare[iCol]		= iRare;
		}
		else if(pCharacter != null)
		{
			m_pItemInfo[iRow].sIconPath[iCol]	= pItem.GetIconFileName(false,true);
			// A passed rarity of 0 means use the character's iStartRare, so 0 -> iStartRare while
			// 3 stays 3.
			if(iRare == 0)	m_pItemInfo[iRow].iRare[iCol] = pCharacter.iStartRare;
			else			m_pItemInfo[iRow].iRare[iCol] = iRare;
			m_pItemInfo[iRow].iGrade[iCol]		= iGrade;
		}
		else if(pEquip != null)
		{
			m_pItemInfo[iRow].sIconPath[iCol]	= pItem.GetIconFileName(false,true);			
			m_pItemInfo[iRow].iLevel[iCol]		= iLevel;
			// A negative rarity falls back to the table's iRare, so -1 -> pEquip.iRare, while 0
			// and above are kept as passed.
			if(iRare >= 0)	m_pItemInfo[iRow].iRare[iCol] = iRare;
			else			m_pItemInfo[iRow].iRare[iCol] = pEquip.iRare;
			m_pItemInfo[iRow].iGrade[iCol]		= iGrade;
		}
		else if(pEtc != null)
		{
			m_pItemInfo[iRow].sIconPath[iCol]	= pItem.GetIconFileName(false,true);
			m_pItemInfo[iRow].iRare[iCol]		= iRare;
		}	
	}
					
	public int GetCol() { return m_iIconCnt; }
	public void SetSelectSlot(int iSelectSlot) { m_iSelectSlot = iSelectSlot; }	

	/// <summary>
	/// Returns null while the row's buttons are not yet created. iRow and iCol must be inside the
	/// grid.
	/// </summary>
	public GameObject GetItemObject(int iRow, int iCol)
	{
		if(m_Panels[iRow].pButtons == null) return null;
		return m_Panels[iRow].pButtons[iCol].gameObject;
	}
		
	/// <summary>
	/// Equipment comparer. With m_bOrder false: if either required level is 0 or less, the larger
	/// level sorts first, so level 0 goes after level 5; then ascending required level, ascending
	/// instance rarity and ascending item type. With true, level 0 goes first and the later keys
	/// are descending. Items missing table data compare as equal.
	/// </summary>
	int SortEquipLevel(JCItemEquip pDest, JCItemEquip pSour)
	{
		ItemEquipData pDestData = DataManager.Instance().GetItemEquipData(pDest.m_TID);
		ItemEquipData pSourData = DataManager.Instance().GetItemEquipData(pSour.m_TID);

		if(pDestData == null || pSourData == null) return 0;

		int iCompare = 0;
		if(true == m_bOrder)
		{
			if(0 >= pDestData.iReqLevel || 0 >= pSourData.iReqLevel) iCompare = pDestData.iReqLevel.CompareTo(pSourData.iReqLevel);	
			if(iCompare == 0) iCompare = pSourData.iReqLevel.CompareTo(pDestData.iReqLevel);
			if(iCompare == 0) iCompare = pSour.m_Rare.CompareTo(pDest.m_Rare);
			if(iCompare == 0) iCompare = pSourData.iItemType.CompareTo(pDestData.iItemType);
		}
		else
		{
			if(0 >= pDestData.iReqLevel || 0 >= pSourData.iReqLevel) iCompare = pSourData.iReqLevel.CompareTo(pDestData.iReqLevel);
			if(iCompare == 0) iCompare = pDestData.iReqLevel.CompareTo(pSourData.iReqLevel);
			if(iCompare == 0) iCompare = pDest.m_Rare.CompareTo(pSour.m_Rare);
			if(iCompare == 0) iCompare = pDestData.iItemType.CompareTo(pSourData.iItemType);
		}

		return iCompare;
	}
	
	/// <summary>
	/// Ascending item type, table rarity (not the instance m_Rare), EXP and then TID when m_bOrder
	/// is true; all four descending when it is false.
	/// </summary>
	int SortEquipPart(JCItemEquip pDest, JCItemEquip pSour)
	{
		ItemEquipData pDestData = DataManager.Instance().GetItemEquipData(pDest.m_TID);
		ItemEquipData pSourData = DataManager.Instance().GetItemEquipData(pSour.m_TID);

		if(pDestData == null || pSourData == null) return 0;

		int iCompare = 0;

		if(true == m_bOrder)
		{
			if(iCompare == 0) iCompare = pDestData.iItemType.CompareTo(pSourData.iItemType);
			if(iCompare == 0) iCompare = pDestData.iRare.CompareTo(pSourData.iRare);		
			if(iCompare == 0) iCompare = pDest.m_EXP.CompareTo(pSour.m_EXP);
			if(iCompare == 0) iCompare = pDest.m_TID.CompareTo(pSour.m_TID);
		}
		else
		{
			if(iCompare == 0) iCompare = pSourData.iItemType.CompareTo(pDestData.iItemType);		
			if(iCompare == 0) iCompare = pSourData.iRare.CompareTo(pDestData.iRare);		
			if(iCompare == 0) iCompare = pSour.m_EXP.CompareTo(pDest.m_EXP);
			if(iCompare == 0) iCompare = pSour.m_TID.CompareTo(pDest.m_TID);
		}
		return iCompare;
	}
	
	/// <summary>
	/// Here m_bOrder false means descending instance rarity, item type, EXP and TID, and true means
	/// all ascending. This is the opposite sense from SortEquipPart.
	/// </summary>
	int SortEquipGrade(JCItemEquip pDest, JCItemEquip pSour)
	{
		ItemEquipData pDestData = DataManager.Instance().GetItemEquipData(pDest.m_TID);
		ItemEquipData pSourData = DataManager.Instance().GetItemEquipData(pSour.m_TID);

		if(pDestData == null || pSourData == null) return 0;

		int iCompare = 0;
		if(false == m_bOrder)
		{
			if(iCompare == 0) iCompare = pSour.m_Rare.CompareTo(pDest.m_Rare);
			if(iCompare == 0) iCompare = pSourData.iItemType.CompareTo(pDestData.iItemType);		
			if(iCompare == 0) iCompare = pSour.m_EXP.CompareTo(pDest.m_EXP);
			if(iCompare == 0) iCompare = pSour.m_TID.CompareTo(pDest.m_TID);
		}
		else
		{
			if(iCompare == 0) iCompare = pDest.m_Rare.CompareTo(pSour.m_Rare);
			if(iCompare == 0) iCompare = pDestData.iItemType.CompareTo(pSourData.iItemType);
			if(iCompare == 0) iCompare = pDest.m_EXP.CompareTo(pSour.m_EXP);
			if(iCompare == 0) iCompare = pDest.m_TID.CompareTo(pSour.m_TID);
		}
		return iCompare;
	}	

	/// <summary>
	/// Mutates the caller's list. Records with a nonzero required level are pulled out, each part
	/// is sorted with the comparer chosen by iSort, and those records are appended after the rest.
	/// An iSort other than 0, 1 or 2 keeps both parts in their current order.
	/// </summary>
	public void SortEquipItem(List<JCItemEquip> pInfoList, List<int> pSelectIDList, int iSort, bool bReposition, bool bOrder = false)
	{
		m_bOrder = bOrder;

		ClearCheck();

		List<JCItemEquip> pEnhanceList = new List<JCItemEquip>();

		// Remove shifts later entries down, so --i re-reads the same index. For example, removing
		// index 2 of 5 puts the old index 3 at 2.
		for(int i = 0; i < pInfoList.Count; ++i)
		{
			ItemEquipData pItem = DataManager.Instance().GetItemEquipData(pInfoList[i].m_TID);
			if(pItem != null && 0 != pItem.iReqLevel)
			{
				pEnhanceList.Add(pInfoList[i]);
				pInfoList.Remove(pInfoList[i]);
				--i;
			}
		}

		switch(iSort)
		{
		case 0:
			pEnhanceList.Sort(SortEquipLevel);
			pInfoList.Sort(SortEquipLevel);	
			break;
		case 1:	
			pEnhanceList.Sort(SortEquipPart);
			pInfoList.Sort(SortEquipPart);
			break;	
		case 2:
			pEnhanceList.Sort(SortEquipGrade);
			pInfoList.Sort(SortEquipGrade);
			break;
		}

		// The result is records with required level 0 or missing data first, then the others, each
		// part in its own sorted order.
		pInfoList.AddRange(pEnhanceList);

		ResetUICount(pInfoList.Count, false);



		for(int iPanelCount=0;iPanelCount<GetPanelCount();iPanelCount++)
		{
			for(int iIndex=0;iIndex<GetCol();iIndex++)				
			{
				// With 4 columns, row 2 column 1 is flat index 2 * 4 + 1 = 9.
				int iTotal=iPanelCount*GetCol()+iIndex;
				if(iTotal<pInfoList.Count)
				{
					// The slot shows the current record fetched by unique ID from
					// JCNetworkManager, not the list entry itself.
					JCItemEquip pInfo 	= JCNetworkManager.Instance.GetEquipItemInfo(pInfoList[iTotal].m_UID);
					ItemEquipData pItem = DataManager.Instance().GetItemEquipData(pInfo.m_TID);
					SetIcon(iPanelCount,iIndex,pInfo.m_TID,pInfo.m_Level, pInfo.m_Rare, pInfo.m_Grade, 1);
					SetInfo(iPanelCount,iIndex,pInfo.m_UID);

					// Selection matches on unique ID. With a null list, the checks stay as the
					// fresh arrays from ResetUICount left them, all false.
					if (pSelectIDList != null) 
					{ 
						SetCheck(iPanelCount,iIndex, false);
						for (int i=0; i<pSelectIDList.Count; i++) 
						{
							if (pSelectIDList[i] == pInfo.m_UID) 
							{
								SetCheck(iPanelCount,iIndex, true);
								break;
							}
						}
					}
				}
			}
		}
		Refresh(bReposition);
	}

	/// <summary>
	/// Tutorial grid: flat slot 0 holds a fixed tutorial item and the sorted records follow,
	/// shifted by one (record k sits at slot k + 1). This is why the count passed to ResetUICount
	/// and the bound below are Count + 1.
	/// </summary>
	public void SortEquipItemTutorial(List<JCItemEquip> pInfoList, List<int> pSelectIDList, bool bReposition)
	{
		ClearCheck();

		pInfoList.Sort(SortEquipLevel);			
		ResetUICount(pInfoList.Count + 1, false);

		for(int iPanelCount=0;iPanelCount<GetPanelCount();iPanelCount++)
		{
			for(int iIndex=0;iIndex<GetCol();iIndex++)				
			{
				int iTotal=iPanelCount*GetCol()+iIndex;
				if(iTotal==0)
				{
					// The Forge step shows TID_FORGE_EQUIP1 at level 9; any other step shows
					// TID_REINFORCE_EQUIP at level 0.
					if( TutorialManager.m_iStep == ETutorialType.ETutorialType_Forge)
					{
						SetIcon(iPanelCount,iIndex, TutorialManager.TID_FORGE_EQUIP1, 9, 0, 0, 1);
						SetInfo(iPanelCount,iIndex, TutorialManager.TID_FORGE_EQUIP1, 1);
					}
					else
					{
						SetIcon(iPanelCount,iIndex, TutorialManager.TID_REINFORCE_EQUIP, 0, 0, 0, 1);
						SetInfo(iPanelCount,iIndex, TutorialManager.TID_REINFORCE_EQUIP, 1);
					}

					if (pSelectIDList != null) 		SetCheck(iPanelCount,iIndex, false);
				}		
				else if(iTotal<pInfoList.Count + 1)
				{
					JCItemEquip pInfo 	= JCNetworkManager.Instance.GetEquipItemInfo(pInfoList[iTotal-1].m_UID);
					ItemEquipData pItem = DataManager.Instance().GetItemEquipData(pInfo.m_TID);
					SetIcon(iPanelCount,iIndex,pInfo.m_TID,pInfo.m_Level, pInfo.m_Rare, pInfo.m_Grade, 1);
					SetInfo(iPanelCount,iIndex,pInfo.m_UID);

					if (pSelectIDList != null) 
					{ 
						SetCheck(iPanelCount,iIndex, false);
						for (int i=0; i<pSelectIDList.Count; i++) 
						{
							if (pSelectIDList[i] == pInfo.m_UID) 
							{
								SetCheck(iPanelCount,iIndex, true);
								break;
							}
						}
					}
				}
			}
		}
		Refresh(bReposition);		
	}

	/// <summary>
	/// Keeps pInfoList and pDataList index-aligned by swapping both together, so pDataList must be
	/// at least as long as pInfoList. Slot 0 always holds TID_REINFORCE_EQUIP.
	/// </summary>
	public void SortEquipItemTutorial(List<JCItemEquip> pInfoList, List<ItemEquipData> pDataList, List<int> pSelectIDList, bool bReposition)
	{
		ClearCheck();
		
		JCItemEquip upSwap = null;
		ItemEquipData upSwapData = null;
		
		// Orders by descending iReqLevel. After each swap, upSwap and upSwapData are reloaded from
		// index i, so later comparisons use the current holder of i. For example, levels [3,7,5]
		// become [7,3,5] and then [7,5,3]. The sort is not stable.
		for (int i = 0; i < pInfoList.Count; i++)
		{
			upSwap = pInfoList[i];
			upSwapData = pDataList[i];
			
			for (int j = (i + 1); j < pInfoList.Count; j++)
			{
				if (upSwapData.iReqLevel < pDataList[j].iReqLevel)
				{
					pInfoList[i] = pInfoList[j];
					pInfoList[j] = upSwap;
					
					upSwap = pInfoList[i];
					
					pDataList[i] = pDataList[j];
					pDataList[j] = upSwapData;
					
					upSwapData = pDataList[i];
				}
			}
		}
			
		ResetUICount(pInfoList.Count + 1, false);

		for(int iPanelCount=0;iPanelCount<GetPanelCount();iPanelCount++)
		{
			for(int iIndex=0;iIndex<GetCol();iIndex++)				
			{
				int iTotal=iPanelCount*GetCol()+iIndex;
				if(iTotal==0)
				{
					SetIcon(iPanelCount,iIndex, TutorialManager.TID_REINFORCE_EQUIP, 0, 0, 0, 1);
					SetInfo(iPanelCount,iIndex, TutorialManager.TID_REINFORCE_EQUIP, 1);

					if (pSelectIDList != null) 		SetCheck(iPanelCount,iIndex, false);
				}		
				else if(iTotal<pInfoList.Count + 1)
				{
					JCItemEquip pInfo 	= JCNetworkManager.Instance.GetEquipItemInfo(pInfoList[iTotal-1].m_UID);
					ItemEquipData pItem = DataManager.Instance().GetItemEquipData(pInfo.m_TID);
					SetIcon(iPanelCount,iIndex,pInfo.m_TID,pInfo.m_Level, pInfo.m_Rare, pInfo.m_Grade, 1);
					SetInfo(iPanelCount,iIndex,pInfo.m_UID);

					if (pSelectIDList != null) 
					{ 
						SetCheck(iPanelCount,iIndex, false);
						for (int i=0; i<pSelectIDList.Count; i++) 
						{
							if (pSelectIDList[i] == pInfo.m_UID) 
							{
								SetCheck(iPanelCount,iIndex, true);
								break;
							}
						}
					}
				}
			}
		}
		Refresh(bReposition);		
	}

	// 강화석, 진화아이템
	public int SortMaterialTID(JCItemMaterial dest, JCItemMaterial sour)
	{
		// True sorts by descending TID, false by ascending TID.
		if(true == m_bOrder)
		{
			return sour.m_TID.CompareTo(dest.m_TID);
		} 
		else 
		{
		return dest.m_TID.CompareTo(sour.m_TID);
	}
	}

	/// <summary>
	/// Swap-sorts pInfoList and pDataList together. iSort 3 gives descending m_Count and iSort 2
	/// gives ascending iGrade; any other value leaves the order unchanged. pDataList is used only
	/// for sorting, and each slot looks up its own upgrade data again.
	/// </summary>
	public void SortMaterialItem(List<JCItemMaterial> pInfoList, List<ItemUpgradeRequirementData> pDataList, List<int> pSelectIDList, int iSort, bool bReposition) 
	{
		JCItemMaterial up = null;
		ItemUpgradeRequirementData upDat = null;
		
		for (int i = 0; i < pInfoList.Count; i++)
		{
			up = pInfoList[i];
			upDat = pDataList[i];
			
			for (int j = (i + 1); j < pInfoList.Count;	j++)
			{
				switch (iSort)
				{
				case 3:
					if (up.m_Count < pInfoList[j].m_Count)
					{
						pInfoList[i] = pInfoList[j];
						pInfoList[j] = up;
						up = pInfoList[i];
						pDataList[i] = pDataList[j];
						pDataList[j] = upDat;
						upDat = pDataList[i];
					}
					break;
				case 2:
					if (upDat.iGrade > pDataList[j].iGrade)
					{
						pInfoList[i] = pInfoList[j];
						pInfoList[j] = up;
						up = pInfoList[i];
						pDataList[i] = pDataList[j];
						pDataList[j] = upDat;
						upDat = pDataList[i];
					}
					break;
				}
			}
		}

		ResetUICount(pInfoList.Count, false);

		for(int iPanelCount=0;iPanelCount<GetPanelCount();iPanelCount++)
		{
			for(int iIndex=0;iIndex<GetCol();iIndex++)				
			{
				int iTotal=iPanelCount*GetCol()+iIndex;
				if(iTotal<pInfoList.Count)
				{
					JCItemMaterial pInfo 				= pInfoList[iTotal];
					ItemUpgradeRequirementData pItem 	= DataManager.Instance().GetItemUpgradeRequirementData(pInfo.m_TID);

					// A record with no upgrade data leaves its slot empty, but the slot is still
					// counted in m_iNumber, so Update hides it and logs.
					if(pInfo != null && pItem != null) 
					{
						// The grade's icon index is passed as the rarity argument, and the count
						// goes into the slot's number. For an upgrade item, SetIcon stores only
						// the rarity, so the -1 grade is unused.
						SetIcon(iPanelCount,iIndex,pInfo.m_TID,0,DataManager.Instance().GetGradeIconIndex(pItem.iGrade),-1,pInfo.m_Count);
						SetInfo(iPanelCount,iIndex,pInfo.m_TID,pInfo.m_Count);
						
						// Material selection matches on item ID, not unique ID.
						if(pSelectIDList != null) 
						{ 
							SetCheck(iPanelCount,iIndex, false);
							for (int i=0; i<pSelectIDList.Count; i++) 
							{
								if (pSelectIDList[i] == pInfo.m_TID) 
								{
									SetCheck(iPanelCount,iIndex, true);
									break;
								}
							}
						}
					}
				}
			}
		}
		Refresh(bReposition);
	}

	/// <summary>
	/// SortMaterial.Sort returns a list, and ref makes the caller's variable point at that returned
	/// list. The filling that follows is the same as in the other SortMaterialItem overload.
	/// </summary>
	public void SortMaterialItem(ref List<JCItemMaterial> pInfoList, List<int> pSelectIDList, int iSort, bool bReposition, bool bOrder = false) 
	{
		m_bOrder = bOrder;
		pInfoList = SortMaterial.Sort(pInfoList, iSort, bOrder);

		ResetUICount(pInfoList.Count, false);

		for(int iPanelCount=0;iPanelCount<GetPanelCount();iPanelCount++)
		{
			for(int iIndex=0;iIndex<GetCol();iIndex++)				
			{
				int iTotal=iPanelCount*GetCol()+iIndex;
				if(iTotal<pInfoList.Count)
				{
					JCItemMaterial pInfo 				= pInfoList[iTotal];
					ItemUpgradeRequirementData pItem 	= DataManager.Instance().GetItemUpgradeRequirementData(pInfo.m_TID);

					if(pInfo != null && pItem != null) 
					{
						SetIcon(iPanelCount,iIndex,pInfo.m_TID,0,DataManager.Instance().GetGradeIconIndex(pItem.iGrade),-1,pInfo.m_Count);
						SetInfo(iPanelCount,iIndex,pInfo.m_TID,pInfo.m_Count);
						
						if(pSelectIDList != null) 
						{ 
							SetCheck(iPanelCount,iIndex, false);
							for (int i=0; i<pSelectIDList.Count; i++) 
							{
								if (pSelectIDList[i] == pInfo.m_TID) 
								{
									SetCheck(iPanelCount,iIndex, true);
									break;
								}
							}
						}
					}
				}
			}
		}
		Refresh(bReposition);
	}
	public void SortEtcItem(List<JCItemMaterial> pInfoList, List<ItemEtcData> pDataList, int iSort, bool bReposition, bool bOrder = false)
	{
		m_bOrder = bOrder;
		// iSort 3 uses SortMaterial's count comparer after passing it the direction. iSort 2 binds
		// the JCItemMaterial overload of SortItemGrade. Other values keep the current order.
		switch(iSort)
		{
		case 3:
			SortMaterial.SetOrder(bOrder);
		    pInfoList.Sort(SortMaterial.SortMaterialNumber);
			break;
		case 2:	
			pInfoList.Sort(SortItemGrade);
			break;
		}

		// pDataList is rebuilt after sorting so that index k matches pInfoList[k]. A null entry
		// leaves that slot empty.
		pDataList.Clear();
		for(int i = 0; i < pInfoList.Count; ++i)
			pDataList.Add(DataManager.Instance().GetItemEtcData(pInfoList[i].m_TID));

		ResetUICount(pInfoList.Count, false);

		for(int iPanelCount=0;iPanelCount<GetPanelCount();iPanelCount++)
		{
			for(int iIndex=0;iIndex<GetCol();iIndex++)				
			{
				int iTotal=iPanelCount*GetCol()+iIndex;
				if(iTotal<pInfoList.Count)
				{
					JCItemMaterial pInfo = pInfoList[iTotal];
					ItemEtcData pItem 	 = pDataList[iTotal];
					if(pInfo != null && pItem != null) 
					{
						SetIcon(iPanelCount,iIndex,pInfo.m_TID,0,0,0,pInfo.m_Count);
						SetInfo(iPanelCount,iIndex,pInfo.m_TID,pInfo.m_Count);
					}
				}
			}
		}
		Refresh(bReposition);
	}

	/// <summary>
	/// Same keys as SortEquipLevel's m_bOrder-true branch, but always applied regardless of
	/// m_bOrder.
	/// </summary>
	int SortEquipExp(JCItemEquip pDest, JCItemEquip pSour)
	{
		ItemEquipData pDestData = DataManager.Instance().GetItemEquipData(pDest.m_TID);
		ItemEquipData pSourData = DataManager.Instance().GetItemEquipData(pSour.m_TID);

		if(pDestData == null || pSourData == null) return 0;

		int iCompare = 0;
		if(0 >= pDestData.iReqLevel || 0 >= pSourData.iReqLevel) iCompare = pDestData.iReqLevel.CompareTo(pSourData.iReqLevel);
		if(iCompare == 0) iCompare = pSourData.iReqLevel.CompareTo(pDestData.iReqLevel);
		if(iCompare == 0) iCompare = pSour.m_Rare.CompareTo(pDest.m_Rare);
		if(iCompare == 0) iCompare = pSourData.iItemType.CompareTo(pDestData.iItemType);

		return iCompare;
	}
	/// <summary>
	/// Brings the created panels in line with m_pItemInfo. bAll treats every row as visible and
	/// never hides one.
	/// </summary>
	public void Update(UIBase pUI, bool bAll = false) 
	{
		float fValue		= 0;
		UITextureInfo pUITex= null;
				
		// While the tutorial is visible, the drag amount is reset to 0, 0 on every call.
		if(TutorialManager.IsVisible() == true)
		{
			m_pOwnerDraggable.SetDragAmount(0, 0, false);
		}
		
		for (int i = 0; i < m_Panels.Count; i++) 
		{
			// 패널 생성
			if(m_Panels[i].pPanelRootObj == null)
			{
				// At most one missing panel is created per call, and only when it is the first or
				// the previous row is shown. The break then skips all later rows until the next
				// call.
				if(i == 0 || m_Panels[i - 1].pHideObj.gameObject.activeSelf)
				{
					SettingPanelInfo(m_Panels[i], i + 1);
					Reposition(false);
				}				
				break;
			}

			// 보이는 영역 체크
			fValue = GetUIPosY(m_Panels[i].pPanelRootObj.gameObject);
			if (m_Panels[i].pHideObj == null) continue;
			
			// A row is visible when its Y lies between -170 and 720. Y = -100 gives -100 + 170 =
			// 70 > 0, so it is shown; Y = -200 gives -30, so it is hidden.
			if (bAll || (0 < fValue + 170 && fValue < 720)) 
			{
				// 패널 Visible On
				if (m_Panels[i].pHideObj.gameObject.activeSelf == false) 
				{
					m_Panels[i].pHideObj.gameObject.SetActive(true);
					m_Panels[i].bBeforeActive = true;
				}
				
				// 아이템 검사
				for(int j = 0; j < m_iIconCnt; j++)
				{
					int iTotal = i * m_iIconCnt + j;
					
					// 아이템 빈칸
					if(iTotal >= m_iNumber)
					{
						m_Panels[i].pButtons[j].gameObject.SetActive(false);
					}
					else 
					{
						UILabel[] pLabels	= m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
						UISprite[] pSprits	= m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
					
						ItemBase	pItem	= m_pItemInfo[i].pItemBase[j];
						int			iNum	= m_pItemInfo[i].iNumber[j];
					
						// An in-range slot with no item, for example one that SetIcon rejected, is
						// hidden and logged.
						if(pItem == null) 
						{
							m_Panels[i].pButtons[j].gameObject.SetActive(false);
							DataManager.Log("ListPanelInven.Update() Error Data");
							continue;
						}
						m_Panels[i].pButtons[j].gameObject.SetActive(true);
						
						if(m_bTipView == true)
							pUI.SetIconTip(pItem.iID, m_Panels[i].pButtons[j].gameObject, m_pItemInfo[i].iNumber[j]);

						
						UIManager.Instance().SetIconUI(pItem, m_Panels[i].pButtons[j].gameObject, m_pItemInfo[i].iLevel[j], m_pItemInfo[i].iGrade[j], m_pItemInfo[i].iRare[j], m_pItemInfo[i].iNumber[j]);

						pSprits	= m_Panels[i].pButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
						// Child sprites are recognised by name: NewImg follows bInvenNew,
						// SelectSprite follows m_iSelectSlot and picks its sprite by whether
						// iItemGroup is 1, and CheckSprite follows bCheck.
						for(int k= 0; k < pSprits.Length; ++k)
						{
							if(pSprits[k].name == "NewImg")
							{
								if(m_pItemInfo[i].bInvenNew[j] == true)
								{
									pUI.SetActive(pSprits[k], true);
								}
								else
								{
									pUI.SetActive(pSprits[k], false);
								}
							}
							else if(pSprits[k].name == "SelectSprite")
							{							
								if(m_pItemInfo[i].pItemBase[j].iItemGroup == 1)
									pSprits[k].spriteName = "CharIconSelect";
								else
									pSprits[k].spriteName = "SourceIconSelect";
								
								if(i * m_iIconCnt + j == m_iSelectSlot)
								{
									pSprits[k].gameObject.SetActive(true);
								}
								else
								{
									pSprits[k].gameObject.SetActive(false);
								}
							}		
							else if(pSprits[k].name == "CheckSprite")
							{							
								if(m_pItemInfo[i].bCheck[j] == true)
								{
									pSprits[k].gameObject.SetActive(true);
								}
								else
								{
									pSprits[k].gameObject.SetActive(false);
								}
							}														
						}
						// 텍스쳐 로딩
						if(m_Panels[i].bIconLoad[j] == false && m_pItemInfo[i].sIconPath[j] != null)
						{															
							string sName=m_pItemInfo[i].sIconPath[j];													
							pUITex=UIManager.Instance().GetUITex(sName);
							if(pUITex!=null && pUITex.IsLoad()==true)
							{
								m_Panels[i].bIconLoad[j] = true;
								m_Panels[i].pIconTexture[j].m_OriginColor = Color.white;
								m_Panels[i].pIconTexture[j].SetCustomTexture(pUITex);
								m_Panels[i].pIconTexture[j].gameObject.transform.localPosition = new Vector3(0, 0, 0);
							}
							else if(m_Panels[i].pIconTexture[j] != null)
							{
								m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
							}
						}
						// 텍스쳐 갱신
						if(m_Panels[i].pIconTexture[j] != null && m_Panels[i].pIconTexture[j].gameObject.activeSelf == false && m_Panels[i].bIconLoad[j] == true)
							m_Panels[i].pIconTexture[j].Update();
					}
				}
			}

			else if (!bAll && m_Panels[i].pHideObj.gameObject.activeSelf)
			{
				// 패널 Visible Off
				m_Panels[i].pHideObj.gameObject.SetActive(false);
				for(int j = 0; j < m_iIconCnt; j++)
				{
					if(m_Panels[i].pIconTexture[j] != null)
					{
						m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
						m_Panels[i].pIconTexture[j].mainTexture = null;
					}
					m_Panels[i].bIconLoad[j] = false;
				}
			}
		}
	}


	/// <summary>
	/// Same key order and direction rules as SortEquipGrade.
	/// </summary>
	int SortItemGrade(JCItemEquip pDest, JCItemEquip pSour)
	{
		ItemEquipData pDestData = DataManager.Instance().GetItemEquipData(pDest.m_TID);
		ItemEquipData pSourData = DataManager.Instance().GetItemEquipData(pSour.m_TID);

		if(pDestData == null || pSourData == null) return 0;

		int iCompare = 0;
		if(false == m_bOrder)
		{
			if(iCompare == 0) iCompare = pSour.m_Rare.CompareTo(pDest.m_Rare);
			if(iCompare == 0) iCompare = pSourData.iItemType.CompareTo(pDestData.iItemType);
			if(iCompare == 0) iCompare = pSour.m_EXP.CompareTo(pDest.m_EXP);
			if(iCompare == 0) iCompare = pSour.m_TID.CompareTo(pDest.m_TID);
		}
		else
		{
			if(iCompare == 0) iCompare = pDest.m_Rare.CompareTo(pSour.m_Rare);
			if(iCompare == 0) iCompare = pDestData.iItemType.CompareTo(pSourData.iItemType);
			if(iCompare == 0) iCompare = pDest.m_EXP.CompareTo(pSour.m_EXP);
			if(iCompare == 0) iCompare = pDest.m_TID.CompareTo(pSour.m_TID);
		}

		return iCompare;
	}
	/// <summary>
	/// Orders by rare and then ID. Returns 0 when either item has no etc data.
	/// </summary>
	public int SortItemGrade(JCItemMaterial dest, JCItemMaterial sour)
	{
		ItemEtcData destData	= DataManager.Instance().GetItemEtcData(dest.m_TID);
		ItemEtcData sourData	= DataManager.Instance().GetItemEtcData(sour.m_TID);

		if(destData == null || sourData == null) return 0;

		int iCompare = 0;
		// True sorts by ascending rarity, then ascending ID; false sorts by descending rarity,
		// then descending ID. For example, rarities 2 and 5 put 5 first when false.
		if(m_bOrder)
		{
			iCompare		= destData.iRare.CompareTo(sourData.iRare);
			if(iCompare == 0)	iCompare	= destData.iID.CompareTo(sourData.iID);
		}
		else
		{
			iCompare	= sourData.iRare.CompareTo(destData.iRare);
			if(iCompare == 0)	iCompare	= sourData.iID.CompareTo(destData.iID);
		}

		return iCompare;
	}

	/// <summary>
	/// Same keys and directions as the JCItemMaterial overload, but compares the data objects
	/// directly without a null check.
	/// </summary>
	public int SortItemGrade(ItemEtcData dest, ItemEtcData sour)
	{
		ItemEtcData destData	= dest;
		ItemEtcData sourData	= sour;

		int iCompare = 0;
		if(m_bOrder)
		{
			iCompare		= destData.iRare.CompareTo(sourData.iRare);
			if(iCompare == 0)	iCompare	= destData.iID.CompareTo(sourData.iID);
		}
		else
		{
			iCompare	= sourData.iRare.CompareTo(destData.iRare);
			if(iCompare == 0)	iCompare	= sourData.iID.CompareTo(destData.iID);
		}

		return iCompare;
	}
}
