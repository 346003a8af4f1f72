/*
 * Writes the JPPacket header, a 16-bit m_DataCount and then all 30 FRIEND_DATA slots, and reads
 * them back in the same order. Every slot is serialized regardless of m_DataCount. Write, Read,
 * Set and Size each rebuild m_Data as a fresh 30-slot array if it is null.
 */
using System;

public class JPPacketFriendDataAck : JPPacket
{
	public const short g_Type = (short)18301;
	public short m_DataCount;
	public FRIEND_DATA[] m_Data = new FRIEND_DATA[30];
	
	public JPPacketFriendDataAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_DataCount, iOffset);
		iOffset += sizeof(Int16);
		
		if (m_Data == null) {
			m_Data = new FRIEND_DATA[30];
		}
		
		for (i = 0; i < 30; i++)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public void Set (JPPacketFriendDataAck pIn)
	{
		int i = 0;
		base.Set (pIn);
		m_DataCount = pIn.m_DataCount;
		
		if (m_Data == null) {
			m_Data = new FRIEND_DATA[30];
		}
		
		for (i = 0; i < 30; i++)
		{
			// Copies element by element into this packet's own array rather than taking pIn's
			// array reference, so pIn's array must also hold 30 slots.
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
			m_Data = new FRIEND_DATA[30];
		}
		
		for (i = 0; i < 30; i++)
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
			m_Data = new FRIEND_DATA[30];
		}
		// Uses slot 0's size for all 30; with element size s this adds 30*s bytes after the 2-byte
		// count.
		iSize += m_Data[0].Size() * 30;
		
		return iSize;
	}
}
