/*
 * Carries a 64-bit m_FriendAccountUID and a one-byte m_ReceiveType after the JPPacket header; its
 * g_Type 18360 pairs with JPPacketFriendReceiveAck's 18361.
 */
using System;

public class JPPacketFriendReceiveReq : JPPacket
{
	public const short g_Type = (short)18360;
	public long m_FriendAccountUID;
	public byte m_ReceiveType;
	
	public JPPacketFriendReceiveReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		// Stored as a single raw byte, so only values 0 to 255 fit; Read takes it back the same
		// way.
		Write[iOffset] = m_ReceiveType;
		iOffset += sizeof(byte);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendReceiveReq pIn)
	{
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_ReceiveType = pIn.m_ReceiveType;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);
		
		m_ReceiveType = Read[iOffset];
		iOffset += sizeof(byte);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		// Header plus 9 bytes.
		Int32 iSize = base.Size();
		iSize += sizeof(Int64);
		iSize += sizeof(byte);
		
		return iSize;
	}
}
