/*
 * Serializes a fixed block of 200 ACHIEVEMENT_DATA entries after the JPPacket header and a 16-bit
 * m_DataCount, and reads it back in the same order. Write, Read, Set and Size each recreate m_Data
 * when it is null. Every slot goes on the wire whatever m_DataCount says, so the packet length
 * does not vary with the count.
 */
using System;

public class JPPacketAchievementDataAck : JPPacket
{
	public const short g_Type = (short)18201;
	public short m_DataCount;
	/// <summary>
	/// Fixed at 200 slots; the loops in Write, Read and Set index all 200 without checking Length,
	/// so a shorter array would throw.
	/// </summary>
	public ACHIEVEMENT_DATA[] m_Data = new ACHIEVEMENT_DATA[200];
	
	public JPPacketAchievementDataAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_DataCount, iOffset);
		iOffset += sizeof(Int16);
		
		if (m_Data == null) {
			m_Data = new ACHIEVEMENT_DATA[200];
		}
		
		for (i = 0; i < 200; i++)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public void Set (JPPacketAchievementDataAck pIn)
	{
		int i = 0;
		base.Set (pIn);
		m_DataCount = pIn.m_DataCount;
		
		if (m_Data == null) {
			m_Data = new ACHIEVEMENT_DATA[200];
		}
		
		for (i = 0; i < 200; i++)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read (Read, iOffset);
		
		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(Int16);
		
		if (m_Data == null) {
			m_Data = new ACHIEVEMENT_DATA[200];
		}
		
		for (i = 0; i < 200; i++)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		iSize += sizeof(Int16);
		
		if (m_Data == null) {
			m_Data = new ACHIEVEMENT_DATA[200];
		}
		// Assumes every element reports the same size as slot 0; with element size s the body is 2
		// + 200*s bytes after the header.
		iSize += m_Data[0].Size() * 200;
		
		return iSize;
	}
}
