/// <summary>
/// An arena ranking band: its grade and the reward box item.
/// </summary>
public class RankingPVP
{
	int m_iMinRanking;
	int m_iMaxRanking;
	int m_iRating;
	int m_iReward;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iMinRanking);
		pFile.ReadNumber(out m_iMaxRanking);
		pFile.ReadNumber(out m_iRating);
		pFile.ReadNumber(out m_iReward);
	}

	public int GetMinRanking()
	{
		return m_iMinRanking;
	}

	public int GetMaxRanking()
	{
		return m_iMaxRanking;
	}

	public int GetRating()
	{
		return m_iRating;
	}

	public int GetReward()
	{
		return m_iReward;
	}
}
