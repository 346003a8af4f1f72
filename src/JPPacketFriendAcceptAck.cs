/*
 * Serializes one 64-bit m_FriendAccountUID after the JPPacket header and reads it back; Size
 * reports the header plus 8 bytes, which is exactly how far Write and Read advance.
 */
using System;

public class JPPacketFriendAcceptAck : JPPacket
{
	public const short g_Type = (short)18321;
	public long m_FriendAccountUID;
	
	public JPPacketFriendAcceptAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendAcceptAck pIn)
	{
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		// Eight bytes are consumed here, so the buffer must hold the header plus 8 bytes from the
		// starting offset.
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		iSize += sizeof(Int64);
		
		return iSize;
	}
}
