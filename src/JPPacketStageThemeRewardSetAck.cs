/*
 * Packet 15211 echoing world, theme and reward index as single bytes, then item id and item count
 * as 4-byte ints. Read mirrors Write field for field, decoding the ints with BitConverter.ToInt32.
 */
using System;

public class JPPacketStageThemeRewardSetAck : JPPacket
{
	public const short	g_Type	= 15211 ;
	public byte	m_World ;
	public byte	m_Theme ;
	public byte	m_RewardIndex ;
	public int	m_ItemTID ;
	public int	m_ItemCount ;
	public JPPacketStageThemeRewardSetAck()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		Write[iOffset] = m_World ;
		iOffset++ ;
		Write[iOffset] = m_Theme ;
		iOffset++ ;
		Write[iOffset] = m_RewardIndex ;
		iOffset++ ;
		MUtil.Write(Write,  m_ItemTID, iOffset ) ;
		iOffset += 4 ;
		MUtil.Write(Write,  m_ItemCount, iOffset ) ;
		iOffset += 4 ;
		return iOffset  ;
	}
	public void Set(JPPacketStageThemeRewardSetAck pIn)
	{
		base.Set(pIn);
		m_World = pIn.m_World ;
		m_Theme = pIn.m_Theme ;
		m_RewardIndex = pIn.m_RewardIndex ;
		m_ItemTID = pIn.m_ItemTID ;
		m_ItemCount = pIn.m_ItemCount ;
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		iOffset += base.Read(Read, iOffset) ;
		m_World = Read[iOffset] ;
		iOffset++ ;
		m_Theme = Read[iOffset] ;
		iOffset++ ;
		m_RewardIndex = Read[iOffset] ;
		iOffset++ ;
		m_ItemTID = BitConverter.ToInt32( Read, iOffset ) ;
		iOffset += 4 ;
		m_ItemCount = BitConverter.ToInt32( Read, iOffset ) ;
		iOffset += 4 ;
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize++ ;
		iSize++ ;
		iSize++ ;
		// The body totals 1+1+1+4+4 = 11 bytes beyond the base, matching what Write emits.
		iSize += 4 ;
		iSize += 4 ;
		return iSize    ;
	}
}
