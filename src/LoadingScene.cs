/*
 * Moves the game from one scene to another. LoadingStart records the target scene and builds the
 * loading UI, and that UI's callback OnLoadingUI turns on Update, which polls every frame until
 * the target is ready and then raises the flag that IsLoadingSuccess returns. For Game and Lobby
 * targets, SetActiveLoadingUI starts the level load. Once that load's async operation is done,
 * SettingLoadModel gathers the characters, skills and effects the scene needs, and ProcPreModel
 * prepares their data for loading. The progress label runs 0–50 from the level load and 50–100
 * from GetLoadPercent; at 100, ProcGeneratePreModel builds the models and empties the prepared
 * lists. RemoveUnusedData later repeats a smaller preparation for the stage party and then
 * releases what was not marked again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadingScene : SceneBase
{
	/// <summary>
	/// Values passed as iAniRefCount. ProcPreModel treats any value other than iAniNone as needing
	/// animations, and ProcGeneratePreModel hands the last non-zero value of a model to
	/// GenerateBasicModel as its reference count.
	/// </summary>
	public static int iAniNone = 0;			// 기본적으로 아니....
	public static int iAniBasic = 1;		// 기본적으로 1개.
	public static int iAniBattle = 2;		// 전투중은 사용수만큼 로드.

	/// <summary>
	/// Keyed by the character's resource file name, so characters that share one resource merge
	/// into a single entry. That entry holds their display IDs and animation counts in two parallel
	/// lists.
	/// </summary>
	protected Dictionary<string, PrepareLoadingModels> m_PrepareModels = new Dictionary<string, PrepareLoadingModels>();
	/// <summary>
	/// Characters whose skill effects ProcPreModel loads for a Game target. PreLoadModel checks for
	/// an existing entry only for Game loads with the iAniBattle count; in every other case it
	/// appends.
	/// </summary>
	protected List<CharacterData> m_PrepareSkillCharacter = new List<CharacterData>();

	/// <summary>
	/// Effect names collected by AddEffectList without repeats. At the end of SettingLoadModel for
	/// a Game target they are handed to AssetManager.AddEffectLoad and then cleared.
	/// </summary>
	protected List<string> m_EffectLoadList = new List<string>();

	/// <summary>
	/// Target scene of the current load. LoadingStart copies the old value into m_eBeginScene
	/// before replacing it, so SetActiveLoadingUI can tell where the transition came from.
	/// </summary>
	protected SceneType m_eChangeScene;
	/// <summary>
	/// Once true, Update does nothing more until the next LoadingStart resets it.
	/// </summary>
	protected bool	m_bLoadingSuccess = false;

	/// <summary>
	/// Reset to 0 by LoadingStart and only read here; the Login and Story cases create the scene UI
	/// while it is 0.
	/// </summary>
	protected int m_iLoadingStep = 0;
	/// <summary>
	/// Lowercased map name from SetMapString, which SetActiveLoadingUI passes to LoadLevel or
	/// LoadAssetData.
	/// </summary>
	protected string m_GameMapStr = null;
	protected AsyncOperation m_LoadAsyncOperation = null;

	/// <summary>
	/// Makes SettingLoadModel and CreateSceneUI run only once per load. It is cleared by
	/// LoadingStart and again each time a level load is started.
	/// </summary>
	protected bool	m_bDoneLevel = false;
	/// <summary>
	/// Highest value GetLoadPercent has returned, so the shown progress never moves backwards.
	/// SettingLoadModel resets it to 0 after queuing its loads.
	/// </summary>
	protected float m_fBeinPercent = 0.0f;

	private SceneType		m_eBeginScene;
	/// <summary>
	/// Scene object for the target, taken from SceneManager in LoadingStart; Update waits while it
	/// is null.
	/// </summary>
	public SceneBase		m_pLoadScene = null;

	/// <summary>
	/// Random background chosen in CreateLoadingUI; it is not assigned when the target is Login.
	/// </summary>
	private UITextureInfo	m_pBGTex = null;

	/// <summary>
	/// Set when a Game load finishes. RemoveUnusedData acts only while it is true and clears it, so
	/// its cleanup runs once per finished game load.
	/// </summary>
	public bool m_bBeforeGameScene = false;

	/// <summary>
	/// False until the OnLoadingUI callback runs and again after SceneEnd; Update returns at once
	/// while it is false.
	/// </summary>
	public bool m_bUpdate = false;

	public override void Create()
	{
		m_eNowScene = SceneType.EScene_Loading;
	}

	/// <summary>
	/// Runs every frame. It does nothing until the loading UI exists, the target scene is known and
	/// GameLoop reports its asset data step; after that it moves the target-specific steps forward.
	/// </summary>
	public override void Update()
	{
		if(m_bUpdate == false)
			return;
		if(m_bLoadingSuccess)
			return;
		
		UIManager pUI = UIManager.Instance();

		LoadingUI pLoadingUI = null;

		if(pUI != null)
		{
			pLoadingUI = pUI.GetUI("LoadingUI") as LoadingUI;
		}

		if(pLoadingUI == null || m_pLoadScene == null)
			return;

		// For non-Login targets, while the UI is still hidden, each frame only tries to show it.
		// SetActiveLoadingUI runs once the background texture has loaded, and that same call
		// starts the level load, so nothing below runs until the UI is visible.
		if(m_eChangeScene != SceneType.EScene_Login && pLoadingUI.GetActive() == false)	// 로그인 시퀀스면 실행 안함.
		{
			if(m_pBGTex.m_pUITex != null)
			{
				SetActiveLoadingUI(pLoadingUI);
			}
			pLoadingUI.SetBGTexture(m_pBGTex);
			return;
		}
		else if( m_eChangeScene == SceneType.EScene_Login )
		{
			// Login never shows the UI, so SetActiveLoadingUI, which otherwise clears these, is
			// not called; they are cleared here instead.
			UIManager.Instance().DestroyAll2DEffect();
			SceneManager.Instance().DestroyBeginSceneUI();
		}

		GameLoop pLoop = GameLoop.Instance();

		// No scene-specific work happens until GameLoop sets m_bLoadAssetDataProc.
		if(pLoop == null || pLoop.m_bLoadAssetDataProc == false)
			return;

		UIManager.Instance().SetUIInteractiveEnable( true, true );

		switch( m_eChangeScene )
		{
		case SceneType.EScene_Game:

			// The level load has finished, or none was started. The first such frame queues model
			// loading and builds the target's UI before progress is read.
			if(pLoop.m_AsyncOperation == null || pLoop.m_AsyncOperation.isDone == true)
			{
				if(!m_bDoneLevel)
				{
					SettingLoadModel();
					m_bDoneLevel = true;

					m_pLoadScene.CreateSceneUI();
				}


				float fPercent = GetLoadPercent();

				if(fPercent > m_fBeinPercent)
					m_fBeinPercent = fPercent;

				if(pLoadingUI != null)
				{
					// The model and asset phase fills the upper half of the label. For example,
					// m_fBeinPercent 0.5 gives 50 + 25 = 75.
					pLoadingUI.SetLabelText(50 + (int)(m_fBeinPercent * 50));

					if(m_fBeinPercent >= 1.0f)
					{
						pLoadingUI.SetLabelText(100);

						// Completion also waits for the target scene to report its UI loaded.
						// Unused effects, sounds and Unity assets are released before
						// ProcGeneratePreModel builds the prepared models.
						if(m_pLoadScene.IsLoadSceneUI() == true)
						{
							EffectManager.Instance().DeleteEffectNoneUse();
							SoundManager.Instance().ReleaseSoundNoneUse();
							
							Resources.UnloadUnusedAssets();
							
							ProcGeneratePreModel();

							m_bLoadingSuccess = true;

							m_bBeforeGameScene = true;
						}
					}
				}
			}
			else if(pLoadingUI != null && pLoop.m_AsyncOperation != null)
			{
				// While the level is still loading, the label shows its progress in the lower
				// half; for example, 0.6 gives 30.
				pLoadingUI.SetLabelText((int)(pLoop.m_AsyncOperation.progress * 50));
			}

			break;

		case SceneType.EScene_Login:
			// Login completes in the first frame that gets this far.
			if(m_iLoadingStep == 0)
			{
				m_pLoadScene.CreateSceneUI();
			}

			m_bLoadingSuccess = true;
			break;

		case SceneType.EScene_Story:
			if(m_iLoadingStep == 0)
			{
				m_pLoadScene.CreateSceneUI();
				// Story also has GameLoop drop its scene assets before completing.
				GameLoop.Instance().RemoveSceneAsset();
			}

			m_bLoadingSuccess = true;
			break;

		case SceneType.EScene_Lobby:
			// Follows the same path as Game, except that unused effects, sounds and assets are not
			// released at the end and m_bBeforeGameScene is not set.
			if(pLoop.m_AsyncOperation == null || pLoop.m_AsyncOperation.isDone == true)
			{
				if(!m_bDoneLevel)
				{
					SettingLoadModel();
					m_bDoneLevel = true;

					m_pLoadScene.CreateSceneUI();
				}

				if(m_bDoneLevel)
				{
					float fPercent = GetLoadPercent();
					
					if(fPercent > m_fBeinPercent)
						m_fBeinPercent = fPercent;
					
					if(pLoadingUI != null)
					{
						pLoadingUI.SetLabelText(50 + (int)(m_fBeinPercent * 50));
						
						if(m_fBeinPercent >= 1.0f)
						{
							pLoadingUI.SetLabelText(100);
							
							if(m_pLoadScene.IsLoadSceneUI() == true)
							{
								ProcGeneratePreModel();
								
								m_bLoadingSuccess = true;
							}
						}
					}
				}
			}
			else if(pLoadingUI != null && pLoop.m_AsyncOperation != null)
			{
				pLoadingUI.SetLabelText((int)(pLoop.m_AsyncOperation.progress * 50));
			}

			break;



		}

	}


	/// <summary>
	/// Each call made after success sets the frame value back to DataManager.m_iFrame (LoadingStart
	/// set it to 2) and asks GameLoop to remove scene assets, so repeated calls repeat both steps.
	/// </summary>
	public bool IsLoadingSuccess()
	{
		if(m_bLoadingSuccess )
		{
			DataManager.Instance().SetFrame(DataManager.Instance().m_iFrame);
			if( GameLoop.Instance() != null ) GameLoop.Instance().RemoveSceneAsset();
		}
		return m_bLoadingSuccess;
	}

	/// <summary>
	/// Starts a load toward eChangeScene and resets the per-load flags. It must be called before
	/// the loading UI exists, because CreateLoadingUI returns early when a LoadingUI is already
	/// registered.
	/// </summary>
	public void LoadingStart( SceneType eChangeScene )
	{
		m_eBeginScene = m_eChangeScene;
		m_eChangeScene = eChangeScene;
		m_bLoadingSuccess = false;
		m_bDoneLevel = false;
		m_iLoadingStep = 0;

		m_pLoadScene = SceneManager.Instance().GetScene(eChangeScene);

		CreateLoadingUI();

		if( SoundManager.Instance() != null ) SoundManager.Instance().StopAllEffect();
		DataManager.Instance().SetFrame(2);

	}

	/// <summary>
	/// Gathers everything the target scene will need. First it clears the prepared lists, 2D
	/// effects and the load flags of sounds and effects, so that only what is marked again below
	/// counts as in use. For Game it picks spawn lists or slot characters by play type, then adds
	/// spawns, the friend leader and the party; for Lobby it adds one fixed character and the Stage
	/// party.
	/// </summary>
	public void SettingLoadModel()
	{
		// -1 lets Unity use the platform's default frame rate during loading.
		Application.targetFrameRate = -1;

		ClearPremodels();
		
		// 남아있는 2d이펙트 날림..
		UIManager.Instance().DestroyAll2DEffect();

		SoundManager.Instance().SetLoadFlagAllDisable();
		UIManager.Instance().ClearPieceTexture();
		EffectManager.Instance().SetLoadFlagAllDisable();

		// 2D이펙트 정보 삭제..
		UIManager.Instance().Remove2DEffectDatas();

		// 플레이어 정보로 모델 로드 체크..
		JCNetworkManager pNet = JCNetworkManager.Instance;
		EPlaySlotType ePlayType = EPlaySlotType.EPlaySlotType_Stage;

		// Targets other than Lobby and Game stop here, after the cleanup above.
		if(m_eChangeScene != SceneType.EScene_Lobby && m_eChangeScene != SceneType.EScene_Game)
			return;

		int i = 0;

		CharacterData pLoadData = null;
		if(m_eChangeScene == SceneType.EScene_Game)
		{
			// 몬스터들 모델링.
			ModelManager.Instance().SetModelCountZero();

			// For a Lobby target ePlayType stays Stage, so the party loop further down reads the
			// Stage slots.
			ePlayType = JCNetworkManager.Instance.m_PlayStageType;

			// 로딩 몬스터리스트..
			System.Collections.Generic.List<SPAWN_DATA> pSpawnData = null;
			// Each branch either fills pSpawnData, which is handled after the chain, or calls
			// PreLoadModel directly for modes built from player slots.
			if(ePlayType == EPlaySlotType.EPlaySlotType_Stage)
			{
				// 일반 전투...( 인연던전 포함... )
				StageInfo pStageInfo = null;
				if(pNet.m_eStagePlayType == eSelStageType.NormalStage)
				{
					pStageInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
				}
				else if(pNet.m_eStagePlayType == eSelStageType.MineStage)
				{
					pStageInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
				}
				else if(pNet.m_eStagePlayType == eSelStageType.EventStage)
				{
					pStageInfo = DataManager.Instance().GetEventStageInfo(JCNetworkManager.Instance.GetSelStage());
				}

				if(pStageInfo != null)
				{
					pSpawnData = pStageInfo.m_SpawnList;
					LoadSkillEffect(pStageInfo.m_PhaseEndSkill);
				}
			}
			else if(DataManager.Instance().IsRaidType(ePlayType) == true)
			{
				// 네트워크 상대 파티전 레이드..
				RaidInfo pRaidInfo = DataManager.Instance().GetRaidInfo(JCNetworkManager.Instance.GetSelStage());

				if(pRaidInfo != null)
				{
					pSpawnData = pRaidInfo.m_SpawnList;
				}
			}
			else if(DataManager.Instance().IsDungeonType(ePlayType) == true)
			{
				// 던전...
				DungeonInfo pDungeonInfo = DataManager.Instance().GetDungeonInfo(JCNetworkManager.Instance.GetSelStage());

				if(pDungeonInfo != null)
				{
					pSpawnData = pDungeonInfo.m_SpawnList;
					LoadSkillEffect(pDungeonInfo.m_PhaseEndSkill);
				}
			}
			else if(DataManager.Instance().IsDailyDungeonType(ePlayType) == true)
			{
				// 일일훈련소...
				DungeonInfo pDungeonInfo = DataManager.Instance().GetDailyDungeonInfo(JCNetworkManager.Instance.GetSelStage());
				
				if(pDungeonInfo != null)
				{
					pSpawnData = pDungeonInfo.m_SpawnList;
					LoadSkillEffect(pDungeonInfo.m_PhaseEndSkill);
				}
			}
			else if(ePlayType == EPlaySlotType.EPlaySlotType_Conquest)
			{
				// 정벌전...
				int iSelKey = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID;

				ConquestInfo pConquestInfo = DataManager.Instance().GetConquestInfo(iSelKey);

				if(pConquestInfo != null)
				{
					pSpawnData = pConquestInfo.m_SpawnList;
				}
			}
			else if(ePlayType == EPlaySlotType.EPlaySlotType_ConquestRaid)
			{
				// 정벌전...레이드..
				int iRaidDamageTable = 1;
				
				ConquestRaidInfo pConquestInfo = DataManager.Instance().GetConquestRaidInfo(iRaidDamageTable);
				
				if(pConquestInfo != null)
				{
					pSpawnData = pConquestInfo.m_SpawnList;
				}
			}
			else if(ePlayType == EPlaySlotType.EPlaySlotType_Arena)
			{
				// 아레나...
				for( i = 0; i < 5; i++ )
				{
					// Empty slots have TID 0 and are skipped. Defense slots get the battle count,
					// while the opposing leader is display-only with iAniNone.
					if( JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot[i].m_TID == 0 ) continue;
					PreLoadModel( JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot[i].m_TID, 0, iAniBattle );
				}

				if( JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_LeaderSlot.m_TID != 0 )
				{
					PreLoadModel( JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_LeaderSlot.m_TID, 0, iAniNone );
				}

				JCItemCharacter pCharItem = pNet.FindSlotCharacter( EPlaySlotType.EPlaySlotType_Leader, 0 );
				if(pCharItem != null)
				{
					PreLoadModel( pCharItem, iAniNone );
				}
			}
			else if(ePlayType == EPlaySlotType.EPlaySlotType_WorldArena)
			{
				// 월드 아레나...
				for( i = 0; i < 6; i++ )
				{
					if( JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_ArenaSlot[i].m_TID == 0 ) continue;
					PreLoadModel( JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_ArenaSlot[i].m_TID, 0, iAniBattle );
				}
				
				if( JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_LeaderSlot.m_TID != 0 )
				{
					PreLoadModel( JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_LeaderSlot.m_TID, 0, iAniNone );
				}
				
				JCItemCharacter pCharItem = pNet.FindSlotCharacter( EPlaySlotType.EPlaySlotType_Leader, 0 );
				if(pCharItem != null)
				{
					PreLoadModel( pCharItem, iAniNone );
				}

				// 레이드 기본 모델 1985
				PreLoadModel(DataManager.Instance().GetCharacterData(1985), iAniBasic);
			}
			else if(DataManager.Instance().IsGuildWarType(ePlayType) == true)
			{
				// 길드전
				DB_CHARACTER_DATA[] pMyTeamSlots = null;
				DB_CHARACTER_DATA[] pEnermySlots = null;

				// GuildWar1 uses my team slot 1 and any other guild war type uses slot 2. The
				// enemy side is slot 1 when the selected stage is 0 and slot 2 otherwise.
				if(ePlayType == EPlaySlotType.EPlaySlotType_GuildWar1)
				{
					pMyTeamSlots = JCNetworkManager.Instance.m_GuildWarPlayerData.m_MyTeamSlot1;
				}
				else
				{
					pMyTeamSlots = JCNetworkManager.Instance.m_GuildWarPlayerData.m_MyTeamSlot2;
				}

				if(JCNetworkManager.Instance.GetSelStage() == 0)
				{
					pEnermySlots = JCNetworkManager.Instance.m_GuildWarPlayerData.m_EnermySlot1;
				}
				else
				{
					pEnermySlots = JCNetworkManager.Instance.m_GuildWarPlayerData.m_EnermySlot2;
				}

				// Both slot arrays are read at indexes 0 to 4.
				for( i = 0; i < 5; i++)
				{
					if(pMyTeamSlots[i].m_TID != 0)
					{
						PreLoadModel( pMyTeamSlots[i].m_TID, 0, iAniBattle);
					}

					if(pEnermySlots[i].m_TID != 0)
					{
						PreLoadModel( pEnermySlots[i].m_TID, 0, iAniBattle);
					}
				}

				// 리더....
				if(JCNetworkManager.Instance.m_GuildWarPlayerData.m_LeaderTID != 0)
				{
					PreLoadModel( JCNetworkManager.Instance.m_GuildWarPlayerData.m_LeaderTID, JCNetworkManager.Instance.m_GuildWarPlayerData.m_LeaderCostumeTID, iAniNone);
				}

				JCItemCharacter pCharItem = pNet.FindSlotCharacter( EPlaySlotType.EPlaySlotType_Leader, 0 );
				if(pCharItem != null)
				{
					PreLoadModel( pCharItem, iAniNone );
				}

				// 레이드 기본 모델 1995
				PreLoadModel(DataManager.Instance().GetCharacterData(1995), 0, 1);
			}
			else if(ePlayType == EPlaySlotType.EPlaySlotType_Tutorial)
			{
				// 인연 1장.... 
				TutorialStageIfno pTutoStageInfo = DataManager.Instance().GetTutorialStageInfo(JCNetworkManager.Instance.GetSelStage() );

				if(pTutoStageInfo != null)
				{
					pSpawnData = pTutoStageInfo.m_SpawnList;
					LoadSkillEffect(pTutoStageInfo.m_PhaseEndSkill);
				}
			}
			else if(DataManager.Instance().IsExploreType(ePlayType) == true)
			{
				// Enemy search loads five defense slots plus the friend help slot. Pirate search
				// uses the spawn list of the selected pirate index.
				if(JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy)
				{
					for( i = 0; i < 5; i++ )
					{
						PreLoadModel( JCNetworkManager.Instance.m_pExploreSearchData.m_DefenseSlot[i].m_TID, 0, iAniBattle );
					}
					PreLoadModel( JCNetworkManager.Instance.m_pExploreSearchData.m_FriendHelpSlot.m_TID, 0, iAniBattle );
				}
				else if(JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
				{
					// 적 배치...
					ExploreEnemyInfo pExploreEnemyInfo = DataManager.Instance().GetExploreEnemyInfo(JCNetworkManager.Instance.m_pExploreSearchData.m_PirateIndex);
				
					if(pExploreEnemyInfo != null)
					{
						pSpawnData = pExploreEnemyInfo.m_SpawnList;
					}
				}
				
				// 내 캐릭터.....모델 로딩...
				for( i = 0; i < 5; i++ )
				{
					MyShipData pShip = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i];
					// Only the first active ship with this play type counts, and the loop breaks
					// there even when the helping friend is not found.
					if(pShip != null && pShip.m_ShipState != (int)MyShipData.eShipState.WaitEnd && pShip.m_ShipState != (int)MyShipData.eShipState.None && pShip.m_PlaySlotType == (int)ePlayType)
					{
						JCFriend pFriend = JCNetworkManager.Instance.m_FriendManager.GetMyFriendByIndex( pShip.m_HelpAccountUID );
						if(pFriend != null)
						{
							PreLoadModel( pFriend.m_LeaderSlot, iAniBattle );
						}	// 파견 캐릭터.
						break;	// 하나만...
					}
				}
			}
			else if(ePlayType == EPlaySlotType.EPlaySlotType_GuildMaze)
			{
				// 전투 거점에 대한 몬스터를 배치한다.
				// 길드 지도 몬스터...
				int iSelKey = 0;
				// Uses the TID of the first ENEMY team entry, or 0 when there is none.
				for( i = 0; i < JCNetworkManager.Instance.m_StartBattleInfo.Length; i++ )
				{
					if( JCNetworkManager.Instance.m_StartBattleInfo[i].m_Team == (int)eGuildMazeSelectTeam.ENEMY )
					{
						iSelKey = JCNetworkManager.Instance.m_StartBattleInfo[i].m_TID;
						break;
					}
				}
				
				GuildMazeMonster pMonsterInfo = DataManager.Instance().GetGuildMazeMonsterItem(iSelKey);
				
				if(pMonsterInfo != null)
				{
					pSpawnData = pMonsterInfo.m_SpawnList;
				}

				// 서포터.....
				for( i = 0; i < JCNetworkManager.Instance.m_GuildMazeHelperList2.Length; i++ )
				{
					if( JCNetworkManager.Instance.m_GuildMazeHelperList2[i].m_TID == 0 ) continue;
					PreLoadModel( JCNetworkManager.Instance.m_GuildMazeHelperList2[i], iAniBattle );
				}
			}

			// Each spawn entry is prepared with its own display ID; entries whose TID has no
			// character data are skipped.
			if(pSpawnData != null)
			{
				// 던전, 스테이지를 로드한다.
				for(i = 0; i < pSpawnData.Count; i++)
				{
					pLoadData = DataManager.Instance().GetCharacterData(pSpawnData[i].m_ItemTID);
					
					if(pLoadData != null)
					{
						PreLoadModel(pLoadData, pSpawnData[i].m_ItemDisplayID, iAniBattle);
					}
				}
			}

			// 친구 리더..
			if(JCNetworkManager.Instance.m_FriendAccountUID != 0 )
			{
				foreach(JCFriend pFriend in JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Values)
				{
					if(pFriend.m_FriendAccountUID == JCNetworkManager.Instance.m_FriendAccountUID)
					{
						PreLoadModel( pFriend.m_LeaderSlot, iAniBattle );
						break;
					}
				}
			}

			if(Eff_TreasureBox_Manager.Instance() != null)
				Eff_TreasureBox_Manager.Instance().LoadRewardEff();

		}
		else if(m_eChangeScene == SceneType.EScene_Lobby)
		{
			// 레이드 기본 모델 1995
			PreLoadModel(DataManager.Instance().GetCharacterData(1995), 0, 1);
		}

		// 캐릭터 모델링..
		if(ePlayType != EPlaySlotType.EPlaySlotType_Tutorial && DataManager.Instance().IsGuildWarType(ePlayType) == false )
		{
			int iRefCount = iAniBasic;
			if(m_eChangeScene == SceneType.EScene_Game)
			{
				iRefCount = iAniBattle;
			}

			EPlaySlotType eSelType = ePlayType;
			// ConquestRaid fights with the Conquest party, so it reads that slot set.
			if(eSelType == EPlaySlotType.EPlaySlotType_ConquestRaid ) eSelType = EPlaySlotType.EPlaySlotType_Conquest;

			int iPlayerSlot = JCNetworkManager.Instance.GetSlotCount(eSelType);
			for( i = 0; i < iPlayerSlot; i++ )
			{
				JCItemCharacter pCharItem = pNet.FindSlotCharacter(eSelType, i);
				if(pCharItem != null)
				{
					PreLoadModel( pCharItem, iRefCount );
				}
			}
		}

		// Must run after every PreLoadModel call above, because it walks the finished lists.
		ProcPreModel();

		// Progress restarts for the loads queued here.
		m_fBeinPercent = 0.0f;

		if(m_eChangeScene == SceneType.EScene_Game)
		{
			// 보상 아이콘 로드....
			for(i = 0; i < 100; i++)
			{
				if(JCNetworkManager.Instance.m_iRewardItemID[i] == 0)
					continue;

				ItemBase pItemInfo = DataManager.Instance().GetItemData( JCNetworkManager.Instance.m_iRewardItemID[i] );

				if(pItemInfo != null)
				{
					UIManager.Instance().GetUITex( pItemInfo.GetIconFileName(false, true, 1) );
				}
			}

			// 스테이지 정보 텍스쳐는 제거한다.
			UIManager.Instance().RemoveTextureAsset("stage");
			UIManager.Instance().RemoveTextureAsset("chapter");

			// 2D이펙트 미리 로드...
			UIManager.Instance().PreLoad2DEffect("FxSkillActive2");
			UIManager.Instance().PreLoad2DEffect("FxSkillActive1");
			UIManager.Instance().PreLoad2DEffect("FxSkillActive3");
			UIManager.Instance().PreLoad2DEffect("FxAutoSkillLock");
			UIManager.Instance().PreLoad2DEffect("Fx2X");
			UIManager.Instance().PreLoad2DEffect("FxAutoSkill");
			UIManager.Instance().PreLoad2DEffect("FxPhase");
			UIManager.Instance().PreLoad2DEffect("FxSkillReserved");

			// 필수 이펙트 파일을 로드한다....
			AddEffectList("SKILL_DIRECTION_RING");
			AddEffectList("SKILL_DIRECTION_PLANE");
			AddEffectList("USE_ALLRANGE_SKILL");
			AddEffectList("USE_SKILL_T");
			AddEffectList("USE_SKILL");
			AddEffectList("SKILL_DIRECTION_ARROW");
			AddEffectList("USE_TARGET_ARROW");

			AddEffectList("TREASUREBOX");

			//  보물상자, 시작 이펙트 
			AddEffectList("10GOLD");
			AddEffectList("50GOLD");
			AddEffectList("5000GOLD");
			AddEffectList("20000GOLD");
			AddEffectList("50000GOLD");
			AddEffectList("50000GOLD_LIGHT");
			AddEffectList("GOLD_BOOM");



			// 만들어진것은 다 지우고..
			ModelManager.Instance().DeleteModelCountZero();
			AssetManager.Instance().AddEffectLoad(m_EffectLoadList);
			m_EffectLoadList.Clear();

			DataManager.Log("End SettingLoadModel");
		}
	}

	/// <summary>
	/// For each prepared model, registers its display IDs and then decides whether animations load.
	/// If any entry has a count other than iAniNone, PrepareLoadAniData gets false for Game and
	/// true otherwise, except for the two named files, which always get true; if all entries are
	/// iAniNone it gets true. Default animations are prepared only for entries that are not
	/// iAniNone.
	/// </summary>
	private void ProcPreModel()
	{
		// 모델만 미리 할당 해놓는다...
		int i;
		bool bbSkipAni = true;
		if(m_eChangeScene == SceneType.EScene_Game)
		{
			bbSkipAni = false;
		}
		foreach(PrepareLoadingModels pLoadInfo in m_PrepareModels.Values)
		{
			if(pLoadInfo == null || pLoadInfo.pModelInfo == null)
				continue;

			bool bAniLoad = false;
			for(i = 0; i < pLoadInfo.iDisplayIDs.Count; i++)
			{
				pLoadInfo.pModelInfo.PrepareLoadData(pLoadInfo.iDisplayIDs[i]);
				if(pLoadInfo.iAnis[i] != iAniNone)
					bAniLoad = true;
			}

			pLoadInfo.pModelInfo.PrepareBasicAniLoad();

			if(bAniLoad)
			{
				if(pLoadInfo.pModelInfo.m_pStrFile == "npc0997" || pLoadInfo.pModelInfo.m_pStrFile == "npc0992")
				{
					pLoadInfo.pModelInfo.PrepareLoadAniData(true);
				}
				else
					pLoadInfo.pModelInfo.PrepareLoadAniData(bbSkipAni);
			}
			else
				pLoadInfo.pModelInfo.PrepareLoadAniData(true);

			for(i = 0; i < pLoadInfo.iDisplayIDs.Count; i++)
			{
				if(pLoadInfo.iAnis[i] != iAniNone)
					pLoadInfo.pModelInfo.PrepareDataDefAni(pLoadInfo.iDisplayIDs[i]);
			}
		}

		// 스킬..
		if(m_eChangeScene == SceneType.EScene_Game)
		{
			int j;
			// Count is read again on every pass, so characters that LoadSkillEffect appends while
			// handling summons also have their skills processed. Each character's eight skill
			// slots are passed on.
			for( i = 0; i < m_PrepareSkillCharacter.Count; i++ )
			{
				for(j = 0; j < 8; j++)
				{
					LoadSkillEffect(m_PrepareSkillCharacter[i].aiSkillTID[j]);
				}
			}
		}

	}

	/// <summary>
	/// Builds the basic model of each prepared entry with its reference count, which is the last
	/// non-zero iAnis value; for example, iAnis [0, 2, 1] gives 1. For Game it also makes clone
	/// data for each display ID through a temporary GameModelDraw that is released right away. It
	/// clears the lists at the end, so a second call returns at the Count check.
	/// </summary>
	private void ProcGeneratePreModel()
	{
		if(m_PrepareModels.Count == 0)
			return;

		int i;

		// 모델만 미리 할당 해놓는다...
		ModelManager pModel = ModelManager.Instance();

		int iRefCount;
		ModelLoadData pLoadData;
		foreach(PrepareLoadingModels pLoadInfo in m_PrepareModels.Values)
		{
			if(pLoadInfo == null || pLoadInfo.pModelInfo == null)
				continue;

			pLoadData = pModel.GetModelData(pLoadInfo.pModelInfo.GetBasicModel(), pLoadInfo.pModelInfo.GetFolder(), 
			                                eLoadType.eLoadBiped, false, pLoadInfo.pModelInfo, 0);
			
			if(pLoadData != null)
			{
				iRefCount = 0;
				for(i = 0; i < pLoadInfo.iAnis.Count; i++)
				{
					if(pLoadInfo.iAnis[i] != 0)
						iRefCount = pLoadInfo.iAnis[i];
				}

				pLoadInfo.pModelInfo.GenerateBasicModel(pLoadData.GetLinkObj(), iRefCount);

				// 클론까지 만든다..
				if(m_eChangeScene == SceneType.EScene_Game)
				{
					for(i = 0; i < pLoadInfo.iDisplayIDs.Count; i++)
					{
						GameModelDraw pMakeClone = new GameModelDraw();
						
						pMakeClone.SetLinkModelInfo( pLoadInfo.pModelInfo );
						pMakeClone.SetLinkModelDisplayID( pLoadInfo.iDisplayIDs[i] );
						pMakeClone.CreateModelByScript();
						pMakeClone.MakeCloneData();
						pMakeClone.Release();

					}
				}
			}
		}

		ClearPremodels();
	}

	/// <summary>
	/// Clamps the display ID to at least 1, so a character with iDisplayID 0 is prepared as display
	/// 1.
	/// </summary>
	private bool PreLoadModel( int iID, int iCostumeID, int iAniRefCount)
	{
		CharacterData pChDat = DataManager.Instance().GetCharacterData(iID);
		if(pChDat == null)
			return false;

		int iMakeDisplayID = pChDat.iDisplayID;

		if(iMakeDisplayID < 1)
			iMakeDisplayID = 1;

		return PreLoadModel(pChDat, iMakeDisplayID, iAniRefCount);
	}

	/// <summary>
	/// Passes only the slot TID, so the display ID comes from the character data.
	/// </summary>
	public bool PreLoadModel( DB_CHARACTER_DATA pSlot, int iAniRefCount )
	{
		return PreLoadModel(pSlot.m_TID, 0, iAniRefCount);
	}

	public bool PreLoadModel( JCItemCharacter pNet, int iAniRefCount )
	{
		if(pNet == null)
			return false;

		CharacterData pChDat = DataManager.Instance().GetCharacterData(pNet.m_TID);
		
		if(pChDat == null)
			return false;
		
		int iMakeDisplayID = pChDat.iDisplayID;
		// Clamps to at least 0, unlike the ID overload, which clamps to at least 1.
		if(iMakeDisplayID < 0)
			iMakeDisplayID = 0;

		return PreLoadModel(pChDat, iMakeDisplayID, iAniRefCount);
	}

	/// <summary>
	/// Adds the character to the skill list and records the display ID and animation count under
	/// its resource's entry. It returns false when the character is null or ModelManager has no
	/// model for the resource, and true when the display is recorded or already present.
	/// </summary>
	public bool PreLoadModel( CharacterData pChDat, int iDisplayID = 0, int iAniRefCount = 1)
	{
		// 로딩해야 할 캐릭터 리스트 검사..
		if(pChDat == null)
			return false;

		bool bAdd = true;
		int i = 0;
		if(m_eChangeScene == SceneType.EScene_Game && iAniRefCount == iAniBattle)
		{
			for(i = 0; i < m_PrepareSkillCharacter.Count; i++)
			{
				if(m_PrepareSkillCharacter[i] == pChDat)
				{
					bAdd = false;
					break;
				}
			}
		}

		if(bAdd)
		{
			m_PrepareSkillCharacter.Add(pChDat);
		}

		PrepareLoadingModels pLoadData = null;

		if(!m_PrepareModels.TryGetValue(pChDat.pResoureceFileName, out pLoadData))
		{
			ModelInfo pModel = ModelManager.Instance().GetModel(pChDat.pResoureceFileName);

			if(pModel == null)
			{
				return false;
			}

			pLoadData = new PrepareLoadingModels();
			pLoadData.pModelInfo = pModel;
			m_PrepareModels.Add(pChDat.pResoureceFileName, pLoadData);
		}

		if(pLoadData == null)
			return false;

		// 코스튬은 따로 로딩하지 않는다. 다른 모델에서 사용할 수 있으므로..
		// 다른 모델에 등록되었는가 검사...
		if(iDisplayID == 0)
		{
			iDisplayID = pChDat.iDisplayID;
		}

		// If the display ID is already recorded, its count is raised only from iAniNone. For
		// example, None then Battle gives Battle, while Basic then Battle stays Basic.
		for(i = 0; i < pLoadData.iDisplayIDs.Count; i++)
		{
			if(pLoadData.iDisplayIDs[i] == iDisplayID)
			{
				if(pLoadData.iAnis[i] == iAniNone)
					pLoadData.iAnis[i] = iAniRefCount;

				return true;
			}

		}

		// Icons are requested only for Game loads and only for display IDs new to this entry.
		if(m_eChangeScene == SceneType.EScene_Game)
			UIManager.Instance().GetUITex( pChDat.GetIconFileName(false, false, iDisplayID) );

		pLoadData.iDisplayIDs.Add(iDisplayID);
		pLoadData.iAnis.Add(iAniRefCount);
		return true;
	}

	/// <summary>
	/// Queues the skill's non-empty effect names. For summon skills it links and prepares the
	/// summoned character's model, and it follows the link skill recursively. Unknown skill IDs,
	/// including empty slots, return at the lookup.
	/// </summary>
	protected void LoadSkillEffect(int iEffectID)
	{
		SkillData pSkillData = DataManager.Instance().GetSkillData( iEffectID );
		if(pSkillData == null)
			return;

		EffectManager pEffectManager = EffectManager.Instance();

		if(pEffectManager == null)
			return;

		if(string.IsNullOrEmpty(pSkillData.pHitEffectName) == false)
		{
			AddEffectList(pSkillData.pHitEffectName);
		}

		if(string.IsNullOrEmpty(pSkillData.pProjectileName) == false)
		{
			AddEffectList(pSkillData.pProjectileName);
		}

		if(string.IsNullOrEmpty(pSkillData.pTargetEffectName) == false)
		{
			AddEffectList(pSkillData.pTargetEffectName);
		}

		if(string.IsNullOrEmpty(pSkillData.pBuffEffectName) == false)
		{
			AddEffectList(pSkillData.pBuffEffectName);
		}

		if(pSkillData.byAbnormalType == (int)SKILL_ABNORMAL_TYPE.AT_SUMMON_CHARACTER)
		{
			// 소환수 모델...
			SummonCharacterData pSummon = DataManager.Instance().GetSummonCharacterData( (int)pSkillData.GetActionBaseParam(eSkillParam.eSkillParam1) );
			
			if(pSummon != null)
			{
				CharacterData pCharData = DataManager.Instance().GetCharacterData( pSummon.iTID );
				
				if(pCharData == null)
				{
					DataManager.Log("LoadSkillEffect() SummonModel Load fail = " + pSummon.iID);
				}
				else
				{
					pSkillData.pSummonChar = pCharData;
					pSkillData.pSummonData = pSummon;

					PreLoadModel(pCharData, 0, 1);
				}
			}
		}

		// 링크 스킬도 로딩
		if(pSkillData.iLinkSkillTID != 0)	// 스킬 체크...
		{
			LoadSkillEffect( pSkillData.iLinkSkillTID );
		}

		if(pSkillData.GetHoldingTime(1) > 0)
		{
			// Skills with a holding time preload their icon; for example, iIconID 42 gives
			// "skill/icon_0042".
			UIManager.Instance().GetUITex ( "skill/icon_" + string.Format("{0:0000}", pSkillData.iIconID ) );
		}
	}

	/// <summary>
	/// Keeps the list free of repeats with a linear scan and ignores null or empty names.
	/// </summary>
	protected void AddEffectList(string strEffect)
	{
		if(string.IsNullOrEmpty(strEffect))
			return;

		int i;

		for(i = 0; i < m_EffectLoadList.Count; i++)
		{
			if(m_EffectLoadList[i] == strEffect)
				return;
		}

		m_EffectLoadList.Add(strEffect);
	}

	/// <summary>
	/// Called when AddUI has created the LoadingUI. For non-Login targets it shows the UI and
	/// starts the level load once the background texture is ready; if the texture is not ready, it
	/// hides the UI and Update retries. Setting m_bUpdate last is what turns on Update.
	/// </summary>
	protected void OnLoadingUI( UIBase pUI, int iSel )
	{
		LoadingUI pLoadingUI = pUI as LoadingUI;

		if(pLoadingUI == null)
			return;

		if(m_eChangeScene != SceneType.EScene_Login)
		{
			if(m_pBGTex.m_pUITex == null)
			{
				pLoadingUI.SetActive(false);
			}
			else
			{
				SetActiveLoadingUI(pLoadingUI);
				pLoadingUI.SetBGTexture(m_pBGTex);
			}
		}
		else
		{
			pLoadingUI.SetActive(false);
		}

		m_bUpdate = true;
	}

	/// <summary>
	/// Shows the UI, clears leftover 2D effects and begin-scene UI, and starts the level load. The
	/// load starts for every Game target, and for a Lobby target only when the previous scene was
	/// Game or Login. For Game, m_GameMapStr must already be set through SetMapString.
	/// </summary>
	protected void SetActiveLoadingUI(LoadingUI pLoadingUI)
	{
		if(pLoadingUI == null)
			return;

		pLoadingUI.SetActive(true);

		// 로딩은 다시 만든다...
		UIManager.Instance().DestroyAll2DEffect();
		SceneManager.Instance().DestroyBeginSceneUI();

		// 레벨 로드를 발동 시킨다...
		// 게임 하거나 될때만 로딩..
		if(m_eChangeScene == SceneType.EScene_Game || (m_eChangeScene == SceneType.EScene_Lobby && (m_eBeginScene == SceneType.EScene_Game || m_eBeginScene == SceneType.EScene_Login) ) )
		{
			if( m_eChangeScene == SceneType.EScene_Lobby )
			{
				System.DateTime SvrTime = DateTime.Now;
				// Hours 18–23 and 0–7 choose "lobby_main", and hours 8–17 choose "lobby_main_day".
				if( SvrTime.Hour >= 18 || SvrTime.Hour <= 7 )
				{
					SetMapString("lobby_main");
				}
				else
				{
					SetMapString("lobby_main_day");
				}
			}

			GameObject pLoopObj = GameObject.Find("Loop");

			if( pLoopObj != null )
			{
				// Starts loading the "empty" Unity scene without waiting for it, then has GameLoop
				// load the map either as a level or from asset data, depending on
				// DataManager.bLoadAssetBundle.
				UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("empty");
				
				DataManager.Log("Load " + m_GameMapStr + " Scene");

				if(! DataManager.bLoadAssetBundle)
				{
					GameLoop.Instance().LoadLevel(m_GameMapStr);
				}
				else
				{
					GameLoop.Instance().LoadAssetData(m_GameMapStr);
				}

				// Cleared so that Update runs SettingLoadModel again once this load's async
				// operation is done.
				m_bDoneLevel = false;
			}
		}
	}

	/// <summary>
	/// Needs a "Loop" object and returns early if a LoadingUI already exists. Random.Range with
	/// ints excludes the upper bound, so the index is 1 to 8; for example, 3 gives
	/// "loading/img_0003".
	/// </summary>
	protected void CreateLoadingUI()
	{
		UIManager pUI = UIManager.Instance();

		if(pUI == null)
			return;

		GameObject pLoopObj = GameObject.Find("Loop");

		if(pLoopObj == null)
			return;

		UIBase pDestUI = pUI.GetUI("LoadingUI");

		if(pDestUI != null)
			return;

		// 텍스쳐 로드한다.
		int iRndScreen = UnityEngine.Random.Range(1, 9);

		string pStr = string.Format("loading/img_{0:0000}", iRndScreen);
		if(m_eChangeScene != SceneType.EScene_Login)
		{
			m_pBGTex = UIManager.Instance().GetUITex(pStr);
		}

		pUI.SetParent(pLoopObj);
		// The UI appears through the callback, so Update stays off until OnLoadingUI runs.
		pUI.AddUI("LoadingUI", new UICallback(this.OnLoadingUI), 0);
	}

	public override void SceneEnd(SceneType eChangeScene)
	{
		DataManager.Log("Loading Scene End");
		m_bUpdate = false;
	}

	public SceneType GetChangeScene()
	{
		return m_eChangeScene;
	}

	/// <summary>
	/// Stores the name lowercased; null or empty input clears it to null.
	/// </summary>
	public void SetMapString(string pStr)
	{
		if(string.IsNullOrEmpty(pStr))
			m_GameMapStr = null;
		else
			m_GameMapStr = pStr.ToLower();
	}

	public string GetMapString()
	{
		return m_GameMapStr;
	}

	/// <summary>
	/// Once AssetManager is done it returns 1 if models are also done and 0.99 if not. With no
	/// total and a negative remaining count it returns 0.99; otherwise it returns the loaded
	/// fraction, for example total 20 and remaining 5 giving 0.75. The result is clamped to 0–1.
	/// </summary>
	public float GetLoadPercent()
	{
		float fPercent = 0.0f;
		ModelManager pModelMan = ModelManager.Instance();

		bool bModelDone = ModelManager.Instance().IsLoadComplete();
		bool bAssetDataDone = AssetManager.Instance().IsLoadComplete();




		if(bAssetDataDone)
		{
			if( bModelDone == true )
			{
				fPercent = 1.0f;
			}
			else
			{
				fPercent = 0.99f;
			}
		}
		else if(AssetManager.Instance().m_iTotalLoadCount <= 0 && AssetManager.Instance().m_iRemainLoadCount < 0)
		{
			fPercent += 0.99f;
		}
		else
		{
			fPercent += (float)(AssetManager.Instance().m_iTotalLoadCount-AssetManager.Instance().m_iRemainLoadCount) / (float)AssetManager.Instance().m_iTotalLoadCount;
		}

		if(fPercent < 0.0f) fPercent = 0.0f;
		else if(fPercent >= 1.0f)fPercent = 1.0f;
	
		return fPercent;
	}

	/// <summary>
	/// Empties both preparation collections; the effect list is left as it is.
	/// </summary>
	public void ClearPremodels()
	{
		m_PrepareSkillCharacter.Clear();
		m_PrepareModels.Clear();
	}

	/// <summary>
	/// Static cleanup that runs once after a finished game load. It resets model counts and the
	/// load flags of effects and sounds, prepares the Stage party with iAniBasic plus one fixed
	/// character at display 1, and then deletes the sounds, effects and models that were not marked
	/// again.
	/// </summary>
	public static void RemoveUnusedData()
	{
		LoadingScene pLoadingScene = SceneManager.Instance().GetScene(SceneType.EScene_Loading) as LoadingScene;

		if(pLoadingScene == null || pLoadingScene.m_bBeforeGameScene == false)
			return;

		pLoadingScene.m_bBeforeGameScene = false;
		// 모델만 미리 할당 해놓는다...
		ModelManager.Instance().SetModelCountZero();
		EffectManager.Instance().SetLoadFlagAllDisable();
		SoundManager.Instance().SetLoadFlagAllDisable();

		int i = 0;

		// 캐릭터 모델링..
		int iPlayerSlot = JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_Stage);
		JCItemCharacter pCharItem = null;
		
		pLoadingScene.ClearPremodels();
		
		for( i = 0; i < iPlayerSlot; i++ )
		{
			pCharItem = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, i);
			if(pCharItem != null)
			{
				pLoadingScene.PreLoadModel( pCharItem, iAniBasic );
			}
		}
		
		pLoadingScene.PreLoadModel(DataManager.Instance().GetCharacterData(1995), 1, 1);
		
		// ProcPreModel reads m_eChangeScene, so animation and skill handling follow whichever
		// scene the last load targeted. The prepared lists stay filled until the next
		// ClearPremodels.
		pLoadingScene.ProcPreModel();
		
		SoundManager.Instance().ReleaseSoundNoneUse();
		EffectManager.Instance().DeleteEffectNoneUse();
		
		ModelManager.Instance().DeleteModelCountZero();
		
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The next LoadingStart then records Login as the begin scene, which lets a Lobby load start
	/// its level in SetActiveLoadingUI.
	/// </summary>
	public void SetZeroScene()
	{
		m_eChangeScene = SceneType.EScene_Login;
	}
}
