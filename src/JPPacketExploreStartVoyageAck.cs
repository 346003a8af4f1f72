/*
 * Answers a voyage start after the JPPacket header with ship UID (4 bytes), area type (2), hour
 * type (2), friend account UID (8), reward type (4) and reward quantity (4). Write and Read walk
 * that order and Size sums the same widths to 24 bytes. Set copies every field from another
 * instance.
 */
using System;

public class JPPacketExploreStartVoyageAck : JPPacket
{
	
	public const short g_Type = 17771;
	public Int32 m_ShipUID;
	public Int16 m_AreaType;
	public Int16 m_HourType;
	/// <summary>
	/// The 8-byte field; Write, Read and Size each step 8 for it.
	/// </summary>
	public Int64 m_FriendAccountUID;
	public Int32 m_RewardType;
	public Int32 m_RewardQuantity;
	
	public JPPacketExploreStartVoyageAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		MUtil.Write(Write, m_AreaType, iOffset); iOffset += 2;
		MUtil.Write(Write, m_HourType, iOffset); iOffset += 2;
		// Lands at header + 8, after the 4-byte UID and the two 2-byte fields.
		MUtil.Write(Write, m_FriendAccountUID, iOffset); iOffset += 8;
		MUtil.Write(Write, m_RewardType, iOffset); iOffset += 4;
		MUtil.Write(Write, m_RewardQuantity, iOffset); iOffset += 4;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreStartVoyageAck pIn)
	{
		base.Set(pIn);
		m_ShipUID = pIn.m_ShipUID;
		m_AreaType = pIn.m_AreaType;
		m_HourType = pIn.m_HourType;
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_RewardType = pIn.m_RewardType;
		m_RewardQuantity = pIn.m_RewardQuantity;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_AreaType = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		m_HourType = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset); iOffset += 8;
		m_RewardType = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_RewardQuantity = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		// 4 + 2 + 2 + 8 + 4 + 4 = 24 bytes past the header.
		int temp = base.Size();
		temp += 4;
		temp += 2;
		temp += 2;
		temp += 8;
		temp += 4;
		temp += 4;
		
		return temp;
	}
}
