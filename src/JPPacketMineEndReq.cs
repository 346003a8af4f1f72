/*
 * Adds nothing after the JPPacket header; Write, Read, Set and Size only forward to the base,
 * giving a header-only packet with g_Type 18180.
 */
using System;

public class JPPacketMineEndReq : JPPacket
{
	public const short g_Type = (short)18180;
	
	public JPPacketMineEndReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		return iOffset;
	}
	
	public void Set (JPPacketMineEndReq pIn)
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
