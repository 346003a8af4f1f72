/*
 * Serializes arena request and acknowledgement messages to and from byte arrays. Each class places
 * its own fixed-width fields after whatever JPPacket writes or reads. Write and Read walk the same
 * field order and return the advanced offset, and Size adds the same widths so a buffer can be
 * sized before Write. Set copies another packet of the same class field by field and leaves the
 * shared header to base.Set. Arrays always take their full fixed length on the wire whatever the
 * count fields hold, and each method that loops over an array first recreates it if it is null.
 */
using System;

/// <summary>
/// Acknowledgement carrying m_DataCount and a block of ARENA_RECORD_DATA entries; the wire form
/// always holds all eight entries.
/// </summary>
public class JPPacketArenaRecordAck : JPPacket
{
    public const short      g_Type = 18881;
    /// <summary>
    /// Written and read as a plain 2-byte value; no method here uses it to limit how many of the
    /// eight entries are written or read.
    /// </summary>
    public short            m_DataCount = 0;
    /// <summary>
    /// The length 8 is part of the wire format. Write, Read and Set loop over indices 0 to 7, so an
    /// array shorter than 8 throws IndexOutOfRangeException, and entries past index 7 are ignored.
    /// </summary>
    public ARENA_RECORD_DATA[] m_Data = new ARENA_RECORD_DATA[8];

    public JPPacketArenaRecordAck()
    {
    }

