/*
 * Carries one ship UID after the JPPacket header; Write, Read and Size each account for exactly 4
 * bytes for it.
 */
using System;

public class JPPacketExploreEndVoyageReq : JPPacket
{
	
	public const short g_Type = 17780;

	public Int32 m_ShipUID;
	
	public JPPacketExploreEndVoyageReq()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreEndVoyageReq pIn)
	{
		base.Set(pIn);
		m_ShipUID = pIn.m_ShipUID;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Round-tripping needs MUtil.Write to store the 4 bytes in the order BitConverter reads
		// them, which is the machine's own.
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 4;
		
		return temp;
	}
}
