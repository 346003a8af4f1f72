//***|Code Access v2.0|***
using System;

/// <summary>
/// Server-to-client reply laid out as the base header, a two-byte m_DataCount, then all 200
/// equipment records in index order.
/// </summary>
public class JPPacketEquipmentDataAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  장비 정보 응답
        /// </summary>
	public const short g_Type 												= 19600;
	public short m_DataCount;												// 전송되는 데이터 수
	/// <summary>
	/// Write, Read and Set each loop over exactly 200 slots regardless of m_DataCount, so an array
	/// shorter than 200 throws IndexOutOfRangeException.
	/// </summary>
	public DB_EQUIPMENT_DATA[] m_Data = new DB_EQUIPMENT_DATA[200];			// 장비 정보 배열

    public JPPacketEquipmentDataAck()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		int i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_DataCount, iOffset );
		iOffset += 2;
		if (m_Data == null)
		{
			m_Data = new DB_EQUIPMENT_DATA[200];
		}
		// Every slot is written, including unused ones, so the packet length does not depend on
		// the count.
		for( i=0; i< 200; i++  )
		{
			m_Data[i].Write( Write, iOffset );
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public void Set( JPPacketEquipmentDataAck pIn ) {
		int i = 0;
		base.Set( pIn );
		m_DataCount = pIn.m_DataCount;
		if (m_Data == null)
		{
			m_Data = new DB_EQUIPMENT_DATA[200];
		}
		for( i=0; i< 200; i++  )
		{
			m_Data[i].Set( pIn.m_Data[i] );
		}
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		int i = 0;
		iOffset += base.Read( Read, iOffset );
			m_DataCount = (short)BitConverter.ToInt16( Read, iOffset );
			iOffset += 2;
		if (m_Data == null)
		{
			m_Data = new DB_EQUIPMENT_DATA[200];
		}
		for( i=0; i< 200; i++  )
		{
			m_Data[i].Read( Read, iOffset );
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		iSize += 2;
		if (m_Data == null)
		{
			m_Data = new DB_EQUIPMENT_DATA[200];
		}
		// Takes slot 0's size for all 200 slots, which matches Write only while all records share
		// one size; at 30 bytes each this adds 6000.
		iSize += m_Data[0].Size()*200;
		return iSize;
	}
}
