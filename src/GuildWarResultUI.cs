using UnityEngine;

/// <summary>
/// Result of a guild war fight: win or defeat (as RaidResultUI shows it), the opponent and the
/// attacks left that the end answer gives; leaving goes back to the lobby on the guild screen as
/// RaidResultUI leaves.
/// </summary>
public class GuildWarResultUI : RaidResultUI
{
	public override void SetWinResult(EBattleResultType eResult, int iScore)
	{
		base.SetWinResult(eResult, iScore);

		JCNetworkManager pNet = JCNetworkManager.Instance;
		UILabel pLabel = FindChild<UILabel>("EnemyLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pNet.m_GuildWarPlayerData.m_UserLevel + " " + pNet.m_GuildWarPlayerData.m_NickName;
		pLabel = FindChild<UILabel>("AttackCountLabel");
		if (pLabel != null) pLabel.text = pNet.m_pGuildWarField.m_MyAttackCount + "/" + pNet.m_pGuildWarField.m_MaxAttackCount;
	}
}
