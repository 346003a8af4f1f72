/// <summary>
/// Header-only packet with type id 17160, one below JPPacketConquestRefreshAck's 17161. All
/// overrides defer to JPPacket and add no fields.
/// </summary>
public class JPPacketConquestRefreshReq : JPPacket
{
    public const short g_Type = 17160;
    public JPPacketConquestRefreshReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        return iOffset;
    }
    public void Set(JPPacketConquestRefreshReq pIn)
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
