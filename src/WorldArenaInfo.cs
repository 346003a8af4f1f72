/*
 * WorldArenaInfo holds the client's world arena state: rank lists, own, opponent and selected
 * player data, grade info, coin counters and ban lists. The Set overloads copy packet fields into
 * these members, reusing existing objects. The ban queries scan the current-league ban array, and
 * up to three pending ban picks are kept in m_BanNowSelect.
 */
using System.Collections.Generic;

public class WorldArenaInfo
{
	public List<CWorldArenaPlayerData> m_pTopRankListData = new List<CWorldArenaPlayerData>();
	public List<CWorldArenaPlayerData> m_pNearRankListData = new List<CWorldArenaPlayerData>();
	
	public CWorldArenaPlayerData m_MyData;
	public CWorldArenaPlayerData m_BattleUser;
	public CWorldArenaPlayerData m_SelectUser;
	
	public int       m_RankerCount;
	public CWorldArenaPlayerData[] m_pRankerData;
	public int		 m_TopRankListCount;
	public int       m_NearRankListCount;
	public int       m_GradeInfoListCount;
	public WORLD_ARENA_GRADE_DATA[] m_pGradeInfoData;
	/// <summary>
	/// Six slots, the same count that Set copies for the opponent.
	/// </summary>
	public DB_CHARACTER_DATA[] m_DetailSlot = new DB_CHARACTER_DATA[6];
	
	// 월드 아레나 코인 작업
	public int				m_WorldArenaCoin;
	/// <summary>
	/// Absolute tick value, not a remaining duration.
	/// </summary>
	public long				m_WorldArenaCoinRecoveryTime;
	public int				m_WorldArenaCoinRechargeCount;

	public WORLD_ARENA_BAN_DATA[]	m_NowLeagueBanCharacterInfo;
	public WORLD_ARENA_BAN_DATA[]	m_BanCharacterInfo;

	/// <summary>
	/// Three pending ban picks. After ResetNowBanSelect every entry is 0, so EqualsNowSelectBan(0)
	/// then returns true.
	/// </summary>
	public int[]					m_BanNowSelect = new int[3];

	public WorldArenaInfo() { }

	public void Set( JPPacketWorldArenaCoinDataAck pIn )
	{
		m_WorldArenaCoin = pIn.m_WorldArenaCoin;
		// The packet value is added to the current ticks; for example, now 1000 plus 300 gives
		// 1300.
		m_WorldArenaCoinRecoveryTime = JCNetworkManager.Instance.GetNowTicks() + pIn.m_WorldArenaCoinRecoveryTime;
		m_WorldArenaCoinRechargeCount = pIn.m_WorldArenaCoinRechargeCount;
	}

	public void Set( JPPacketWorldArenaBattleStartAck pIn )
	{
		int i = 0;
		// Both player objects are created on first use and then overwritten in place on later
		// calls.
		if( m_MyData == null ) m_MyData = new CWorldArenaPlayerData();
		m_MyData.m_Score					= pIn.m_Score;
		m_MyData.m_Rank						= pIn.m_Rank;
		m_MyData.m_Grade					= pIn.m_Grade;
		m_MyData.m_SuccessiveLast			= pIn.m_SuccessiveLast;
		m_MyData.m_SuccessiveWin			= pIn.m_SuccessiveWin;
		m_MyData.m_SuccessiveLose			= pIn.m_SuccessiveLose;
		m_MyData.m_WeeklyTotal				= pIn.m_WeeklyTotal;
		m_MyData.m_WeeklyWin				= pIn.m_WeeklyWin;
		m_MyData.m_WeeklyRate				= pIn.m_WeeklyRate;
		m_MyData.m_Ban						= pIn.m_Ban;
		
		if( m_BattleUser == null ) m_BattleUser = new CWorldArenaPlayerData();
		m_BattleUser.m_WorldCode			= pIn.m_EnemyWorldCode;
		m_BattleUser.m_AccountUID			= pIn.m_EnemyAccountUID;
		m_BattleUser.m_UserLevel			= pIn.m_EnemyUserLevel;
		m_BattleUser.m_NickName				= pIn.m_EnemyNickName;
		m_BattleUser.m_GuildName			= pIn.m_EnemyGuildName;
		m_BattleUser.m_LeaderSlot.Set( pIn.m_EnemyLeaderSlot );
		if( m_BattleUser.m_ArenaSlot == null ) m_BattleUser.m_ArenaSlot = new DB_CHARACTER_DATA[6];
		// Copies into the existing elements of the six-slot array.
		for( i = 0 ; i < 6 ; i++ ) m_BattleUser.m_ArenaSlot[i].Set( pIn.m_EnemyArenaSlot[i] );
		m_BattleUser.m_Score				= pIn.m_EnemyScore;
		m_BattleUser.m_Rank					= pIn.m_EnemyRank;
		m_BattleUser.m_Grade				= pIn.m_EnemyGrade;
	}

	public bool IsBanCharacter( int iCharacterID )
	{
		if( m_NowLeagueBanCharacterInfo == null || m_NowLeagueBanCharacterInfo.Length <= 0 )
		{
			return false;
		}

		for( int i = 0 ; i < m_NowLeagueBanCharacterInfo.Length ; ++i )
		{
			// Entries whose m_State is 0 are skipped, and the first matching entry with a nonzero
			// state returns true.
			if( m_NowLeagueBanCharacterInfo[i].m_State == 0 )
			{
				continue;
			}

			if( m_NowLeagueBanCharacterInfo[i].m_CharacterTID == iCharacterID )
			{
				return true;
			}
		}

		return false;
	}

	public int getBanCount( int iCharacterID )
	{
		if( m_NowLeagueBanCharacterInfo == null || m_NowLeagueBanCharacterInfo.Length <= 0 )
		{
			return 0;
		}

		for( int i = 0 ; i < m_NowLeagueBanCharacterInfo.Length; i++ )
		{
			// Only entries with m_State 0 count here; the m_Count of the first match is returned,
			// or 0 if there is none.
			if( m_NowLeagueBanCharacterInfo[i].m_State != 0 )
			{
				continue;
			}

			if( m_NowLeagueBanCharacterInfo[i].m_CharacterTID == iCharacterID )
			{
				return m_NowLeagueBanCharacterInfo[i].m_Count;
			}
		}

		return 0;
	}

	public int GetWorldArenaCoinMax()
	{
		// The maximum comes from Benefit[15] of the exp table for the user's level, or 0 if that
		// level has no table.
		UserExpData pExpTable = DataManager.Instance().GetUserExpData( JCNetworkManager.Instance.m_UserLevel );
		if( pExpTable == null )
		{
			return 0;
		}

		return pExpTable.Benefit[15];
	}

	public void ResetNowBanSelect()
	{
		for( int i = 0 ; i < 3; i++ )
		{
			m_BanNowSelect[i] = 0;
		}
	}

	public bool EqualsNowSelectBan( int iTID )
	{
		for( int i = 0 ; i < 3 ; i++ )
		{
			if( iTID == m_BanNowSelect[i] ) {return true;}
		}

		return false;
	}
}
