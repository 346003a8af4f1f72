using System.Collections.Generic;
using UnityEngine;

public class ItemPanelInfo
{
	public ItemBase[] pItemBase;
	public int[] iLevel;
	public int[] iRare;
	public int[] iGrade;
	public int[] iNumber;
	public bool[] bTip;
	public bool[] bCount;
}

/// <summary>
/// Item list in rows of m_iIconCnt cells (reward lists): each cell shows an item icon with its
/// count, and its tip when held.
/// </summary>
public class ListPanelItem : DragPanel
{
	protected int m_iRow;
	protected int m_iNumber;

	protected List<ItemPanelInfo> m_pItemInfo = new List<ItemPanelInfo>();

	/// <summary>
	/// iNumber items, m_iIconCnt to a row; the cell data is cleared.
	/// </summary>
	public void ResetUICount(int iNumber, bool bCreateUIForce = true)
	{
		m_iNumber = iNumber;
		m_iRow = 0;
		if (m_iIconCnt > 0)
		{
			m_iRow = m_iNumber / m_iIconCnt;
			if (m_iNumber % m_iIconCnt > 0) m_iRow++;
		}

		base.ResetUICount(m_iRow, bCreateUIForce);

		m_pItemInfo.Clear();
		for (int i = 0; i < m_iRow; i++)
		{
			ItemPanelInfo pInfo = new ItemPanelInfo();
			pInfo.pItemBase = new ItemBase[m_iIconCnt];
			pInfo.iLevel = new int[m_iIconCnt];
			pInfo.iRare = new int[m_iIconCnt];
			pInfo.iGrade = new int[m_iIconCnt];
			pInfo.iNumber = new int[m_iIconCnt];
			pInfo.bTip = new bool[m_iIconCnt];
			pInfo.bCount = new bool[m_iIconCnt];
			m_pItemInfo.Add(pInfo);
		}
	}

	/// <summary>
	/// Item iItemID in cell (iRow, iCol); bTip gives it the item's tip, bCount shows iNumber.
	/// An unknown id leaves the cell empty.
	/// </summary>
	public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade, int iNumber, bool bTip, bool bCount)
	{
		if (iRow < 0 || iRow >= m_pItemInfo.Count || iCol < 0 || iCol >= m_iIconCnt) return;

		ItemBase pData = DataManager.Instance().GetItemData(iItemID);
		if (pData == null)
		{
			DataManager.Log("ListPanelItem.SetIcon() : " + iItemID);
			return;
		}

		m_pItemInfo[iRow].pItemBase[iCol] = pData;
		m_pItemInfo[iRow].iLevel[iCol] = iLevel;
		m_pItemInfo[iRow].iRare[iCol] = iRare;
		m_pItemInfo[iRow].iGrade[iCol] = iGrade;
		m_pItemInfo[iRow].iNumber[iCol] = iNumber;
		m_pItemInfo[iRow].bTip[iCol] = bTip;
		m_pItemInfo[iRow].bCount[iCol] = bCount;

		// The cell is drawn again on the next Update.
		if (iRow < m_Panels.Count && m_Panels[iRow].bIconLoad != null) m_Panels[iRow].bIconLoad[iCol] = false;
	}

	public int GetCol()
	{
		return m_iIconCnt;
	}

	public GameObject GetItemObject(int iRow, int iCol)
	{
		if (iRow < 0 || iRow >= m_Panels.Count) return null;
		if (m_Panels[iRow].pButtons == null || m_Panels[iRow].pButtons[iCol] == null) return null;

		return m_Panels[iRow].pButtons[iCol].gameObject;
	}

	/// <summary>
	/// Builds one missing row per call (returns false until all exist) and draws the rows in
	/// view (every row with bAll).
	/// </summary>
	public bool Update(UIBase pUI, bool bAll = false)
	{
		if (TutorialManager.IsVisible() && m_pOwnerDraggable != null)
		{
			m_pOwnerDraggable.SetDragAmount(0, 0, false);
		}

		for (int i = 0; i < m_Panels.Count; i++)
		{
			if (m_Panels[i].pPanelRootObj == null)
			{
				if (i == 0 || m_Panels[i - 1].pHideObj.gameObject.activeSelf)
				{
					SettingPanelInfo(m_Panels[i], i + 1);
					Reposition(false);
				}
				return false;
			}

			if (m_Panels[i].pHideObj == null) continue;

			if (bAll || IsClipIn(m_Panels[i].pPanelRootObj))
			{
				if (m_Panels[i].pHideObj.gameObject.activeSelf == false)
				{
					m_Panels[i].pHideObj.gameObject.SetActive(true);
					m_Panels[i].bBeforeActive = true;
				}

				for (int k = 0; k < m_iIconCnt; k++)
				{
					if (m_Panels[i].pButtons[k] == null) continue;
					GameObject pCell = m_Panels[i].pButtons[k].gameObject;

					if (i * m_iIconCnt + k >= m_iNumber || i >= m_pItemInfo.Count || m_pItemInfo[i].pItemBase[k] == null)
					{
						pCell.SetActive(false);
						continue;
					}

					if (m_Panels[i].bIconLoad != null && m_Panels[i].bIconLoad[k] == true) continue;

					ItemPanelInfo pInfo = m_pItemInfo[i];
					pUI.SetIconUI(pInfo.pItemBase[k], pCell, pInfo.iLevel[k], pInfo.iGrade[k], pInfo.iRare[k], pInfo.bCount[k] ? pInfo.iNumber[k] : 0, 1);
					if (pInfo.bTip[k] == true)
					{
						pUI.SetIconTip(pInfo.pItemBase[k].iID, pCell, pInfo.iNumber[k], 0.5f);
					}
					if (m_Panels[i].bIconLoad != null) m_Panels[i].bIconLoad[k] = true;
				}
			}
			else if (m_Panels[i].pHideObj.gameObject.activeSelf)
			{
				m_Panels[i].pHideObj.gameObject.SetActive(false);
				if (m_Panels[i].bIconLoad != null)
				{
					for (int k = 0; k < m_iIconCnt; k++) m_Panels[i].bIconLoad[k] = false;
				}
			}
		}
		return true;
	}
}
