/*
 * Carries one 64-bit m_FriendAccountUID after the JPPacket header under type id 17170, one below
 * the acknowledgement, which uses the identical 8-byte body. Write, Read and Size all account for
 * that single field.
 */
using System;
public class JPPacketConquestRaidStartReq : JPPacket
{
    public const short g_Type = 17170;
    public long m_FriendAccountUID;
    public JPPacketConquestRaidStartReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        MUtil.Write(Write, this.m_FriendAccountUID, iOffset);
        iOffset += 8;
        return iOffset;
    }
    public void Set(JPPacketConquestRaidStartReq pIn)
    {
        base.Set(pIn);
        this.m_FriendAccountUID = pIn.m_FriendAccountUID;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset += base.Read(Read, iOffset);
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
