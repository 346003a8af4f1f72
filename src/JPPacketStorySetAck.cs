/// <summary>
/// Packet 15301 whose body is an in-progress byte, a rotation byte and a fixed 4-byte m_Clear
/// array, 6 bytes in all. Each method recreates m_Clear as 4 zeros when it is null.
/// </summary>
public class JPPacketStorySetAck : JPPacket
{
	public const short	g_Type	= 15301 ;
	public byte	m_InProgress ;
	public byte	m_Rotation ;
	public byte[]	m_Clear	= new byte[4];
	public JPPacketStorySetAck()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset) ;
		Write[iOffset] = m_InProgress ;
		iOffset++ ;
		Write[iOffset] = m_Rotation ;
		iOffset++ ;
		if ( m_Clear == null )
		{
			m_Clear = new byte[4];
		}
		for ( i = 0; i < 4; i++ )
		{
			// Exactly 4 bytes are sent, so only the first 4 entries of m_Clear go out.
			Write[iOffset] = m_Clear[i];
			iOffset++;
		}
		return iOffset  ;
	}
	public void Set(JPPacketStorySetAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_InProgress = pIn.m_InProgress ;
		m_Rotation = pIn.m_Rotation ;
		if ( m_Clear == null )
		{
			m_Clear = new byte[4];
		}
		for ( i = 0; i < 4; i++ )
		{
			// pIn.m_Clear has to hold at least 4 entries.
			m_Clear[i] = pIn.m_Clear[i];
		}
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset) ;
		m_InProgress = Read[iOffset] ;
		iOffset++ ;
		m_Rotation = Read[iOffset] ;
		iOffset++ ;
		if ( m_Clear == null )
		{
			m_Clear = new byte[4];
		}
		for ( i = 0; i < 4; i++ )
		{
			// Read fills the existing array in place instead of replacing it.
			m_Clear[i] = Read[iOffset];
			iOffset++;
		}
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize++ ;
		iSize++ ;
		iSize += 4 ;
		return iSize    ;
	}
}
