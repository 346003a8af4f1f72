/// <summary>
/// Header-only packet with type id 17111, paired by number with JPPacketConquestEnterReq's 17110.
/// Every override simply delegates to JPPacket, so Size() equals the base header size.
/// </summary>
public class JPPacketConquestEnterAck : JPPacket
{
    public const short g_Type = 17111;
    public JPPacketConquestEnterAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        return iOffset;
    }
    public void Set(JPPacketConquestEnterAck pIn)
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
