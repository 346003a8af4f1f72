/*
 * Serializes a grade and a maximum EXP as two consecutive 4-byte integers, 8 bytes in all. Write
 * and Read use the same order and return the advanced offset, so records can be packed back to
 * back.
 */
using System;

public struct EQUIPMENT_LEVEL_DATA
{
	public int m_Grade;

	public int m_EXPMax;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_Grade, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_EXPMax, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(EQUIPMENT_LEVEL_DATA pIn)
	{
		this.m_Grade = pIn.m_Grade;
		this.m_EXPMax = pIn.m_EXPMax;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_Grade = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_EXPMax = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 4;
		num += 4;
		return num;
	}
}
