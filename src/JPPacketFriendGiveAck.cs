/*
 * Lays out a 64-bit m_FriendAccountUID followed by the single byte m_GiveFlag after the JPPacket
 * header, in the same order for Write and Read.
 */
using System;

public class JPPacketFriendGiveAck : JPPacket
{
	public const short g_Type = (short)18341;
	public long m_FriendAccountUID;
	public byte m_GiveFlag;
	
	public JPPacketFriendGiveAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		// The flag is stored as a raw byte without going through MUtil, so it needs no byte-order
		// handling.
		Write[iOffset] = m_GiveFlag;
		iOffset += sizeof(byte);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendGiveAck pIn)
	{
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_GiveFlag = pIn.m_GiveFlag;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);
		
		m_GiveFlag = Read[iOffset];
		iOffset += sizeof(byte);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		// Header plus 8 + 1 = 9 bytes; nothing pads the trailing byte.
		Int32 iSize = base.Size();
		iSize += sizeof(Int64);
		iSize += sizeof(byte);
		
		return iSize;
	}
}
