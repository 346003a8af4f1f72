/// <summary>
/// Defines no fields beyond JPPacket, so every method forwards to the base, and g_Type is 17341.
/// </summary>
public class JPPacketRecommendGuildAck : JPPacket
{
	public const short g_Type = (short)17341;
	public JPPacketRecommendGuildAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		// The returned offset is the input plus base.Write's result, since nothing follows the
		// base.
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}
	
	public void Set(JPPacketRecommendGuildAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		return iSize;
	}

}
