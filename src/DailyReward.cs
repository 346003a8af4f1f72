/// <summary>
/// A daily reward (EDailyRewardType): how often a day it can be taken and the items it gives.
/// </summary>
public class DailyReward
{
	public int iID;
	public int iRecvPossibleCount;
	public int[] iRewardType = new int[2];
	public int[] iRewardCount = new int[2];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iRecvPossibleCount);
		for (int i = 0; i < iRewardType.Length; ++i)
		{
			pFile.ReadNumber(out iRewardType[i]);
			pFile.ReadNumber(out iRewardCount[i]);
		}
	}
}
