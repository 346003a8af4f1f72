/*
 * Carries a battle's outcome as a fixed-layout binary message: the JPPacket header, then battle
 * type, explore battle count, a one-byte result, a data count and 50 item entries. Write, Read and
 * Size share one field order and width list, so a change to one must be made in all three. Set
 * copies another instance field by field and entry by entry.
 */
using System;

public class JPPacketExploreEndBattleAck : JPPacket
{
	
	/// <summary>
	/// Message type id; the end-battle request in this document uses 17820.
	/// </summary>
	public const short g_Type = 17821;
	public Int32 m_BattleType;
	public Int16 m_ExploreBattleCount;
	public byte m_BattleResult;
	public Int16 m_DataCount;
	/// <summary>
	/// Always 50 entries on the wire; m_DataCount travels beside the array, but no loop here reads
	/// it.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];
	
	public JPPacketExploreEndBattleAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_BattleType, iOffset); iOffset += 4;
		MUtil.Write(Write, m_ExploreBattleCount, iOffset); iOffset += 2;
		Write[iOffset] = m_BattleResult; iOffset++;
		MUtil.Write(Write, m_DataCount, iOffset); iOffset += 2;
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		// All 50 entries are written whatever m_DataCount holds, so the message length never
		// varies.
		for (i = 0; i < 50; ++i)
		{
			m_Data[i].Write(Write, iOffset);iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreEndBattleAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_BattleType = pIn.m_BattleType;
		m_ExploreBattleCount = pIn.m_ExploreBattleCount;
		m_BattleResult = pIn.m_BattleResult;
		m_DataCount = pIn.m_DataCount;
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		for (i = 0; i < 50; ++i)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset);
		m_BattleType = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_ExploreBattleCount = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		m_BattleResult = Read[iOffset]; iOffset++;
		m_DataCount = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		// A null array is replaced by a fresh 50-entry one before the loop fills it from the
		// buffer.
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		for (i = 0; i < 50; ++i)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 4;
		temp += 2;
		temp += 1;
		temp += 2;
		if (null == m_Data) m_Data = new ITEM_BASE_DATA[50];
		// Multiplies entry 0's size by 50, which matches Write and Read only while every entry
		// reports the same Size().
		temp += (((ITEM_BASE_DATA)m_Data[0]).Size() * 50);
		
		return temp;
	}
}
