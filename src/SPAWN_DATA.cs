using System;

/// <summary>
/// One monster of a stage's spawn list, 32 bytes: phase, place index, monster TID and display ID,
/// grade, rare, level, and 1 for a boss.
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

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_PahaseID, iOffset);
		MUtil.Write(Write, this.m_Index, iOffset + 4);
		MUtil.Write(Write, this.m_ItemTID, iOffset + 8);
		MUtil.Write(Write, this.m_ItemDisplayID, iOffset + 12);
		MUtil.Write(Write, this.m_ItemGrade, iOffset + 16);
		MUtil.Write(Write, this.m_ItemRare, iOffset + 20);
		MUtil.Write(Write, this.m_ItemLevel, iOffset + 24);
		MUtil.Write(Write, this.m_Boss, iOffset + 28);
		return iOffset + 32;
	}

	public void Set(SPAWN_DATA pIn)
	{
		this = pIn;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_PahaseID = BitConverter.ToInt32(Read, iOffset);
		this.m_Index = BitConverter.ToInt32(Read, iOffset + 4);
		this.m_ItemTID = BitConverter.ToInt32(Read, iOffset + 8);
		this.m_ItemDisplayID = BitConverter.ToInt32(Read, iOffset + 12);
		this.m_ItemGrade = BitConverter.ToInt32(Read, iOffset + 16);
		this.m_ItemRare = BitConverter.ToInt32(Read, iOffset + 20);
		this.m_ItemLevel = BitConverter.ToInt32(Read, iOffset + 24);
		this.m_Boss = BitConverter.ToInt32(Read, iOffset + 28);
		return iOffset + 32;
	}

	public int Size()
	{
		return 32;
	}
}
