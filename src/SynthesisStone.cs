/// <summary>
/// A magic synthesis recipe: GetNeedStoneNum() material stones and GetPayGold() gold make one of
/// the listed summon stones.
/// </summary>
public class SynthesisStone
{
	int m_iIndex;
	int m_iNeedStoneNum;
	int m_iPayGold;
	int[] m_iItems = new int[3];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iIndex);
		pFile.ReadNumber(out m_iNeedStoneNum);
		pFile.ReadNumber(out m_iPayGold);
		for (int i = 0; i < m_iItems.Length; ++i)
			pFile.ReadNumber(out m_iItems[i]);
	}

	public int GetIndex()
	{
		return m_iIndex;
	}

	public int GetNeedStoneNum()
	{
		return m_iNeedStoneNum;
	}

	public int GetPayGold()
	{
		return m_iPayGold;
	}

	/// <summary>
	/// The number of items the recipe lists (filled slots come first).
	/// </summary>
	public int GetItemSize()
	{
		int iSize = 0;
		while (iSize < m_iItems.Length && m_iItems[iSize] != 0)
			++iSize;
		return iSize;
	}

	public int GetItem(int iIndex)
	{
		return m_iItems[iIndex];
	}
}
