/*
 * Carries one 64-bit m_FriendAccountUID after the JPPacket header under g_Type 18331; Write and
 * Read move the offset by eight bytes, and Size adds the same eight.
 */
using System;

public class JPPacketFriendRemoveAck : JPPacket
{
	public const short g_Type = (short)18331;
	public long m_FriendAccountUID;
	
	public JPPacketFriendRemoveAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendRemoveAck pIn)
	{
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		// BitConverter throws here if fewer than eight bytes remain after the header.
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
