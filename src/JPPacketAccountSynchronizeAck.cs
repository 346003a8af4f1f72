/// <summary>
/// Packet 15401 whose body is an account id in a fixed 64-byte string slot after the base fields;
/// Write and Read advance by 64 whatever the id's length, and Size adds the same 64.
/// </summary>
public class JPPacketAccountSynchronizeAck : JPPacket
{
	public const short	g_Type	= 15401 ;
	public string	m_AccountID ;
	public JPPacketAccountSynchronizeAck()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset) ;
		MUtil.WriteString( Write, m_AccountID, iOffset, 64 ) ;
		iOffset += 64 ;
		return iOffset  ;
	}
	public void Set(JPPacketAccountSynchronizeAck pIn)
	{
		base.Set(pIn);
		m_AccountID = pIn.m_AccountID ;
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		iOffset += base.Read(Read, iOffset) ;
		m_AccountID = MUtil.ReadString( Read, iOffset, 64 ) ;
		iOffset += 64 ;
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		iSize += 64 ;
		return iSize    ;
	}
}
