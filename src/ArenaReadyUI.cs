/*
 * Plays the versus intro before an arena battle. It shows both sides' player info and spawns the
 * player's leader and the enemy leader as models. Once the loading screen is gone, it plays the VS
 * effect and takes the units through a victory pose into idle. The caller fills it through
 * SetArenaUnit, SetArenaUserInfo and SetMyInfo. From the start of the intro a four-second
 * countdown runs each frame, and at zero CloseUI starts the arena in the game scene, releases both
 * units and the effect, and removes the UI.
 */
using UnityEngine;
using System;

public class ArenaReadyUI : UIBase
{	
	/// <summary>
	/// Set once, on the first Update where no LoadingUI exists; until then Update does nothing
	/// else.
	/// </summary>
	protected bool bCreateUI;     
	protected static int UNITCOUNT = 2;
 	
 	//							Myunit,  Enemy Unit
	protected GameUnit[] m_pUnit = new GameUnit[UNITCOUNT];
	/// <summary>
	/// Character table rows for the same two slots, index 0 for the player and 1 for the enemy; a
	/// slot whose character or model is not found keeps a null unit, and every loop skips nulls.
	/// </summary>
	protected CharacterData[] m_pClientData = new CharacterData[UNITCOUNT];
	/// <summary>
	/// Seconds left before closing, counted down only after the intro starts; at 60 frames per
	/// second that is about 240 frames.
	/// </summary>
	protected float m_fEndEnableTime = 4.0f;
	
	private EffectElement m_VsEffect = null;
	
	private float m_fCreatetime = 0f;		// 유닛이 소환된 시간.
	public ArenaReadyUI()
	{
		
	}
	
	public override void Create()
	{
		base.Create();

	}
	
	public override bool Update()
	{
		int i = 0;
						
		// Waiting for LoadingUI to go keeps the effect and animations from running behind the
		// loading screen.
		if (!bCreateUI && UIManager.Instance().GetUI("LoadingUI") == null)
		{
			bCreateUI = true;
			// 영웅 스폰.
			m_VsEffect = EffectManager.Instance().PlayEffect("ARENAREADY_VS", new Vector3(-980.1105f, -1004.997f, 10f), 0f, 1f);
			
			for (i = 0 ; i < UNITCOUNT ; ++i)
			{
				if (m_pUnit[i] == null) continue;
				
				m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Victory, true, false, 0.2f);
				m_pUnit[i].GetDraw().SetActive(false);
				m_pUnit[i].SetActive(false);
			}
		}
		
		// Before the intro starts Update returns early, so the units are neither animated nor
		// updated.
		if (bCreateUI)
		{
			m_fEndEnableTime -= Time.deltaTime;
		}
		else return true;
		
