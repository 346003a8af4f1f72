/// <summary>
/// A message with no fields of its own: every method only delegates to JPPacket, so on the wire it
/// is the base header alone, under type 16222.
/// </summary>
public class JPPacketGetGuildWarRecordReq : JPPacket
{
	public const short g_Type = 16222;

	public JPPacketGetGuildWarRecordReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketGetGuildWarRecordReq pIn)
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
