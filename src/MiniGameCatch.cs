/// <summary>
/// What being caught in the mini game costs (row 1) and gains (row 0).
/// </summary>
public class MiniGameCatch
{
	public int[] m_iItemCount = new int[1];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iItemCount[0]);
	}
}
