/*
 * Requests a battle start with battle type, ship UID and target ship UID, three 4-byte integers
 * after the JPPacket header, written and read in that order.
 */
using System;

public class JPPacketExploreStartBattleReq : JPPacket
{
	
	public const short g_Type = 17810;
	public Int32 m_BattleType;
	public Int32 m_ShipUID;
	public Int32 m_TargetShipUID;
	
	public JPPacketExploreStartBattleReq()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_BattleType, iOffset); iOffset += 4;
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		MUtil.Write(Write, m_TargetShipUID, iOffset); iOffset += 4;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreStartBattleReq pIn)
	{
		base.Set(pIn);
		m_BattleType = pIn.m_BattleType;
		m_ShipUID = pIn.m_ShipUID;
		m_TargetShipUID = pIn.m_TargetShipUID;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Three Int32 values of the same width, so reading them in a different order than Write
		// would still succeed but swap the values.
		m_BattleType = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_TargetShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		// 3 × 4 = 12 bytes past the header.
		int temp = base.Size();
		temp += 4;
		temp += 4;
		temp += 4;
		
		return temp;
	}
}
