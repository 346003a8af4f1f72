//***|Code Access v2.0|***
using System;

/// <summary>
/// Enchant cancel request: wearer ID, target UID and the option index to cancel, four bytes each.
/// </summary>
public class JPPacketEquipmentCancelReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  장비 마법부여 취소 요청
        /// </summary>
	public const short g_Type 												= 19650;
	public int m_CharacterTID;												// 착용 중인 캐릭터의 고유 ID, 0이면 착용중이지 않음
	public int m_Target;													// 마법부여할 장비의 고유 ID
	public int m_OptionIndex;												// 확정 취소할 옵션 Index

    public JPPacketEquipmentCancelReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		// A wearer ID of 0 means unequipped. The fields follow the same order as the enchant
		// request.
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		MUtil.Write( Write, m_Target, iOffset );
		iOffset += 4;
		MUtil.Write( Write, m_OptionIndex, iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketEquipmentCancelReq pIn ) {
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
		m_Target = pIn.m_Target;
		m_OptionIndex = pIn.m_OptionIndex;
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			m_Target = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			m_OptionIndex = (int)BitConverter.ToInt32( Read, iOffset );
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
