/*
 * Encodes a dungeon result under type id 17041, after the JPPacket header: a score byte, a count
 * with 50 random-reward ITEM_BASE_DATA entries, then a count with 50 fixed-reward entries. Write,
 * Read and Size follow that interleaved order. Set copies the scalars and each entry into this
 * instance's arrays. Both arrays always occupy 50 slots on the wire, regardless of the counts.
 */
using System;
public class JPPacketDungeonEndAck : JPPacket
{
    public const short g_Type = 17041;
    public byte m_Score;
    public int m_RandomRewardCount;
    public int m_FixedRewardCount;
    /// <summary>
    /// Each array needs at least 50 elements. A null array is replaced on use, but a shorter one
    /// makes the loops throw.
    /// </summary>
    public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
    public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];
    public JPPacketDungeonEndAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int num = 0;
        iOffset += base.Write(Write, iOffset);
        Write[iOffset] = this.m_Score;
        iOffset++;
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
        MUtil.Write(Write, this.m_FixedRewardCount, iOffset);
        iOffset += 4;
        if (this.m_FixedReward == null)
        {
            this.m_FixedReward = new ITEM_BASE_DATA[50];
        }
        num = 0;
        while (num < 50)
        {
            this.m_FixedReward[num].Write(Write, iOffset);
            iOffset += this.m_FixedReward[num].Size();
            num++;
        }
        return iOffset;
    }
    public void Set(JPPacketDungeonEndAck pIn)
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
        this.m_FixedRewardCount = pIn.m_FixedRewardCount;
        if (this.m_FixedReward == null)
        {
            this.m_FixedReward = new ITEM_BASE_DATA[50];
        }
        num = 0;
        while (num < 50)
        {
            this.m_FixedReward[num].Set(pIn.m_FixedReward[num]);
            num++;
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int num = 0;
        // Read reads in Write's order. If the buffer runs short, the fields already read stay
        // overwritten when the exception escapes.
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
        this.m_FixedRewardCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        if (this.m_FixedReward == null)
        {
            this.m_FixedReward = new ITEM_BASE_DATA[50];
        }
        num = 0;
        while (num < 50)
        {
            this.m_FixedReward[num].Read(Read, iOffset);
            iOffset += this.m_FixedReward[num].Size();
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
        num += this.m_RandomReward[0].Size() * 50;
        num += 4;
        if (this.m_FixedReward == null)
        {
            this.m_FixedReward = new ITEM_BASE_DATA[50];
        }
        return num + this.m_FixedReward[0].Size() * 50;
    }
}
