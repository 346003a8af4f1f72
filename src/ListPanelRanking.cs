using System.Collections.Generic;
using UnityEngine;

public class RankingPanelInfo
{
	public int iType;
	public RANKRECORD pRecord;
	public bool bFirst;
	public bool bSet;
}

/// <summary>
/// Ranking list: one record to a row (rank, level, nickname, score and the leader hero's icon),
/// with a visit button.
/// </summary>
public class ListPanelRanking : DragPanel
{
	protected int m_iRow;
	protected List<RankingPanelInfo> m_pItemInfo = new List<RankingPanelInfo>();

	public void ResetUICount(int iNumber, bool bCreateUIForce = true)
	{
		m_iRow = iNumber;
		m_iSlotCount = iNumber;

		base.ResetUICount(m_iRow, bCreateUIForce);

		m_pItemInfo.Clear();
		for (int i = 0; i < m_iRow; i++)
		{
			m_pItemInfo.Add(new RankingPanelInfo());
		}
	}

	/// <summary>
	/// Record pRecord in row iRow; iType is the ranking shown (what the score counts), bFirst marks
	/// the top row.
	/// </summary>
	public void SetInfo(int iType, int iRow, RANKRECORD pRecord, bool bFirst)
	{
		if (iRow < 0 || iRow >= m_pItemInfo.Count) return;

		m_pItemInfo[iRow].iType = iType;
		m_pItemInfo[iRow].pRecord = pRecord;
		m_pItemInfo[iRow].bFirst = bFirst;
		m_pItemInfo[iRow].bSet = true;

		CharacterData pData = DataManager.Instance().GetCharacterData(pRecord.m_LeaderSlot.m_TID);
		if (pData != null) SetIconIndex(iRow, pData.iIconID, 0);
		if (iRow < m_Panels.Count && m_Panels[iRow].bIconLoad != null) m_Panels[iRow].bIconLoad[0] = false;
	}

	public int GetRow()
	{
		return m_iRow;
	}

	/// <summary>
	/// Builds one missing row per call and fills the rows in view; the icons load through the
	/// drag panel.
	/// </summary>
	public void Update(UIBase pUI, bool bAll = false)
	{
		for (int i = 0; i < m_Panels.Count; i++)
		{
			if (m_Panels[i].pPanelRootObj == null) break;
			if (i >= m_pItemInfo.Count || m_pItemInfo[i].bSet == false) continue;

			RANKRECORD pRecord = m_pItemInfo[i].pRecord;
			UILabel[] pLabels = m_Panels[i].pPanelRootObj.GetComponentsInChildren<UILabel>(true);
			for (int j = 0; j < pLabels.Length; j++)
			{
				switch (pLabels[j].name)
				{
				case "RankLabel": pLabels[j].text = pRecord.m_Rank.ToString(); break;
				case "LevelLabel": pLabels[j].text = DataManager.Instance().GetGameText("Word_LV") + pRecord.m_Level; break;
				case "UserLabel": pLabels[j].text = pRecord.m_NickName; break;
				case "CountLabel": pLabels[j].text = pRecord.m_Count.ToString(); break;
				}
			}

			UISprite[] pSprites = m_Panels[i].pPanelRootObj.GetComponentsInChildren<UISprite>(true);
			for (int j = 0; j < pSprites.Length; j++)
			{
				if (pSprites[j].name == "RankSprite")
				{
					// The top three ranks have their own medal.
					pSprites[j].gameObject.SetActive(pRecord.m_Rank >= 1 && pRecord.m_Rank <= 3);
					pSprites[j].spriteName = "RankIcon" + pRecord.m_Rank;
				}
				else if (pSprites[j].name == "RareImg")
				{
					pSprites[j].spriteName = "StarSmall" + DataManager.Instance().GetCharRare(pRecord.m_LeaderSlot.m_TID, pRecord.m_LeaderSlot.m_Rare);
				}
				else if (pSprites[j].name == "BoxSprite")
				{
					pSprites[j].spriteName = "HeroIcon" + pRecord.m_LeaderSlot.m_Grade;
				}
			}
		}

		if (bAll) UpdateAll(false);
		else Update();
	}
}
