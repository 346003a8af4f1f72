/*
 * Carries a data count and a fixed block of 50 item entries after the JPPacket header. Write and
 * Read always process all 50 entries in order, and Size takes 2 bytes plus 50 times the first
 * entry's size. Set copies the count and each entry through its own Set.
 */
using System;

public class JPPacketExploreSearchGoldAck : JPPacket
{
	
	public const short g_Type = 17761;

	public Int16 m_DataCount;
	/// <summary>
	/// Always 50 entries on the wire, independent of m_DataCount.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];
	
	public JPPacketExploreSearchGoldAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_DataCount, iOffset); iOffset += 2;
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		// Every entry is written even when m_DataCount is smaller, keeping the message length
		// fixed.
		for (i = 0; i < 50; ++i)
		{
			m_Data[i].Write(Write, iOffset);iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreSearchGoldAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_DataCount = pIn.m_DataCount;
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		for (i = 0; i < 50; ++i)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset);
		m_DataCount = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		for (i = 0; i < 50; ++i)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 2;
		if (null == m_Data) m_Data = new ITEM_BASE_DATA[50];
		// For an entry size of s bytes the body is 2 + 50s bytes; this also allocates m_Data if it
		// was null.
		temp += (((ITEM_BASE_DATA)m_Data[0]).Size() * 50);
		
		return temp;
	}
}
