/*
 * Packet 15100 whose body is one 4-byte int character id after the base fields; Write encodes it
 * with MUtil.Write, Read decodes it with BitConverter.ToInt32, and Size adds 4.
 */
using System;

public class JPPacketGetCharacterRatingReq : JPPacket
{
	public const short	g_Type	= 15100 ;
	public int	m_CharTID ;
	public JPPacketGetCharacterRatingReq()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		MUtil.Write(Write,  m_CharTID, iOffset ) ;
		iOffset += 4 ;
		return iOffset  ;
	}
	public void Set(JPPacketGetCharacterRatingReq pIn)
	{
		base.Set(pIn);
		m_CharTID = pIn.m_CharTID ;
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		iOffset += base.Read(Read, iOffset) ;
		m_CharTID = BitConverter.ToInt32( Read, iOffset ) ;
		iOffset += 4 ;
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize += 4 ;
		return iSize    ;
	}
}
