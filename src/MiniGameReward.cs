/// <summary>
/// A mini game reward, given after m_iFinishCount finished rounds.
/// </summary>
public class MiniGameReward
{
	public int m_iFinishCount;
	public int[] m_itemTID = new int[1];
	public int[] m_iItemCount = new int[1];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iFinishCount);
		pFile.ReadNumber(out m_itemTID[0]);
		pFile.ReadNumber(out m_iItemCount[0]);
	}
}
