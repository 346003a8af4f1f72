//***|Code Access v2.0|***

public class JPPacketCharacterDataReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  캐릭터 목록 데이터 요청
        /// </summary>
	public const short g_Type 												= 19500;

    public JPPacketCharacterDataReq()
    {
	}

	/// <summary>
	/// The request has no fields of its own, so the bytes sent are only what the base writes, and
	/// Size below equals base.Size().
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Nothing to copy beyond the base state.
	/// </summary>
	public void Set( JPPacketCharacterDataReq pIn ) {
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
