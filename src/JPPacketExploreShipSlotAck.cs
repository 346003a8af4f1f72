/// <summary>
/// Empty body: Write, Read and Size only delegate to JPPacket, so the message is the base header
/// tagged with type id 17791, and Set copies only base state.
/// </summary>
public class JPPacketExploreShipSlotAck : JPPacket
{
	
	public const short g_Type = 17791;
	
	public JPPacketExploreShipSlotAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreShipSlotAck pIn)
	{
		base.Set(pIn);
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		
		return temp;
	}
}
