//***|Code Access v2.0|***

public class JPPacketSkillPointRechargeReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  즉시 스킬 포인트를 충전한다.
        /// </summary>
	public const short g_Type 												= 19402;

    public JPPacketSkillPointRechargeReq()
    {
	}

	/// <summary>
	/// The request has no body; the bytes are only the base header, and Size below equals
	/// base.Size().
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Set has no fields of its own to copy, only the base.
	/// </summary>
	public void Set( JPPacketSkillPointRechargeReq pIn ) {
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
