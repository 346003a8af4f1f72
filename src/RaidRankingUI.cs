/*
 * Fills the ranking once for each SetRaidInfo call from the JCRaid handed in. The number of rows
 * follows the length of pRaid.m_RankingData. A ranking entry without a nickname hides its row, and
 * a row the layout lacks is skipped. The title comes from the raid table entry for pData.m_RaidTID
 * and stays unchanged when that entry is missing.
 */
using UnityEngine;

/// <summary>
/// Damage ranking of one raid: the top ten (rows "RankItem1".."RankItem10": rank, level, name,
/// damage) and the player's own damage, share and best rank.
/// </summary>
public class RaidRankingUI : UIBase
{
	JCRaid m_pRaid = null;

	public void SetRaidInfo(JCRaid pRaid)
	{
		m_pRaid = pRaid;
		// A null raid is stored, and every label keeps its previous text.
		if (pRaid == null) return;

		RaidInfo pInfo = DataManager.Instance().GetRaidInfo(pRaid.pData.m_RaidTID);
		UILabel pLabel = FindChild<UILabel>("TitleLabel");
		if (pLabel != null && pInfo != null) pLabel.text = pInfo.m_RaidName;

		// The rank shown is the position: entry 0 shows as "1" and entry 9 as "10".
		for (int i = 0; i < pRaid.m_RankingData.Length; i++)
		{
			GameObject pRow = FindChild("RankItem" + (i + 1));
			if (pRow == null) continue;

			RAID_RANKING_DATA pRank = pRaid.m_RankingData[i];
			bool bRank = string.IsNullOrEmpty(pRank.m_NickName) == false;
			pRow.SetActive(bRank);
			if (bRank == false) continue;

			SetRowLabel(pRow, "RankLabel", (i + 1).ToString());
			SetRowLabel(pRow, "LevelLabel", DataManager.Instance().GetGameText("Word_LV") + pRank.m_UserLevel);
			SetRowLabel(pRow, "NameLabel", pRank.m_NickName);
			SetRowLabel(pRow, "DamageLabel", pRank.m_Damage.ToString());
		}

		pLabel = FindChild<UILabel>("MyDamageLabel");
		if (pLabel != null) pLabel.text = pRaid.m_MyDamage.ToString();
		pLabel = FindChild<UILabel>("MyPercentLabel");
		if (pLabel != null) pLabel.text = pRaid.m_MyDamagePercent + "%";
		pLabel = FindChild<UILabel>("MyRankLabel");
		// A best rank of zero or below shows "-" instead of a number.
		if (pLabel != null) pLabel.text = pRaid.m_MyTopRank > 0 ? pRaid.m_MyTopRank.ToString() : "-";
	}

	void SetRowLabel(GameObject pRow, string strName, string strText)
	{
		Transform t = pRow.transform.Find(strName);
		// Finds the child by name directly under the row; a missing child leaves that label unset.
		if (t != null) t.GetComponent<UILabel>().text = strText;
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("RaidRankingUI");
		return true;
	}
}
