/*
 * Sends a 32-bit damage value and then one ITEM_BASE_DATA reward after the JPPacket header, under
 * type id 17181. Write, Read and Size all use this order, so Size is base size plus 4 plus the
 * reward's Size().
 */
using System;
public class JPPacketConquestRaidEndAck : JPPacket
{
    public const short g_Type = 17181;
    public int m_Damage;
    public ITEM_BASE_DATA m_Reward;
    public JPPacketConquestRaidEndAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        MUtil.Write(Write, this.m_Damage, iOffset);
        iOffset += 4;
        this.m_Reward.Write(Write, iOffset);
        iOffset += this.m_Reward.Size();
        return iOffset;
    }
    public void Set(JPPacketConquestRaidEndAck pIn)
    {
        base.Set(pIn);
        this.m_Damage = pIn.m_Damage;
        this.m_Reward.Set(pIn.m_Reward);
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset += base.Read(Read, iOffset);
        this.m_Damage = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        // The reward's own Read result is not used; the offset moves by m_Reward.Size(), so the
        // two must agree on the reward's length.
        this.m_Reward.Read(Read, iOffset);
        iOffset += this.m_Reward.Size();
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        num += 4;
        return num + this.m_Reward.Size();
    }
}
