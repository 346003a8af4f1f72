/*
 * Returns the explore battle count as a 2-byte integer after the JPPacket header; Write, Read and
 * Size agree on that single field.
 */
using System;

public class JPPacketExploreSearchAck : JPPacket
{
	
	public const short g_Type = 17731;

	public Int16 m_ExploreBattleCount;
	
	public JPPacketExploreSearchAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ExploreBattleCount, iOffset); iOffset += 2;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreSearchAck pIn)
	{
		base.Set(pIn);
		m_ExploreBattleCount = pIn.m_ExploreBattleCount;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// ToInt16 needs two bytes from iOffset and throws if fewer remain.
		m_ExploreBattleCount = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 2;
		
		return temp;
	}
}
