//***|Code Access v2.0|***

public class JPPacketCharacterEquipmentAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  캐릭터 장비 착용 변경 완료
        /// </summary>
	public const short g_Type 												= 19561;

    public JPPacketCharacterEquipmentAck()
    {
	}

	/// <summary>
	/// Empty acknowledgement: Write, Read and Size defer wholly to the base, so the packet is only
	/// the base header under this type.
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Set copies only base state, as there are no fields here.
	/// </summary>
	public void Set( JPPacketCharacterEquipmentAck pIn ) {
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
