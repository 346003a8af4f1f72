/*
 * Holds one tutorial battle row: Read fills the index, phase-end skill and map name, then three
 * reward pairs, and leaves m_SpawnList empty.
 */
using System.Collections.Generic;

/// <summary>
/// A tutorial battle and the rewards it hands out.
/// </summary>
public class TutorialStageIfno
{
	public const int TUTORREWARDCOUNT = 3;

	public int m_Index;
	public int m_PhaseEndSkill;
	public string m_StageMapName;
	public int[] m_iItemID = new int[TUTORREWARDCOUNT];
	public int[] m_iItemCount = new int[TUTORREWARDCOUNT];
	public List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_Index);
		pFile.ReadNumber(out m_PhaseEndSkill);
		pFile.ReadString(out m_StageMapName);
		// The columns alternate item then count, three times over.
		for (int i = 0; i < TUTORREWARDCOUNT; ++i)
		{
			pFile.ReadNumber(out m_iItemID[i]);
			pFile.ReadNumber(out m_iItemCount[i]);
		}
	}
}
