/*
 * Sends a name and a 16-bit mark after the JPPacket header under type id 17320. The body is a
 * fixed 100-byte string field followed by the short at body offset 100, 102 bytes in all.
 */
using System;
public class JPPacketCreateGuildReq : JPPacket
{
    public const short g_Type = 17320;
    public string m_GuildName;
    public short m_GuildMark;
    public JPPacketCreateGuildReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset += base.Write(Write, iOffset);
        // The offset always advances by 100 whatever the name's length; fitting the string into
        // those 100 bytes is left to MUtil.
        MUtil.WriteString(Write, this.m_GuildName, iOffset, 100);
        iOffset += 100;
        MUtil.Write(Write, this.m_GuildMark, iOffset);
        iOffset += 2;
        return iOffset;
    }
    public void Set(JPPacketCreateGuildReq pIn)
    {
        base.Set(pIn);
        this.m_GuildName = pIn.m_GuildName;
        this.m_GuildMark = pIn.m_GuildMark;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset += base.Read(Read, iOffset);
        this.m_GuildName = MUtil.ReadString(Read, iOffset, 100);
        iOffset += 100;
        this.m_GuildMark = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        num += 100;
        return num + 2;
    }
}
