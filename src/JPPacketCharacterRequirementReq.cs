//***|Code Access v2.0|***
using System;

/// <summary>
/// Request body: two ints, the character table ID then m_Index, eight bytes in all after the base
/// header.
/// </summary>
public class JPPacketCharacterRequirementReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 조건 개방 상태 변경 요청
        /// </summary>
	public const short g_Type 												= 19550;
	public int m_CharacterTID;												// 변경할 캐릭터의 테이블 ID
	public int m_Index;														// 개방할 경우 Index 값

    public JPPacketCharacterRequirementReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		// m_Index sits four bytes after the character ID; Read takes the two back in this order,
		// so swapping them here breaks decoding.
		MUtil.Write( Write, m_Index, iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketCharacterRequirementReq pIn ) {
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
		m_Index = pIn.m_Index;
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
			m_Index = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		iSize += 4;
		// Two four-byte ints, so the body adds 8 to the base size.
		iSize += 4;
		return iSize;
	}
}
