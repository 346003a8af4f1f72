//***|Code Access v2.0|***

public class JPPacketCharacterGradeAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  캐릭터 한계초월 완료
        /// </summary>
	public const short g_Type 												= 19521;

    public JPPacketCharacterGradeAck()
    {
	}

	/// <summary>
	/// No body follows the base header; the returned offset is the point where the base output
	/// ends.
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Only base state is copied, since this reply defines no fields.
	/// </summary>
	public void Set( JPPacketCharacterGradeAck pIn ) {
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
