using System;

/// <summary>
/// Today's purchases of one limited offer, 12 bytes: the offer's main and sub group (the limit
/// table's IDs) and the count bought.
/// </summary>
public struct DB_BILLING_HISTORY_DATA
{
	public int m_MainGroup;
	public int m_SubGroup;
	public int m_BuyCount;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_MainGroup, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_SubGroup, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_BuyCount, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(DB_BILLING_HISTORY_DATA pIn)
	{
		this.m_MainGroup = pIn.m_MainGroup;
		this.m_SubGroup = pIn.m_SubGroup;
		this.m_BuyCount = pIn.m_BuyCount;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_MainGroup = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_SubGroup = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_BuyCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public int Size()
	{
		return 12;
	}
}
