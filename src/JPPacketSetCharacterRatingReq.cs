/*
 * Packet 15110 whose body is a 4-byte int character id followed by a one-byte rating, 5 bytes in
 * all; Read and Write keep that order and Size adds 4 then 1.
 */
using System;

public class JPPacketSetCharacterRatingReq : JPPacket
{
	public const short	g_Type	= 15110 ;
	public int	m_CharTID ;
	public byte	m_Rating ;
	public JPPacketSetCharacterRatingReq()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		MUtil.Write(Write,  m_CharTID, iOffset ) ;
		iOffset += 4 ;
		// The rating goes out as a raw byte, so only values 0–255 can be sent.
		Write[iOffset] = m_Rating ;
		iOffset++ ;
		return iOffset  ;
	}
	public void Set(JPPacketSetCharacterRatingReq pIn)
	{
		base.Set(pIn);
		m_CharTID = pIn.m_CharTID ;
		m_Rating = pIn.m_Rating ;
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		iOffset += base.Read(Read, iOffset) ;
		m_CharTID = BitConverter.ToInt32( Read, iOffset ) ;
		iOffset += 4 ;
		m_Rating = Read[iOffset] ;
		iOffset++ ;
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize += 4 ;
		iSize++ ;
		return iSize    ;
	}
}
