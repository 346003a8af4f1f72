/// <summary>
/// Packet 15210 whose body is three single bytes, world, theme and reward index, in that order;
/// Write and Read return the offset just past them and Size adds 3.
/// </summary>
public class JPPacketStageThemeRewardSetReq : JPPacket
{
	public const short	g_Type	= 15210 ;
	public byte	m_World ;
	public byte	m_Theme ;
	public byte	m_RewardIndex ;
	public JPPacketStageThemeRewardSetReq()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		// Each value is stored as a raw byte, so each is limited to 0–255.
		Write[iOffset] = m_World ;
		iOffset++ ;
		Write[iOffset] = m_Theme ;
		iOffset++ ;
		Write[iOffset] = m_RewardIndex ;
		iOffset++ ;
		return iOffset  ;
	}
	public void Set(JPPacketStageThemeRewardSetReq pIn)
	{
		base.Set(pIn);
		m_World = pIn.m_World ;
		m_Theme = pIn.m_Theme ;
		m_RewardIndex = pIn.m_RewardIndex ;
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
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize++ ;
		iSize++ ;
		iSize++ ;
		return iSize    ;
	}
}
