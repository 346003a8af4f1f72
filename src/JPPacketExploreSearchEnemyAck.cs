/*
 * Describes a found opponent: ship UID, a nickname in a fixed 64-byte slot, level, a leader slot,
 * five defense slots, a friend slot, reward type and expected quantity. Write and Read walk these
 * in one order, with each character slot advancing the offset by its own Size(). Size adds the
 * fixed widths (4 + 64 + 4 + 4 + 4 = 80 bytes) to the slot sizes, counting the defense block as
 * five times slot 0's size. Set copies scalars and the nickname directly and copies slots through
 * their own Set.
 */
using System;

public class JPPacketExploreSearchEnemyAck : JPPacket
{
	
	public const short g_Type = 17741;

	public Int32 m_ShipUID;
	/// <summary>
	/// Occupies 64 bytes on the wire regardless of the string's length, so the offsets of later
	/// fields never depend on it.
	/// </summary>
	public string m_NickName;
	public Int32 m_Level;
	public DB_CHARACTER_DATA m_LeaderSlot;
	/// <summary>
	/// Five slots on the wire; every loop here hard-codes 5.
	/// </summary>
	public DB_CHARACTER_DATA[] m_DefenseSlot = new DB_CHARACTER_DATA[5];
	public DB_CHARACTER_DATA m_FriendSlot;
	public Int32 m_RewardType;
	public Int32 m_ExpectedQuantity;
	
	public JPPacketExploreSearchEnemyAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		// The offset steps a full 64 after the string, matching the slot width passed to
		// WriteString.
		MUtil.WriteString(Write, m_NickName, iOffset, 64); iOffset += 64;
		MUtil.Write(Write, m_Level, iOffset); iOffset += 4;
		m_LeaderSlot.Write(Write, iOffset);iOffset += m_LeaderSlot.Size();
		if (null == m_DefenseSlot)	m_DefenseSlot = new DB_CHARACTER_DATA[5];
		for (i = 0; i < 5; ++i)
		{
			m_DefenseSlot[i].Write(Write, iOffset);iOffset += m_DefenseSlot[i].Size();
		}
		m_FriendSlot.Write(Write, iOffset);iOffset += m_FriendSlot.Size();
		MUtil.Write(Write, m_RewardType, iOffset); iOffset += 4;
		MUtil.Write(Write, m_ExpectedQuantity, iOffset); iOffset += 4;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreSearchEnemyAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_ShipUID = pIn.m_ShipUID;
		m_NickName = pIn.m_NickName;
		m_Level = pIn.m_Level;
		// Slots are copied through Set rather than by assignment, so this packet's slot data is
		// filled from pIn's.
		m_LeaderSlot.Set(pIn.m_LeaderSlot);
		if (null == m_DefenseSlot)	m_DefenseSlot = new DB_CHARACTER_DATA[5];
		for (i = 0; i < 5; ++i)
		{
			m_DefenseSlot[i].Set(pIn.m_DefenseSlot[i]);
		}
		m_FriendSlot.Set(pIn.m_FriendSlot);
		m_RewardType = pIn.m_RewardType;
		m_ExpectedQuantity = pIn.m_ExpectedQuantity;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset);
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_NickName = MUtil.ReadString(Read, iOffset, 64); iOffset += 64;
		m_Level = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		// The offset moves by the slot's Size() after its Read, so the slot's reported size must
		// equal what it consumes.
		m_LeaderSlot.Read(Read, iOffset);
		iOffset += m_LeaderSlot.Size();
		if (null == m_DefenseSlot)	m_DefenseSlot = new DB_CHARACTER_DATA[5];
		for (i = 0; i < 5; ++i)
		{
			m_DefenseSlot[i].Read(Read, iOffset);iOffset += m_DefenseSlot[i].Size();
		}
		m_FriendSlot.Read(Read, iOffset);
		iOffset += m_FriendSlot.Size();
		m_RewardType = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_ExpectedQuantity = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 4;
		temp += 64;
		temp += 4;
		temp += m_LeaderSlot.Size();
		if (null == m_DefenseSlot) m_DefenseSlot = new DB_CHARACTER_DATA[5];
		// Correct only while all five defense slots report the same size as slot 0.
		temp += (((DB_CHARACTER_DATA)m_DefenseSlot[0]).Size() * 5);
		temp += m_FriendSlot.Size();
		temp += 4;
		temp += 4;
		
		return temp;
	}
}
