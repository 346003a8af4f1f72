/*
 * Packet 15011 carrying a 2-byte count followed by exactly 50 ITEM_BASE_DATA entries. Each method
 * recreates the array with 50 default entries when it is null, then handles all 50 slots.
 */
using System;

public class JPPacketMissionPackageReceiveAck : JPPacket
{
	public const short	g_Type	= 15011 ;
	public short	m_DataCount ;
	public ITEM_BASE_DATA[]	m_Data	= new ITEM_BASE_DATA[50];
	public JPPacketMissionPackageReceiveAck()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset) ;
		// The count is only a field; the loop below writes all 50 entries regardless of its value.
		MUtil.Write(Write,  m_DataCount, iOffset ) ;
		iOffset += 2 ;
		if ( m_Data == null )
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for ( i = 0; i < 50; i++ )
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset  ;
	}
	public void Set(JPPacketMissionPackageReceiveAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_DataCount = pIn.m_DataCount ;
		if ( m_Data == null )
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for ( i = 0; i < 50; i++ )
		{
			// pIn.m_Data has to hold at least 50 entries.
			m_Data[i].Set(pIn.m_Data[i]);
		}
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset) ;
		m_DataCount = BitConverter.ToInt16( Read, iOffset ) ;
		iOffset += 2 ;
		if ( m_Data == null )
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for ( i = 0; i < 50; i++ )
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize += 2 ;
		if ( m_Data == null )
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		// Fifty times the first entry's size, which matches Read and Write only while every entry
		// serializes to the same size.
		iSize += m_Data[0].Size() * 50;
		return iSize    ;
	}
}
