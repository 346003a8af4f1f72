/*
 * Serializes a 64-bit m_FriendAccountUID and then the one-byte m_HelpFlag after the JPPacket
 * header, mirroring JPPacketFriendGiveAck's layout under g_Type 18351.
 */
using System;

public class JPPacketFriendHelpAck : JPPacket
{
	public const short g_Type = (short)18351;
	public long m_FriendAccountUID;
	public byte m_HelpFlag;
	
	public JPPacketFriendHelpAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
		Write[iOffset] = m_HelpFlag;
		iOffset += sizeof(byte);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendHelpAck pIn)
	{
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_HelpFlag = pIn.m_HelpFlag;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);
		
		// The flag is taken straight from the buffer; any byte value from 0 to 255 is accepted
		// without checking.
		m_HelpFlag = Read[iOffset];
		iOffset += sizeof(byte);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		// Totals the header plus 9: eight bytes for the UID and one for the flag.
		Int32 iSize = base.Size();
		iSize += sizeof(Int64);
		iSize += sizeof(byte);
		
		return iSize;
	}
}