    /// <summary>
    /// Writes the header through base.Write, then the 2-byte count, then all eight entries back to
    /// back, moving iOffset by each entry's own Size(). Returns the offset just past the last
    /// entry.
    /// </summary>
    public override int     Write(byte[] Write, int iOffset)
    {
        int                 i;

        // base.Write's return value is added to iOffset, so the header bytes come first and every
        // field below lands after them.
        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_DataCount, iOffset);
        iOffset            += sizeof(short);
        // A null array is replaced with a fresh eight-entry array, so a packet whose array was
        // cleared still writes eight default entries instead of failing.
        if(m_Data == null)
        {
            m_Data = new ARENA_RECORD_DATA[8];
        }
        // Every slot is written, not just the first m_DataCount, which keeps the packet length
        // fixed.
        for (i = 0; i < 8; i++)
        {
            m_Data[i].Write(Write, iOffset);
            iOffset        += m_Data[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Copies pIn's header, its count and all eight entries through each entry's own Set;
    /// pIn.m_Data must be non-null and hold at least eight entries.
    /// </summary>
    public void             Set(JPPacketArenaRecordAck pIn)
    {
        int                 i;

        base.Set(pIn);
        m_DataCount = pIn.m_DataCount;
        if(m_Data == null)
        {
            m_Data = new ARENA_RECORD_DATA[8];
        }
        for (i = 0; i < 8; i++)
        {
            m_Data[i].Set(pIn.m_Data[i]);
        }
    }
    /// <summary>
    /// Mirrors Write: header, then the 2-byte count, then eight entries, each moving iOffset by its
    /// own Size(). Returns the offset just past the last entry.
    /// </summary>
    public override int     Read(byte[] Read, int iOffset)
    {
        int                 i;

        iOffset                 += base.Read(Read, iOffset);
        // BitConverter reads in the host's byte order. The field order here must stay identical to
        // Write's, because reordering either side shifts every later field.
        m_DataCount = BitConverter.ToInt16(Read              , iOffset);iOffset        += sizeof(short);
        if(m_Data == null)
        {
            m_Data = new ARENA_RECORD_DATA[8];
        }
        for (i = 0; i < 8; i++)
        {
            m_Data[i].Read(Read, iOffset);
            iOffset        += m_Data[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Computes base.Size() + 2 for the count + 8 × the first entry's Size(); with 20-byte entries
    /// that gives base.Size() + 162. Multiplying the first entry's size assumes every entry
    /// serializes to the same length. Calling Size also recreates a null m_Data as a side effect.
    /// </summary>
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(short);

        if(m_Data == null)
        {
            m_Data = new ARENA_RECORD_DATA[8];
        }
        iSize                  += m_Data[0].Size() * 8;
        
        return iSize;
    }
};
/// <summary>
/// Request carrying a single 4-byte page number; Size is base.Size() + 4.
/// </summary>
public class JPPacketArenaTopRankListReq : JPPacket
{
    public const short      g_Type = 18890;
    public int              m_Page = 0;

    public JPPacketArenaTopRankListReq()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_Page, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketArenaTopRankListReq pIn)
    {

        base.Set(pIn);
        m_Page = pIn.m_Page;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        // The page is read as a 4-byte int at the offset right after the header, matching where
        // Write placed it.
        m_Page = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);

        
        return iSize;
    }
};
/// <summary>
/// Acknowledgement whose g_Type is one above JPPacketArenaTopRankListReq's. It carries the page, a
/// count and a fixed block of five ARENA_USER_DATA entries.
/// </summary>
public class JPPacketArenaTopRankListAck : JPPacket
{
    public const short      g_Type = 18891;
    /// <summary>
    /// Written first, ahead of the count, as a 4-byte value.
    /// </summary>
    public int              m_Page = 0;
    public short            m_DataCount = 0;
    /// <summary>
    /// Five entries are fixed on the wire; all five are written and read regardless of m_DataCount.
    /// </summary>
    public ARENA_USER_DATA[] m_Data = new ARENA_USER_DATA[5];

    public JPPacketArenaTopRankListAck()
    {
    }

    /// <summary>
    /// After the header the layout is page (4 bytes), count (2 bytes), then five entries, so the
    /// offset advances by 6 + 5 × entry size beyond the header.
    /// </summary>
    public override int     Write(byte[] Write, int iOffset)
    {
        int                 i;

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_Page, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_DataCount, iOffset);
        iOffset            += sizeof(short);
        if(m_Data == null)
        {
            m_Data = new ARENA_USER_DATA[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_Data[i].Write(Write, iOffset);
            iOffset        += m_Data[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Copies each of the five entries through its own Set; pIn.m_Data needs at least five entries.
    /// </summary>
    public void             Set(JPPacketArenaTopRankListAck pIn)
    {
        int                 i;

        base.Set(pIn);
        m_Page = pIn.m_Page;
        m_DataCount = pIn.m_DataCount;
        if(m_Data == null)
        {
            m_Data = new ARENA_USER_DATA[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_Data[i].Set(pIn.m_Data[i]);
        }
    }
    /// <summary>
    /// Reads in the order Write produced: page, count, then five entries.
    /// </summary>
    public override int     Read(byte[] Read, int iOffset)
    {
        int                 i;

        iOffset                 += base.Read(Read, iOffset);
        m_Page = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_DataCount = BitConverter.ToInt16(Read              , iOffset);iOffset        += sizeof(short);
        if(m_Data == null)
        {
            m_Data = new ARENA_USER_DATA[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_Data[i].Read(Read, iOffset);
            iOffset        += m_Data[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Returns base.Size() + 4 + 2 + 5 × m_Data[0].Size(); with 30-byte entries that is base.Size()
    /// + 156. May recreate a null m_Data as a side effect.
    /// </summary>
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);
        iSize                  += sizeof(short);

        if(m_Data == null)
        {
            m_Data = new ARENA_USER_DATA[5];
        }
        iSize                  += m_Data[0].Size() * 5;
        
        return iSize;
    }
};
/// <summary>
/// Carries no fields of its own: Write, Read and Size only defer to JPPacket, so its size is
/// exactly base.Size(). Its acknowledgement, whose g_Type is one higher, is equally empty.
/// </summary>
public class JPPacketArenaPointRechargeReq : JPPacket
{
    public const short      g_Type = 18900;

    public JPPacketArenaPointRechargeReq()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        return iOffset;
    }
    public void             Set(JPPacketArenaPointRechargeReq pIn)
    {

        base.Set(pIn);
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();

        
        return iSize;
    }
};
/// <summary>
/// Header-only acknowledgement; Size equals base.Size().
/// </summary>
public class JPPacketArenaPointRechargeAck : JPPacket
{
    public const short      g_Type = 18901;

    public JPPacketArenaPointRechargeAck()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        return iOffset;
    }
    public void             Set(JPPacketArenaPointRechargeAck pIn)
    {

        base.Set(pIn);
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();

        
        return iSize;
    }
};
/// <summary>
/// Acknowledgement with two 4-byte ints written in declaration order,
/// m_ArenaPointRechargePaymentTID first, then the amount; Size is base.Size() + 8.
/// </summary>
public class JPPacketArenaPaymentInfoAck : JPPacket
{
    public const short      g_Type = 18921;
    public int              m_ArenaPointRechargePaymentTID = 0;
    public int              m_ArenaPointRechargePaymentAmount = 0;

    public JPPacketArenaPaymentInfoAck()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaPointRechargePaymentTID, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_ArenaPointRechargePaymentAmount, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketArenaPaymentInfoAck pIn)
    {

        base.Set(pIn);
        m_ArenaPointRechargePaymentTID = pIn.m_ArenaPointRechargePaymentTID;
        m_ArenaPointRechargePaymentAmount = pIn.m_ArenaPointRechargePaymentAmount;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaPointRechargePaymentTID = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_ArenaPointRechargePaymentAmount = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);
        iSize                  += sizeof(int);

        
        return iSize;
    }
};
/// <summary>
/// Acknowledgement with two ints and one long in declaration order; Size is base.Size() + 4 + 4 + 8
/// = base.Size() + 16.
/// </summary>
public class JPPacketArenaDataAck : JPPacket
{
    public const short      g_Type = 18931;
    public int              m_ArenaPoint = 0;
    public int              m_ArenaResetCount = 0;
    /// <summary>
    /// Written and read as a raw 8-byte long; this code applies no unit or conversion to it.
    /// </summary>
    public long             m_ArenaPointRecoveryTime = 0L;

    public JPPacketArenaDataAck()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaPoint, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_ArenaResetCount, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_ArenaPointRecoveryTime, iOffset);
        iOffset            += sizeof(long);
        return iOffset;
    }
    public void             Set(JPPacketArenaDataAck pIn)
    {

        base.Set(pIn);
        m_ArenaPoint = pIn.m_ArenaPoint;
        m_ArenaResetCount = pIn.m_ArenaResetCount;
        m_ArenaPointRecoveryTime = pIn.m_ArenaPointRecoveryTime;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaPoint = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_ArenaResetCount = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_ArenaPointRecoveryTime = BitConverter.ToInt64(Read              , iOffset);iOffset        += sizeof(long);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);
        iSize                  += sizeof(int);
        iSize                  += sizeof(long);

        
        return iSize;
    }
};
/// <summary>
/// Request carrying one 4-byte m_ArenaIndex; Size is base.Size() + 4.
/// </summary>
public class JPPacketArenaRecordDetailReq : JPPacket
{
    public const short      g_Type = 18940;
    public int              m_ArenaIndex = 0;

