/// <summary>
/// A special (map) mission and its reward.
/// </summary>
public class SpecialMission
{
	public int m_iID;
	public int m_iIconID;
	public int m_iItemID;
	public int m_iItemCount;
	public string m_MissionName;
	public string m_MissionDesc;

	/// <summary>
	/// Reads six columns in field order; an m_iItemID of 0 makes SMissionUI hide the reward icon.
	/// </summary>
	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iID);
		pFile.ReadNumber(out m_iIconID);
		pFile.ReadNumber(out m_iItemID);
		pFile.ReadNumber(out m_iItemCount);
		pFile.ReadString(out m_MissionName);
		pFile.ReadString(out m_MissionDesc);
	}
}
