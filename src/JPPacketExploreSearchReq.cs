/*
 * Sends an area type as a 2-byte integer after the JPPacket header; Write, Read and Size all
 * account for that one field.
 */
using System;

public class JPPacketExploreSearchReq : JPPacket
{
	
	public const short g_Type = 17730;

	public Int16 m_AreaType;
	
	public JPPacketExploreSearchReq()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_AreaType, iOffset); iOffset += 2;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreSearchReq pIn)
	{
		base.Set(pIn);
		m_AreaType = pIn.m_AreaType;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// ToInt16 reads two bytes from iOffset and throws if fewer remain in the buffer.
		m_AreaType = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 2;
		
		return temp;
	}
}
