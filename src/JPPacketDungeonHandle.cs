/*
 * Serializes dungeon request and acknowledgement messages to and from byte arrays. Fields follow
 * the JPPacket header in a fixed order that Write, Read and Size must all agree on. Every array
 * has a fixed length on the wire, and Write, Read and Set recreate any null array before looping
 * over it. Several messages carry nothing beyond the header, so their Size is just base.Size(),
 * and most requests have an acknowledgement whose g_Type is one higher.
 */
using System;

/// <summary>
/// Acknowledgement holding four five-element arrays. The wire layout goes column by column: all
/// five state bytes, then five change times, then five play counts, then five play times, rather
/// than one record per index.
/// </summary>
public class JPPacketDungeonDataAck : JPPacket
{

    public const short      g_Type = 17001;
    /// <summary>
    /// Each state is a single raw byte, copied straight into the buffer without MUtil.
    /// </summary>
    public byte[]           m_DungeonState = new byte[5];
    public long[]           m_DungeonChangeTime = new long[5];
    public int[]            m_DungeonPlayCount = new int[5];
    public long[]           m_DungeonPlayTime = new long[5];

    public JPPacketDungeonDataAck()
    {
	}

	/// <summary>
	/// Writes the header, then 5 × 1 + 5 × 8 + 5 × 4 + 5 × 8 = 105 bytes of body. Only the first
	/// five elements of each array are written, and an array shorter than five throws
	/// IndexOutOfRangeException.
	/// </summary>
	public override int     Write(byte[] Write, int iOffset)
    {
        int                 i;

        iOffset            += base.Write(Write, iOffset);
        // A null array is replaced by five zero values, so the packet still writes its full fixed
        // length.
        if(m_DungeonState == null)
        {
            m_DungeonState = new byte[5];
        }
        for (i = 0; i < 5; i++)
        {
            Write[iOffset] = m_DungeonState[i];
            iOffset         += sizeof(byte);
        }
        if(m_DungeonChangeTime == null)
        {
            m_DungeonChangeTime = new long[5];
        }
        for (i = 0; i < 5; i++)
        {
            MUtil.Write(Write, m_DungeonChangeTime[i], iOffset);
            iOffset        += sizeof(long);
        }
        if(m_DungeonPlayCount == null)
        {
            m_DungeonPlayCount = new int[5];
        }
        for (i = 0; i < 5; i++)
        {
            MUtil.Write(Write, m_DungeonPlayCount[i], iOffset);
            iOffset        += sizeof(int);
        }
        if(m_DungeonPlayTime == null)
        {
            m_DungeonPlayTime = new long[5];
        }
        for (i = 0; i < 5; i++)
        {
            MUtil.Write(Write, m_DungeonPlayTime[i], iOffset);
            iOffset        += sizeof(long);
        }
        return iOffset;
    }
    /// <summary>
    /// Copies element by element into this packet's own arrays rather than taking pIn's, so later
    /// changes to pIn's arrays do not show here. pIn's arrays must each hold at least five
    /// elements.
    /// </summary>
    public void             Set(JPPacketDungeonDataAck pIn)
    {
        int                 i;

        base.Set(pIn);
        if(m_DungeonState == null)
        {
            m_DungeonState = new byte[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DungeonState[i] = pIn.m_DungeonState[i];
        }
        if(m_DungeonChangeTime == null)
        {
            m_DungeonChangeTime = new long[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DungeonChangeTime[i] = pIn.m_DungeonChangeTime[i];
        }
        if(m_DungeonPlayCount == null)
        {
            m_DungeonPlayCount = new int[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DungeonPlayCount[i] = pIn.m_DungeonPlayCount[i];
        }
        if(m_DungeonPlayTime == null)
        {
            m_DungeonPlayTime = new long[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DungeonPlayTime[i] = pIn.m_DungeonPlayTime[i];
        }
    }
    /// <summary>
    /// Reads in the same column-by-column order Write uses, so the five state bytes come first and
    /// the first change time starts 5 bytes after the header.
    /// </summary>
    public override int     Read(byte[] Read, int iOffset)
    {
        int                 i;

        iOffset                 += base.Read(Read, iOffset);
        if(m_DungeonState == null)
        {
            m_DungeonState = new byte[5];
        }
        for (i = 0; i < 5; i++)
        {
            // A plain indexed read; the offset moves by one byte per state.
            m_DungeonState[i] = Read[(iOffset)];iOffset         += sizeof(byte);
        }
        if(m_DungeonChangeTime == null)
        {
            m_DungeonChangeTime = new long[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DungeonChangeTime[i] = BitConverter.ToInt64(Read              , iOffset);iOffset        += sizeof(long);
        }
        if(m_DungeonPlayCount == null)
        {
            m_DungeonPlayCount = new int[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DungeonPlayCount[i] = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        }
        if(m_DungeonPlayTime == null)
        {
            m_DungeonPlayTime = new long[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_DungeonPlayTime[i] = BitConverter.ToInt64(Read              , iOffset);iOffset        += sizeof(long);
        }
        return iOffset;
    }
    /// <summary>
    /// Returns base.Size() + 5 + 40 + 20 + 40 = base.Size() + 105 from fixed widths only. Unlike
    /// Write, it never looks at the arrays, so it neither recreates null arrays nor reflects their
    /// actual lengths.
    /// </summary>
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += 5;

        iSize                  += sizeof(long) * 5;
        iSize                  += sizeof(int) * 5;
        iSize                  += sizeof(long) * 5;
        
        return iSize;
    }
};
/// <summary>
/// Header-only request; its acknowledgement, whose g_Type is one higher, is also header-only.
/// </summary>
public class JPPacketDungeonEnterReq : JPPacket
{

    public const short      g_Type = 17010;

    public JPPacketDungeonEnterReq()
    {
	}

	public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        return iOffset;
    }
    public void             Set(JPPacketDungeonEnterReq pIn)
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
public class JPPacketDungeonEnterAck : JPPacket
{

    public const short      g_Type = 17011;

    public JPPacketDungeonEnterAck()
    {
	}

	public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        return iOffset;
    }
    public void             Set(JPPacketDungeonEnterAck pIn)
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
/// Request carrying a 4-byte m_PlaySlotType followed by five 4-byte slot values, 24 bytes after the
/// header.
/// </summary>
public class JPPacketDungeonSlotReq : JPPacket
{
    public const short      g_Type = 17020;
    public int              m_PlaySlotType = 0;
    /// <summary>
    /// Exactly five values go on the wire. Extra elements are ignored, and an array with fewer than
    /// five throws in Write, Set or Read.
    /// </summary>
    public int[]            m_Slot = new int[5];

    public JPPacketDungeonSlotReq()
    {
	}

	public override int     Write(byte[] Write, int iOffset)
    {
        int                 i;

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_PlaySlotType, iOffset);
        iOffset            += sizeof(int);
        if(m_Slot == null)
        {
            m_Slot = new int[5];
        }
        for (i = 0; i < 5; i++)
        {
            MUtil.Write(Write, m_Slot[i], iOffset);
            iOffset        += sizeof(int);
        }
        return iOffset;
    }
    public void             Set(JPPacketDungeonSlotReq pIn)
    {
        int                 i;

        base.Set(pIn);
        m_PlaySlotType = pIn.m_PlaySlotType;
        if(m_Slot == null)
        {
            m_Slot = new int[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_Slot[i] = pIn.m_Slot[i];
        }
    }
    public override int     Read(byte[] Read, int iOffset)
    {
        int                 i;

        iOffset                 += base.Read(Read, iOffset);
        m_PlaySlotType = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        if(m_Slot == null)
        {
            m_Slot = new int[5];
        }
        for (i = 0; i < 5; i++)
        {
            m_Slot[i] = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        }
        return iOffset;
    }
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);
        iSize                  += sizeof(int) * 5;
        
        return iSize;
    }
};
/// <summary>
/// Header-only acknowledgement; Size equals base.Size().
/// </summary>
public class JPPacketDungeonSlotAck : JPPacket
{

    public const short      g_Type = 17021;

    public JPPacketDungeonSlotAck()
    {
	}

	public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        return iOffset;
    }
    public void             Set(JPPacketDungeonSlotAck pIn)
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
/// Request with one 4-byte m_DungeonTID; Size is base.Size() + 4.
/// </summary>
public class JPPacketDungeonStartReq : JPPacket
{
    public const short      g_Type = 17030;
    public int              m_DungeonTID = 0;

    public JPPacketDungeonStartReq()
    {
	}

	public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_DungeonTID, iOffset);
        iOffset            += sizeof(int);
        return iOffset;
    }
    public void             Set(JPPacketDungeonStartReq pIn)
    {

        base.Set(pIn);
        m_DungeonTID = pIn.m_DungeonTID;
    }
    public override int     Read(byte[] Read, int iOffset)
    {

        iOffset                 += base.Read(Read, iOffset);
        m_DungeonTID = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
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
/// Acknowledgement with two reward lists. Each list is a 4-byte count immediately followed by its
/// own fixed block of 50 ITEM_BASE_DATA entries, so the second count sits after the whole first
/// block rather than next to the first count.
/// </summary>
public class JPPacketDungeonStartAck : JPPacket
{
    public const short      g_Type = 17031;
    /// <summary>
    /// Only carried along; Write and Read still move all 50 entries of each list regardless of this
    /// value.
    /// </summary>
    public int              m_RandomRewardCount = 0;
    public int              m_FixedRewardCount = 0;
    public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
    public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];

    public JPPacketDungeonStartAck()
    {
	}

	/// <summary>
	/// Writes count, 50 random entries, count, then 50 fixed entries. The random block must be
	/// fully written before m_FixedRewardCount, because that count's position depends on the random
	/// entries' sizes.
	/// </summary>
	public override int     Write(byte[] Write, int iOffset)
    {
        int                 i;

        iOffset            += base.Write(Write, iOffset);
        MUtil.Write(Write, m_RandomRewardCount, iOffset);
        iOffset            += sizeof(int);
        if(m_RandomReward == null)
        {
            m_RandomReward = new ITEM_BASE_DATA[50];
        }
        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i].Write(Write, iOffset);
            iOffset        += m_RandomReward[i].Size();
        }
        MUtil.Write(Write, m_FixedRewardCount, iOffset);
        iOffset            += sizeof(int);
        if(m_FixedReward == null)
        {
            m_FixedReward = new ITEM_BASE_DATA[50];
        }
        for (i = 0; i < 50; i++)
        {
            m_FixedReward[i].Write(Write, iOffset);
            iOffset        += m_FixedReward[i].Size();
        }
        return iOffset;
    }
    public void             Set(JPPacketDungeonStartAck pIn)
    {
        int                 i;

        base.Set(pIn);
        m_RandomRewardCount = pIn.m_RandomRewardCount;
        if(m_RandomReward == null)
        {
            m_RandomReward = new ITEM_BASE_DATA[50];
        }
        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i].Set(pIn.m_RandomReward[i]);
        }
        m_FixedRewardCount = pIn.m_FixedRewardCount;
        if(m_FixedReward == null)
        {
            m_FixedReward = new ITEM_BASE_DATA[50];
        }
        for (i = 0; i < 50; i++)
        {
            m_FixedReward[i].Set(pIn.m_FixedReward[i]);
        }
    }
    /// <summary>
    /// Reads in Write's order, so any change to the size of the first block's entries shifts where
    /// m_FixedRewardCount is found.
    /// </summary>
    public override int     Read(byte[] Read, int iOffset)
    {
        int                 i;

        iOffset                 += base.Read(Read, iOffset);
        m_RandomRewardCount = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        if(m_RandomReward == null)
        {
            m_RandomReward = new ITEM_BASE_DATA[50];
        }
        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i].Read(Read, iOffset);
            iOffset        += m_RandomReward[i].Size();
        }
        m_FixedRewardCount = BitConverter.ToInt32(Read              , iOffset);iOffset        += sizeof(int);
        if(m_FixedReward == null)
        {
            m_FixedReward = new ITEM_BASE_DATA[50];
        }
        for (i = 0; i < 50; i++)
        {
            m_FixedReward[i].Read(Read, iOffset);
            iOffset        += m_FixedReward[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Returns base.Size() + 4 + 50 × the first random entry's size + 4 + 50 × the first fixed
    /// entry's size; with 12-byte entries that is base.Size() + 8 + 600 + 600 = base.Size() + 1208.
    /// Like Write, it recreates null arrays first, and it assumes all entries in a list share one
    /// size.
    /// </summary>
    public override int     Size() 
    {
        int                 iSize   = 0;

        iSize                   = base.Size();
        iSize                  += sizeof(int);
        if(m_RandomReward == null)
        {
            m_RandomReward = new ITEM_BASE_DATA[50];
        }
        iSize                  += m_RandomReward[0].Size() * 50;
        iSize                  += sizeof(int);
        if(m_FixedReward == null)
        {
            m_FixedReward = new ITEM_BASE_DATA[50];
        }
        iSize                  += m_FixedReward[0].Size() * 50;
        
        return iSize;
    }
};
/// <summary>
/// Header-only request whose Size is exactly base.Size().
/// </summary>
public class JPPacketDungeonEndReq : JPPacket
{

    public const short      g_Type = 17040;

    public JPPacketDungeonEndReq()
    {
	}

	public override int     Write(byte[] Write, int iOffset)
    {

        iOffset            += base.Write(Write, iOffset);
        return iOffset;
    }
    public void             Set(JPPacketDungeonEndReq pIn)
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
