/// <summary>
/// Packet 15400 carrying login info followed by single-byte service and device codes; Read and
/// Write walk that layout in the same order and return the offset just past it.
/// </summary>
public class JPPacketAccountSynchronizeReq : JPPacket
{
	public const short	g_Type	= 15400 ;
	public LOGIN_INFO	m_LoginInfo ;
	public byte	m_ServiceType ;
	public byte	m_DeviceType ;
	public JPPacketAccountSynchronizeReq()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		// The offset moves by m_LoginInfo.Size() rather than by anything LOGIN_INFO.Write returns,
		// so that Size has to equal the bytes LOGIN_INFO writes and reads.
		m_LoginInfo.Write(Write, iOffset);
		iOffset += m_LoginInfo.Size();
		Write[iOffset] = m_ServiceType ;
		iOffset++ ;
		Write[iOffset] = m_DeviceType ;
		iOffset++ ;
		return iOffset  ;
	}
	public void Set(JPPacketAccountSynchronizeReq pIn)
	{
		base.Set(pIn);
		m_LoginInfo.Set(pIn.m_LoginInfo);
		m_ServiceType = pIn.m_ServiceType ;
		m_DeviceType = pIn.m_DeviceType ;
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		iOffset += base.Read(Read, iOffset) ;
		m_LoginInfo.Read(Read, iOffset);
		iOffset += m_LoginInfo.Size();
		m_ServiceType = Read[iOffset] ;
		iOffset++ ;
		m_DeviceType = Read[iOffset] ;
		iOffset++ ;
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize += m_LoginInfo.Size();
		iSize++ ;
		iSize++ ;
		return iSize    ;
	}
}
