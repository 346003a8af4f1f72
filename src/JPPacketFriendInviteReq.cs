/*
 * Sends m_FriendNickName in a fixed 64-byte slot after the JPPacket header.
 */
using System;

public class JPPacketFriendInviteReq : JPPacket
{
	public const short g_Type = (short)18310;
	public string m_FriendNickName;
	
	public JPPacketFriendInviteReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		// The slot is always 64 bytes wide, so the offset advances by 64 whatever the nickname's
		// length; how longer or shorter strings are fitted is left to MUtil.WriteString.
		MUtil.WriteString (Write, m_FriendNickName, iOffset, 64);
		iOffset += 64;
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendInviteReq pIn)
	{
		base.Set (pIn);
		m_FriendNickName = pIn.m_FriendNickName;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_FriendNickName = MUtil.ReadString (Read, iOffset, 64);
		iOffset += 64;
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		iSize += 64;
		
		return iSize;
	}
}
