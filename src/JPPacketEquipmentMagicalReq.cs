//***|Code Access v2.0|***
using System;

/// <summary>
/// Request body: three ints, character table ID, target ID and magic type, 12 bytes after the base
/// header.
/// </summary>
public class JPPacketEquipmentMagicalReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  장비 마법부여 요청
        /// </summary>
	public const short g_Type 												= 19640;
	public int m_CharacterTID;												// 착용 중인 캐릭터의 고유 ID, 0이면 착용중이지 않음
	public int m_Target;													// 마법부여할 장비의 고유 ID
	public int m_MagicalType;												// 마법부여할 스탯 정보

    public JPPacketEquipmentMagicalReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		MUtil.Write( Write, m_Target, iOffset );
		iOffset += 4;
		// If the body starts at offset 8, the three ints sit at 8, 12 and 16, and the method
		// returns 20.
		MUtil.Write( Write, m_MagicalType, iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketEquipmentMagicalReq pIn ) {
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
		m_Target = pIn.m_Target;
		m_MagicalType = pIn.m_MagicalType;
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			m_Target = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			// Read takes the ints back in the same order Write put them; BitConverter throws if
			// fewer than four bytes remain at the offset.
			m_MagicalType = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		iSize += 4;
		iSize += 4;
		// Three ints at 4 bytes each, so the body adds 12 to the base size.
		iSize += 4;
		return iSize;
	}
}
