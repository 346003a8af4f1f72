/*
 * Reports a 64-bit m_FriendAccountUID followed by two 32-bit values, m_RecvGivePoint and
 * m_RecvHelpPoint, after the JPPacket header. Write, Read and Size walk the fields in that fixed
 * order, so reordering one side alone would misalign every field after the UID.
 */
using System;

public class JPPacketFriendReceiveAck : JPPacket
{
	public const short g_Type = (short)18361;
	public long m_FriendAccountUID;
	public int m_RecvGivePoint;
	public int m_RecvHelpPoint;
	
	public JPPacketFriendReceiveAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		MUtil.Write (Write, m_RecvGivePoint, iOffset);
		iOffset += sizeof(Int32);
		
		MUtil.Write (Write, m_RecvHelpPoint, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendReceiveAck pIn)
	{
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_RecvGivePoint = pIn.m_RecvGivePoint;
		m_RecvHelpPoint = pIn.m_RecvHelpPoint;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);
		
		// Starts 8 bytes past the header, right after the UID.
		m_RecvGivePoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		m_RecvHelpPoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		// Header + 8 + 4 + 4 = header + 16 bytes.
		Int32 iSize = base.Size();
		iSize += sizeof(Int64);
		iSize += sizeof(Int32);
		iSize += sizeof(Int32);
		
		return iSize;
	}
}
