/// <summary>
/// A gold recharge step: the gold bought is multiplied by m_iMulti.
/// </summary>
public class GoldRechargeData
{
	public int m_iID;
	public int m_iMulti;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iID);
		pFile.ReadNumber(out m_iMulti);
	}
}
