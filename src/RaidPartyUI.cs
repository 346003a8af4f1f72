using UnityEngine;

/// <summary>
/// Small panel beside a raid ranking row: the ranker's place, name, level and damage, with a
/// visit button. Placed next to the row it was opened from.
/// </summary>
public class RaidPartyUI : UIBase
{
	// the player whom the visit button visits (empty: none)
	protected string m_strVisitName = string.Empty;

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
		m_strVisitName = string.Empty;
		if (pRaid == null || iSel < 0 || iSel >= pRaid.m_RankingData.Length) return;

		RAID_RANKING_DATA pRanker = pRaid.m_RankingData[iSel];
		m_strVisitName = pRanker.m_NickName;

		UILabel pLabel = FindChild<UILabel>("RankLabel");
		if (pLabel != null) pLabel.text = (iSel + 1).ToString();
		pLabel = FindChild<UILabel>("NameLabel");
		if (pLabel != null) pLabel.text = pRanker.m_NickName;
		pLabel = FindChild<UILabel>("LevelLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pRanker.m_UserLevel;
		pLabel = FindChild<UILabel>("DamageLabel");
		if (pLabel != null) pLabel.text = pRanker.m_Damage.ToString();

		SetEnabled(FindChild<UIButton>("VisitButton"), string.IsNullOrEmpty(m_strVisitName) == false && m_strVisitName != JCNetworkManager.Instance.GetNickName());
	}

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "VisitButton":
			if (string.IsNullOrEmpty(m_strVisitName) == false) JCNetworkManager.Instance.SendUserVisiteReq(m_strVisitName, OnVisit);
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
		UIManager.Instance().RemoveUI(m_strUIPanelName);
		return true;
	}
}
