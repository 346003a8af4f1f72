//***|Code Access v2.0|***
using System;

/// <summary>
/// Server-to-client reply of four fields, 13 bytes after the base header: an int, one raw byte,
/// then two ints, in that order in Write, Read and Size.
/// </summary>
public class JPPacketEquipmentMagicalAck : JPPacket {

        /// <summary>
		///  SERVER -> CLIENT
		///  장비 마법부여 완료
        /// </summary>
	public const short g_Type 												= 19641;
	public int m_OptionIndex;												// 변경된 옵션 Index
	public byte m_OptionType;												// 마법 부여 결과
	public int m_OptionBase;												// 마법 부여 결과 기초전투력 증감
	public int m_OptionExpand;												// 마법 부여 결과 확장전투력 증감

    public JPPacketEquipmentMagicalAck()
    {
	}

	public override int Write( byte[] Write, int iOffset ) {
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_OptionIndex, iOffset );
		iOffset += 4;
		// The type is a single byte stored directly into the buffer with no helper, so an offset
		// at or past the buffer end throws IndexOutOfRangeException.
		Write[iOffset] = m_OptionType;
		iOffset += 1;
		MUtil.Write( Write, m_OptionBase, iOffset );
		iOffset += 4;
		// If the body starts at offset 10, the fields occupy 10–13, 14, 15–18 and 19–22, and the
		// method returns 23.
		MUtil.Write( Write, m_OptionExpand, iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public void Set( JPPacketEquipmentMagicalAck pIn ) {
		base.Set( pIn );
		m_OptionIndex = pIn.m_OptionIndex;
		m_OptionType = pIn.m_OptionType;
		m_OptionBase = pIn.m_OptionBase;
		m_OptionExpand = pIn.m_OptionExpand;
	}
	
	public override int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
			m_OptionIndex = (int)BitConverter.ToInt32( Read, iOffset );
			iOffset += 4;
		// Read back as one raw byte at the same position Write used; the two ints after it start
		// one byte later, not on a four-byte step.
		m_OptionType = Read[iOffset];
		iOffset += 1;
		m_OptionBase = (int)BitConverter.ToInt32( Read, iOffset );
		iOffset += 4;
		m_OptionExpand = (int)BitConverter.ToInt32( Read, iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size() {
		int iSize = base.Size();
		iSize += 4;
		iSize += 1;
		iSize += 4;
		// Body size is 4 + 1 + 4 + 4 = 13 bytes.
		iSize += 4;
		return iSize;
	}
}
