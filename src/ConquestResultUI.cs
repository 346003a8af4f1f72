using UnityEngine;

/// <summary>
/// Result of a conquest tower floor: win or defeat, the score handed in, the heroes' state after
/// the fight and the rewards found ("RewardIcon1".."RewardIcon5"); leaving goes back to the tower.
/// </summary>
public class ConquestResultUI : ResultUI
{
	public override void SetWinResult(EBattleResultType eResult, int iScore)
	{
		base.SetWinResult(eResult, iScore);
		m_iScore = iScore;

		bool bWin = eResult == EBattleResultType.EBattleResultType_Win;
		SetActive(FindChild("WinSprite"), bWin);
		SetActive(FindChild("DefeatSprite"), bWin == false);

		UILabel pLabel = FindChild<UILabel>("ScoreLabel");
		if (pLabel != null) pLabel.text = iScore.ToString();

		SetConquestHeroInfo(m_pParent);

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
		if (pScene != null) pScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Conquest;
		return true;
	}
}
