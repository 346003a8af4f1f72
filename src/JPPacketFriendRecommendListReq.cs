/*
 * Contains nothing beyond the JPPacket header: every method only calls its base, so the size and
 * layout are those of JPPacket, under g_Type 18370.
 */
using System;

public class JPPacketFriendRecommendListReq : JPPacket
{
	public const short g_Type = (short)18370;
	
	public JPPacketFriendRecommendListReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		return iOffset;
	}
	
	public void Set (JPPacketFriendRecommendListReq pIn)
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
