//***|Code Access v2.0|***
using System;

/// <summary>
/// Skill-level request: a character table ID and a skill slot index, four bytes each, in that
/// order.
/// </summary>
public class JPPacketCharacterSkillLevelReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 스킬 레벨 변경 요청
        /// </summary>
	public const short g_Type 												= 19540;
	public int m_CharacterTID;												// 변경할 캐릭터의 테이블 ID
	public int m_Index;														// 변경할 스킬의 인덱스 0 ~ 6 까지 덱에 들어갈 최대 수

    public JPPacketCharacterSkillLevelReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		// The index is sent as is. The 0 to 6 range noted on the field is not checked here.
		MUtil.Write( Write, m_Index, iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketCharacterSkillLevelReq pIn ) {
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
		iSize += 4;
		return iSize;
	}
}
