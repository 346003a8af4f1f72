/// <summary>
/// Packet 15300 whose body is one story byte right after the base fields; Size adds 1 to the base
/// size.
/// </summary>
public class JPPacketStorySetReq : JPPacket
{
	public const short	g_Type	= 15300 ;
	public byte	m_Story ;
	public JPPacketStorySetReq()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		Write[iOffset] = m_Story ;
		iOffset++ ;
		return iOffset  ;
	}
	public void Set(JPPacketStorySetReq pIn)
	{
		base.Set(pIn);
		m_Story = pIn.m_Story ;
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		iOffset += base.Read(Read, iOffset) ;
		m_Story = Read[iOffset] ;
		iOffset++ ;
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize++ ;
		return iSize    ;
	}
}
