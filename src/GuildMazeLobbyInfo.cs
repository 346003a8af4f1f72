/// <summary>
/// Guild maze lobby state from the lobby answer: the boss of the current maze level, the
/// challenge counters and the reward list (32 entries, each tagged with its
/// EGuildMazeRewardType; empty entries have item 0).
/// </summary>
public class GuildMazeLobbyInfo
{
	public int m_MazeLevel;
	public int m_EnemyTID;
	public long m_MaxHP;
	public long m_CurHP;
	public byte m_ReceiveReward;
	public byte m_GuildChallengeCount;
	public long m_PastTimeLastAttack;
	public byte m_MyChallengeCount;
	public long m_MyTotalDamage;
	public byte m_MyRank;
	public long m_NextEnterTime;
	public long m_ChallengableTime;
	public GUILD_MAZE_REWARD_DATA[] m_RewardList;
	public GUILD_MAZE_SPECIAL_REWARD_INFO[] m_SpecialRewardInfo;

	public GuildMazeLobbyInfo(JPPacketGetGuildMazeLobbyInfoAck pInfo)
	{
		m_MazeLevel = pInfo.m_MazeLevel;
		m_EnemyTID = pInfo.m_BossTID;
		m_MaxHP = pInfo.m_MaxHP;
		m_CurHP = pInfo.m_CurHP;
		m_ReceiveReward = pInfo.m_ReceiveReward;
		m_GuildChallengeCount = pInfo.m_GuildChallengeCount;
		m_PastTimeLastAttack = pInfo.m_PastTimeLastAttack;
		m_MyChallengeCount = pInfo.m_MyChallengeCount;
		m_MyTotalDamage = pInfo.m_MyTotalDamage;
		m_MyRank = pInfo.m_MyRank;
		m_NextEnterTime = pInfo.m_NextEnterTime;
		m_ChallengableTime = pInfo.m_ChallengableTime;
		m_RewardList = pInfo.m_RewardList;
		m_SpecialRewardInfo = pInfo.m_SpecialRewardInfo;
	}

	/// <summary>
	/// Entries of the reward list, empty ones included.
	/// </summary>
	public int GetRewardCount()
	{
		return m_RewardList.Length;
	}

	public int GetRewardItemID(int iIndex)
	{
		return m_RewardList[iIndex].m_ItemTID;
	}

	public int GetRewardItemCount(int iIndex)
	{
		return m_RewardList[iIndex].m_Quantity;
	}

	/// <summary>
	/// Number of rewards of one EGuildMazeRewardType.
	/// </summary>
	public int GetRewardTypeCount(int iType)
	{
		int iCount = 0;
		for (int i = 0; i < m_RewardList.Length; i++)
		{
			if (m_RewardList[i].m_RewardType == iType && m_RewardList[i].m_ItemTID != 0)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// Item of the iIndex-th reward of type iType; 0 when there is none.
	/// </summary>
	public int GetRewardItemID(int iType, int iIndex)
	{
		int iList = FindReward(iType, iIndex);
		return (iList < 0) ? 0 : m_RewardList[iList].m_ItemTID;
	}

	public int GetRewardItemCount(int iType, int iIndex)
	{
		int iList = FindReward(iType, iIndex);
		return (iList < 0) ? 0 : m_RewardList[iList].m_Quantity;
	}

	protected int FindReward(int iType, int iIndex)
	{
		for (int i = 0; i < m_RewardList.Length; i++)
		{
			if (m_RewardList[i].m_RewardType != iType || m_RewardList[i].m_ItemTID == 0)
				continue;
			if (iIndex == 0)
				return i;
			iIndex--;
		}
		return -1;
	}
}
