/// <summary>
/// A guild maze reward item; its count grows with the monster level.
/// </summary>
public class GuildMazeReward
{
	int m_iRewardType;
	int m_iItemID;
	int m_iItemNum;
	int m_iItemNumPerLevel;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iRewardType);
		pFile.ReadNumber(out m_iItemID);
		pFile.ReadNumber(out m_iItemNum);
		pFile.ReadNumber(out m_iItemNumPerLevel);
	}

	public int GetRewardType()
	{
		return m_iRewardType;
	}

	public int GetItemID()
	{
		return m_iItemID;
	}

	/// <summary>
	/// The count for a monster of level iMonsterLv (level 1 gives the base count).
	/// </summary>
	public int GetItemNum(int iMonsterLv)
	{
		return m_iItemNum + m_iItemNumPerLevel * System.Math.Max(0, iMonsterLv - 1);
	}
}
