/// <summary>
/// How much HP and SP a conquest recovery item (m_iIndex) restores, in percent.
/// </summary>
public class ConquestRecoverInfo
{
	public int m_iIndex;
	public int m_iPercent;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iIndex);
		pFile.ReadNumber(out m_iPercent);
	}
}
