using System;

/// <summary>
/// One possible drop, 16 bytes: item table ID, count range and chance (1/10000).
/// </summary>
public struct DROP_PROBABILITY_DATA
{
	public int m_ItemTID;
	public int m_MinCount;
	public int m_MaxCount;
	public int m_Probability;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_ItemTID, iOffset);
		MUtil.Write(Write, this.m_MinCount, iOffset + 4);
		MUtil.Write(Write, this.m_MaxCount, iOffset + 8);
		MUtil.Write(Write, this.m_Probability, iOffset + 12);
		return iOffset + 16;
	}

	public void Set(DROP_PROBABILITY_DATA pIn)
	{
		this = pIn;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_ItemTID = BitConverter.ToInt32(Read, iOffset);
		this.m_MinCount = BitConverter.ToInt32(Read, iOffset + 4);
		this.m_MaxCount = BitConverter.ToInt32(Read, iOffset + 8);
		this.m_Probability = BitConverter.ToInt32(Read, iOffset + 12);
		return iOffset + 16;
	}

	public int Size()
	{
		return 16;
	}
}
