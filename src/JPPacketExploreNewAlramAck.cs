/// <summary>
/// Sends one raw byte, m_New, after the JPPacket header; Write and Read copy it without conversion
/// and Size adds 1.
/// </summary>
public class JPPacketExploreNewAlramAck : JPPacket
{
	
	public const short g_Type = 17841;

	public byte m_New;
	
	public JPPacketExploreNewAlramAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		Write[iOffset] = m_New; iOffset++;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreNewAlramAck pIn)
	{
		base.Set(pIn);
		m_New = pIn.m_New;
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_New = Read[iOffset]; iOffset++;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 1;
		
		return temp;
	}
}
