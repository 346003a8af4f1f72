using System.Collections.Generic;

/// <summary>
/// A raid boss. Raid points are the damage divided by m_RaidPointPerPoint plus
/// m_RaidBasicAmount, at most m_RaidPointMax. m_pRaidRewards holds the reward tiers by group.
/// </summary>
public class RaidInfo
{
	public const int REWARD_GROUP_COUNT = 3;

	public int m_Index;
	public int m_ImmuneType;
	public int m_RaidBasicAmount;
	public int m_RaidPointMax;
	public int m_RaidPointPerPoint;
	public int m_PlayCountMax;
	public string m_RaidName;
	public string m_RaidMapName;
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();
	public List<RaidReward>[] m_pRaidRewards = new List<RaidReward>[REWARD_GROUP_COUNT];

	public RaidInfo()
	{
		for (int i = 0; i < REWARD_GROUP_COUNT; ++i)
			m_pRaidRewards[i] = new List<RaidReward>();
	}

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_Index);
		pFile.ReadNumber(out m_ImmuneType);
		pFile.ReadNumber(out m_RaidBasicAmount);
		pFile.ReadNumber(out m_RaidPointMax);
		pFile.ReadNumber(out m_RaidPointPerPoint);
		pFile.ReadNumber(out m_PlayCountMax);
		pFile.ReadString(out m_RaidName);
		pFile.ReadString(out m_RaidMapName);
	}
}
