//***|Code Access v2.0|***

public class JPPacketEquipmentCancelAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  장비 마법부여 취소 완료
        /// </summary>
	public const short g_Type 												= 19651;

    public JPPacketEquipmentCancelAck()
    {
	}

	/// <summary>
	/// Acknowledgement with no payload; its bytes are only the base header, so the offset returned
	/// is where the base stops.
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// No fields to copy beyond the base.
	/// </summary>
	public void Set( JPPacketEquipmentCancelAck pIn ) {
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
