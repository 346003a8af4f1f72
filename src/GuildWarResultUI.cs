using UnityEngine;

/// <summary>
/// Result of a guild war fight: win or defeat, the score handed in, the opponent and the attacks
/// left; leaving goes back to the lobby on the guild screen.
/// </summary>
public class GuildWarResultUI : ResultUI
{
	public override void SetWinResult(EBattleResultType eResult, int iScore)
	{
		base.SetWinResult(eResult, iScore);
		m_iScore = iScore;

		bool bWin = eResult == EBattleResultType.EBattleResultType_Win;
		SetActive(FindChild("WinSprite"), bWin);
		SetActive(FindChild("DefeatSprite"), bWin == false);

		JCNetworkManager pNet = JCNetworkManager.Instance;
		UILabel pLabel = FindChild<UILabel>("ScoreLabel");
		if (pLabel != null) pLabel.text = iScore.ToString();
		pLabel = FindChild<UILabel>("EnemyLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pNet.m_GuildWarPlayerData.m_UserLevel + " " + pNet.m_GuildWarPlayerData.m_NickName;
		pLabel = FindChild<UILabel>("AttackCountLabel");
		if (pLabel != null) pLabel.text = pNet.m_pGuildWarField.m_MyAttackCount + "/" + pNet.m_pGuildWarField.m_MaxAttackCount;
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

		LobbyScene pScene = pSceneManager.GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (pScene != null) pScene.m_iReplayStageType = m_ePlaySlotType;
		return true;
	}
}
