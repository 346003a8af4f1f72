//***|Code Access v2.0|***

public class JPPacketSkillPointRechargeAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  즉시 스킬 포인트를 충전한다.
        /// </summary>
	public const short g_Type 												= 19403;

    public JPPacketSkillPointRechargeAck()
    {
	}

	/// <summary>
	/// The reply carries no fields, so Write, Read and Size only pass through to the base and its
	/// header is the whole packet.
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Only base state is copied.
	/// </summary>
	public void Set( JPPacketSkillPointRechargeAck pIn ) {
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
