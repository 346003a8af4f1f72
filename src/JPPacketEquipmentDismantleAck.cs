//***|Code Access v2.0|***
using System;

/// <summary>
/// Server-to-client reply laid out as the base header, a two-byte m_DataCount, then all 50 item
/// records in index order.
/// </summary>
public class JPPacketEquipmentDismantleAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  장비 분해 완료
        /// </summary>
	public const short g_Type 												= 19631;
	public short m_DataCount;												// 전송되는 데이터 수
	/// <summary>
	/// Write, Read and Set each walk exactly 50 slots whatever m_DataCount holds, so a shorter
	/// array throws IndexOutOfRangeException.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];				// 획득 아이템 배열

    public JPPacketEquipmentDismantleAck()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		int i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_DataCount, iOffset );
		iOffset += 2;
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for( i=0; i< 50; i++  )
		{
			m_Data[i].Write( Write, iOffset );
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public void Set( JPPacketEquipmentDismantleAck pIn ) {
		int i = 0;
		base.Set( pIn );
		m_DataCount = pIn.m_DataCount;
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for( i=0; i< 50; i++  )
		{
			m_Data[i].Set( pIn.m_Data[i] );
		}
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		int i = 0;
		iOffset += base.Read( Read, iOffset );
			// The count is kept as read, even if it is negative or above 50; the loop below still
			// reads all 50 records.
			m_DataCount = (short)BitConverter.ToInt16( Read, iOffset );
			iOffset += 2;
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for( i=0; i< 50; i++  )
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
			m_Data = new ITEM_BASE_DATA[50];
		}
		// Takes slot 0's size for all 50 slots, so it agrees with Write only while every record
		// reports the same size; at 16 bytes each this adds 800.
		iSize += m_Data[0].Size()*50;
		return iSize;
	}
}
