using System.Collections.Generic;

/// <summary>
/// A guild maze monster team.
/// </summary>
public class GuildMazeMonster
{
	public int m_iID;
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iID);
	}
}