		for (i = 0 ; i < UNITCOUNT ; ++i)
		{
			if (m_pUnit[i] == null) continue;
			
			if (m_pUnit[i].GetDraw().GetOwnwerModel() != null)
			{
				// An inactive unit replays its victory animation whenever none is playing; while
				// one plays and more than 0.7 seconds of real time have passed since SetArenaUnit,
				// SetActiveCount is called each frame.
				if (!m_pUnit[i].GetActive())
				{
					if( !m_pUnit[i].GetDraw().IsPlayAnimation() )
					{
						m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Victory, false, false, 0.2F);
					}else if (Time.realtimeSinceStartup - m_fCreatetime > 0.7f)
					{
						m_pUnit[i].SetActiveCount();	
					}
				}
				else
				{ 
					// An active unit falls back to a looping idle whenever no animation is
					// playing.
					if( !m_pUnit[i].GetDraw().IsPlayAnimation() )
					{
						m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 1f);
					}
				}
			}
			m_pUnit[i].Update();
		}		
		
		// 끄기 전에 일정시간 남겨두기.
		if (m_fEndEnableTime <= 0f)
		{
			CloseUI();
			return false;
		}
		
		return base.Update();
	}
	
	/// <summary>
	/// Creates the two units: slot 0 from the player's character and slot 1 from the enemy leader's
	/// character ID. Both start hidden at fixed positions with the same rotation, and the creation
	/// time is stored for the 0.7-second check in Update.
	/// </summary>
	public void SetArenaUnit(JCItemCharacter pMyUnit, int EnemyLeaderSlot, int iEnemyCostumeID)
	{
		int i = 0;
		
		for (i = 0 ; i < UNITCOUNT ; ++i)
		{
			if (i == 0)
			{
				if (pMyUnit != null)
				{
					m_pClientData[i] = DataManager.Instance().GetCharacterData(pMyUnit.m_TID);
				}
			}
			else
			{
				m_pClientData[i] = DataManager.Instance().GetCharacterData(EnemyLeaderSlot);
			}
			
			if (m_pClientData[i] == null)
			{
				continue;
			}
			
			ModelInfo pModelInfo = ModelManager.Instance().GetModel(m_pClientData[i].pResoureceFileName);
			
			if (pModelInfo != null)
			{
				m_pUnit[i] = new GameUnit(); 
				m_pUnit[i].Create();	
				m_pUnit[i].CreateModelDrawData(m_pClientData[i].iID, 1);
							
				if (i == 0)
				{
					// Player
					m_pUnit[i].SetPosition(-0.4365931f, 38, 0);
				}
				else
				{
					// Enemy
					m_pUnit[i].SetPosition(1.92f, 38, 0);
				}
				
				m_pUnit[i].SetRotation(180);
				m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Victory, false, false, 0.2f);
				m_pUnit[i].GetDraw().SetActive(false);
				m_pUnit[i].SetActive(false);
			}	
		}
		
		m_fCreatetime = Time.realtimeSinceStartup;
	}
	
	public void SetArenaUserInfo(ARENA_USER_DATA pData)
	{
		UILabel[] allLabel = m_pParent.GetComponentsInChildren<UILabel>(true);		
		int i = 0;		
		for (i = 0 ; i < allLabel.Length ; ++i)
		{	
			if (allLabel[i].name == "EnemyUserLabel" )
			{				
                allLabel[i].text = DataManager.Instance().GetGameText("Word_LV")+pData.m_UserLevel.ToString()+" "+pData.m_NickName;
			}	
			else if (allLabel[i].name == "EnemyRankingLabel" )
			{
				// The Ranking text is used as a format string with the rank as its argument; if
				// the text is missing the label keeps its old value.
				string strData = DataManager.Instance().GetGameText("Ranking");
				if (strData != null)
				{
					strData = String.Format(strData, pData.m_ArenaRank);	
					allLabel[i].text = strData;;		
				}
			}
			else if (allLabel[i].name == "EnemyRecordLabel" )
			{
				allLabel[i].text = pData.m_WinCount + DataManager.Instance().GetGameText("Win") + " " + pData.m_LoseCount+DataManager.Instance().GetGameText("Lose");
			}
		}

		UISprite[] allSprite = m_pParent.GetComponentsInChildren<UISprite>(true);		
		for (i = 0 ; i < allSprite.Length ; ++i)
		{
			if (allSprite[i].name == "EnemyMedalSprite")
			{
				// 마지막 등급으로 둔갑..
				int iGrade = pData.m_ArenaGrade;
				
				// Grades outside 1 to 9 show GradeIcon9, as in the ranking list.
				if (iGrade <= 0 || iGrade >= 10)
				{
					iGrade = 9;
				}
					
				allSprite[i].spriteName = "GradeIcon" + iGrade;
				allSprite[i].MakePixelPerfect();
			}
		}
	}
	
	public void SetMyInfo()
	{
		UILabel[] allLabel = m_pParent.GetComponentsInChildren<UILabel>(true);		
		int i = 0;
		
		for (i = 0 ; i < allLabel.Length ; ++i)
		{	
			if (allLabel[i].name == "MyUserLabel" )
			{ 
                // The player's own level and nickname come from the network manager rather than
                // from arena data.
                allLabel[i].text = DataManager.Instance().GetGameText("Word_LV")+JCNetworkManager.Instance.GetLV().ToString()+" "+JCNetworkManager.Instance.GetNickName();
			}	
			else if (allLabel[i].name == "MyRankingLabel" )
			{
				string strData = DataManager.Instance().GetGameText("Ranking");
				if (strData != null)
				{
					strData = String.Format(strData, JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaRank);	
					allLabel[i].text = strData;
				}
			}
			else if (allLabel[i].name == "MyRecordLabel" )
			{
				allLabel[i].text = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_WinCount + DataManager.Instance().GetGameText("Win") + " " + JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_LoseCount+DataManager.Instance().GetGameText("Lose");
			}
		}
		
		UISprite[] allSprite = m_pParent.GetComponentsInChildren<UISprite>(true);		
		for (i = 0 ; i < allSprite.Length ; ++i)
		{
			if (allSprite[i].name == "MedalSprite")
			{
				// 마지막 등급으로 둔갑..
				int iGrade = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaGrade;
				
				if (iGrade <= 0 || iGrade >= 10)
				{
					iGrade = 9;
				}
					
				allSprite[i].spriteName = "GradeIcon" + iGrade;
				allSprite[i].MakePixelPerfect();
			}
		}
	}
	
	public override bool CloseUI()
	{
		// The arena is started before the intro's units and effect are released and the UI is
		// removed.
		GameScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		pScene.StartArena();

		int i = 0;	
		for (i = 0 ; i < UNITCOUNT ; ++i)
		{
			if (m_pUnit[i] == null) continue;
			
			m_pUnit[i].Release();
			m_pUnit[i] = null;
		}
		
		if (m_VsEffect != null)
      		EffectManager.Instance().DestroyEffect(m_VsEffect);
      		
		UIManager.Instance().RemoveUI("ArenaReadyUI");		
		
		return true;
	}
	
}
