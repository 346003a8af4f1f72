using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward list of the guild maze lobby once the boss is cleared: one cell per reward of the lobby
/// info (icon, count and tip). Empty while the rewards have not arrived.
/// </summary>
public class GuildMazeLobbyRewardDragGrid : DragGridUI
{
	List<int> m_lstItemID = new List<int>();
	List<int> m_lstItemCount = new List<int>();

	public GuildMazeLobbyRewardDragGrid()
	{
	}

	/// <summary>
	/// Takes the rewards from the lobby info; empty ids are skipped.
	/// </summary>
	public void SetList()
	{
		m_lstItemID.Clear();
		m_lstItemCount.Clear();

		GuildMazeLobbyInfo pInfo = JCNetworkManager.Instance.m_GuildMazeLobbyInfo;
		if (pInfo != null)
		{
			for (int i = 0; i < pInfo.GetRewardCount(); i++)
			{
				if (pInfo.GetRewardItemID(i) == 0) continue;
				m_lstItemID.Add(pInfo.GetRewardItemID(i));
				m_lstItemCount.Add(pInfo.GetRewardItemCount(i));
			}
		}
		this.SetCount(m_lstItemID.Count);
	}

	public int GetDataNum()
	{
		return m_lstItemID.Count;
	}

	protected override void SetColumnInfo(GameObject Object, int Index)
	{
		Object.SetActive(true);
		UIBase pTipUI = GetTipBaseUI();
		pTipUI.SetIconUI(m_lstItemID[Index], Object, 0, 0, 0, m_lstItemCount[Index], 1);
		pTipUI.SetIconTip(m_lstItemID[Index], Object, m_lstItemCount[Index], 0.5f);
	}
}
