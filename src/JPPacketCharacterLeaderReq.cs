//***|Code Access v2.0|***
using System;

/// <summary>
/// Request body is a single four-byte character table ID after the base header; Write, Read and
/// Size all agree on that layout.
/// </summary>
public class JPPacketCharacterLeaderReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 대표 설정 변경 요청
        /// </summary>
	public const short g_Type 												= 19580;
	public int m_CharacterTID;												// 대표로 설정할 캐릭터의 테이블 ID

    public JPPacketCharacterLeaderReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		// Four bytes for the int; the returned offset points just past the ID, ready for any
		// following data.
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketCharacterLeaderReq pIn ) {
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		// One int field gives base size plus 4.
		iSize += 4;
		return iSize;
	}
}
