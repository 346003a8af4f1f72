/*
 * Encodes a conquest result under type id 17141: a score byte, a 32-bit reward count and a fixed
 * block of 50 ITEM_BASE_DATA entries after the JPPacket header. Write, Read and Size share that
 * layout. Set copies the header, the scalars and each entry into this instance's array, so pIn's
 * array must hold at least 50 entries.
 */
using System;
public class JPPacketConquestEndAck : JPPacket
{
    public const short g_Type = 17141;
    public byte m_Score;
    public int m_RandomRewardCount;
    public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
    public JPPacketConquestEndAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int num = 0;
        iOffset += base.Write(Write, iOffset);
        Write[iOffset] = this.m_Score;
        iOffset++;
        // The count is stored as is and does not limit the loop below, which always writes all 50
        // slots.
        MUtil.Write(Write, this.m_RandomRewardCount, iOffset);
        iOffset += 4;
        if (this.m_RandomReward == null)
        {
            this.m_RandomReward = new ITEM_BASE_DATA[50];
        }
        num = 0;
        while (num < 50)
        {
            this.m_RandomReward[num].Write(Write, iOffset);
            iOffset += this.m_RandomReward[num].Size();
            num++;
        }
        return iOffset;
    }
    public void Set(JPPacketConquestEndAck pIn)
    {
        int num = 0;
        base.Set(pIn);
        this.m_Score = pIn.m_Score;
        this.m_RandomRewardCount = pIn.m_RandomRewardCount;
        if (this.m_RandomReward == null)
        {
            this.m_RandomReward = new ITEM_BASE_DATA[50];
        }
        num = 0;
        while (num < 50)
        {
            this.m_RandomReward[num].Set(pIn.m_RandomReward[num]);
            num++;
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int num = 0;
        iOffset += base.Read(Read, iOffset);
        this.m_Score = Read[iOffset];
        iOffset++;
        this.m_RandomRewardCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        if (this.m_RandomReward == null)
        {
            this.m_RandomReward = new ITEM_BASE_DATA[50];
        }
        num = 0;
        while (num < 50)
        {
            this.m_RandomReward[num].Read(Read, iOffset);
            iOffset += this.m_RandomReward[num].Size();
            num++;
        }
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        num++;
        num += 4;
        if (this.m_RandomReward == null)
        {
            this.m_RandomReward = new ITEM_BASE_DATA[50];
        }
        // The body is 5 bytes plus 50 entries sized from element 0. With an entry size of I, the
        // reward block spans body offsets 5 to 5+50·I−1.
        return num + this.m_RandomReward[0].Size() * 50;
    }
}
