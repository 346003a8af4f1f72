using UnityEngine;

/// <summary>
/// Result of a conquest tower floor: win or defeat (as RaidResultUI shows it), the score handed in,
/// the heroes' state after the fight and the rewards found ("RewardIcon1".."RewardIcon5"); leaving
/// goes back to the tower as RaidResultUI leaves.
/// </summary>
public class ConquestResultUI : RaidResultUI
{
	public override void SetWinResult(EBattleResultType eResult, int iScore)
	{
		base.SetWinResult(eResult, iScore);

		UILabel pLabel = FindChild<UILabel>("ScoreLabel");
		if (pLabel != null) pLabel.text = iScore.ToString();

		SetConquestHeroInfo(m_pParent);

		bool bWin = eResult == EBattleResultType.EBattleResultType_Win;
		JCNetworkManager pNet = JCNetworkManager.Instance;
		for (int i = 0; i < 5; i++)
		{
			GameObject pIcon = FindChild("RewardIcon" + (i + 1));
			if (bWin && pNet.m_ConquestReward != null && i < pNet.m_ConquestRewardCount && pNet.m_ConquestReward[i].m_ItemTID != 0)
			{
				SetIconUI(pNet.m_ConquestReward[i].m_ItemTID, pIcon, 0, 0, 0, pNet.m_ConquestReward[i].m_ItemCount);
				SetIconTip(pNet.m_ConquestReward[i].m_ItemTID, pIcon, pNet.m_ConquestReward[i].m_ItemCount);
			}
			else
			{
				SetActive(pIcon, false);
			}
		}
	}
}
