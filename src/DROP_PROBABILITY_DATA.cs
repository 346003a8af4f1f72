/// <summary>
/// One possible drop: item table ID, count range and chance (1/10000).
/// </summary>
public struct DROP_PROBABILITY_DATA
{
	public int m_ItemTID;
	public int m_MinCount;
	public int m_MaxCount;
	public int m_Probability;
}
