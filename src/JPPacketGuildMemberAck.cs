/*
 * Sends one page of guild member data under type id 17311: a page byte, a 16-bit count and 30
 * GUILD_MEMBER_SUMMARY entries after the JPPacket header. Write, Read and Size share this layout,
 * and Set copies the entries one by one into this instance's array.
 */
using System;
public class JPPacketGuildMemberAck : JPPacket
{
    public const short g_Type = 17311;
    public byte m_CurPage;
    /// <summary>
    /// m_DataCount is serialized as is; all 30 entries are always written and read, whatever the
    /// count says.
    /// </summary>
    public short m_DataCount;
    public GUILD_MEMBER_SUMMARY[] m_Data = new GUILD_MEMBER_SUMMARY[30];
    public JPPacketGuildMemberAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int num = 0;
        iOffset += base.Write(Write, iOffset);
        Write[iOffset] = this.m_CurPage;
        iOffset++;
        MUtil.Write(Write, this.m_DataCount, iOffset);
        iOffset += 2;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_MEMBER_SUMMARY[30];
        }
        num = 0;
        while (num < 30)
        {
            this.m_Data[num].Write(Write, iOffset);
            iOffset += this.m_Data[num].Size();
            num++;
        }
        return iOffset;
    }
    public void Set(JPPacketGuildMemberAck pIn)
    {
        int num = 0;
        base.Set(pIn);
        this.m_CurPage = pIn.m_CurPage;
        this.m_DataCount = pIn.m_DataCount;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_MEMBER_SUMMARY[30];
        }
        num = 0;
        while (num < 30)
        {
            this.m_Data[num].Set(pIn.m_Data[num]);
            num++;
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int num = 0;
        iOffset += base.Read(Read, iOffset);
        this.m_CurPage = Read[iOffset];
        iOffset++;
        this.m_DataCount = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_MEMBER_SUMMARY[30];
        }
        num = 0;
        while (num < 30)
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
        num++;
        num += 2;
        if (this.m_Data == null)
        {
            this.m_Data = new GUILD_MEMBER_SUMMARY[30];
        }
        // Size allocates the array first if it is null. The body is 3 bytes plus 30 entries sized
        // from element 0, so with an entry size of S the entries run from body offset 3 to 3+30·S.
        return num + this.m_Data[0].Size() * 30;
    }
}
