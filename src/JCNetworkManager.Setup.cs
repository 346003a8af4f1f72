/*
 * Holds the client's cached copy of player and game state (account strings, currencies, items,
 * stages, achievements, mail, shop, guild, arena, events) on one network manager object, and wires
 * that object to the server protocol. The private constructor calls Register once per
 * acknowledgement packet type, pairing a fresh packet instance with a JCParserFunc delegate so
 * each incoming reply is dispatched to its Recv handler. The constructor also builds the guild
 * buff slots. Instance exposes the shared m_Instance, and ResetNetwork calls Terminate on it and
 * replaces it with a newly constructed manager, so every field initializer and every registration
 * runs again.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Timers;

// 네트워크 패킷 처리 Manager
public partial class JCNetworkManager : JCNetworkSocket
{
	#region public properties
	/// <summary>
	/// Public flag that starts true on each new manager, including the one ResetNetwork builds, so
	/// any state it tracks begins again after a reset.
	/// </summary>
	public bool m_bFirst = true;
	
	 /// <summary>
	 /// Read-only accessor for the shared m_Instance. After ResetNetwork it returns the new
	 /// manager, while a reference read earlier still points at the old one, on which Terminate has
	 /// already been called.
	 /// </summary>
	 static public JCNetworkManager Instance
	 {
		get { return m_Instance; }
	 }

    #endregion	
    #region player account info
    /// <summary>
    /// Starts as an empty string rather than null on each new instance.
    /// </summary>
    string m_ErrorMessage = string.Empty;

    /// <summary>
    /// These account strings all start as empty strings, not null, so reading them before any
    /// server data arrives yields "" rather than a null reference; a reset restores them to empty.
    /// </summary>
    string  m_AccountToken = string.Empty;
    string  m_AccountID = string.Empty;
    string  m_PlatformUserID = string.Empty;
    string  m_NickName = string.Empty;
	#endregion

    #region game user data	
	/// <summary>
	/// Each of these game-state objects is created eagerly with the manager, so they are never null
	/// after construction and are replaced with fresh objects on ResetNetwork.
	/// </summary>
	public JCFriendManager m_FriendManager = new JCFriendManager();
	/// <summary>
	/// Fixed-size array of 5; the elements hold their type's default value until filled, and an
	/// index of 5 or more throws IndexOutOfRangeException.
	/// </summary>
	public DB_DAILY_REWARD_DATA[] m_DailyReward = new DB_DAILY_REWARD_DATA[5];
    public GameMoney m_GameMoney = new GameMoney();
	/// <summary>
	/// Five raid slots. Only the array is created here; each element keeps its type's default until
	/// assigned.
	/// </summary>
	public JCRaid[] m_pRaidInfos = new JCRaid[5];
    public ArenaInfo m_pArenaInfo = new ArenaInfo();
    public WorldArenaInfo m_pWorldArenaInfo = new WorldArenaInfo();
    public JCDungeonData m_DungeonData = new JCDungeonData();
    public JCDailyDungeonData m_DailyDungeonData = new JCDailyDungeonData();
	#endregion

	#region item data
	/// <summary>
	/// Item caches keyed by int, one dictionary per item kind; they start empty and are private, so
	/// other classes cannot reach them directly through these fields.
	/// </summary>
	Dictionary<int, JCItemCharacter> m_ItemCharacterDic = new Dictionary<int, JCItemCharacter>();
	Dictionary<int, JCItemEquip> m_ItemEquipmentDic = new Dictionary<int, JCItemEquip>();
	Dictionary<int, JCItemMaterial> m_ItemMaterialDic = new Dictionary<int, JCItemMaterial>();
	#endregion

	#region stage info
	/// <summary>
	/// Int16 fields, so stage IDs are limited to -32768..32767. The stage ID starts at -1 while the
	/// event stage ID starts at 1.
	/// </summary>
	public Int16	m_StageID = -1;
	public Int16	m_EventStageID = 1;
	/// <summary>
	/// Random and fixed reward buffers of 50 entries each. Writing past index 49 throws rather than
	/// growing the array.
	/// </summary>
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];
    /// <summary>
    /// Parallel arrays of 100: entry i of the ID array pairs with entry i of the count array, so
    /// both must be written at the same index.
    /// </summary>
    public int[] m_iRewardItemID = new int[100];
    public int[] m_iRewardItemCount = new int[100];
	#endregion

	#region achievement
	/// <summary>
	/// Four achievement categories, each with room for 200 entries; indices 0..199 are valid.
	/// </summary>
	public ACHIEVEMENT_DATA[] m_AchievementDaily = new ACHIEVEMENT_DATA[200];
	public ACHIEVEMENT_DATA[] m_AchievementTotal= new ACHIEVEMENT_DATA[200];
	public ACHIEVEMENT_DATA[] m_AchievementGuild= new ACHIEVEMENT_DATA[200];
	public ACHIEVEMENT_DATA[] m_AchievementEvent = new ACHIEVEMENT_DATA[200];

	/// <summary>
	/// Display arrays sized 200 to match the achievement data arrays above, so the same index can
	/// be used in a data array and its matching display array.
	/// </summary>
	public AchievementShow[] m_AchievementDailyShow = new AchievementShow[200];
	public AchievementShow[] m_AchievementTotalShow = new AchievementShow[200];
	public AchievementShow[] m_AchievementGuildShow = new AchievementShow[200];
    public AchievementShow[] m_AchievementEventShow = new AchievementShow[200];

    /// <summary>
    /// Growable list that starts empty, unlike the fixed-size achievement arrays above.
    /// </summary>
    public List<AchievementShow> m_pSMissionShow = new List<AchievementShow>();

    /// <summary>
    /// Both ID lists start empty on each new manager.
    /// </summary>
    public List<int> m_NowCharAchievementList = new List<int>();
    public List<int> m_NowCharConquestList = new List<int>();
    #endregion

    #region achievement gift
    /// <summary>
    /// Starts empty. Being a List, it grows with however many entries are added.
    /// </summary>
    public List<ITEM_BASE_DATA> m_AchievementGiftList = new List<ITEM_BASE_DATA>();
	#endregion
	
	#region MailBox
	/// <summary>
	/// Two separate mail lists that start empty; each is its own List object.
	/// </summary>
	public List<MAIL_BOX_DATA> m_NormalMailList = new List<MAIL_BOX_DATA>();
	public List<MAIL_BOX_DATA> m_PayMailList = new List<MAIL_BOX_DATA>();
	
	/// <summary>
	/// Starts empty and grows as entries are added.
	/// </summary>
	public List<ITEM_BASE_DATA> m_MailGiftList = new List<ITEM_BASE_DATA>();
	#endregion
	
	#region
	/// <summary>
	/// Play type defaults to EPlaySlotType_Stage on each new manager.
	/// </summary>
	public EPlaySlotType m_PlayStageType = EPlaySlotType.EPlaySlotType_Stage;
	#endregion
	
	#region shop data
	/// <summary>
	/// Five shop list slots whose elements keep their type's default until assigned; the random box
	/// info object is created eagerly.
	/// </summary>
	public DB_SHOP_LIST_DATA[] m_ShopData = new DB_SHOP_LIST_DATA[5];
	public RandomBoxInfo m_RandomBoxInfo = new RandomBoxInfo();
	#endregion
	
	#region Conquest data
	/// <summary>
	/// Conquest data is created with the manager. The two protected lists are parallel: entry i of
	/// the ID list goes with entry i of the count list.
	/// </summary>
	public JCConquestData m_ConquestData = new JCConquestData();
	protected List<int>	 m_pCombineReqID = new List<int>();
	protected List<int>	 m_pCombineReqCount = new List<int>();
	#endregion

	#region Guild
	/// <summary>
	/// Seven per-category page counters, all 0 at construction; indices 0..6 must match the
	/// category indices used in the two arrays below.
	/// </summary>
	public int[] m_nGuildInfoMaxPage = new int[7];			// 검색된 길드 정보 총 페이지 (서버정보가 변한 경우 실시간으로 변경하기 위함)
	/// <summary>
	/// Requested page per category, also 0 at start.
	/// </summary>
	public int[] m_nGuildInfoPage = new int[7];				// 길드정보 검색에 요청한 현재 페이지
	/// <summary>
	/// Array of 7 list references. Only the array is allocated, so each List slot is null until one
	/// is assigned to it.
	/// </summary>
	public List<GuildData>[] m_lstGuildInfo = new List<GuildData>[7];		// 길드정보 검색 리스트
	
	/// <summary>
	/// Four list slots, each null until a List is assigned, the same as the guild info array above.
	/// </summary>
	public List<GuildMemberData>[] m_lstGuildUserData = new List<GuildMemberData>[4];	// 길드정보 검색 리스트
	
	/// <summary>
	/// Private list that starts empty; its existing comment describes when it is filled.
	/// </summary>
	List<GUILD_MEMBER_SUMMARY>		m_lstBkGuildUserSummary = new List<GUILD_MEMBER_SUMMARY>();		// 임시 저장 (부하를 줄이기위함 - 서버에서 전달받는 길드 마스터, 부마스터, 장로 데이터) (상세정보 호출 시 셋팅)
	/// <summary>
	/// Starts empty and grows with each record added.
	/// </summary>
	public List<GuildRecordData>	m_lstGuildMemberRecord = new List<GuildRecordData>();			// 길드 활동 기록
	
	#region GuildWar
	/// <summary>
	/// Guild war data objects are created with the manager, so they are never null after
	/// construction.
	/// </summary>
	public GuildWarPlayerData	m_GuildWarPlayerData = new GuildWarPlayerData();
    public GuildWarBattleFieldInfo m_pGuildWarField = new GuildWarBattleFieldInfo();
	#endregion
	
	/// <summary>
	/// Explore data objects are also created eagerly with the manager.
	/// </summary>
	public ExploreMyData	m_pExploreMyData = new ExploreMyData();
	public ExploreSearchData m_pExploreSearchData = new ExploreSearchData();
	
	#endregion

    #region Billing
    /// <summary>
    /// Starts empty.
    /// </summary>
    public List<ITEM_BASE_DATA> m_lstBillingItem = new List<ITEM_BASE_DATA>();
	#endregion

	#region
	/// <summary>
	/// Ten event data slots; indices 0..9 are valid.
	/// </summary>
	public DB_EVENT_DATA[] m_EventData = new DB_EVENT_DATA[10];
	#endregion

	#region Arena BattleInfo
	/// <summary>
	/// Twenty-eight battle info slots. The enemy start index starts at -1 on each new manager and
	/// is Int32 like the slot indices.
	/// </summary>
	public BATTLEINFO[] m_StartBattleInfo = new BATTLEINFO[28];
	public Int32		m_EnemyStartIndex = -1;
	#endregion

	#region Guild Buff
	/// <summary>
	/// Sized by GuildBuff.TEAMCOUNT. The constructor's loop fills every slot, so no element is left
	/// at its default.
	/// </summary>
	public GuildBuff[] m_GuildBuff = new GuildBuff[GuildBuff.TEAMCOUNT];
	#endregion

	#region Event
	/// <summary>
	/// Starts empty. The special event reward list beside it is private to this class.
	/// </summary>
	public List<EVENT_ITEM_DATA> m_pEventItemDataList = new List<EVENT_ITEM_DATA>();
	private List<RewardInfo> m_pSpecailEventReward = new List<RewardInfo>();
	#region p7DayEvent
    /// <summary>
    /// Seven-by-three tables of zeros at construction. [d, k] in the ID table pairs with [d, k] in
    /// the count table, with d in 0..6 and k in 0..2.
    /// </summary>
    public Int32[,] m_iSevenDayRewardID = new Int32[7, 3];
    public Int32[,] m_iSevenDayRewardCount = new Int32[7, 3];
	#endregion
	#endregion

	#region GuildMaze
	/// <summary>
	/// Starts empty.
	/// </summary>
	public List<JCItemCharacter> m_GuildMazeHelperList = new List<JCItemCharacter>();
	#endregion

	#region StoryType
	/// <summary>
	/// Four story flags, all false at start. The current story defaults to Normal and the count
	/// starts at 1.
	/// </summary>
	public bool[]	m_bUseStory = new bool[4];
	public eStoryType m_eCurrStory = eStoryType.Normal;
	public int		m_iStoryCount = 1;
	#endregion
	
	#region 랜덤박스
	/// <summary>
	/// Starts empty.
	/// </summary>
	public List<int> m_RandomBoxOrderDataList = new List<int>();
	#endregion

    /// <summary>
    /// 채팅 설정 버튼 클릭시 화면을 닫을 때 정확하게 확인하기 위해 변수 추가
    /// </summary>
    public short m_ChatBkLanguage = -1;
    /// <summary>
    /// Both backup values start at -1 on each new manager.
    /// </summary>
    public short m_ChatBkChannel = -1;
	
	#region Protocol Handler
	/// <summary>
	/// The constructor has no access modifier, so it is private; new managers can only be built
	/// from inside the class, for example by ResetNetwork. It logs, registers every packet handler,
	/// and initializes guild buffs in the order written.
	/// </summary>
	JCNetworkManager()
	{
		// Prefixes the log line with Unity's realtimeSinceStartup, the seconds since the app
		// started, so each manager creation can be placed in time in the log.
		DataManager.LogWarning(UnityEngine.Time.realtimeSinceStartup +"]Network - Initialize");
		
		// Each Register call hands over a new packet object together with the delegate to run for
		// it. The pairing written here is what decides which handler a packet reaches, not any
		// likeness between the names.
		Register(new JPPacketPlayerLoginInfoAck(), new JCParserFunc(RecvPlayerLoginInfoAck));
		Register(new JPPacketPlayerLoginAck(), new JCParserFunc(RecvPlayerLoginAck));
		Register(new JPPacketPlayerRegisterAck(), new JCParserFunc(RecvPlayerRegisterAck));
		Register(new JPPacketCertifyAck(), new JCParserFunc(RecvCertifyAck));
		Register(new JPPacketAccountSynchronizeAck(), new JCParserFunc(RecvAccountSynchronizeAck));
		
		Register(new JPPacketGameOptionDataAck(), new JCParserFunc(RecvGameOptionDataAck));
		Register(new JPPacketGameOptionAck(), new JCParserFunc(RecvGameOptionAck));
        Register(new JPPacketTutorialDataAck(), new JCParserFunc(RecvTutorialDataAck));
        Register(new JPPacketTutorialClearAck(), new JCParserFunc(RecvTutorialClearAck));
		
		Register(new JPPacketDailyRewardDataAck(), new JCParserFunc(RecvDailyRewardDataAck));
        Register(new JPPacketDailyRewardReceiveAck(), new JCParserFunc(RecvDailyRewardReceiveAck));
        Register(new JPPacketUserLevelDataAck(), new JCParserFunc(RecvUserLevelDataAck));

        Register(new JPPacketGamePointDataAck(), new JCParserFunc(RecvGamePointDataAck));
		Register(new JPPacketGamePointRechargeAck(), new JCParserFunc(RecvGamePointRechargeAck));
		
		Register(new JPPacketGuildPointDataAck(), new JCParserFunc(RecvGuildPointDataAck));
		
		Register(new JPPacketEnergyDataAck(), new JCParserFunc(RecvEnergyDataAck));
		Register(new JPPacketEnergyRechargeAck(), new JCParserFunc(RecvEnergyRechargeAck));
		
		Register(new JPPacketSkillPointDataAck(), new JCParserFunc(RecvSkillPointDataAck));
		Register(new JPPacketSkillPointRechargeAck(), new JCParserFunc(RecvSkillPointRechargeAck));
		
		// Character packets: each acknowledgement type gets its own handler.
		Register(new JPPacketCharacterDataAck(), new JCParserFunc(RecvCharacterDataAck));
		Register(new JPPacketCharacterLevelAck(), new JCParserFunc(RecvCharacterLevelAck));
		Register(new JPPacketCharacterGradeAck(), new JCParserFunc(RecvCharacterGradeAck));
		Register(new JPPacketCharacterRareAck(), new JCParserFunc(RecvCharacterRareAck));
		Register(new JPPacketCharacterSkillLevelAck(), new JCParserFunc(RecvCharacterSkillLevelAck));
		Register(new JPPacketCharacterRequirementAck(), new JCParserFunc(RecvCharacterRequirementAck));
		Register(new JPPacketCharacterEquipmentAck(), new JCParserFunc(RecvCharacterEquipmentAck));
		Register(new JPPacketCharacterLeaderAck(), new JCParserFunc(RecvCharacterLeaderAck));
		
		Register(new JPPacketEquipmentDataAck(), new JCParserFunc(RecvEquipmentDataAck));
		Register(new JPPacketEquipmentSellAck(), new JCParserFunc(RecvEquipmentSellAck));
		Register(new JPPacketEquipmentLevelAck(), new JCParserFunc(RecvEquipmentLevelAck));
		Register(new JPPacketEquipmentDismantleAck(), new JCParserFunc(RecvEquipmentDismantleAck));
        Register(new JPPacketEquipmentMagicalAck(), new JCParserFunc(RecvEquipmentMagicalAck));
        Register(new JPPacketEquipmentCancelAck(), new JCParserFunc(RecvEquipmentCancelAck));
		Register(new JPPacketUnequipItemAck(), new JCParserFunc(RecvUnequipItemAck));
        Register(new JPPackeEquipmentOptionChangeAck(), new JCParserFunc(RecvEquipmentOptionChangeAck));

        Register(new JPPacketMaterialDataAck(), new JCParserFunc(RecvMaterialDataAck));
		Register(new JPPacketMaterialSellAck(), new JCParserFunc(RecvMaterialSellAck));
		Register(new JPPacketMakingRequirementAck(), new JCParserFunc(RecvMakingRequirementAck));

		// Chat packets are registered in the same way as every group above.
		Register(new JPPacketChatAck(), new JCParserFunc(RecvChatAck));
		Register(new JPPacketEnterChatChannelAck(), new JCParserFunc(RecvEnterChatChannelAck));
		Register(new JPPacketChatItemAck(), new JCParserFunc(RecvChatItemAck));
		Register(new JPPacketChatRankAck(), new JCParserFunc(RecvChatRankAck));
		Register(new JPPacketChatBlockAck(), new JCParserFunc(RecvChatBlockAck));

        // Battle packets. JPPacketBattleInfoAck is paired with RecvBattlInfoAck, the name as
        // written.
        Register(new JPPacketBattlePlayAck(), new JCParserFunc(RecvBattlePlayAck));
        Register(new JPPacketBattleResultAck(), new JCParserFunc(RecvBattleResultAck));
		Register(new JPPacketBattleInfoAck(), new JCParserFunc(RecvBattlInfoAck));

        Register(new JPPacketStageDataAck(), new JCParserFunc(RecvStageDataAck));
		Register(new JPPacketStageResetAck(), new JCParserFunc(RecvStageResetAck));
		Register(new JPPacketStageSlotAck(), new JCParserFunc(RecvStageSlotAck));
		Register(new JPPacketStageStartAck(), new JCParserFunc(RecvStageStartAck));
		Register(new JPPacketStageEndAck(), new JCParserFunc(RecvStageEndAck));

		Register(new JPPacketStageImmediatelyAck(), new JCParserFunc(RecvStageImmediatelyAck));
		Register(new JPPacketStageThemeRewardLoadAck(), new JCParserFunc(RecvStageThemeRewardLoadAck));
		Register(new JPPacketStageThemeRewardSetAck(), new JCParserFunc(RecvStageThemeRewardSetAck));

		Register(new JPPacketMineStartAck(), new JCParserFunc(RecvMineStartAck));
		Register(new JPPacketMineEndAck(), new JCParserFunc(RecvMineEndAck));

		Register(new JPPacketAchievementDataAck(), new JCParserFunc(RecvAchievementDataAck));
		Register(new JPPacketAchievementReceiveAck(), new JCParserFunc(RecvAchievementReceiveAck));

		Register(new JPPacketMailBoxListAck(), new JCParserFunc(RecvMailBoxListAck));
		Register(new JPPacketMailBoxReceiveAck(), new JCParserFunc(RecvMailBoxReceiveAck));
		
		Register(new JPPacketFriendDataAck(), new JCParserFunc(RecvFriendDataAck));
		Register(new JPPacketFriendInviteAck(), new JCParserFunc(RecvFriendInviteAck));
		Register(new JPPacketFriendAcceptAck(), new JCParserFunc(RecvFriendAcceptAck));
		Register(new JPPacketFriendRemoveAck(), new JCParserFunc(RecvFriendRemoveAck));
		Register(new JPPacketFriendGiveAck(), new JCParserFunc(RecvFriendGiveAck));
		Register(new JPPacketFriendReceiveAck(), new JCParserFunc(RecvFriendReceiveAck));
		Register(new JPPacketFriendHelpAck(), new JCParserFunc(RecvFriendHelpAck));
		// Here the handler's name differs from the packet's: the friend recommend list reply is
		// routed to RecvUserListAck.
		Register(new JPPacketFriendRecommendListAck(), new JCParserFunc(RecvUserListAck));
		Register(new JPPacketUserVisiteAck(), new JCParserFunc(RecvUserVisiteAck));
		Register(new JPPacketUserCharacterAck(), new JCParserFunc(RecvUserCharacterAck));
		
		Register(new JPPacketShopDataAck(), new JCParserFunc(RecvShopDataAck));
		Register(new JPPacketShopEnterAck(), new JCParserFunc(RecvShopEnterAck));
		Register(new JPPacketShopBuyAck(), new JCParserFunc(RecvShopBuyAck));
		Register(new JPPacketShopRefreshAck(), new JCParserFunc(RecvShopRefreshAck));
		
		Register(new JPPacketRandomBoxDataAck(), new JCParserFunc(RecvRandomBoxDataAck));
		Register(new JPPacketRandomBoxBuyAck(), new JCParserFunc(RecvRandomBoxBuyAck));
		Register(new JPPacketRandomBoxOrderDataAck(), new JCParserFunc(RecvRandomBoxOrderDataAck));

		#region Guild
		// Guild packets. Each one has its own handler, and the handlers fill the guild fields
		// declared above.
		Register(new JPPacketGuildSummaryAck(), new JCParserFunc(RecvGuildSummaryAck));
		Register(new JPPacketGuildMemberAck(), new JCParserFunc(RecvGuildMemberAck));
		
		Register(new JPPacketCreateGuildAck(), new JCParserFunc(RecvCreateGuildAck));
		Register(new JPPacketGuildNameChangeAck(), new JCParserFunc(RecvGuildNameChangeAck));
		Register(new JPPacketRecommendGuildAck(), new JCParserFunc(RecvRecommendGuildAck));
		Register(new JPPacketGuildLoadAck(), new JCParserFunc(RecvGuildLoadAck));
		
		Register(new JPPacketGuildInfoUpdateAck(), new JCParserFunc(RecvGuildInfoUpdateAck));
		Register(new JPPacketGetMyGuildAck(), new JCParserFunc(RecvGetMyGuildAck));
		Register(new JPPacketSearchGuildAck(), new JCParserFunc(RecvSearchGuildAck));
		Register(new JPPacketSearchUserAck(), new JCParserFunc(RecvSearchUserAck));
		Register(new JPPacketJoinGuildAck(), new JCParserFunc(RecvJoinGuildAck));
		Register(new JPPacketLeaveGuildAck(), new JCParserFunc(RecvLeaveGuildAck));
		Register(new JPPacketManageGuildMemberAck(), new JCParserFunc(RecvManageGuildMemberAck));
		Register(new JPPacketManageGuildAck(), new JCParserFunc(RecvManageGuildAck));
		Register(new JPPacketInviteGuildAck(), new JCParserFunc(RecvInviteGuildAck));
		Register(new JPPacketGuildRankingAck(), new JCParserFunc(RecvGuildRankingAck));
		Register(new JPPacketGuildInvitationListAck(), new JCParserFunc(RecvGuildInvitationListAck));
		Register(new JPPacketGuildMemberAllAck(), new JCParserFunc(RecvGuildMemberAllAck));
		Register(new JPPacketGuildMemberDetailAck(), new JCParserFunc(RecvGuildMemberDetailAck));
		Register(new JPPacketRecommendUserAck(), new JCParserFunc(RecvRecommendUserAck));
		Register(new JPPacketGetMyGuildRecordAck(), new JCParserFunc(RecvGetMyGuildRecordAck));
		Register(new JPPacketGuildDelegationStateAck(), new JCParserFunc(RecvGuildDelegationStateAck));
		Register(new JPPacketGuildSelfInvitationListAck(), new JCParserFunc(RecvGuildSelfInvitationListAck));
		Register(new JPPacketCancelJoinGuildAck(), new JCParserFunc(RecvCancelJoinGuildAck));
		#endregion

		#region GuildWar
		Register(new JPPacketGetGuildWarRankAck(), new JCParserFunc(RecvGetGuildWarRankAck));
		Register(new JPPacketGetGuildWarRecordAck(), new JCParserFunc(RecvGetGuildWarRecordAck));
		Register(new JPPacketGetGuildWarMainAck(), new JCParserFunc(RecvGetGuildWarMainAck));
		// The guild war slot reply is paired with RecvSetGuildWarSlot, whose name has no Ack
		// suffix.
		Register(new JPPacketSetGuildWarSlotAck(), new JCParserFunc(RecvSetGuildWarSlot));
		Register(new JPPacketGetGuildWarBattleFieldAck(), new JCParserFunc(RecvGetGuildWarBattleFieldAck));
		Register(new JPPacketGetGuildWarBattleProfileAck(), new JCParserFunc(RecvGetGuildWarBattleProfileAck));
		Register(new JPPacketSetGuildWarStartBattleAck(), new JCParserFunc(RecvSetGuildWarStartBattleAck));
		Register(new JPPacketSetGuildWarEndBattleAck(), new JCParserFunc(RecvSetGuildWarEndBattleAck));
		#endregion

		#region JCRaid
		// Raid packets. Note that JPPacketRaidRefreshAck is routed to RecvRaidRefreshlReq below.
		Register(new JPPacketRaidListAck(),	new JCParserFunc(RecvRaidListAck));
		Register(new JPPacketRaidDetailAck(), new JCParserFunc(RecvRaidDetailAck));
		Register(new JPPacketRaidPlayerDataAck(), new JCParserFunc(RecvRaidPlayerDataAck));
		Register(new JPPacketRaidRefreshAck(), new JCParserFunc(RecvRaidRefreshlReq));
		Register(new JPPacketRaidDataAck(), new JCParserFunc(RecvRaidDataAck));
		Register(new JPPacketRaidEnterAck(), new JCParserFunc(RecvRaidEnterAck));
		Register(new JPPacketRaidTimeResetAck(), new JCParserFunc(RecvRaidTimeResetAck));
		Register(new JPPacketRaidRechargeAck(), new JCParserFunc(RecvRaidRechargeAck));
		Register(new JPPacketRaidSlotAck(), new JCParserFunc(RecvRaidSlotAck));
		Register(new JPPacketRaidStartAck(), new JCParserFunc(RecvRaidStartAck));
		Register(new JPPacketRaidEndAck(), new JCParserFunc(RecvRaidEndAck));
		#endregion

        #region Dungeon
        // Dungeon and daily dungeon packets share the same five-step pattern: data, enter, slot,
        // start, end.
        Register(new JPPacketDungeonDataAck(), new JCParserFunc(RecvDungeonDataAck));
        Register(new JPPacketDungeonEnterAck(), new JCParserFunc(RecvDungeonEnterAck));
        Register(new JPPacketDungeonSlotAck(), new JCParserFunc(RecvDungeonSlotAck));
        Register(new JPPacketDungeonStartAck(), new JCParserFunc(RecvDungeonStartAck));
        Register(new JPPacketDungeonEndAck(), new JCParserFunc(RecvDungeonEndAck));

        Register(new JPPacketDailyDungeonDataAck(), new JCParserFunc(RecvDailyDungeonDataAck));
        Register(new JPPacketDailyDungeonEnterAck(), new JCParserFunc(RecvDailyDungeonEnterAck));
        Register(new JPPacketDailyDungeonSlotAck(), new JCParserFunc(RecvDailyDungeonSlotAck));
        Register(new JPPacketDailyDungeonStartAck(), new JCParserFunc(RecvDailyDungeonStartAck));
        Register(new JPPacketDailyDungeonEndAck(), new JCParserFunc(RecvDailyDungeonEndAck));
        #endregion
		
		#region COnquest
        Register(new JPPacketConquestDataAck(), new JCParserFunc(RecvConquestDataAck));
        Register(new JPPacketConquestEnterAck(), new JCParserFunc(RecvConquestEnterAck));
        Register(new JPPacketConquestStartAck(), new JCParserFunc(RecvConquestStartAck));
        Register(new JPPacketConquestEndAck(), new JCParserFunc(RecvConquestEndAck));
        Register(new JPPacketConquestRefreshAck(), new JCParserFunc(RecvConquestRefreshAck));
		Register(new JPPacketConquestRaidStartAck(), new JCParserFunc(RecvConquestRaidStartAck));
		Register(new JPPacketConquestRaidEndAck(), new JCParserFunc(RecvConquestRaidEndAck));
		#endregion

		#region Arena
        // Arena packets. The guild skill lookup reply is registered in this group too.
        Register(new JPPacketArenaMainAck(), new JCParserFunc(RecvArenaMainAck));
        Register(new JPPacketArenaMyInfoAck(), new JCParserFunc(RecvArenaMyInfoAck));
        Register(new JPPacketArenaTopPlayerInfoAck(), new JCParserFunc(RecvArenaTopPlayerInfoAck));

        Register(new JPPacketArenaRecommendListAck(), new JCParserFunc(RecvArenaRecommendListAck));

        Register(new JPPacketArenaSetDefenseSlotAck(), new JCParserFunc(RecvArenaSetDefenseSlotAck));

        Register(new JPPacketArenaRevengeAck(), new JCParserFunc(RecvArenaRevengeAck));
        Register(new JPPacketArenaStartRevengeAck(), new JCParserFunc(RecvArenaStartRevengeAck));
        Register(new JPPacketArenaFinishRevengeAck(), new JCParserFunc(RecvArenaFinishRevengeAck));

        Register(new JPPacketArenaReservedBattleAck(), new JCParserFunc(RecvArenaReservedBattleAck));
		Register(new JPPacketGetTargetGuildSkillAck(), new JCParserFunc(RecvGetTargetGuildSkillAck));

        Register(new JPPacketArenaStartBattleAck(), new JCParserFunc(RecvArenaStartBattleAck));
        Register(new JPPacketArenaEndBattleAck(), new JCParserFunc(RecvArenaEndBattleAck));

		Register(new JPPacketArenaTopRankListAck(), new JCParserFunc(RecvArenaTopRankListAck));
		Register(new JPPacketArenaRecordAck(), new JCParserFunc(RecvArenaRecordAck));
		Register(new JPPacketArenaRecordDetailAck(), new JCParserFunc(RecvArenaRecordDetailAck));

		Register(new JPPacketArenaPointRechargeAck(), new JCParserFunc(RecvArenaPointRechargeAck));

		

        Register(new JPPacketArenaDataAck(), new JCParserFunc(RecvArenaDataAck));
		Register(new JPPacketArenaPaymentInfoAck(), new JCParserFunc(RecvArenaPaymentInfoAck));
        #endregion

        // World arena packets, registered one per acknowledgement type like all the others.
        Register(new JPPacketWorldArenaScoreDataAck(), new JCParserFunc(RecvWorldArenaScoreDataAck));
        Register(new JPPacketWorldArenaRankerDataAck(), new JCParserFunc(RecvWorldArenaRankerDataAck));

        Register(new JPPacketWorldArenaBanDataAck(), new JCParserFunc(RecvWorldArenaBanDataAck));
        Register(new JPPacketWorldArenaCoinDataAck(), new JCParserFunc(RecvWorldArenaCoinDataAck));

        Register(new JPPacketWorldArenaEnterAck(), new JCParserFunc(RecvWorldArenaEnterAck));
        Register(new JPPacketWorldArenaSlotAck(), new JCParserFunc(RecvWorldArenaSlotAck));
        Register(new JPPacketWorldArenaMyRankAck(), new JCParserFunc(RecvWorldArenaMyRankAck));
        Register(new JPPacketWorldArenaTopRankAck(), new JCParserFunc(RecvWorldArenaTopRankAck));
        Register(new JPPacketWorldArenaGradeAck(), new JCParserFunc(RecvWorldArenaGradeAck));
        Register(new JPPacketWorldArenaRechargeAck(), new JCParserFunc(RecvWorldArenaRechargeAck));
		Register(new JPPacketWorldArenaBanAck(), new JCParserFunc(RecvWorldArenaBanAck));
        Register(new JPPacketWorldArenaBattleStartAck(), new JCParserFunc(RecvWorldArenaBattleStartAck));
        Register(new JPPacketWorldArenaBattleEndAck(), new JCParserFunc(RecvWorldArenaBattleEndAck));
        Register(new JPPacketWorldArenaDetailAck(), new JCParserFunc(RecvWorldArenaDetailAck));
		Register(new JPPacketWorldArenaLastRewardInfoAck(), new JCParserFunc(RecvWorldArenaLastRewardInfoAck));

		Register(new JPPacketEventDungeonDataAck(), new JCParserFunc(RecvEventDungeonDataAck));
		Register(new JPPacketEventDungeonStartAck(), new JCParserFunc(RecvEventDungeonStartAck));
		Register(new JPPacketEventDungeonEndAck(), new JCParserFunc(RecvEventDungeonEndAck));

		#region Attendance
		Register(new JPPacketAttendanceAck(), new JCParserFunc(RecvAttendanceAck));
		
		Register(new JPPacketEventAttendanceAck(), new JCParserFunc(RecvEventAttendanceAck));
		#endregion

		#region Billing
		Register(new JPPacketBillingReserveAck(), new JCParserFunc(RecvBillingReserveAck));
        Register(new JPPacketBillingVerifyAck(), new JCParserFunc(RecvBillingVerifyAck));
		#endregion

        #region Explore
        // Explore packets, covering status, search, voyage, battle, points and alarms.
        Register(new JPPacketExploreStatusAck(), new JCParserFunc(RecvExploreStatusAck));

        Register(new JPPacketExploreBattleRecordAck(), new JCParserFunc(RecvExploreBattleRecordAck));
        Register(new JPPacketExploreBattleRecordDetailAck(), new JCParserFunc(RecvExploreBattleRecordDetailAck));

        Register(new JPPacketExploreSearchAck(), new JCParserFunc(RecvExploreSearchAck));
        Register(new JPPacketExploreSearchEnemyAck(), new JCParserFunc(RecvExploreSearchEnemyAck));
        Register(new JPPacketExploreSearchPirateAck(), new JCParserFunc(RecvExploreSearchPirateAck));
        Register(new JPPacketExploreSearchGoldAck(), new JCParserFunc(RecvExploreSearchGoldAck));

        Register(new JPPacketExploreStartVoyageAck(), new JCParserFunc(RecvExploreStartVoyageAck));
        Register(new JPPacketExploreEndVoyageAck(), new JCParserFunc(RecvExploreEndVoyageAck));

        Register(new JPPacketExploreShipSlotAck(), new JCParserFunc(RecvExploreShipSlotAck));
        Register(new JPPacketExplorePointDataAck(), new JCParserFunc(RecvExplorePointDataAck));

        Register(new JPPacketExploreEndBattleAck(), new JCParserFunc(RecvExploreEndBattleAck));
        Register(new JPPacketExploreRetireBattleAck(), new JCParserFunc(RecvExploreRetireBattleAck));
        Register(new JPPacketExploreStartBattleAck(), new JCParserFunc(RecvExploreStartBattleAck));

        Register(new JPPacketExploreNewAlramAck(), new JCParserFunc(RecvExploreNewAlramAck));

        Register(new JPPacketRechargeExplorePointAck(), new JCParserFunc(RecvRechargeExplorePointAck));
        #endregion

		Register(new JPPacketRankRecordAck(), new JCParserFunc(RecvRankRecordAck));

		#region Event (~~~~ 교환)
		Register(new JPPacketEventListAck(), new JCParserFunc(RecvEventListAck));
		Register(new JPPacketEventItemBuyAck(), new JCParserFunc(RecvEventItemBuyAck));
		#endregion

		#region Coupon
		// The coupon reply is paired with RecvUseCouponAck, whose word order differs from the
		// packet's name.
		Register(new JPPacketCouponUseAck(), new JCParserFunc(RecvUseCouponAck));
		#endregion

		#region 접속 보상
		Register(new JPPacketDailyConnectionRewardDataAck(), new JCParserFunc(RecvDailyConnectionRewardDataAck));
		Register(new JPPacketDailyConnectionRewardAck(), new JCParserFunc(RecvDailyConnectionRewardAck));
		#endregion
		
		#region BillHistory
		Register(new JPPacketBillingHistoryAck(), new JCParserFunc(RecvBillingHistoryAck));
		#endregion
		
		#region Event Achievement
		Register(new JPPacketEventAchievementCompleteAck(), new JCParserFunc(RecvEventAchievementCompleteAck));
		#endregion

		#region JPPacket Event
		Register(new JPPacketEventAck(), new JCParserFunc(RecvEventAck));
		#endregion
		
		#region JPPacket Mine
		Register(new JPPacketMineDataAck(), new JCParserFunc(RecvMineDataAck));
		Register(new JPPacketMineRechargeAck(), new JCParserFunc(RecvMineRechargeAck));
		#endregion

		#region Forge
		Register(new JPPacketForgeComposeAck(), new JCParserFunc(RecvForgeComposeAck));
		#endregion
		
		#region Forge Reinforce
		Register(new JPPacketForgeUpgradeAck(), new JCParserFunc(RecvForgeUpgradeAck));
		#endregion
		
		#region Special Mission
		Register(new JPPacketSpecialMissionDataAck(), new JCParserFunc(RecvSpecialMissionDataAck));
		Register(new JPPacketSpecialMissionRewardAck(), new JCParserFunc(RecvSpecialMissionRewardAck));
		#endregion
		
		#region 길드 버프
		// This loop is placed between registrations. It allocates a GuildBuff for each of the
		// TEAMCOUNT slots and sets its levels to zero, so every element of m_GuildBuff is non-null
		// before the constructor returns.
		for (int i = 0; i < GuildBuff.TEAMCOUNT; i++)
		{
			m_GuildBuff[i] = new GuildBuff();
			// Runs on each new object, so after ResetNetwork every team starts again from zero
			// buff levels.
			m_GuildBuff[i].SetZeroBuffLevel();
		}

		#endregion
		
		#region Summon
		// The remaining registrations follow the buff setup and use the same packet-to-delegate
		// pairing.
		Register(new JPPacketMakingHeroesScrollAck(), new JCParserFunc(RecvMakingHeroesScrollAck));
		#endregion
		
		#region 닉네임 변경
		Register(new JPPacketNickNameChangeAck(), new JCParserFunc(RecvNickNameChangeAck));
		#endregion

		#region Minigame
		Register(new JPPacketMiniGameDataAck(), new JCParserFunc(RecvMiniGameDataAck));
		Register(new JPPacketMiniGameThrowAck(), new JCParserFunc(RecvMiniGameThrowAck));
		#endregion

		#region MissionPackage
		Register(new JPPacketMissionPackageDataAck(), new JCParserFunc(RecvMissionPackageDataAck));
		Register(new JPPacketMissionPackageReceiveAck(), new JCParserFunc(RecvMissionPackageReceiveAck));
		#endregion

		Register(new JPPacketMiniGameBoardTypeAck(), new JCParserFunc(RecvMiniGameBoardTypeAck));
		Register(new JPPacketContentsDataAck(), new JCParserFunc(RecvContentsDataAck));

		#region Guild Maze
		Register(new JPPacketSetGuildMazeHelperSlotAck(), new JCParserFunc(RecvSetGuildMazeHelperSlotAck));
		Register(new JPPacketGetGuildMazeHelperListAck(), new JCParserFunc(RecvGetGuildMazeHelperListAck));
		Register(new JPPacketGetGuildMazeLobbyInfoAck(), new JCParserFunc(RecvGetGuildMazeLobbyInfoAck));
		Register(new JPPacketGuildMazeStartAck(), new JCParserFunc(RecvGuildMazeStartAck));
		Register(new JPPacketGuildMazeCharacterSlotAck(), new JCParserFunc(RecvGuildMazeCharacterSlotAck));
		Register(new JPPacketGuildMazeEndAck(), new JCParserFunc(RecvGuildMazeEndAck));
		#endregion

		#region 캐릭터 평가
		Register(new JPPacketGetCharacterRatingAck(), new JCParserFunc(RecvGetCharacterRatingAck));
		Register(new JPPacketSetCharacterRatingAck(), new JCParserFunc(RecvSetCharacterRatingAck));
		#endregion

		Register(new JPPacketBannerDataAck(), new JCParserFunc(RecvBannerDataAck));
		Register(new JPPacketSynthesisAck(), new JCParserFunc(RecvSynthesisAck));

		Register(new JPPacketStorySetAck(), new JCParserFunc(RecvStorySetAck));
	}
	
	/// <summary>
	/// Replaces the shared manager. Terminate is called on the current instance first, and only
	/// then is the reference dropped. If m_Instance is already null, the first call throws
	/// NullReferenceException.
	/// </summary>
	public static void ResetNetwork()
	{
		m_Instance.Terminate();
		// Clearing the reference before construction means that if the constructor throws,
		// m_Instance is left null rather than pointing at the terminated manager.
		m_Instance = null;
		
		// Building a new manager reruns every field initializer and every Register call. All
		// cached state returns to its defaults, for example the stage ID goes back to -1 and the
		// lists are empty again.
		m_Instance = new JCNetworkManager();
	}
	#endregion
}
