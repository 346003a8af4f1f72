/// <summary>
/// 길드 진형전 슬롯 설정 응답
/// </summary>
public class JPPacketSetGuildWarSlotAck : JPPacket
{
	public const short g_Type	= 16205;


	public JPPacketSetGuildWarSlotAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		// The reply is the base header only.
		iOffset += base.Write(Write, iOffset);

        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketSetGuildWarSlotAck pIn)
	{
		base.Set(pIn);

    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		// Size equals the header size alone.
		int iSize = base.Size();

        return iSize;
    }
}
