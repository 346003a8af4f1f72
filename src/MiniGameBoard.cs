/// <summary>
/// A tile of the mini game board and the item on it.
/// </summary>
public class MiniGameBoard
{
	public int[] m_itemTID = new int[1];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_itemTID[0]);
	}
}
