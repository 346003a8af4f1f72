/// <summary>
/// The reward ratios (ten-thousandths) for a guild maze ranking band.
/// </summary>
public class GuildMazeModify
{
	int m_iMinRanking;
	int m_iMaxRanking;
	int m_iRatio1;
	int m_iRatio2;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iMinRanking);
		pFile.ReadNumber(out m_iMaxRanking);
		pFile.ReadNumber(out m_iRatio1);
		pFile.ReadNumber(out m_iRatio2);
	}

	public int GetMinRanking()
	{
		return m_iMinRanking;
	}

	public int GetMaxRanking()
	{
		return m_iMaxRanking;
	}

	public int GetRatio1()
	{
		return m_iRatio1;
	}

	public int GetRatio2()
	{
		return m_iRatio2;
	}
}
