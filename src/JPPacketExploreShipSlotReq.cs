/*
 * Carries a ship UID and five 4-byte slot values after the JPPacket header. Write and Read handle
 * the UID first, then the five slots in index order, and Size adds 4 + 20 bytes. Set copies the
 * slots element by element into this packet's own array.
 */
using System;

public class JPPacketExploreShipSlotReq : JPPacket
{
	
	public const short g_Type = 17790;

	public Int32 m_ShipUID;
	/// <summary>
	/// Five Int32 values on the wire; every loop here hard-codes 5.
	/// </summary>
	public Int32[] m_Slot = new Int32[5];
	
	public JPPacketExploreShipSlotReq()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_ShipUID, iOffset); iOffset += 4;
		if (null == m_Slot)	m_Slot = new Int32[5];
		for (i = 0; i < 5; ++i)
		{
			MUtil.Write(Write, m_Slot[i], iOffset); iOffset += 4;
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreShipSlotReq pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_ShipUID = pIn.m_ShipUID;
		if (null == m_Slot)	m_Slot = new Int32[5];
		for (i = 0; i < 5; ++i)
		{
			m_Slot[i] = pIn.m_Slot[i];
		}
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset);
		m_ShipUID = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		if (null == m_Slot)	m_Slot = new Int32[5];
		for (i = 0; i < 5; ++i)
		{
			m_Slot[i] = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		}
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 4;
		// 20 bytes is the five slots at 4 bytes each; changing the slot count means changing this
		// sum as well as the loops.
		temp += 20;
		
		return temp;
	}
}
