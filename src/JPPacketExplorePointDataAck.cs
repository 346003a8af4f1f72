/*
 * Reports explore point state after the JPPacket header: a point count, an 8-byte recovery time
 * value and a recharge count. Write and Read walk these in the same order with widths 4, 8 and 4,
 * and Size sums the same widths.
 */
using System;

public class JPPacketExplorePointDataAck : JPPacket
{
	
	public const short g_Type = 17801;

	public Int32 m_ExplorePoint;
	/// <summary>
	/// The only 8-byte field here, so each of Write, Read and Size steps 8 for it; changing its
	/// type means changing all three.
	/// </summary>
	public Int64 m_ExplorePointRecoveryTime;
	public Int32 m_ExplorePointRechargeCount;
	
	public JPPacketExplorePointDataAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ExplorePoint, iOffset); iOffset += 4;
		MUtil.Write(Write, m_ExplorePointRecoveryTime, iOffset); iOffset += 8;
		MUtil.Write(Write, m_ExplorePointRechargeCount, iOffset); iOffset += 4;
		
		return iOffset;
	}
	
	public void Set(JPPacketExplorePointDataAck pIn)
	{
		base.Set(pIn);
		m_ExplorePoint = pIn.m_ExplorePoint;
		m_ExplorePointRecoveryTime = pIn.m_ExplorePointRecoveryTime;
		m_ExplorePointRechargeCount = pIn.m_ExplorePointRechargeCount;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_ExplorePoint = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_ExplorePointRecoveryTime = BitConverter.ToInt64(Read, iOffset); iOffset += 8;
		m_ExplorePointRechargeCount = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		// 4 + 8 + 4 = 16 bytes after the header.
		int temp = base.Size();
		temp += 4;
		temp += 8;
		temp += 4;
		
		return temp;
	}
}
