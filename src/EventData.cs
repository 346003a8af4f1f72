/// <summary>
/// A goods row of an event shop: m_iNumber of item m_iItemTID for m_iPrice event coins
/// (m_iSellTID), at most m_iBuyCount times.
/// </summary>
public class EventData
{
	public int m_iEventIndex;
	public int m_iGoodsIndex;
	public int m_iSellTID;
	public int m_iItemTID;
	public int m_iNumber;
	public int m_iPrice;
	public int m_iBuyCount;
	public string m_sNameID;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iEventIndex);
		pFile.ReadNumber(out m_iGoodsIndex);
		pFile.ReadNumber(out m_iSellTID);
		pFile.ReadNumber(out m_iItemTID);
		pFile.ReadNumber(out m_iNumber);
		pFile.ReadNumber(out m_iPrice);
		pFile.ReadNumber(out m_iBuyCount);
		pFile.ReadString(out m_sNameID);
	}
}
