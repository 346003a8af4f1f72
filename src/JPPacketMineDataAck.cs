/*
 * Frames one 32-bit m_MineTID after the JPPacket header and reads it back; Size is the header plus
 * four bytes.
 */
using System;

public class JPPacketMineDataAck : JPPacket
{
	public const short g_Type = (short)18161;
	public int m_MineTID;
	
	public JPPacketMineDataAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		// The returned offset ends four bytes after the header, matching Size when writing begins
		// at 0.
		MUtil.Write (Write, m_MineTID, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
	public void Set (JPPacketMineDataAck pIn)
	{
		base.Set (pIn);
		m_MineTID = pIn.m_MineTID;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_MineTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		iSize += sizeof(Int32);
		
		return iSize;
	}
}
