//***|Code Access v2.0|***
using System;

/// <summary>
/// Client-to-server request whose body is one four-byte character table ID placed right after the
/// base header.
/// </summary>
public class JPPacketCharacterGradeReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 한계초월 요청
        /// </summary>
	public const short g_Type 												= 19520;
	public int m_CharacterTID;												// 한계 초월할 캐릭터의 테이블 ID

    public JPPacketCharacterGradeReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		// Advance by the four bytes of the int just written; Read must take the same four bytes
		// from the same place.
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketCharacterGradeReq pIn ) {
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
		// The body is a single int, so the total is base size plus 4.
		iSize += 4;
		return iSize;
	}
}
