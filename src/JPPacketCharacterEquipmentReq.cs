//***|Code Access v2.0|***
using System;

/// <summary>
/// Equip-change request: character table ID, slot index and inventory UID, four bytes each, in that
/// order.
/// </summary>
public class JPPacketCharacterEquipmentReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 장비 착용 변경 요청
        /// </summary>
	public const short g_Type 												= 19560;
	public int m_CharacterTID;												// 변경할 캐릭터의 테이블 ID
	public int m_Index;														// 변경할 착용 장비의 인덱스 0 ~ 6 무기 방어구 마법구 장화 목걸이 팔찌 반지
	public int m_EquipmentUID;												// 변경할 장비의 인벤토리 고유 ID, 0일 경우 장비 해제

    public JPPacketCharacterEquipmentReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		MUtil.Write( Write, m_Index, iOffset );
		iOffset += 4;
		// Sending a UID of 0 means unequip the slot, per the field note, so 0 cannot stand for a
		// real item here.
		MUtil.Write( Write, m_EquipmentUID, iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketCharacterEquipmentReq pIn ) {
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
		m_Index = pIn.m_Index;
		m_EquipmentUID = pIn.m_EquipmentUID;
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			m_Index = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			m_EquipmentUID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		return iOffset;
	}
	
	/// <summary>
	/// 12 bytes after the header, three ints.
	/// </summary>
	public override int Size() {
		int iSize = base.Size();
		iSize += 4;
		iSize += 4;
		iSize += 4;
		return iSize;
	}
}
