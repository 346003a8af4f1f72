using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rewards for time spent online today: one row per tier ("Reward" + tier id) with its items, the
/// time it needs and whether it is taken. The receive button takes the next tier once its time
/// is reached.
/// </summary>
public class ConnectionRewardUI : UIBase
{
	float m_fRefreshTime = 0.0f;

	public override void Create()
	{
		base.Create();
		Refresh();
	}

	/// <summary>
	/// Seconds online today, counting on from the server's value.
	/// </summary>
	long GetConnectionTime()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		return pNet.m_iDailyConnectionTime + (pNet.GetNowTicks() - pNet.m_iGetDailyConnectionTime);
	}

	bool IsTaken(ConnectionReward pReward)
	{
		return (JCNetworkManager.Instance.m_DailyConnectionFlag & (1 << pReward.iID)) != 0;
	}

	/// <summary>
	/// The first tier not taken yet, or null when all are.
	/// </summary>
	ConnectionReward GetNextReward()
	{
		Dictionary<int, ConnectionReward> pDic = DataManager.Instance().GetConnectionRewardDic();
		if (pDic == null) return null;
		foreach (ConnectionReward pReward in pDic.Values)
		{
			if (pReward.iID >= 1 && IsTaken(pReward) == false) return pReward;
		}
		return null;
	}

	void Refresh()
	{
		Dictionary<int, ConnectionReward> pDic = DataManager.Instance().GetConnectionRewardDic();
		if (pDic == null) return;

		long lTime = GetConnectionTime();
		foreach (ConnectionReward pReward in pDic.Values)
		{
			if (pReward.iID < 1) continue;
			GameObject pRow = FindChild("Reward" + pReward.iID);
			if (pRow == null) continue;

			for (int i = 0; i < pReward.iRewardItems.Length && i < 2; i++)
			{
				Transform pIcon = pRow.transform.Find("ItemIcon" + (i + 1));
				if (pIcon == null) continue;
				SetIconUI(pReward.iRewardItems[i], pIcon.gameObject, 0, 0, 0, pReward.iRewardItemCounts[i]);
				SetIconTip(pReward.iRewardItems[i], pIcon.gameObject, pReward.iRewardItemCounts[i]);
			}

			Transform pTime = pRow.transform.Find("TimeLabel");
			if (pTime != null)
			{
				long lRemain = pReward.iReqTime - lTime;
				pTime.GetComponent<UILabel>().text = lRemain > 0 ? DataManager.Instance().GetTimeText(lRemain) : string.Empty;
			}

			Transform pDone = pRow.transform.Find("CompleteSprite");
			if (pDone != null) pDone.gameObject.SetActive(IsTaken(pReward));
		}

		ConnectionReward pNext = GetNextReward();
		SetEnabled(FindChild<UIButton>("RecvButton"), pNext != null && lTime > pNext.iReqTime);
	}

	public override bool Update()
	{
		// The countdowns move once a second.
		m_fRefreshTime += Time.deltaTime;
		if (m_fRefreshTime >= 1.0f)
		{
			m_fRefreshTime = 0.0f;
			Refresh();
		}
		return true;
	}

	public override void OnClick(GameObject gs)
	{
		if (m_bWaitServer) return;

		switch (gs.name)
		{
		case "RecvButton":
			{
				ConnectionReward pNext = GetNextReward();
				if (pNext == null || GetConnectionTime() <= pNext.iReqTime) return;
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendDailyConnectionRewardReq(OnRecvReward, false, pNext.iID);
			}
			break;
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public void OnRecvReward(short sError)
	{
		m_bWaitServer = false;
		Refresh();
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("ConnectionRewardUI");
		return true;
	}
}
