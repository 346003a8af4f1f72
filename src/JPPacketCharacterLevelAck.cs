//***|Code Access v2.0|***

public class JPPacketCharacterLevelAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  캐릭터 강화 완료
        /// </summary>
	public const short g_Type 												= 19511;

    public JPPacketCharacterLevelAck()
    {
	}

	/// <summary>
	/// Reply with an empty body; the bytes are only the base header, so Size below equals
	/// base.Size().
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Only base state exists to copy.
	/// </summary>
	public void Set( JPPacketCharacterLevelAck pIn ) {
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
