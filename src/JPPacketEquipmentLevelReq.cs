//***|Code Access v2.0|***
using System;

/// <summary>
/// Request body: character table ID, target ID, then 50 item records, in that order in Write, Read,
/// Set and Size.
/// </summary>
public class JPPacketEquipmentLevelReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  장비 강화 요청
        /// </summary>
	public const short g_Type 												= 19620;
	public int m_CharacterTID;												// 착용 중인 캐릭터의 고유 ID, 0이면 착용중이지 않음
	public int m_Target;													// 강화할 장비의 고유 ID
	/// <summary>
	/// Always 50 slots: the loops in Write, Read and Set use the literal 50, so an array shorter
	/// than 50 throws IndexOutOfRangeException.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];				// 소모할 재료 아이템, 골드 OR 슬롯 수치 가변

    public JPPacketEquipmentLevelReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		int i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		MUtil.Write( Write, m_Target, iOffset );
		iOffset += 4;
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		// All 50 records are written even when fewer are in use, so the packet length stays fixed
		// for a given record size.
		for( i=0; i< 50; i++  )
		{
			m_Data[i].Write( Write, iOffset );
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public void Set( JPPacketEquipmentLevelReq pIn ) {
		int i = 0;
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
		m_Target = pIn.m_Target;
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for( i=0; i< 50; i++  )
		{
			// Each record copies through its own Set, and the target array stays this packet's
			// own.
			m_Data[i].Set( pIn.m_Data[i] );
		}
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		int i = 0;
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			m_Target = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		for( i=0; i< 50; i++  )
		{
			// Each record reads in place; its return value is ignored and the offset moves by
			// Size, which must equal what it consumed.
			m_Data[i].Read( Read, iOffset );
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		iSize += 4;
		iSize += 4;
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		// Base size plus 8 for the two ints plus 50 times slot 0's size; with 16-byte records that
		// gives base plus 808, correct only while all records share one size.
		iSize += m_Data[0].Size()*50;
		return iSize;
	}
}
