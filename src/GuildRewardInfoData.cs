/// <summary>
/// A guild war season rank reward: its grade symbol and two reward items.
/// </summary>
public class GuildRewardInfoData
{
	public int iID;
	public int iSimbolID;
	public RewardInfo[] pInfo = new RewardInfo[2];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iSimbolID);
		for (int i = 0; i < pInfo.Length; ++i)
		{
			pInfo[i] = new RewardInfo();
			pFile.ReadNumber(out pInfo[i].m_TID);
			pFile.ReadNumber(out pInfo[i].m_Count);
		}
	}
}
