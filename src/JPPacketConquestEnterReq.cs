/// <summary>
/// Header-only packet with type id 17110, one below JPPacketConquestEnterAck's 17111. Write and
/// Read return the offset just after the base header, and Size reports only that header.
/// </summary>
public class JPPacketConquestEnterReq : JPPacket
{
    public const short g_Type = 17110;
    public JPPacketConquestEnterReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        return iOffset;
    }
    public void Set(JPPacketConquestEnterReq pIn)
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
