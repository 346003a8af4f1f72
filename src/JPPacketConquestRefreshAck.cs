/*
 * Carries a single 32-bit m_EffectIdx after the JPPacket header under type id 17161. Write and
 * Read each move the offset by 4 and Size reports base size plus 4, so Read needs at least 4 bytes
 * after the header.
 */
using System;
public class JPPacketConquestRefreshAck : JPPacket
{
    public const short g_Type = 17161;
    public int m_EffectIdx;
    public JPPacketConquestRefreshAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        MUtil.Write(Write, this.m_EffectIdx, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public void Set(JPPacketConquestRefreshAck pIn)
    {
        base.Set(pIn);
        this.m_EffectIdx = pIn.m_EffectIdx;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset += base.Read(Read, iOffset);
        this.m_EffectIdx = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        return num + 4;
    }
}
