/// <summary>
/// A message with no fields of its own: Write, Read, Size and Set only delegate to JPPacket, so on
/// the wire it is the base header alone.
/// </summary>
public class JPPacketGetGuildMazeLobbyInfoReq : JPPacket
{
	public const short g_Type = 16240;

	public JPPacketGetGuildMazeLobbyInfoReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketGetGuildMazeLobbyInfoReq pIn)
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
		int num = base.Size();
		return num;
	}
}
