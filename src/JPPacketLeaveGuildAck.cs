/// <summary>
/// Adds nothing to the JPPacket base; all four methods delegate to it, and g_Type is 17391.
/// </summary>
public class JPPacketLeaveGuildAck : JPPacket
{
	public const short g_Type = (short)17391;
	public JPPacketLeaveGuildAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		// Returns the input offset plus base.Write's result, with no extra bytes.
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}
	
	public void Set(JPPacketLeaveGuildAck pIn)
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
