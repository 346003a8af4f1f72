/*
 * Holds one conquest floor's row: Read fills the floor id, level limit, immune type, recommended
 * power and four text fields, in that order. The spawn and reward lists start empty and Read does
 * not fill them.
 */
using System.Collections.Generic;

/// <summary>
/// A conquest floor (TID 1 upwards) and the rewards for clearing it.
/// </summary>
public class ConquestInfo
{
	public int TID;
	public int LevelLimit;
	public int m_ImmuneType;
	public int m_RecommendPower;
	public string ConquestName;
	public string ConquestMapName;
	public string ConquestStory;
	public string ConquestThumbnail;
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();
	public List<DROP_PROBABILITY_DATA> m_RewardList = new List<DROP_PROBABILITY_DATA>();

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out TID);
		pFile.ReadNumber(out LevelLimit);
		pFile.ReadNumber(out m_ImmuneType);
		pFile.ReadNumber(out m_RecommendPower);
		pFile.ReadString(out ConquestName);
		pFile.ReadString(out ConquestMapName);
		pFile.ReadString(out ConquestStory);
		pFile.ReadString(out ConquestThumbnail);
	}
}
