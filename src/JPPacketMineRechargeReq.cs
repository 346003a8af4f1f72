/*
 * Has no body of its own; Write, Read, Set and Size defer entirely to JPPacket, and g_Type 18162
 * is one below that of JPPacketMineRechargeAck.
 */
using System;

public class JPPacketMineRechargeReq : JPPacket
{
	public const short g_Type = (short)18162;
	
	public JPPacketMineRechargeReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		return iOffset;
	}
	
	public void Set (JPPacketMineRechargeReq pIn)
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
