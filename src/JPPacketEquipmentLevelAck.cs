//***|Code Access v2.0|***

public class JPPacketEquipmentLevelAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  장비 강화 완료
        /// </summary>
	public const short g_Type 												= 19621;

    public JPPacketEquipmentLevelAck()
    {
	}

	/// <summary>
	/// Empty reply: the packet is only the base header, and Size below equals base.Size().
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Only the base part is copied, as there are no fields.
	/// </summary>
	public void Set( JPPacketEquipmentLevelAck pIn ) {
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
