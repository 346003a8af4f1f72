using System;

#region SDK
#if UNITY_MOBILE || UNITY_EDITOR
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
#endregion

using UnityEngine;

using System.IO;
using System.Xml.Serialization;

public class GuildMazeStartUI : GameStartBase
{
	int m_FloorIndex;

	public GuildMazeStartUI() : base() 
	{
	}

	public void SetInfo( int FloorIndex )
	{
		m_FloorIndex = FloorIndex;

		Refresh();
	}

	public void Refresh()
	{
		float fCurRate = 0.0f;

		if( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP != 0 && JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP != 0 )
		{
			fCurRate = (float) JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP / (float) JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP;
		}

		UIButton[] buttonArray = m_pParent.GetComponentsInChildren<UIButton>( true );

		for( int i=0; i<buttonArray.Length; ++i )
		{
			if( buttonArray[i].name == "EnemyIcon" )
			{
				int iMonsterId = GetMonsterID();
				int iFloorIndex = GetFloorIndex();

				GuildMazeMonster monster = DataManager.Instance().GetGuildMazeMonsterItem( iMonsterId );
				if( monster != null )
				{
					int iBoss = monster.m_SpawnList[0].m_Boss;
					int iItemDisplayID = monster.m_SpawnList[0].m_ItemDisplayID;
					int iItemGrade = monster.m_SpawnList[0].m_ItemGrade;
					int iItemRare = monster.m_SpawnList[0].m_ItemRare;

					SetEnemySlot( EPlaySlotType.EPlaySlotType_GuildMaze, buttonArray[i].gameObject, iMonsterId, iBoss, iItemDisplayID, iItemRare, iItemGrade, iFloorIndex, 0, 0 );
					buttonArray[i].gameObject.SetActive( true );
				}
			}
		}

		UILabel[] labelArray = m_pParent.GetComponentsInChildren<UILabel>( true );

		for( int i=0; i<labelArray.Length; ++i )
		{
			if( labelArray[i].name == "SummonPercentLabel" )
			{
				float fPercent = 0.0f;

				if( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP != 0 && JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP != 0 )
				{
					fPercent = (float) JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP / (float) JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP * 100.0f;
				}

				labelArray[i].text = string.Format( DataManager.Instance().GetGameText( "Maze_BossHpPercent" ), fPercent );
			}
			else if( labelArray[i].name == "TimeCountLabel" )
			{	
				labelArray[i].text = DataManager.Instance().GetRemainTimeString( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_ChallengableTime );
			}
			else if( labelArray[i].name == "NameLabel" )
			{
				labelArray[i].text = string.Format( DataManager.Instance().GetGameText( DataManager.Instance().GetGuildMazeStageItem().GetStageName() ), GetFloorIndex() );
			}
		}

		UISprite[] spriteArray = m_pParent.GetComponentsInChildren<UISprite>( true );

		for( int i=0; i<spriteArray.Length; ++i )
		{
			if( spriteArray[i].name == "SummonBar" )
			{
				float fPercent = 0.0f;
				
				if( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP != 0 && JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP != 0 )
				{
					fPercent = (float) JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP / (float) JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP;
				}
				
				spriteArray[i].fillAmount = fPercent;
			}

			else if( spriteArray[i].name == "SummonGaugeBar1" )
			{
				float BarOpacity = Math.Min( 1.0f, (float) Math.Max( 0.0f, fCurRate - 0.8f ) / 0.2f ); 
				spriteArray[i].fillAmount = BarOpacity;
			}
			else if( spriteArray[i].name == "SummonGaugeBar2" )
			{
				float BarOpacity = Math.Min( 1.0f, (float) Math.Max( 0.0f, fCurRate - 0.6f ) / 0.2f ); 
				spriteArray[i].fillAmount = BarOpacity;
			}
			else if( spriteArray[i].name == "SummonGaugeBar3" )
			{
				float BarOpacity = Math.Min( 1.0f, (float) Math.Max( 0.0f, fCurRate - 0.4f ) / 0.2f ); 
				spriteArray[i].fillAmount = BarOpacity;
			}
			else if( spriteArray[i].name == "SummonGaugeBar4" )
			{
				float BarOpacity = Math.Min( 1.0f, (float) Math.Max( 0.0f, fCurRate - 0.2f ) / 0.2f ); 
				spriteArray[i].fillAmount = BarOpacity;
			}
			else if( spriteArray[i].name == "SummonGaugeBar5" )
			{
				float BarOpacity = Math.Min( 1.0f, (float) fCurRate / 0.2f ); 
				spriteArray[i].fillAmount = BarOpacity;
			}
		}
	}

	public override void Create()
	{
		base.Create();
		SetInfo( 1 );
	}

	public static int GetFloorIndex()
	{
		return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MazeLevel;
	}

	private int GetMonsterID()
	{
		return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_EnemyTID;
	}

	protected override string GetClassName()
	{
		return "GuildMazeStartUI";
	}

	public override bool CloseUI()
	{
		// 로비를 보여준다. 
		UIBase Lobby = UIManager.Instance().GetUI( "GuildMazeLobbyUI" );
		if( Lobby != null )
		{
			Lobby.SetActive( true );
		}

		base.CloseUI();
		return true;
	}

	public void OnEnterRaid( short sError )
	{
		if( sError != MsgText_Result.ERROR_OK )
		{
			return;
		}

		JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_GuildMaze;
		JCNetworkManager.Instance.SetRaidHP ( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP );
		JCNetworkManager.Instance.SetRaidHPMax( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP );

		GuildMazeStage stage = DataManager.Instance().GetGuildMazeStageItem();

		this.CloseUI();

		LoadingScene scene           = (LoadingScene)( SceneManager.Instance().GetScene( SceneType.EScene_Loading ) );
		if( scene != null && stage != null )
		{
			scene.SetMapString( stage.GetStageMapName() );
		}

		SceneManager manager = SceneManager.Instance();

		if ( manager != null )  
		{
			manager.ChangeScene( SceneType.EScene_Game );
		}
	}

	public override void OnClick( GameObject gs )
	{
		switch (gs.name)
		{
			case "StartButton":
			break;
		}

		base.OnClick( gs );
	}

	protected override void GameStart()
	{
		// 입장 처리
		JCNetworkManager.Instance.SendGuildMazeStartReq( new JCCallbackFunc( OnEnterRaid ) );
	}

	protected override EPlaySlotType GetSlotType()
	{
		return EPlaySlotType.EPlaySlotType_GuildMaze;
	}

	public override void SetActive( bool bActive )
	{
		base.SetActive( bActive );

		if( bActive == false )
		{
			return;
		}
		Refresh();
	}
}
