using System.Collections.Generic;

/// <summary>
/// The conquest raid boss (a damage table row) with its HP and basic reward item.
/// </summary>
public class ConquestRaidInfo
{
	public int m_Index;
	public long m_RaidHP;
	public int m_PlayCountMax;
	public int m_RaidBasicReward;
	public string m_RaidName;
	public string m_RaidDesc;
	public string m_RaidMapName;
	public string m_RaidThumbnail;
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_Index);
		pFile.ReadNumber(out m_RaidHP);
		pFile.ReadNumber(out m_PlayCountMax);
		pFile.ReadNumber(out m_RaidBasicReward);
		pFile.ReadString(out m_RaidName);
		pFile.ReadString(out m_RaidDesc);
		pFile.ReadString(out m_RaidMapName);
		pFile.ReadString(out m_RaidThumbnail);
	}
}
