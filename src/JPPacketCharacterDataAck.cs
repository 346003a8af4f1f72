//***|Code Access v2.0|***
using System;

/// <summary>
/// Server-to-client reply laid out as the base header, a two-byte m_DataCount, then all 40
/// character records in index order.
/// </summary>
public class JPPacketCharacterDataAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  캐릭터 목록 데이터 응답
        /// </summary>
	public const short g_Type 												= 19501;
	public short m_DataCount;												// 전송되는 데이터 수
	/// <summary>
	/// Write, Read and Set each walk exactly 40 slots whatever m_DataCount holds, so an array
	/// shorter than 40 throws IndexOutOfRangeException.
	/// </summary>
	public DB_CHARACTER_DATA[] m_Data = new DB_CHARACTER_DATA[40];			// 캐릭터 정보 배열

    public JPPacketCharacterDataAck()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		int i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_DataCount, iOffset );
		iOffset += 2;
		if (m_Data == null)
		{
			m_Data = new DB_CHARACTER_DATA[40];
		}
		for( i=0; i< 40; i++  )
		{
			m_Data[i].Write( Write, iOffset );
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public void Set( JPPacketCharacterDataAck pIn ) {
		int i = 0;
		base.Set( pIn );
		m_DataCount = pIn.m_DataCount;
		if (m_Data == null)
		{
			m_Data = new DB_CHARACTER_DATA[40];
		}
		for( i=0; i< 40; i++  )
		{
			m_Data[i].Set( pIn.m_Data[i] );
		}
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		int i = 0;
		iOffset += base.Read( Read, iOffset );
			// The count is stored as read, even when it is negative or above 40; it does not limit
			// the loop below.
			m_DataCount = (short)BitConverter.ToInt16( Read, iOffset );
			iOffset += 2;
		if (m_Data == null)
		{
			m_Data = new DB_CHARACTER_DATA[40];
		}
		for( i=0; i< 40; i++  )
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
			m_Data = new DB_CHARACTER_DATA[40];
		}
		// Takes slot 0's size for all 40 slots, so it matches Write only while every record
		// reports the same size; at 24 bytes each this adds 960.
		iSize += m_Data[0].Size()*40;
		return iSize;
	}
}
