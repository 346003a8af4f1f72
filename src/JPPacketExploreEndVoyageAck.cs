/*
 * Carries a ship UID, a data count and a fixed block of 50 item entries after the JPPacket header.
 * Write and Read walk the same order and always process all 50 entries, and Size assumes every
 * entry has the size of the first. Set copies scalars and then each entry through its own Set.
 */
using System;

public class JPPacketExploreEndVoyageAck : JPPacket
{
	
	public const short g_Type = 17781;
	public Int32 m_ShipUID;
	public Int16 m_DataCount;
	/// <summary>
	/// Length 50 is the wire layout; Write, Read, Set and Size all hard-code that count.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];
	
	public JPPacketExploreEndVoyageAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		MUtil.Write(Write, m_DataCount, iOffset); iOffset += 2;
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		// The loop ignores m_DataCount, so unused entries are still sent.
		for (i = 0; i < 50; ++i)
		{
			m_Data[i].Write(Write, iOffset);iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreEndVoyageAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_ShipUID = pIn.m_ShipUID;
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
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_DataCount = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		if (null == m_Data)	m_Data = new ITEM_BASE_DATA[50];
		// Each entry advances the offset by its own Size(), keeping later entries aligned with how
		// Write placed them.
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
		if (null == m_Data) m_Data = new ITEM_BASE_DATA[50];
		// Header plus 4 + 2 bytes, plus 50 times entry 0's size; calling Size also allocates
		// m_Data if it was null.
		temp += (((ITEM_BASE_DATA)m_Data[0]).Size() * 50);
		
		return temp;
	}
}
