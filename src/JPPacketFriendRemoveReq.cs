/*
 * Holds only a 64-bit m_FriendAccountUID after the JPPacket header, the same layout as
 * JPPacketFriendRemoveAck, with g_Type 18330 in place of 18331.
 */
using System;

public class JPPacketFriendRemoveReq : JPPacket
{
	public const short g_Type = (short)18330;
	public long m_FriendAccountUID;
	
	public JPPacketFriendRemoveReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendRemoveReq pIn)
	{
		// Header state is copied by base.Set before the UID.
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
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
