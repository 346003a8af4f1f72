/// <summary>
/// Holds one world-arena player's record and fills it from four source shapes. Each Set overload
/// copies only the fields its source carries and leaves the rest as they were. The ranker and
/// player-data overloads set identity and standings, the score and battle-end acks update standings
/// and streaks, and only the score ack also updates the ban flag.
/// </summary>
public class CWorldArenaPlayerData
{
	public int m_WorldCode;
	public long m_AccountUID;
	public int m_UserLevel;
	public int m_Score;
	public int m_Rank;
	public int m_Grade;
	public int m_WeeklyTotal;
	public int m_WeeklyWin;
	public int m_WeeklyRate;
	public byte m_SuccessiveLast;
	public int m_SuccessiveWin;
	public int m_SuccessiveLose;
	public byte m_Ban;
	public DB_CHARACTER_DATA m_LeaderSlot;
	public string m_GuildName = string.Empty;
	public string m_NickName = string.Empty;
	public DB_CHARACTER_DATA[] m_ArenaSlot = new DB_CHARACTER_DATA[6];

	public CWorldArenaPlayerData()
	{
	}
	
	public void Set(JPPacketWorldArenaScoreDataAck pIn)
	{
		m_Score = pIn.m_Score;
		m_Rank = pIn.m_Rank;
		m_Grade = pIn.m_Grade;
	
		m_SuccessiveLast = pIn.m_SuccessiveLast;
		m_SuccessiveWin = pIn.m_SuccessiveWin;
		m_SuccessiveLose = pIn.m_SuccessiveLose;

		m_WeeklyTotal = pIn.m_WeeklyTotal;
		m_WeeklyWin = pIn.m_WeeklyWin;
		m_WeeklyRate = pIn.m_WeeklyRate;
		m_Ban = pIn.m_Ban;
	}

	/// <summary>
	/// Only this overload touches the leader slot, and it does so through the slot's own Set rather
	/// than by assigning the field.
	/// </summary>
	public void Set(WORLD_ARENA_RANKER_DATA pIn)
	{
		m_WorldCode = pIn.m_WorldCode;
		m_AccountUID = pIn.m_AccountUID;
		m_UserLevel = pIn.m_UserLevel;
		m_NickName = pIn.m_NickName;
		m_GuildName = pIn.m_GuildName;
		m_LeaderSlot.Set(pIn.m_LeaderSlot);

		m_Score = pIn.m_Score;
		m_Rank = pIn.m_Rank;
		m_Grade = pIn.m_Grade;

		m_WeeklyTotal = pIn.m_WeeklyTotal;
		m_WeeklyWin = pIn.m_WeeklyWin;
		m_WeeklyRate = pIn.m_WeeklyRate;
	}

	/// <summary>
	/// Same as the ranker overload but leaves the leader slot alone. Streaks and the ban flag are
	/// also left unchanged.
	/// </summary>
	public void Set(WORLD_ARENA_PLAYER_DATA pIn)
	{
		m_WorldCode = pIn.m_WorldCode;
		m_AccountUID = pIn.m_AccountUID;
		m_UserLevel = pIn.m_UserLevel;
		m_NickName = pIn.m_NickName;
		m_GuildName = pIn.m_GuildName;

		m_Score = pIn.m_Score;
		m_Rank = pIn.m_Rank;
		m_Grade = pIn.m_Grade;

		m_WeeklyTotal = pIn.m_WeeklyTotal;
		m_WeeklyWin = pIn.m_WeeklyWin;
		m_WeeklyRate = pIn.m_WeeklyRate;
	}

	/// <summary>
	/// Identical to the score-data ack overload except that m_Ban is not copied, so the ban flag
	/// keeps its earlier value.
	/// </summary>
	public void Set(JPPacketWorldArenaBattleEndAck pIn)
	{
		m_Score = pIn.m_Score;
		m_Rank = pIn.m_Rank;
		m_Grade = pIn.m_Grade;

		m_SuccessiveLast = pIn.m_SuccessiveLast;
		m_SuccessiveWin = pIn.m_SuccessiveWin;
		m_SuccessiveLose = pIn.m_SuccessiveLose;

		m_WeeklyTotal = pIn.m_WeeklyTotal;
		m_WeeklyWin = pIn.m_WeeklyWin;
		m_WeeklyRate = pIn.m_WeeklyRate;
	}
}
