/// <summary>
/// Adds no fields of its own, so writing, reading, copying and sizing all reduce to the JPPacket
/// base; g_Type is 17461.
/// </summary>
public class JPPacketCancelJoinGuildAck : JPPacket
{
	public const short g_Type = (short)17461;
	public JPPacketCancelJoinGuildAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		// Returns the input offset plus base.Write's result, because no bytes of its own follow.
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}
	
	public void Set(JPPacketCancelJoinGuildAck pIn)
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
