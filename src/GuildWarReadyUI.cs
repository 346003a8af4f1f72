using UnityEngine;

/// <summary>
/// Versus intro before a guild war fight, as for the arena: once the loading screen is gone the VS
/// effect plays with both leaders, and 4 seconds later it closes and the fight starts. Shows both
/// players with their guilds.
/// </summary>
public class GuildWarReadyUI : UIBase
{
	const int UNITCOUNT = 2;

	bool m_bCreateUI = false;
	GameUnit[] m_pUnit = new GameUnit[UNITCOUNT];
	float m_fEndEnableTime = 4.0f;
	float m_fCreatetime = 0.0f;
	EffectElement m_VsEffect = null;

	/// <summary>
	/// The player's leader on the left and the enemy's (iEnemyLeaderTID) on the right.
	/// </summary>
	public void SetGuildWarUnit(JCItemCharacter pMyUnit, int iEnemyLeaderTID, int iEnemyCostumeID)
	{
		for (int i = 0; i < UNITCOUNT; ++i)
		{
			CharacterData pData = null;
			if (i == 0)
			{
				if (pMyUnit != null) pData = DataManager.Instance().GetCharacterData(pMyUnit.m_TID);
			}
			else
			{
				pData = DataManager.Instance().GetCharacterData(iEnemyLeaderTID);
			}
			if (pData == null) continue;

			if (ModelManager.Instance().GetModel(pData.pResoureceFileName) == null) continue;

			m_pUnit[i] = new GameUnit();
			m_pUnit[i].Create();
			m_pUnit[i].CreateModelDrawData(pData.iID, 1);
			m_pUnit[i].SetPosition(i == 0 ? -0.4365931f : 1.92f, 38, 0);
			m_pUnit[i].SetRotation(180);
			m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Victory, false, false, 0.2f);
			m_pUnit[i].GetDraw().SetActive(false);
			m_pUnit[i].SetActive(false);
		}

		m_fCreatetime = Time.realtimeSinceStartup;
	}

	public void SetMyInfo()
	{
		UILabel pLabel = FindChild<UILabel>("MyUserLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + JCNetworkManager.Instance.GetLV() + " " + JCNetworkManager.Instance.GetNickName();

		pLabel = FindChild<UILabel>("MyGuildLabel");
		if (pLabel != null && JCNetworkManager.Instance.m_pMyGuild != null) pLabel.text = JCNetworkManager.Instance.m_pMyGuild.m_GuildName;
	}

	public void SetGuildWarUserInfo(GuildWarPlayerData pData)
	{
		if (pData == null) return;

		UILabel pLabel = FindChild<UILabel>("EnemyUserLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;

		pLabel = FindChild<UILabel>("EnemyGuildLabel");
		if (pLabel != null) pLabel.text = JCNetworkManager.Instance.m_pGuildWarField.m_EnermyGuildInfo.m_GuildName;
	}

	public override bool Update()
	{
		// Starts on the first frame after the loading screen is gone.
		if (m_bCreateUI == false)
		{
			if (UIManager.Instance().GetUI("LoadingUI") != null) return true;

			m_bCreateUI = true;
			m_VsEffect = EffectManager.Instance().PlayEffect("ARENAREADY_VS", new Vector3(-980.1105f, -1004.997f, 10f), 0f, 1f);
		}

		m_fEndEnableTime -= Time.deltaTime;

		for (int i = 0; i < UNITCOUNT; ++i)
		{
			if (m_pUnit[i] == null) continue;

			if (m_pUnit[i].GetDraw().GetOwnwerModel() != null)
			{
				if (m_pUnit[i].GetActive() == false)
				{
					if (m_pUnit[i].GetDraw().IsPlayAnimation() == false)
						m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Victory, false, false, 0.2f);
					else if (Time.realtimeSinceStartup - m_fCreatetime > 0.7f)
						m_pUnit[i].SetActiveCount();
				}
				else if (m_pUnit[i].GetDraw().IsPlayAnimation() == false)
				{
					m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 1f);
				}
			}
			m_pUnit[i].Update();
		}

		if (m_fEndEnableTime <= 0f)
		{
			CloseUI();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Starts the fight in the game scene.
	/// </summary>
	public override bool CloseUI()
	{
		GameScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		if (pScene != null) pScene.StartGuildWar();

		for (int i = 0; i < UNITCOUNT; ++i)
		{
			if (m_pUnit[i] == null) continue;
			m_pUnit[i].Release();
			m_pUnit[i] = null;
		}

		if (m_VsEffect != null) EffectManager.Instance().DestroyEffect(m_VsEffect);

		UIManager.Instance().RemoveUI("GuildWarReadyUI");
		return true;
	}

	// The intro ends by itself.
	public override bool IsPossibleClose()
	{
		return false;
	}
}
