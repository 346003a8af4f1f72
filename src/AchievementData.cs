/// <summary>
/// An achievement or daily mission. WDay[day of week] is 0 on days it is off. iShowCurrentValue,
/// iShowMaxValue and m_bDisable are set from the server's progress.
/// </summary>
public class AchievementData
{
	public int TID;
	public int AchievementMainType;
	public int AchievementSubType;
	public int UserLevel;
	public int AchievementValue1;
	public int AchievementValue2;
	public int ItemTID1;
	public int ItemCount1;
	public int ItemTID2;
	public int ItemCount2;
	public int[] WDay = new int[7];
	public string Title;
	public string Description;
	public string GoogleID;

	public int iShowCurrentValue;
	public int iShowMaxValue;
	public bool m_bDisable;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out TID);
		pFile.ReadNumber(out AchievementMainType);
		pFile.ReadNumber(out AchievementSubType);
		pFile.ReadNumber(out UserLevel);
		pFile.ReadNumber(out AchievementValue1);
		pFile.ReadNumber(out AchievementValue2);
		pFile.ReadNumber(out ItemTID1);
		pFile.ReadNumber(out ItemCount1);
		pFile.ReadNumber(out ItemTID2);
		pFile.ReadNumber(out ItemCount2);
		for (int i = 0; i < WDay.Length; ++i)
			pFile.ReadNumber(out WDay[i]);
		pFile.ReadString(out Title);
		pFile.ReadString(out Description);
		pFile.ReadString(out GoogleID);
	}
}
