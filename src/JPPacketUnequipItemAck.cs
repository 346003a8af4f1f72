/// <summary>
/// 아이템 착용 해제 응답
/// </summary>
public class JPPacketUnequipItemAck : JPPacket
{
	public const short g_Type	= 16101;


	public JPPacketUnequipItemAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		// The reply is the base header only, nothing follows it.
		iOffset += base.Write(Write, iOffset);

        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketUnequipItemAck pIn)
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
