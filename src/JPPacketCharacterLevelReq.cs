//***|Code Access v2.0|***
using System;

/// <summary>
/// Request body: a four-byte character table ID followed by one item record, in that same order in
/// Write, Read and Size.
/// </summary>
public class JPPacketCharacterLevelReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 강화 요청
        /// </summary>
	public const short g_Type 												= 19510;
	public int m_CharacterTID;												// 강화할 캐릭터 테이블 ID
	public ITEM_BASE_DATA m_Item;											// 강화에 사용할 아이템

    public JPPacketCharacterLevelReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		m_Item.Write( Write, iOffset );
		// Advance by the item's own Size so the returned offset stays right after the record,
		// whatever its length.
		iOffset += m_Item.Size();
		return iOffset;
	}
	
	public void Set( JPPacketCharacterLevelReq pIn ) {
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
		// Delegates to the record's own Set instead of assigning it, leaving the copy rules to
		// that type.
		m_Item.Set( pIn.m_Item );
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		// The record's Read return value is ignored; the offset moves by Size, which must equal
		// what the record consumed.
		m_Item.Read( Read, iOffset );
		iOffset += m_Item.Size();
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		iSize += 4;
		iSize += m_Item.Size();
		return iSize;
	}
}
