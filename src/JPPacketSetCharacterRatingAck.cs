/*
 * Packet 15111 whose body is one 4-byte float rating after the base fields; Write uses
 * MUtil.Write, Read uses BitConverter.ToSingle, and Size adds 4.
 */
using System;

public class JPPacketSetCharacterRatingAck : JPPacket
{
	public const short	g_Type	= 15111 ;
	public float	m_Rating ;
	public JPPacketSetCharacterRatingAck()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		MUtil.Write(Write,  m_Rating, iOffset ) ;
		iOffset += 4 ;
		return iOffset  ;
	}
	public void Set(JPPacketSetCharacterRatingAck pIn)
	{
		base.Set(pIn);
		m_Rating = pIn.m_Rating ;
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		iOffset += base.Read(Read, iOffset) ;
		m_Rating = BitConverter.ToSingle( Read, iOffset ) ;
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
