using UnityEngine;

/// <summary>
/// Small panel beside a raid ranking row: the ranker's place, name, level and damage, with a
/// visit button. Placed next to the row it was opened from.
/// </summary>
public class RaidPartyUI : UIBase
{
	RAID_RANKING_DATA m_pRanker;
	bool m_bRanker = false;

	/// <summary>
	/// Puts the panel (its "PartyPanel" when there is one) at vPos.
	/// </summary>
	public void SetPos(Vector3 vPos)
	{
		GameObject pPanel = FindChild("PartyPanel");
		if (pPanel == null) pPanel = m_pParent;
		if (pPanel != null) pPanel.transform.localPosition = vPos;
	}

	/// <summary>
	/// Ranker iSel (0 for the first place) of pRaid.
	/// </summary>
	public void SetUI(JCRaid pRaid, int iSel)
	{
		m_bRanker = false;
		if (pRaid == null || iSel < 0 || iSel >= pRaid.m_RankingData.Length) return;

		m_pRanker = pRaid.m_RankingData[iSel];
		m_bRanker = string.IsNullOrEmpty(m_pRanker.m_NickName) == false;

		UILabel pLabel = FindChild<UILabel>("RankLabel");
		if (pLabel != null) pLabel.text = (iSel + 1).ToString();
		pLabel = FindChild<UILabel>("NameLabel");
		if (pLabel != null) pLabel.text = m_pRanker.m_NickName;
		pLabel = FindChild<UILabel>("LevelLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + m_pRanker.m_UserLevel;
		pLabel = FindChild<UILabel>("DamageLabel");
		if (pLabel != null) pLabel.text = m_pRanker.m_Damage.ToString();

		SetEnabled(FindChild<UIButton>("VisitButton"), m_bRanker && m_pRanker.m_NickName != JCNetworkManager.Instance.GetNickName());
	}

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "VisitButton":
			if (m_bRanker) JCNetworkManager.Instance.SendUserVisiteReq(m_pRanker.m_NickName, OnVisit);
			break;
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public void OnVisit(short sError)
	{
		if (sError != 0) return;
		CloseUI();
		UIManager.Instance().AddUI("VisitUI", null);
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("RaidPartyUI");
		return true;
	}
}
