/// <summary>
/// Header-only packet with type id 17130, one below JPPacketConquestStartAck's 17131. Write, Read,
/// Set and Size carry only the base header.
/// </summary>
public class JPPacketConquestStartReq : JPPacket
{
    public const short g_Type = 17130;
    public JPPacketConquestStartReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        return iOffset;
    }
    public void Set(JPPacketConquestStartReq pIn)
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
