/*
 * Packs a short team number, an int ID and nine int stats into a fixed 42-byte record (2 + 4 + 9 ×
 * 4) and unpacks it in the same order. Write and Read return the offset just past the record, so
 * several records can be chained in one buffer.
 */
using System;

public struct BATTLEINFO
{
	public short m_Team;

	public int m_TID;

	public int[] m_Stat;

	public int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		MUtil.Write(Write, this.m_Team, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_TID, iOffset);
		iOffset += 4;
		// A missing stat array is replaced with nine zeros, so a default struct still writes a
		// full 42-byte record.
		if (this.m_Stat == null)
		{
			this.m_Stat = new int[9];
		}
		num = 0;
		while (num < 9)
		{
			MUtil.Write(Write, this.m_Stat[num], iOffset);
			iOffset += 4;
			num++;
		}
		return iOffset;
	}

	public void Set(BATTLEINFO pIn)
	{
		int num = 0;
		this.m_Team = pIn.m_Team;
		this.m_TID = pIn.m_TID;
		if (this.m_Stat == null)
		{
			this.m_Stat = new int[9];
		}
		num = 0;
		while (num < 9)
		{
			this.m_Stat[num] = pIn.m_Stat[num];
			num++;
		}
	}

	public int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		this.m_Team = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_TID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		if (this.m_Stat == null)
		{
			this.m_Stat = new int[9];
		}
		num = 0;
		while (num < 9)
		{
			this.m_Stat[num] = BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
			num++;
		}
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 2;
		num += 4;
		return num + 36;
	}
}
