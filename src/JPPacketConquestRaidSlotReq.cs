/*
 * Sends five 32-bit slot values after the JPPacket header under type id 17122. Write and Read walk
 * m_Slot in index order at 4 bytes each, and Size adds a fixed 20. Set copies the five values into
 * this instance's own array rather than sharing pIn's.
 */
using System;
public class JPPacketConquestRaidSlotReq : JPPacket
{
    public const short g_Type = 17122;
    /// <summary>
    /// Only indexes 0 to 4 travel. A null array is replaced with five zeros, and a shorter one
    /// makes every method except Size throw.
    /// </summary>
    public int[] m_Slot = new int[5];
    public JPPacketConquestRaidSlotReq()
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
    public void Set(JPPacketConquestRaidSlotReq pIn)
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
        // 20 is 5 slots × 4 bytes, so slot i sits at body offset 4·i.
        return num + 20;
    }
}
