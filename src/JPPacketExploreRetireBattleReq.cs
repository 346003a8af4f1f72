/*
 * Carries a battle type and a target ship UID, two 4-byte integers after the JPPacket header, in
 * the same order for Write and Read.
 */
using System;

public class JPPacketExploreRetireBattleReq : JPPacket
{
	
	public const short g_Type = 17830;
	public Int32 m_BattleType;
	public Int32 m_TargetShipUID;
	
	public JPPacketExploreRetireBattleReq()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_BattleType, iOffset); iOffset += 4;
		MUtil.Write(Write, m_TargetShipUID, iOffset); iOffset += 4;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreRetireBattleReq pIn)
	{
		base.Set(pIn);
		m_BattleType = pIn.m_BattleType;
		m_TargetShipUID = pIn.m_TargetShipUID;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// The order here must match Write, since both fields are Int32 and a swap would not be
		// caught by size.
		m_BattleType = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_TargetShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		// 4 + 4 = 8 bytes past the header.
		int temp = base.Size();
		temp += 4;
		temp += 4;
		
		return temp;
	}
}
