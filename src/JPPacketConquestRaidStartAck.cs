/*
 * Carries one 64-bit m_FriendAccountUID after the JPPacket header under type id 17171, with the
 * same layout as JPPacketConquestRaidStartReq. Write and Read move the offset by 8, and Size
 * reports base size plus 8.
 */
using System;
public class JPPacketConquestRaidStartAck : JPPacket
{
    public const short g_Type = 17171;
    public long m_FriendAccountUID;
    public JPPacketConquestRaidStartAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        MUtil.Write(Write, this.m_FriendAccountUID, iOffset);
        iOffset += 8;
        return iOffset;
    }
    public void Set(JPPacketConquestRaidStartAck pIn)
    {
        base.Set(pIn);
        this.m_FriendAccountUID = pIn.m_FriendAccountUID;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset += base.Read(Read, iOffset);
        // Read needs 8 bytes past iOffset, or BitConverter throws.
        this.m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        return num + 8;
    }
}
