//***|Code Access v2.0|***
using System;

/// <summary>
/// Request body is 50 four-byte IDs with no count field; unused slots are still written and read,
/// so the body is always 200 bytes.
/// </summary>
public class JPPacketEquipmentDismantleReq : JPPacket {

        /// <summary>
		///  CLIENT -> SERVER
		///  장비 분해 요청
        /// </summary>
	public const short g_Type 												= 19630;
	public int[] m_UID = new int [50];										// 분해할 장비의 고유 ID

    public JPPacketEquipmentDismantleReq()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		int i = 0;
		iOffset += base.Write( Write, iOffset );
		if (m_UID == null)
		{
			m_UID = new int[50];
		}
		for( i=0; i< 50; i++  )
		{
			// Each ID takes four bytes, so slot i lands at the body start plus 4 × i.
			MUtil.Write( Write, m_UID[i], iOffset );
			iOffset += 4;
		}
		return iOffset;
	}
	
	public void Set( JPPacketEquipmentDismantleReq pIn ) {
		int i = 0;
		base.Set( pIn );
		if (m_UID == null)
		{
			m_UID = new int[50];
		}
		for( i=0; i< 50; i++  )
		{
			// Copies values into this packet's own array, so later changes to pIn.m_UID do not
			// show here; a source array shorter than 50 throws IndexOutOfRangeException.
			m_UID[i] = pIn.m_UID[i];
		}
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		int i = 0;
		iOffset += base.Read( Read, iOffset );
		if (m_UID == null)
		{
			m_UID = new int[50];
		}
		for( i=0; i< 50; i++  )
		{
			m_UID[i] = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		}
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		// 200 is 50 IDs × 4 bytes; it must change along with the loop count in Write and Read.
		iSize += 200;
		return iSize;
	}
}
