/// <summary>
/// One monster of a stage's spawn list: phase, place index, monster TID and display ID, grade,
/// rare, level, and 1 for a boss.
/// </summary>
public struct SPAWN_DATA
{
	public int m_PahaseID;
	public int m_Index;
	public int m_ItemTID;
	public int m_ItemDisplayID;
	public int m_ItemGrade;
	public int m_ItemRare;
	public int m_ItemLevel;
	public int m_Boss;
}
