/*
 * Serializes six 4-byte integer fields, in declaration order, into a 24-byte record. Write, Read
 * and Size must list the fields in the same sequence, or every later field shifts. Read decodes
 * with BitConverter, which uses the running machine's byte order.
 */
using System;

public struct EQUIPMENT_OPTION_PROBABILITY_DATA
{
	public int m_Type;

	public int m_BaseMin;

	public int m_BaseMax;

	public int m_BaseMultiple;

	public int m_Expand;

	public int m_Probability;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_Type, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_BaseMin, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_BaseMax, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_BaseMultiple, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Expand, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Probability, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(EQUIPMENT_OPTION_PROBABILITY_DATA pIn)
	{
		this.m_Type = pIn.m_Type;
		this.m_BaseMin = pIn.m_BaseMin;
		this.m_BaseMax = pIn.m_BaseMax;
		this.m_BaseMultiple = pIn.m_BaseMultiple;
		this.m_Expand = pIn.m_Expand;
		this.m_Probability = pIn.m_Probability;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_Type = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_BaseMin = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_BaseMax = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_BaseMultiple = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Expand = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Probability = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	/// <summary>
	/// Six 4-byte fields: 6 × 4 = 24 bytes, the same span that Write and Read advance over.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num += 4;
		num += 4;
		num += 4;
		num += 4;
		return num + 4;
	}
}
