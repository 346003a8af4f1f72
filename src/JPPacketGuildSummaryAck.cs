/*
 * Sends guild summaries under type id 17301: two 16-bit values, m_PacketType and m_DataCount, then
 * a block of 10 GUILD_SUMMARY entries after the JPPacket header. Write, Read and Size use that
 * layout, and Set copies each entry into this instance's array.
 */
using System;
public class JPPacketGuildSummaryAck : JPPacket
{
    public const short g_Type = 17301;
    public short m_PacketType;
    /// <summary>
    /// Neither short limits the loops: exactly 10 entries are always sent and received, so m_Data
    /// must hold at least 10.
    /// </summary>
    public short m_DataCount;
    public GUILD_SUMMARY[] m_Data = new GUILD_SUMMARY[10];
    public JPPacketGuildSummaryAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int num = 0;
        iOffset += base.Write(Write, iOffset);
        MUtil.Write(Write, this.m_PacketType, iOffset);
        iOffset += 2;
        MUtil.Write(Write, this.m_DataCount, iOffset);
        iOffset += 2;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_SUMMARY[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_Data[num].Write(Write, iOffset);
            iOffset += this.m_Data[num].Size();
            num++;
        }
        return iOffset;
    }
    public void Set(JPPacketGuildSummaryAck pIn)
    {
        int num = 0;
        base.Set(pIn);
        this.m_PacketType = pIn.m_PacketType;
        this.m_DataCount = pIn.m_DataCount;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_SUMMARY[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_Data[num].Set(pIn.m_Data[num]);
            num++;
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int num = 0;
        iOffset += base.Read(Read, iOffset);
        this.m_PacketType = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        this.m_DataCount = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_SUMMARY[10];
        }
        num = 0;
        while (num < 10)
        {
            this.m_Data[num].Read(Read, iOffset);
            iOffset += this.m_Data[num].Size();
            num++;
        }
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        num += 2;
        num += 2;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_SUMMARY[10];
        }
        // The body is 4 bytes plus ten times element 0's Size(), so every entry must match that
        // length; for example, entries of 40 bytes give a body of 404.
        return num + this.m_Data[0].Size() * 10;
    }
}
