//***|Code Access v2.0|***

public class JPPacketCharacterSkillLevelAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  캐릭터 스킬 레벨 변경 완료
        /// </summary>
	public const short g_Type 												= 19541;

    public JPPacketCharacterSkillLevelAck()
    {
	}

	/// <summary>
	/// No body: Write, Read and Size pass straight through to the base.
	/// </summary>
	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );

		return iOffset;
	}
	
	/// <summary>
	/// Only base state is copied, as the class has no fields.
	/// </summary>
	public void Set( JPPacketCharacterSkillLevelAck pIn ) {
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
