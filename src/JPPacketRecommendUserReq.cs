/// <summary>
/// Defines no fields beyond JPPacket, so every method forwards to the base, and g_Type is 17490.
/// </summary>
public class JPPacketRecommendUserReq : JPPacket
{
	public const short g_Type = (short)17490;
	public JPPacketRecommendUserReq() 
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
	
	public void Set(JPPacketRecommendUserReq pIn)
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
