/*
 * Lays out the JPPacket header, a 32-bit m_AchievementTID, a 16-bit m_DataCount and then all 50
 * ITEM_BASE_DATA slots, and parses them back in that order. Read must consume fields in exactly
 * the order Write emits them, and Size must sum the same widths, since Size predicts how far Write
 * advances.
 */
using System;

public class JPPacketAchievementReceiveAck : JPPacket
{
	public const short g_Type = (short)18221;
	public int m_AchievementTID;
	public short m_DataCount;
	/// <summary>
	/// Always 50 slots on the wire; m_DataCount is carried alongside but does not bound any loop.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];
	
	public JPPacketAchievementReceiveAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_AchievementTID, iOffset);
		iOffset += sizeof(Int32);
		
		MUtil.Write (Write, m_DataCount, iOffset);
		iOffset += sizeof(Int16);
		
		if (m_Data == null) {
			m_Data = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public void Set (JPPacketAchievementReceiveAck pIn)
	{
		int i = 0;
		base.Set (pIn);
		m_AchievementTID = pIn.m_AchievementTID;
		m_DataCount = pIn.m_DataCount;
		
		if (m_Data == null) {
			m_Data = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read (Read, iOffset);
		
		// BitConverter reads in the platform's byte order, starting right after the header bytes
		// that base.Read reported.
		m_AchievementTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(Int16);
		
		if (m_Data == null) {
			m_Data = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		iSize += sizeof(Int32);
		iSize += sizeof(Int16);
		
		if (m_Data == null) {
			m_Data = new ITEM_BASE_DATA[50];
		}
		// Example: with a 6-byte element size the body is 4 + 2 + 50*6 = 306 bytes after the
		// header.
		iSize += m_Data[0].Size() * 50;
		
		return iSize;
	}
}
