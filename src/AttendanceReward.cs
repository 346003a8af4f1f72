/// <summary>
/// The attendance reward of a day of a month (m_iOrder); a VIP level above 0 doubles it for VIPs.
/// </summary>
public class AttendanceReward
{
	public int m_iOrder;
	public int m_iDay;
	public int m_iLevelVIP;
	public string m_sImage;
	public ITEM_BASE_DATA[] m_pItems = new ITEM_BASE_DATA[1];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iOrder);
		pFile.ReadNumber(out m_iDay);
		pFile.ReadNumber(out m_iLevelVIP);
		pFile.ReadString(out m_sImage);
		for (int i = 0; i < m_pItems.Length; ++i)
		{
			pFile.ReadNumber(out m_pItems[i].m_ItemTID);
			pFile.ReadNumber(out m_pItems[i].m_ItemCount);
		}
	}
}
