/// <summary>
/// The three chests of a chapter (key world * 12 + theme): each opens at iRewardStar stars.
/// </summary>
public class StageClearReward
{
	public int iID;
	public int[] iRewardID = new int[3];
	public int[] iRewardCount = new int[3];
	public int[] iRewardStar = new int[3];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		for (int i = 0; i < iRewardID.Length; ++i)
		{
			pFile.ReadNumber(out iRewardStar[i]);
			pFile.ReadNumber(out iRewardID[i]);
			pFile.ReadNumber(out iRewardCount[i]);
		}
	}
}
