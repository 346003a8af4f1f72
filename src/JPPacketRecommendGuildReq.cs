/// <summary>
/// Defines no fields beyond JPPacket, so every method forwards to the base, and g_Type is 17340.
/// </summary>
public class JPPacketRecommendGuildReq : JPPacket
{
	public const short g_Type = (short)17340;
	public JPPacketRecommendGuildReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}
	
	public void Set(JPPacketRecommendGuildReq pIn)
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
		// Equals the base size exactly, because no fields are added.
		int iSize = base.Size();

		return iSize;
	}

}
