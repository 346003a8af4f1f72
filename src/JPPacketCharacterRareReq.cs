//***|Code Access v2.0|***
using System;

/// <summary>
/// Request body: a four-byte character table ID then one item record for the stone, in this order
/// everywhere.
/// </summary>
public class JPPacketCharacterRareReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 각성 요청
        /// </summary>
	public const short g_Type 												= 19530;
	public int m_CharacterTID;												// 각성할 캐릭터의 테이블 ID
	public ITEM_BASE_DATA m_EvolutionStone;									// 진화석의 Base Data

    public JPPacketCharacterRareReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset );
		iOffset += 4;
		m_EvolutionStone.Write( Write, iOffset );
		// Move past the stone record by its own Size, so the packet length follows that record's
		// length rather than a fixed number.
		iOffset += m_EvolutionStone.Size();
		return iOffset;
	}
	
	public void Set( JPPacketCharacterRareReq pIn ) {
		base.Set( pIn );
		m_CharacterTID = pIn.m_CharacterTID;
		// Copies through the record's Set instead of plain assignment.
		m_EvolutionStone.Set( pIn.m_EvolutionStone );
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_CharacterTID = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		// Return value of the record's Read is ignored; the offset advances by Size, which must
		// match the bytes it read.
		m_EvolutionStone.Read( Read, iOffset );
		iOffset += m_EvolutionStone.Size();
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		iSize += 4;
		iSize += m_EvolutionStone.Size();
		return iSize;
	}
}
