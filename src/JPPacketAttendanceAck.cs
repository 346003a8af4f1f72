/*
 * Serializes five 32-bit integers after the JPPacket header under type id 17201. Write and Read
 * first let the base class handle its header, then walk the fields in one shared order, moving the
 * offset by 4 each. Size reports base size plus 20, and Set copies the header and all five fields
 * from another instance.
 */
using System;
public class JPPacketAttendanceAck : JPPacket
{
    public const short g_Type = 17201;
    public int m_AttendanceType;
    public int m_AttendanceDayCount;
    public int m_NowRecv;
    public int m_Month;
    public int m_LastDay;
    public JPPacketAttendanceAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        // The method returns the offset just past the last field, not a byte count. From offset 0
        // with a header of H bytes it returns H+20, which equals Size().
        iOffset += base.Write(Write, iOffset);
        MUtil.Write(Write, this.m_AttendanceType, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_AttendanceDayCount, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_NowRecv, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_Month, iOffset);
        iOffset += 4;
        MUtil.Write(Write, this.m_LastDay, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public void Set(JPPacketAttendanceAck pIn)
    {
        base.Set(pIn);
        this.m_AttendanceType = pIn.m_AttendanceType;
        this.m_AttendanceDayCount = pIn.m_AttendanceDayCount;
        this.m_NowRecv = pIn.m_NowRecv;
        this.m_Month = pIn.m_Month;
        this.m_LastDay = pIn.m_LastDay;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset += base.Read(Read, iOffset);
        // The buffer must hold 20 bytes past the header from iOffset, or BitConverter throws
        // partway through and leaves the earlier fields already overwritten.
        this.m_AttendanceType = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_AttendanceDayCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_NowRecv = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_Month = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        this.m_LastDay = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public override int Size()
    {
        int num = base.Size();
        num += 4;
        num += 4;
        num += 4;
        num += 4;
        return num + 4;
    }
}
