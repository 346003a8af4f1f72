/*
 * Adds no fields of its own: Write, Read, Set and Size all defer to JPPacket, so the packet is
 * just the header under g_Type 18311.
 */
using System;

public class JPPacketFriendInviteAck : JPPacket
{
	public const short g_Type = (short)18311;
	
	public JPPacketFriendInviteAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendInviteAck pIn)
	{
		base.Set (pIn);
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		
		return iSize;
	}
}
