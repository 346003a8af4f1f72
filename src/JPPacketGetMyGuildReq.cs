/// <summary>
/// Sends no payload beyond the JPPacket base; every method only delegates to the base, and g_Type
/// is 17350.
/// </summary>
public class JPPacketGetMyGuildReq : JPPacket
{
	public const short g_Type = (short)17350;
	public JPPacketGetMyGuildReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		// The result is the input offset plus whatever base.Write returns.
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}
	
	public void Set(JPPacketGetMyGuildReq pIn)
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
