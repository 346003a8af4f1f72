using System.Collections.Generic;

/// <summary>
/// A story stage. m_World is the difficulty (Differ), m_Theme the chapter; indexes start at 1
/// and run without gaps. The spawn and drop lists are shared groups of the SpawnData and DropData
/// tables.
/// </summary>
public class StageInfo
{
	public int m_Index;
	public int m_World;
	public int m_Theme;
	public int m_Energy;
	public int m_UserLevel;
	public int m_ImmuneType;
	public int m_RecommendPower;
	public int m_PhaseEndSkill;
	public int m_x;
	public int m_y;
	public string m_StageName;
	public string m_ChapterName;
	public string m_StageMapName;
	public string m_StageStory;
	public string m_StageThumbnail;
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();
	public List<DROP_PROBABILITY_DATA> m_DropList = new List<DROP_PROBABILITY_DATA>();

	public virtual void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_Index);
		pFile.ReadNumber(out m_World);
		pFile.ReadNumber(out m_Theme);
		pFile.ReadNumber(out m_Energy);
		pFile.ReadNumber(out m_UserLevel);
		pFile.ReadNumber(out m_ImmuneType);
		pFile.ReadNumber(out m_RecommendPower);
		pFile.ReadNumber(out m_PhaseEndSkill);
		pFile.ReadNumber(out m_x);
		pFile.ReadNumber(out m_y);
		pFile.ReadString(out m_StageName);
		pFile.ReadString(out m_ChapterName);
		pFile.ReadString(out m_StageMapName);
		pFile.ReadString(out m_StageStory);
		pFile.ReadString(out m_StageThumbnail);
	}
}
