/// <summary>
/// Guild experience needed at a guild level.
/// </summary>
public class GuildLevelData
{
	public int m_iLevel;
	public int m_iExpl;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iLevel);
		pFile.ReadNumber(out m_iExpl);
	}
}
