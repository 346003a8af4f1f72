/*
 * Sends five 32-bit slot values after the JPPacket header under type id 17120, with the same
 * layout as JPPacketConquestRaidSlotReq. Write and Read process m_Slot in index order at 4 bytes
 * each, and Size adds a fixed 20. Set copies the values into this instance's own array.
 */
using System;
public class JPPacketConquestSlotReq : JPPacket
{
    public const short g_Type = 17120;
    /// <summary>
    /// Only indexes 0 to 4 are sent or filled. A null array becomes a new zeroed array, while a
    /// shorter one makes Write, Read or Set throw.
    /// </summary>
    public int[] m_Slot = new int[5];
    public JPPacketConquestSlotReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int num = 0;
        iOffset += base.Write(Write, iOffset);
        if (this.m_Slot == null)
        {
            this.m_Slot = new int[5];
        }
        num = 0;
        while (num < 5)
        {
            MUtil.Write(Write, this.m_Slot[num], iOffset);
            iOffset += 4;
            num++;
        }
        return iOffset;
    }
    public void Set(JPPacketConquestSlotReq pIn)
    {
        int num = 0;
        base.Set(pIn);
        if (this.m_Slot == null)
        {
            this.m_Slot = new int[5];
        }
        num = 0;
        while (num < 5)
        {
            this.m_Slot[num] = pIn.m_Slot[num];
            num++;
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int num = 0;
        iOffset += base.Read(Read, iOffset);
        if (this.m_Slot == null)
        {
            this.m_Slot = new int[5];
        }
        num = 0;
        while (num < 5)
        {
            this.m_Slot[num] = BitConverter.ToInt32(Read, iOffset);
            iOffset += 4;
            num++;
        }
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        return num + 20;
    }
}
