/// <summary>
/// Header-only packet with type id 17190, one below JPPacketConquestRaidRankerAck's 17191. Every
/// method forwards to JPPacket and adds no bytes of its own.
/// </summary>
public class JPPacketConquestRaidRankerReq : JPPacket
{
    public const short g_Type = 17190;
    public JPPacketConquestRaidRankerReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        return iOffset;
    }
    public void Set(JPPacketConquestRaidRankerReq pIn)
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
