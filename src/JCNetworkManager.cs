/*
 * Declares one part of the partial JCNetworkManager class, which extends JCNetworkSocket and adds
 * only fields, with no methods. The fields hold connection settings and many player and session
 * values, such as level and experience, point balances, energy and skill point counters, stage and
 * reward results, attendance, guild, explore and mission data. Most fields are public, so any code
 * holding a reference to the manager can read and change them directly. The private fields can be
 * reached only from members of this class.
 */
using System.Net.Sockets;
using System.Security.Cryptography;

public partial class JCNetworkManager : JCNetworkSocket
{
	/// <summary>
	/// The server address and port are private, so they are set and read only inside the class.
	/// </summary>
	private string m_ServerIP;

	private int m_ServerPort;

	private int m_InputLockCount;

	private int m_GameOption;

	/// <summary>
	/// None of these fields has an initializer, so each starts at its type's default: zero for
	/// numbers, false for bools, and null for strings, arrays and any class types.
	/// </summary>
	public int m_Tutorial;

	public long m_MonthlyCardCashTime;

	public long m_MonthlyCardEnergyTime;

	public int m_UserLevel;

	public int m_UserEXP;

	private int m_iBeforeLVEXP;

	private int m_iNextLVEXP;

	public int m_GamePointRechargeCount;

	public int m_GamePointRechargeMultiple;

	public int m_SocialPoint;

	public int m_ArenaPoint;

	public int m_RaidPoint;

	public int m_ConquestPoint;

	public int m_GuildPoint;

	public int m_Energy;

	public long m_EnergyRecoveryTime;

	public int m_EnergyRechargeCount;

	public int m_SkillPoint;

	public long m_SkillPointRecoveryTime;

	public int m_SkillPointRechargeCount;

	public ARENA_USER_DATA m_pArenaRevengeUserData;

	public SeasonMapType m_eSeasonMapType;

	public long m_EventStageLeaveTime;

	public eSelStageType m_eStagePlayType;

	public bool m_bMineMapMode;

	public bool m_bMineInstantMode;

	public int m_iMineTID;

	public long m_iRaidSpawnIndex;

	public long m_FriendAccountUID;

	public long m_RaidHP;

	public long m_RaidHPMax;

	/// <summary>
	/// This array field stays null until something assigns it, so code that reads it or indexes
	/// into it must handle the null case.
	/// </summary>
	public JCStagePlayInfo[] m_StageData;

	public STAGE_WORLD_REWARD_STATUS_DATA[] m_pStageRewardReceive;

	public short m_ClearWorldID;

	public short m_ClearThemeID;

	public short m_ClearStageID;

	public int m_iRewardGold;

	public int m_iMaxRandomRewardCount;

	public int m_iPayRewardCount;

	public int m_SelRewardItemTID;

	public int m_SelRewardItemCount;

	public int m_iLeaderIndex;

	public ITEM_BASE_DATA[] m_ConquestReward;

	public int m_ConquestRewardCount;

	public ITEM_BASE_DATA m_ConquestRaidReward;

	public int m_iAttendanceType;

	public int m_iAttendanceDayCount;

	public int m_iAttendanceMonth;

	public int m_iAttendanceLastDay;

	public bool m_bNowRecvAttendanceReward;

	public bool m_bRecvAttnedance;

	public string m_sVisitNickName;

	public int m_iVisitLevel;

	public int m_iEndGameScore;

	public int m_LastAttack;

	private EGUILDSUMMARY m_eGuildSummary;

	private EGUILDMEMBER m_eGuildMember;

	public GuildData m_pMyGuild;

	public GuildWarSeasonData m_pGuildWarSeason;

	public long m_iGuildWarRemainTime;

	public long m_RemainGuildWarTime;

	public bool m_bNewExplore;

	public long m_ExploreRecoveryTime;

	public ExploreRecord m_pExploreRecord;

	public ExploreEndReward m_pExploreEndReward;

	public ITEM_BASE_DATA[] m_ShopBuyItemData;

	public int m_EventCount;

	public long m_iDailyConnectionTime;

	public long m_iGetDailyConnectionTime;

	public int m_DailyConnectionFlag;

	public long m_ContentResetTime;

	public int m_ServerBattleUniqueKey;

	public bool m_bConvertMember;

	public ITEM_BASE_DATA m_pEvolutionStoneData;

	public ITEM_BASE_DATA m_pMakingHeroesScrollData;

	public string m_sReservationID;

	public int m_iSpecialEventPlayCount;

	public int m_iSpecialEventPlayID;

	private RewardInfo[] m_pMissionPackageReward;

	public int m_iSevenDayGetReward;

	public int m_iSevenDayAttendType;

	public bool m_bGetSevenDayReward;

	public MISSION_PACKAGE_DATA[] m_pMissionPackageData;

	public EBattleResultType m_eBattleResult;

	public bool m_bRewardResult;

	public GuildMazeLobbyInfo m_GuildMazeLobbyInfo;

	public DB_CHARACTER_DATA[] m_GuildMazeHelperList2;

	public bool m_bCharacterDataAck;

	private bool m_bContinueUIStopPrc;

	private EShopType m_eShopType;

	/// <summary>
	/// These fields are static, so one callback of each kind is shared by every JCNetworkManager
	/// instance rather than stored per object.
	/// </summary>
	private static PopupCallBack s_PopupCallBack;

	private static UICallback s_UICallback;
}