    public JPPacketArenaRecordDetailReq()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketArenaRecordDetailReq pIn)
    {

        base.Set(pIn);
        m_ArenaIndex = pIn.m_ArenaIndex;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaIndex = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);

        
        return iSize;
    }
};
/// <summary>
/// Acknowledgement whose body is a single ARENA_RECORD_DETAIL record, so its length beyond the
/// header comes entirely from that record's Size().
/// </summary>
public class JPPacketArenaRecordDetailAck : JPPacket
{
    public const short      g_Type = 18941;
    public ARENA_RECORD_DETAIL m_Data;

    public JPPacketArenaRecordDetailAck()
    {
    }

    /// <summary>
    /// Writes the header, then the record, and moves the offset by the record's own Size() rather
    /// than by a fixed width.
    /// </summary>
    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        m_Data.Write(Write, iOffset);
        iOffset            += m_Data.Size();
        return iOffset;
    }
    public void             Set(JPPacketArenaRecordDetailAck pIn)
    {

        base.Set(pIn);
        m_Data.Set(pIn.m_Data);
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        // The offset moves by m_Data.Size() after the read, so Read and Write advance by the same
        // amount.
        m_Data.Read(Read, iOffset);
        iOffset        += m_Data.Size();
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += m_Data.Size();

        
        return iSize;
    }
};
/// <summary>
/// Request with a single 4-byte m_ArenaIndex. Its body layout matches JPPacketArenaRecordDetailReq,
/// JPPacketArenaStartRevengeReq/Ack and JPPacketArenaFinishRevengeAck, and only g_Type differs
/// among them.
/// </summary>
public class JPPacketArenaRevengeReq : JPPacket
{
    public const short      g_Type = 18950;
    public int              m_ArenaIndex = 0;

