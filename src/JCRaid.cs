
/// <summary>
/// Holds one player's raid state: play counts and times, own damage and rank, and ten ranking slots
/// that start null.
/// </summary>
public class JCRaid
{
	public RAID_DATA 			pData;
	public int					m_RaidPlayCount;
	public int 					m_RaidPlayCountMax;
	public long					m_RaidPlayTime;
	public int					m_RaidRechargeCount;
	public long					m_MyDamage;
	public int					m_MyDamagePercent;
	public int					m_MyTopRank;

	public RAID_RANKING_DATA[] 	m_RankingData = new RAID_RANKING_DATA[10];
}
