using UnityEngine;

/// <summary>
/// Result of a boss fight: raid, conquest guardian raid or guild maze. Shows win or defeat, the
/// damage dealt (the score handed in), in the guild maze the total damage and the last-blow mark,
/// and the guardian's reward; leaving goes back to the lobby on the mode played. The tower floor's
/// and the guild war's results show and leave the same way.
/// </summary>
public class RaidResultUI : ResultUI
{
	public override void SetWinResult(EBattleResultType eResult, int iScore)
	{
		base.SetWinResult(eResult, iScore);
		m_iScore = iScore;

		JCNetworkManager pNet = JCNetworkManager.Instance;
		bool bWin = eResult == EBattleResultType.EBattleResultType_Win;

		SetActive(FindChild("WinSprite"), bWin);
		SetActive(FindChild("DefeatSprite"), bWin == false);

		UILabel pLabel = FindChild<UILabel>("DamageLabel");
		if (pLabel != null) pLabel.text = iScore.ToString();

		// In the guild maze the end answer also brings the player's damage on the boss so far.
		bool bMaze = m_ePlaySlotType == EPlaySlotType.EPlaySlotType_GuildMaze;
		pLabel = FindChild<UILabel>("TotalDamageLabel");
		if (pLabel != null) pLabel.text = (bMaze && pNet.m_pRaidInfos[0] != null) ? pNet.m_pRaidInfos[0].m_MyDamage.ToString() : string.Empty;

		SetActive(FindChild("LastAttackSprite"), bMaze && pNet.m_LastAttack != 0);

		GameObject pReward = FindChild("RewardIcon");
		if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_ConquestRaid && pNet.m_ConquestRaidReward.m_ItemTID != 0)
		{
			SetIconUI(pNet.m_ConquestRaidReward.m_ItemTID, pReward, 0, 0, 0, pNet.m_ConquestRaidReward.m_ItemCount);
			SetIconTip(pNet.m_ConquestRaidReward.m_ItemTID, pReward, pNet.m_ConquestRaidReward.m_ItemCount);
		}
		else
		{
			SetActive(pReward, false);
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "QuitButton" || gs.name == "OKButton")
		{
			CloseUI();
		}
	}

	public override bool CloseUI()
	{
		SceneManager pSceneManager = SceneManager.Instance();
		if (pSceneManager == null) return true;

		pSceneManager.ChangeScene(SceneType.EScene_Lobby);

		// The lobby opens again on the mode played; the guardian raid belongs to the conquest tower.
		LobbyScene pScene = pSceneManager.GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (pScene != null)
		{
			pScene.m_iReplayStageType = m_ePlaySlotType == EPlaySlotType.EPlaySlotType_ConquestRaid ? EPlaySlotType.EPlaySlotType_Conquest : m_ePlaySlotType;
		}
		return true;
	}
}