    public JPPacketArenaRevengeReq()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketArenaRevengeReq pIn)
    {

        base.Set(pIn);
        m_ArenaIndex = pIn.m_ArenaIndex;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaIndex = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);

        
        return iSize;
    }
};
/// <summary>
/// Acknowledgement whose fields follow the header in this order: six numeric fields, a 64-byte
/// nickname field, one leader DB_CHARACTER_DATA and five defense-slot entries.
/// </summary>
public class JPPacketArenaRevengeAck : JPPacket
{
    public const short      g_Type = 18951;
    public int              m_ArenaIndex = 0;
    public long             m_AttackerAccountUID = 0L;
    public int              m_UserLevel = 0;
    public int              m_Rank = 0;
    public int              m_WinCount = 0;
    public int              m_LoseCount = 0;
    /// <summary>
    /// Has no initializer; whatever MUtil.WriteString does with it, the offset always moves by
    /// exactly 64 bytes.
    /// </summary>
    public string           m_NickName;
    public DB_CHARACTER_DATA m_LeaderSlot;
    /// <summary>
    /// The five defense slots are fixed on the wire; Write, Read and Set each touch indices 0 to 4.
    /// </summary>
    public DB_CHARACTER_DATA[] m_DefenseSlot = new DB_CHARACTER_DATA[5];

    public JPPacketArenaRevengeAck()
    {
    }

