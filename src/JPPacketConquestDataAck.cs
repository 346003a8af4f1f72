/*
 * Carries conquest state under type id 17101 as a fixed-length record after the JPPacket header.
 * The record holds five 32-bit counters, a one-byte flag, two 64-bit values, two 10-byte arrays
 * and ten CONQUEST_RANKING_DATA entries. Write and Read visit these in one shared order, Size adds
 * up the same widths, and Set copies element by element into this instance's own arrays. Each
 * method swaps a null array for a fresh 10-element one before use, so an array may be cleared, but
 * its length must stay at least 10.
 */
using System;
public class JPPacketConquestDataAck : JPPacket
{
    public const short g_Type = 17101;
    public int m_ConquestTID;
    public int m_ConquestRaidPlayCount;
    public int m_ConquestResetCount;
    public int m_ConquestRaidDamage;
    public int m_ConquestRaidBestDamage;
    public byte m_InitFlag;
    public long m_InitDateTime;
    public long m_ResetTime;
    /// <summary>
    /// Exactly 10 bytes of each array go on the wire. Elements past index 9 are ignored, and a
    /// shorter array makes Write, Read and Set throw.
    /// </summary>
    public byte[] m_ConquestEnemyHP = new byte[10];
    public byte[] m_ConquestEnemySP = new byte[10];
    public CONQUEST_RANKING_DATA[] m_RankingData = new CONQUEST_RANKING_DATA[10];
    public JPPacketConquestDataAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int num = 0;
        iOffset += base.Write(Write, iOffset);
        MUtil.Write(Write, this.m_ConquestTID, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_ConquestRaidPlayCount, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_ConquestResetCount, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_ConquestRaidDamage, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_ConquestRaidBestDamage, iOffset);
        iOffset += 4;
        // The single flag byte leaves the 64-bit fields that follow unaligned: from body offset 0,
        // m_InitDateTime starts at 21 and m_ResetTime at 29.
        Write[iOffset] = this.m_InitFlag;
        iOffset++;
        MUtil.Write(Write, this.m_InitDateTime, iOffset);
        iOffset += 8;
        MUtil.Write(Write, this.m_ResetTime, iOffset);
        iOffset += 8;
        if (this.m_ConquestEnemyHP == null)
        {
            this.m_ConquestEnemyHP = new byte[10];
        }
        num = 0;
        while (num < 10)
        {
            Write[iOffset] = this.m_ConquestEnemyHP[num];
            iOffset++;
            num++;
        }
        if (this.m_ConquestEnemySP == null)
        {
            this.m_ConquestEnemySP = new byte[10];
        }
        num = 0;
        while (num < 10)
        {
            Write[iOffset] = this.m_ConquestEnemySP[num];
            iOffset++;
            num++;
        }
        if (this.m_RankingData == null)
        {
            this.m_RankingData = new CONQUEST_RANKING_DATA[10];
        }
        num = 0;
        while (num < 10)
        {
            // The offset advances by each entry's own Size(), so the ranking entries are packed
            // back to back from body offset 57.
            this.m_RankingData[num].Write(Write, iOffset);
            iOffset += this.m_RankingData[num].Size();
            num++;
        }
        return iOffset;
    }
    public void Set(JPPacketConquestDataAck pIn)
    {
        int num = 0;
        base.Set(pIn);
        this.m_ConquestTID = pIn.m_ConquestTID;
        this.m_ConquestRaidPlayCount = pIn.m_ConquestRaidPlayCount;
        this.m_ConquestResetCount = pIn.m_ConquestResetCount;
        this.m_ConquestRaidDamage = pIn.m_ConquestRaidDamage;
        this.m_ConquestRaidBestDamage = pIn.m_ConquestRaidBestDamage;
        this.m_InitFlag = pIn.m_InitFlag;
        this.m_InitDateTime = pIn.m_InitDateTime;
        this.m_ResetTime = pIn.m_ResetTime;
        // Set copies values rather than the array reference, so this packet keeps its own arrays.
        // Each of pIn's arrays must have at least 10 elements.
        if (this.m_ConquestEnemyHP == null)
        {
            this.m_ConquestEnemyHP = new byte[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_ConquestEnemyHP[num] = pIn.m_ConquestEnemyHP[num];
            num++;
        }
        if (this.m_ConquestEnemySP == null)
        {
            this.m_ConquestEnemySP = new byte[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_ConquestEnemySP[num] = pIn.m_ConquestEnemySP[num];
            num++;
        }
        if (this.m_RankingData == null)
        {
            this.m_RankingData = new CONQUEST_RANKING_DATA[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_RankingData[num].Set(pIn.m_RankingData[num]);
            num++;
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int num = 0;
        // Read consumes fields in exactly Write's order and widths. A buffer shorter than Size()
        // from iOffset makes BitConverter or the indexer throw partway, with earlier fields
        // already replaced.
        iOffset += base.Read(Read, iOffset);
        this.m_ConquestTID = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_ConquestRaidPlayCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_ConquestResetCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_ConquestRaidDamage = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_ConquestRaidBestDamage = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_InitFlag = Read[iOffset];
        iOffset++;
        this.m_InitDateTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        this.m_ResetTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        if (this.m_ConquestEnemyHP == null)
        {
            this.m_ConquestEnemyHP = new byte[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_ConquestEnemyHP[num] = Read[iOffset];
            iOffset++;
            num++;
        }
        if (this.m_ConquestEnemySP == null)
        {
            this.m_ConquestEnemySP = new byte[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_ConquestEnemySP[num] = Read[iOffset];
            iOffset++;
            num++;
        }
        if (this.m_RankingData == null)
        {
            this.m_RankingData = new CONQUEST_RANKING_DATA[10];
        }
        num = 0;
        while (num < 10)
        {
            // The entry's Read result is not used; the offset still moves by Size(), so an entry's
            // Read and Size must agree on its length.
            this.m_RankingData[num].Read(Read, iOffset);
            iOffset += this.m_RankingData[num].Size();
            num++;
        }
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        num += 4;
        num += 4;
        num += 4;
        num += 4;
        num += 4;
        num++;
        num += 8;
        num += 8;
        num += 10;
        num += 10;
        // Size can allocate m_RankingData as a side effect, because it needs element 0 to learn
        // the entry size.
        if (this.m_RankingData == null)
        {
            this.m_RankingData = new CONQUEST_RANKING_DATA[10];
        }
        // The body is 57 fixed bytes (5×4 + 1 + 8 + 8 + 10 + 10) plus ten entries sized from
        // element 0, so every entry must have that same size.
        return num + this.m_RankingData[0].Size() * 10;
    }
}
