/// <summary>
/// A world arena reward: a rank band (iRankMin..iRankMax, a min of 0 meaning "top iRankMax"), or
/// for win/lose rewards iScore 2 (win) or 1 (lose). pPrice holds up to three items.
/// </summary>
public class WorldArenaReward
{
	public int iRankMin;
	public int iRankMax;
	public int iScore;
	public PriceData[] pPrice = new PriceData[3];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iRankMin);
		pFile.ReadNumber(out iRankMax);
		pFile.ReadNumber(out iScore);
		for (int i = 0; i < pPrice.Length; ++i)
		{
			pPrice[i] = new PriceData();
			pFile.ReadNumber(out pPrice[i].m_Type);
			pFile.ReadNumber(out pPrice[i].m_Amount);
			pPrice[i].m_Type2 = (int)E_RES_TYPE.NONE;
		}
	}
}
