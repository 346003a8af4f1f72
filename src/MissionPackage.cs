/// <summary>
/// A mission of a mission package (m_iPackageID): its goal m_iReq and six rewards.
/// </summary>
public class MissionPackage
{
	/// <summary>
	/// Sizes the reward TID, count and image arrays together.
	/// </summary>
	public const int REWARD_COUNT = 6;

	public int m_iID;
	public int m_iPackageID;
	public int m_iMissionType;
	public string m_MissionName;
	public int[] m_iReq = new int[4];
	public int[] m_iItemTID = new int[REWARD_COUNT];
	public int[] m_iItemCount = new int[REWARD_COUNT];
	public string[] m_MissionImg = new string[REWARD_COUNT];

	/// <summary>
	/// Field order follows the data file: id, package, type, name and the four goal values. Then
	/// come six rewards, each read as TID, count and image before the next.
	/// </summary>
	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iID);
		pFile.ReadNumber(out m_iPackageID);
		pFile.ReadNumber(out m_iMissionType);
		pFile.ReadString(out m_MissionName);
		for (int i = 0; i < m_iReq.Length; ++i)
			pFile.ReadNumber(out m_iReq[i]);
		for (int i = 0; i < REWARD_COUNT; ++i)
		{
			pFile.ReadNumber(out m_iItemTID[i]);
			pFile.ReadNumber(out m_iItemCount[i]);
			pFile.ReadString(out m_MissionImg[i]);
		}
	}
}
