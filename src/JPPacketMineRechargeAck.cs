/*
 * Header-only packet: each method calls straight through to JPPacket, so reading or writing it
 * moves the offset only by the header's size, under g_Type 18163.
 */
using System;

public class JPPacketMineRechargeAck : JPPacket
{
	public const short g_Type = (short)18163;
	
	public JPPacketMineRechargeAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		return iOffset;
	}
	
	public void Set (JPPacketMineRechargeAck pIn)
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
