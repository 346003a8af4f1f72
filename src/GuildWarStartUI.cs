using UnityEngine;

/// <summary>
/// Attack on an enemy guild member: the enemy's two parties (HP and SP left) and the player's two
/// war parties. The player picks the attacking party ("MyParty1"/"MyParty2") and the enemy party
/// to attack ("AttackButton1"/"AttackButton2"); the start request then leads into the battle.
/// </summary>
public class GuildWarStartUI : UIBase
{
	int m_iAttackParty = 0;
	int m_iTargetParty = 0;

	public void Refresh()
	{
		GuildWarPlayerData pData = JCNetworkManager.Instance.m_GuildWarPlayerData;

		UILabel pLabel = FindChild<UILabel>("EnemyLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;
		pLabel = FindChild<UILabel>("AttackCountLabel");
		if (pLabel != null) pLabel.text = JCNetworkManager.Instance.m_pGuildWarField.m_MyAttackCount + "/" + JCNetworkManager.Instance.m_pGuildWarField.m_MaxAttackCount;

		for (int i = 0; i < pData.m_EnermySlot1.Length; i++)
		{
			SetUnitSlot(FindChild("Enemy1Hero" + (i + 1)), pData.m_EnermySlot1[i], pData.m_EnemyHP1[i], pData.m_EnemySP1[i], true);
			SetUnitSlot(FindChild("Enemy2Hero" + (i + 1)), pData.m_EnermySlot2[i], pData.m_EnemyHP2[i], pData.m_EnemySP2[i], true);
			SetUnitSlot(FindChild("My1Hero" + (i + 1)), pData.m_MyTeamSlot1[i], 0, 0, false);
			SetUnitSlot(FindChild("My2Hero" + (i + 1)), pData.m_MyTeamSlot2[i], 0, 0, false);
		}

		SetAttackParty(m_iAttackParty);
	}

	void SetAttackParty(int iParty)
	{
		m_iAttackParty = iParty;
		SetActive(FindChild("MyParty1Select"), iParty == 0);
		SetActive(FindChild("MyParty2Select"), iParty == 1);
	}

	public override void OnClick(GameObject gs)
	{
		if (m_bWaitServer) return;

		switch (gs.name)
		{
		case "MyParty1":
			SetAttackParty(0);
			break;
		case "MyParty2":
			SetAttackParty(1);
			break;
		case "AttackButton1":
			StartAttack(0);
			break;
		case "AttackButton2":
			StartAttack(1);
			break;
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	/// <summary>
	/// The selected stage tells the battle (and the start answer) which enemy party is fought.
	/// </summary>
	void StartAttack(int iTarget)
	{
		if (JCNetworkManager.Instance.m_pGuildWarField.m_MyAttackCount <= 0)
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NotEnoughAttackCount"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
			return;
		}

		m_iTargetParty = iTarget;
		m_bWaitServer = true;
		JCNetworkManager.Instance.SetSelStage(iTarget);
		JCNetworkManager.Instance.SendSetGuildWarStartBattleAck(OnStartBattle, JCNetworkManager.Instance.m_GuildWarPlayerData.m_BattleFieldIndex, (short)m_iAttackParty, (short)m_iTargetParty);
	}

	public void OnStartBattle(short sError)
	{
		m_bWaitServer = false;
		if (sError != 0) return;

		JCNetworkManager.Instance.m_PlayStageType = m_iAttackParty == 0 ? EPlaySlotType.EPlaySlotType_GuildWar1 : EPlaySlotType.EPlaySlotType_GuildWar2;

		// the war is fought on the arena's field, as the other player-against-player battles
		LoadingScene pLoading = SceneManager.Instance().GetScene(SceneType.EScene_Loading) as LoadingScene;
		if (pLoading != null) pLoading.SetMapString("Background_09");

		SceneManager pSManager = SceneManager.Instance();
		if (pSManager != null) pSManager.ChangeScene(SceneType.EScene_Game);
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("GuildWarStartUI");

		GuildWarUI pWarUI = UIManager.Instance().GetUI("GuildWarUI") as GuildWarUI;
		if (pWarUI != null) pWarUI.SetActive(true);
		return true;
	}
}
