//***|Code Access v2.0|***

/// <summary>
/// Requirement-unlock reply with no payload beyond the base header.
/// </summary>
public class JPPacketCharacterRequirementAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  캐릭터 조건 개방 상태 변경 완료
        /// </summary>
	public const short g_Type 												= 19551;

    public JPPacketCharacterRequirementAck()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	public void Set( JPPacketCharacterRequirementAck pIn ) {
		base.Set( pIn );
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		return iSize;
	}
}
