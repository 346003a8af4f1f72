/*
 * Sends a 32-bit m_MineTID followed by a 64-bit m_FriendAccountUID after the JPPacket header;
 * g_Type 18170 is one below JPPacketMineStartAck's 18171.
 */
using System;

public class JPPacketMineStartReq : JPPacket
{
	public const short g_Type = (short)18170;
	public int m_MineTID;
	public long m_FriendAccountUID;
	
	public JPPacketMineStartReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_MineTID, iOffset);
		iOffset += sizeof(Int32);
		
		// The UID starts four bytes past the header, so the TID must be written first to keep
		// Read's offsets lined up.
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		return iOffset;
	}
	
	public void Set (JPPacketMineStartReq pIn)
	{
		base.Set (pIn);
		m_MineTID = pIn.m_MineTID;
		m_FriendAccountUID = pIn.m_FriendAccountUID;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_MineTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		// Header + 4 + 8 = header + 12 bytes.
		Int32 iSize = base.Size();
		iSize += sizeof(Int32);
		iSize += sizeof(Int64);
		
		return iSize;
	}
}
