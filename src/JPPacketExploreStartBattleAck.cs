/*
 * Answers a battle start with battle type, ship UID, target ship UID and explore battle count
 * after the JPPacket header. Write and Read use widths 4, 4, 4 and 2 in that order, and Size sums
 * the same widths to 14 bytes.
 */
using System;

public class JPPacketExploreStartBattleAck : JPPacket
{
	
	public const short g_Type = 17811;

	public Int32 m_BattleType;
	public Int32 m_ShipUID;
	public Int32 m_TargetShipUID;
	/// <summary>
	/// The only 2-byte field here; it comes last, so no later offset depends on its width.
	/// </summary>
	public Int16 m_ExploreBattleCount;
	
	public JPPacketExploreStartBattleAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_BattleType, iOffset); iOffset += 4;
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		MUtil.Write(Write, m_TargetShipUID, iOffset); iOffset += 4;
		MUtil.Write(Write, m_ExploreBattleCount, iOffset); iOffset += 2;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreStartBattleAck pIn)
	{
		base.Set(pIn);
		m_BattleType = pIn.m_BattleType;
		m_ShipUID = pIn.m_ShipUID;
		m_TargetShipUID = pIn.m_TargetShipUID;
		m_ExploreBattleCount = pIn.m_ExploreBattleCount;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_BattleType = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_TargetShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_ExploreBattleCount = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		// 4 + 4 + 4 + 2 = 14 bytes past the header.
		int temp = base.Size();
		temp += 4;
		temp += 4;
		temp += 4;
		temp += 2;
		
		return temp;
	}
}
