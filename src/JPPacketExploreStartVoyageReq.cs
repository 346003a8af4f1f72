/*
 * Requests a voyage start after the JPPacket header with ship UID (4 bytes), area type (2), hour
 * type (2), friend account UID (8) and battle power (4). Write and Read walk that order and Size
 * sums the same widths to 20 bytes.
 */
using System;

public class JPPacketExploreStartVoyageReq : JPPacket
{
	
	public const short g_Type = 17770;
	public Int32 m_ShipUID;
	public Int16 m_AreaType;
	public Int16 m_HourType;
	public Int64 m_FriendAccountUID;
	/// <summary>
	/// Last field, so it sits at header + 16 on the wire.
	/// </summary>
	public Int32 m_BattlePower;
	
	public JPPacketExploreStartVoyageReq()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		MUtil.Write(Write, m_AreaType, iOffset); iOffset += 2;
		MUtil.Write(Write, m_HourType, iOffset); iOffset += 2;
		MUtil.Write(Write, m_FriendAccountUID, iOffset); iOffset += 8;
		MUtil.Write(Write, m_BattlePower, iOffset); iOffset += 4;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreStartVoyageReq pIn)
	{
		base.Set(pIn);
		m_ShipUID = pIn.m_ShipUID;
		m_AreaType = pIn.m_AreaType;
		m_HourType = pIn.m_HourType;
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_BattlePower = pIn.m_BattlePower;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_AreaType = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		m_HourType = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		// The 8-byte value is read with ToInt64 to match the 8-byte step in Write.
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset); iOffset += 8;
		m_BattlePower = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		// 4 + 2 + 2 + 8 + 4 = 20 bytes past the header.
		int temp = base.Size();
		temp += 4;
		temp += 2;
		temp += 2;
		temp += 8;
		temp += 4;
		
		return temp;
	}
}
