using System.Collections.Generic;

/// <summary>
/// A pirate crew met while exploring.
/// </summary>
public class ExploreEnemyInfo
{
	public int iID;
	public int iUserMaxLevel;
	public string strMapName;
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iUserMaxLevel);
		pFile.ReadString(out strMapName);
	}
}