    /// <summary>
    /// The numeric part after the header is 4 + 8 + 4 + 4 + 4 + 4 = 28 bytes. The nickname's 64
    /// bytes follow, so the leader slot starts 92 bytes past the header's end.
    /// </summary>
    public override int     Write(byte[] Write, int iOffset)
    {
        int                 i;

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_AttackerAccountUID, iOffset);
        iOffset            += sizeof(long);
        MUtil.Write(Write, m_UserLevel, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_Rank, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_WinCount, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_LoseCount, iOffset);
        iOffset            += sizeof(int);
        // The offset advances by exactly 64 whatever the nickname's length, which keeps every
        // later field at a fixed position. The 64 must match the ReadString call in Read and the
        // 64 in Size.
        MUtil.WriteString(Write, m_NickName, iOffset, 64);
        iOffset            += 64;
        // The leader slot's own Size() decides how far the offset moves, so the defense slots
        // start right after it.
        m_LeaderSlot.Write(Write, iOffset);
        iOffset            += m_LeaderSlot.Size();
        if(m_DefenseSlot == null)
        {
            m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DefenseSlot[i].Write(Write, iOffset);
            iOffset        += m_DefenseSlot[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Copies the scalars directly, copies the nickname string by reference (strings are
    /// immutable), and hands the leader and all five defense slots to DB_CHARACTER_DATA.Set.
    /// pIn.m_DefenseSlot needs at least five entries.
    /// </summary>
    public void             Set(JPPacketArenaRevengeAck pIn)
    {
        int                 i;

        base.Set(pIn);
        m_ArenaIndex = pIn.m_ArenaIndex;
        m_AttackerAccountUID = pIn.m_AttackerAccountUID;
        m_UserLevel = pIn.m_UserLevel;
        m_Rank = pIn.m_Rank;
        m_WinCount = pIn.m_WinCount;
        m_LoseCount = pIn.m_LoseCount;
        m_NickName = pIn.m_NickName;
        m_LeaderSlot.Set(pIn.m_LeaderSlot);
        if(m_DefenseSlot == null)
        {
            m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DefenseSlot[i].Set(pIn.m_DefenseSlot[i]);
        }
    }
    /// <summary>
    /// Reads the fields in exactly Write's order. The nickname comes from a fixed 64-byte span, so
    /// the leader slot always begins 92 bytes after the header.
    /// </summary>
    public override int     Read(byte[] Read, int iOffset)
    {
        int                 i;

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaIndex = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_AttackerAccountUID = BitConverter.ToInt64(Read              , iOffset);iOffset        += sizeof(long);
        m_UserLevel = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_Rank = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_WinCount = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_LoseCount = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        m_NickName = MUtil.ReadString(Read, iOffset, 64);iOffset        += 64;
        m_LeaderSlot.Read(Read, iOffset);
        iOffset        += m_LeaderSlot.Size();
        if(m_DefenseSlot == null)
        {
            m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DefenseSlot[i].Read(Read, iOffset);
            iOffset        += m_DefenseSlot[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Totals base.Size() + 92 for the scalars and nickname, plus the leader slot, plus 5 × the
    /// first defense slot's Size(). This assumes all defense slots have equal length; with 40-byte
    /// slots it gives base.Size() + 92 + 40 + 200 = base.Size() + 332.
    /// </summary>
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);
        iSize                  += sizeof(long);
        iSize                  += sizeof(int);
        iSize                  += sizeof(int);
        iSize                  += sizeof(int);
        iSize                  += sizeof(int);
        iSize                  += 64;

        iSize                   += m_LeaderSlot.Size();
        if(m_DefenseSlot == null)
        {
            m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        iSize                  += m_DefenseSlot[0].Size() * 5;
        
        return iSize;
    }
};
public class JPPacketArenaStartRevengeReq : JPPacket
{
    public const short      g_Type = 18952;
    public int              m_ArenaIndex = 0;

    public JPPacketArenaStartRevengeReq()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketArenaStartRevengeReq pIn)
    {

        base.Set(pIn);
        m_ArenaIndex = pIn.m_ArenaIndex;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaIndex = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);

        
        return iSize;
    }
};
public class JPPacketArenaStartRevengeAck : JPPacket
{
    public const short      g_Type = 18953;
    public int              m_ArenaIndex = 0;

    public JPPacketArenaStartRevengeAck()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketArenaStartRevengeAck pIn)
    {

        base.Set(pIn);
        m_ArenaIndex = pIn.m_ArenaIndex;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaIndex = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);

        
        return iSize;
    }
};
/// <summary>
/// Request with m_ArenaIndex (4 bytes) followed by m_Win as a 2-byte short; Size is base.Size() +
/// 6.
/// </summary>
public class JPPacketArenaFinishRevengeReq : JPPacket
{
    public const short      g_Type = 18954;
    public int              m_ArenaIndex = 0;
    /// <summary>
    /// Carried as a raw 2-byte short; this code attaches no meaning to particular values.
    /// </summary>
    public short            m_Win = 0;

    public JPPacketArenaFinishRevengeReq()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset            += sizeof(int);
        MUtil.Write(Write, m_Win, iOffset);
        iOffset            += sizeof(short);
        return iOffset;
    }
    public void             Set(JPPacketArenaFinishRevengeReq pIn)
    {

        base.Set(pIn);
        m_ArenaIndex = pIn.m_ArenaIndex;
        m_Win = pIn.m_Win;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaIndex = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        // m_Win is read right after the 4-byte index, mirroring Write's order.
        m_Win = BitConverter.ToInt16(Read              , iOffset);iOffset        += sizeof(short);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);
        iSize                  += sizeof(short);
        return iSize;
    }
};
/// <summary>
/// Header plus one 4-byte m_ArenaIndex; its g_Type is one above JPPacketArenaFinishRevengeReq's.
/// </summary>
public class JPPacketArenaFinishRevengeAck : JPPacket
{
    public const short      g_Type = 18955;
    public int              m_ArenaIndex = 0;

    public JPPacketArenaFinishRevengeAck()
    {
    }

    public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketArenaFinishRevengeAck pIn)
    {

        base.Set(pIn);
        m_ArenaIndex = pIn.m_ArenaIndex;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_ArenaIndex = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);

        
        return iSize;
    }
};
