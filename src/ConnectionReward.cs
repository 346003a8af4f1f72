/// <summary>
/// A reward for staying connected iReqTime seconds in a day.
/// </summary>
public class ConnectionReward
{
	public int iID;
	public int iReqTime;
	public int[] iRewardItems = new int[2];
	public int[] iRewardItemCounts = new int[2];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iReqTime);
		for (int i = 0; i < iRewardItems.Length; ++i)
		{
			pFile.ReadNumber(out iRewardItems[i]);
			pFile.ReadNumber(out iRewardItemCounts[i]);
		}
	}
}
