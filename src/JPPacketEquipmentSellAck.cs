//***|Code Access v2.0|***

public class JPPacketEquipmentSellAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  아이템 판매 완료
        /// </summary>
	public const short g_Type 												= 19611;

    public JPPacketEquipmentSellAck()
    {
	}

	/// <summary>
	/// No payload follows the base header; the offset returned marks where the base output ends.
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Nothing to copy but the base.
	/// </summary>
	public void Set( JPPacketEquipmentSellAck pIn ) {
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
