/*
 * Packs a one-byte receive count and an 8-byte receive time into a 9-byte record with no padding,
 * so the time starts at offset 1. Read mirrors Write, and both return the offset past the record.
 */
using System;

public struct DB_DAILY_REWARD_DATA
{
	public byte m_RecvCount;

	public long m_RecvTime;

	public int Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = this.m_RecvCount;
		iOffset++;
		MUtil.Write(Write, this.m_RecvTime, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(DB_DAILY_REWARD_DATA pIn)
	{
		this.m_RecvCount = pIn.m_RecvCount;
		this.m_RecvTime = pIn.m_RecvTime;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_RecvCount = Read[iOffset];
		iOffset++;
		this.m_RecvTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num++;
		return num + 8;
	}
}
