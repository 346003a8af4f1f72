
/// <summary>
/// Holds one player's arena state: the player's own and the top entry, recommended opponents, the
/// current battle opponent, match records with the time they were received, the top ranking list,
/// refresh prices, the reward time and today's play count.
/// </summary>
public class ArenaInfo
{
    public ARENA_USER_DATA m_MyData;

    public ARENA_USER_DATA m_TopData;

    public int m_RecommendCount;

    public ARENA_USER_DATA[] m_RecommendData;

    public ARENA_USER_DATA m_BattleUser;

    public long m_iRecordRecvTime;

    public int m_RecordCount;

    public ARENA_RECORD_DATA[] m_pRecordData;

    public int m_TopRankListCount;

    public ARENA_USER_DATA[] m_pTopRankListData;

    public PriceData m_RefreshCoolTimePrice;

    public PriceData m_RefreshEnterTicketPrice;

    public ARENA_RECORD_DETAIL m_ArenaDetail;

    public long m_ArenaRewardTime;

    public short m_TodayPlayCount;

	public ArenaInfo()
	{
		// The arrays start at fixed sizes of 4, 8 and 5, and their elements keep default values.
		this.m_RecommendData = new ARENA_USER_DATA[4];
		this.m_pRecordData = new ARENA_RECORD_DATA[8];
		this.m_pTopRankListData = new ARENA_USER_DATA[5];
	}
}
