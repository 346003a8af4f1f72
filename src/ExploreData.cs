
/// <summary>
/// Plain data holders for exploration (ships on voyages, search results, battle records, voyage
/// rewards), guild-war battlefields and opponents, guild passive buff levels and guild member
/// records. Most classes are only public fields, filled and read by other code. The logic is in
/// GuildBuff, which sets and reads seven passive levels, and GuildRecordData.Set, which copies a
/// GUILD_RECORD. Fixed-size arrays are created when an object is built, but reference-type elements
/// stay null until assigned.
/// </summary>
public class MyShipData
{
    public int m_ShipUID;
    public short m_ShipState;
    public short m_AreaType;
    public short m_HourType;
    public long m_VoyageFinishTime;
    public long m_VoyageFinishSecTime;
    public long m_HelpAccountUID;
    public int m_RewardType;
    public int m_RewardQuantity;
    public int m_PlunderQuantity;
    public short m_PlaySlotType;

    // m_ShipState: 0 locked, 1 free to send (ExploreUI, ExplorePopupUI), then sailing, then done
    public enum eShipState { None, Wait, Sail, WaitEnd }
};

public class ExploreMyData
{
    public int m_ExploreCurPoint;
    public long m_ExplorePointRecoveryTime;
    public int m_ExplorePointRechargeCount;
    public EXPLORE_BATTLERECORD_DETAIL m_RecordDetail;
    /// <summary>
    /// Creates five null slots, so each MyShipData must be assigned before its fields are read.
    /// </summary>
    public MyShipData[] m_ExploreShipDesc = new MyShipData[5];
    public bool[] m_bExploreUseParty = new bool[5];
};

public class ExploreRecord
{
    public int m_Page;
    public short m_DataCount;
    public EXPLORE_BATTLERECORD[] m_BattleRecord;
};

public class ExploreSearchData
{
    public enum eSearchType
    {
        SearchNone, // 탐색 아무것도 아님
        SearchEnemy,	// 적 탐색
		SearchPirate,	// 해적 탐색
        SearchReward,	// 보상 탐색
    };

	public eSearchType	eNowSeach;
	public string 		m_NickName;
	public int 			m_Level;
	public DB_CHARACTER_DATA m_LeaderSlot;
	/// <summary>
	/// The attribute only fixes the array at five elements when the object is marshalled. The field
	/// itself is never allocated here and stays null until code assigns an array.
	/// </summary>
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,SizeConst=5)]
	public DB_CHARACTER_DATA[] m_DefenseSlot;
	public DB_CHARACTER_DATA m_FriendHelpSlot;
	/// <summary>
	/// Six zeroed bytes, so each stored HP or SP value lies in the range 0 to 255.
	/// </summary>
	public byte[] m_PirateHP = new byte[6];
	public byte[] m_PirateSP = new byte[6];
	public int m_RewardType;
	public int m_ExpectedQuantity;
	public int m_iShipID;
	public int m_iNowSearchArea;
	public int m_PirateIndex;
	public ITEM_BASE_DATA[] m_Data;
};

public class GuildWarBattleFieldInfo
{
	public short				m_MyAttackCount;
	public short				m_MaxAttackCount;
	public short				m_MyTeamFinishAttackCount;
	public short				m_MyTeamTotalCount;
	public short				m_MyTeamTotalHp;
	public short				m_EnermyFinishAttackCount;
	public short				m_EnermyTotalCount;
	public short				m_EnermyTotalHp;
	public GUILDWARGUILD m_EnermyGuildInfo;
	public int					m_EnemyMemberCount;
	public int					m_MyMemberCount;
	public GUILDWARMEBER[] m_EnemyMembers;
	public GUILDWARMEBER[] m_MyMembers;

	public GuildWarBattleFieldInfo()
	{
		// Each side gets 50 null member slots. m_EnemyMemberCount and m_MyMemberCount are separate
		// values and aren't checked against this size here.
		m_EnemyMembers = new GUILDWARMEBER[50];
		m_MyMembers = new GUILDWARMEBER[50];
	}
};

public class GuildWarPlayerData
{
	public short m_BattleFieldIndex;
	public int m_UserLevel;
	public string m_NickName;
	public int m_LeaderTID;
	public int m_LeaderCostumeTID;
	public short m_MyTeamAttekedSlotCount;
	public DB_CHARACTER_DATA[] m_EnermySlot1 = new DB_CHARACTER_DATA[5];
	public DB_CHARACTER_DATA[] m_EnermySlot2 = new DB_CHARACTER_DATA[5];
	public byte[] m_EnemyHP1 = new byte[5];
	public byte[] m_EnemyHP2 = new byte[5];
	public byte[] m_EnemySP1 = new byte[5];
	public byte[] m_EnemySP2 = new byte[5];
	public DB_CHARACTER_DATA[] m_MyTeamSlot1 = new DB_CHARACTER_DATA[5];
	public DB_CHARACTER_DATA[] m_MyTeamSlot2 = new DB_CHARACTER_DATA[5];
};

