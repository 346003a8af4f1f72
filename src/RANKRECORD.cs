/*
 * Serializes a ranking entry: rank, level, a 64-byte nickname slot, an embedded character record
 * and a count. The first 72 bytes are fixed; the character record starts at offset 72 and the
 * count follows it, so the total is 76 plus the character record's Size(). Write and Read advance
 * past the embedded record by that Size(), not by its methods' return values.
 */
using System;

public struct RANKRECORD
{
	public int m_Rank;

	public int m_Level;

	public string m_NickName;

	public DB_CHARACTER_DATA m_LeaderSlot;

	public int m_Count;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_Rank, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Level, iOffset);
		iOffset += 4;
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		this.m_LeaderSlot.Write(Write, iOffset);
		iOffset += this.m_LeaderSlot.Size();
		MUtil.Write(Write, this.m_Count, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(RANKRECORD pIn)
	{
		this.m_Rank = pIn.m_Rank;
		this.m_Level = pIn.m_Level;
		this.m_NickName = pIn.m_NickName;
		this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
		this.m_Count = pIn.m_Count;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_Rank = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Level = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_LeaderSlot.Read(Read, iOffset);
		iOffset += this.m_LeaderSlot.Size();
		this.m_Count = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 4;
		num += 4;
		num += 64;
		num += this.m_LeaderSlot.Size();
		return num + 4;
	}
}
