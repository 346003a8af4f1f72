/*
 * Holds one dungeon level's row from a DS data file. Read fills the eight scalar fields in column
 * order, from index through the effect description; the spawn and drop lists start empty and Read
 * does not fill them.
 */
using System.Collections.Generic;

/// <summary>
/// One level of a dungeon group (also used for daily dungeons).
/// </summary>
public class DungeonInfo
{
	public int m_Index;
	public int m_Group;
	public int m_UserLevel;
	public int m_ImmuneType;
	public int m_RecommendPower;
	public int m_PhaseEndSkill;
	public string m_MapName;
	public string m_DungeonEffectDesc;
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();
	public List<DROP_PROBABILITY_DATA> m_DropList = new List<DROP_PROBABILITY_DATA>();

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_Index);
		pFile.ReadNumber(out m_Group);
		pFile.ReadNumber(out m_UserLevel);
		pFile.ReadNumber(out m_ImmuneType);
		pFile.ReadNumber(out m_RecommendPower);
		pFile.ReadNumber(out m_PhaseEndSkill);
		pFile.ReadString(out m_MapName);
		pFile.ReadString(out m_DungeonEffectDesc);
	}
}