public class ExploreEndReward
{
    public int m_ShipUID;
    public ITEM_BASE_DATA[] m_Data;
};

public class GuildBuff {
	/// <summary>
	/// Team index values 0 and 1 plus a team count of 2. They are static but neither const nor
	/// readonly, so they can be reassigned at run time.
	/// </summary>
	public static int MYTEAM = 0;
	public static int ENEMYTEAM = 1;
	public static int TEAMCOUNT = 2;
	/// <summary>
	/// One level per guild passive. Index i here pairs with entry i of DataManager's passive ID
	/// table through GetGuildPassiveID.
	/// </summary>
	public int[] m_iGuildPassiveLevel = new int[7];
	public GuildBuff() {
	}
	
	public void SetZeroBuffLevel() {
		int i = 0;
		for (i = 0; i < 7; i++)
		{
			m_iGuildPassiveLevel[i] = 0;
		}
	}
	public void SetLevels(int[] pLevels) {
		// Ignores input that is null or not exactly seven long, so the current levels stay as they
		// were. For example, a six-element array changes nothing. Values are copied one by one, so
		// later edits to pLevels don't reach this object.
		if (pLevels == null || pLevels.Length != 7) return;;
		int i = 0;

		for (i = 0; i < 7; i++)
		{
			m_iGuildPassiveLevel[i] = pLevels[i];
		}
	}
	
	public int GetGuildPassiveID(int iIndex) {
		// Returns 0 when the shared ID table hasn't been set. iIndex isn't range-checked, so an
		// index outside that table throws IndexOutOfRangeException.
		if (DataManager.Instance().m_iGuildPassiveID == null) return 0;
		return DataManager.Instance().m_iGuildPassiveID[iIndex];
	}
	
	public void SetLevel(int iIndex, int iLevel) {
		// Indexes outside 0 to 6 are dropped without notice. The level value itself isn't
		// validated.
		if (iIndex < 0 || iIndex >= 7) return;
		m_iGuildPassiveLevel[iIndex] = iLevel;
	}
};

public class GuildRecordData
{
	public string		m_NickName;
	public int			m_Level;
	public short		m_MemberType;
	public byte			m_Attendance;
	public short		m_AttackCount;
	public int			m_TodayDonatePoint;
	public int			m_DonatePoint;
	public long	m_LastLoginTime;
	
	public byte			m_Newbie;
	public byte			m_HelperCount;
	public byte			m_ChallengeToday;
	public byte			m_ChallengeWeek;
	public byte			m_ChallengeDaily;
	public byte			m_DamageRank;
	public long	m_DamageToday;
	public long	m_DamageWeek;
	public long	m_LastAttackTime;
	public long	m_MazeBossTotalHP;

	/// <summary>
	/// Copies every field from pIn except the maze boss total HP, which comes from the separate
	/// argument.
	/// </summary>
	public void Set(GUILD_RECORD pIn, long MazeBossTotalHP)
	{
		m_NickName 			= pIn.m_NickName;
		m_Level 			= pIn.m_Level;
		m_MemberType 		= pIn.m_MemberType;
		m_Attendance 		= pIn.m_Attendance;
		m_AttackCount 		= pIn.m_AttackCount;
		m_TodayDonatePoint 	= pIn.m_TodayDonatePoint;
		m_DonatePoint 		= pIn.m_DonatePoint;
		m_LastLoginTime 	= pIn.m_LastLoginTime;
		
		m_Newbie 			= pIn.m_Newbie;
		m_HelperCount 		= pIn.m_HelperCount;
		m_ChallengeToday 	= pIn.m_ChallengeToday;
		m_ChallengeWeek 	= pIn.m_ChallengeWeek;
		m_ChallengeDaily 	= pIn.m_ChallengeDaily;
		m_DamageRank 		= pIn.m_DamageRank;
		m_DamageToday 		= pIn.m_DamageToday;
		m_DamageWeek 		= pIn.m_DamageWeek;
		m_LastAttackTime 	= pIn.m_LastAttackTime;
		
		m_MazeBossTotalHP = MazeBossTotalHP;
	}
};
