/*
 * Defines fixed-layout binary messages for raid and arena exchanges, each a JPPacket subclass that
 * appends its own fields after the ones handled by the base class. Every class keeps one contract:
 * Write and Read walk the same fields in the same order and widths, moving an offset through a
 * shared byte array and returning the offset just past the last field. Size adds the same widths
 * to base.Size() so a caller can size the buffer before calling Write. Arrays and strings take
 * fixed slots of 4, 5 or 8 entries and 64 bytes. The only width not fixed here is ARENA_USER_DATA,
 * which reports its own through Size(). Set copies another instance of the same class field by
 * field after base.Set.
 */
using System;

/// <summary>
/// Adds four scalar fields after the base fields, 20 bytes in all (4 + 8 + 4 + 4).
/// </summary>
public class JPPacketRaidPlayerDataAck : JPPacket
{
	/// <summary>
	/// Request constants in this file end in 0 and the matching acknowledgement is one higher, e.g.
	/// 18730 and 18731.
	/// </summary>
	public const Int16 g_Type = 18712;

	public Int32 m_RaidTID;
	/// <summary>
	/// This m_Damage takes 8 bytes on the wire, while JPPacketRaidEndAck carries an Int32 m_Damage
	/// of 4 bytes, so the two fields do not share a width.
	/// </summary>
	public Int64 m_Damage;
	public Int32 m_RankPercent;
	public Int32 m_TopRank;

	public JPPacketRaidPlayerDataAck()
	{
	}

	/// <summary>
	/// Returns the incoming offset plus base.Write's return value plus 20. For example, if
	/// base.Write returns 6 from offset 0, the fields start at 6, 10, 18 and 22, and 26 is
	/// returned.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		// The subclass fields begin where the base output ends, so the base must be written first
		// and read first.
		iOffset += base.Write(Write, iOffset);

		// Field order here must match Read exactly, or every later field is decoded from shifted
		// bytes.
		MUtil.Write(Write, m_RaidTID, iOffset);
		iOffset += sizeof(Int32);

		MUtil.Write(Write, m_Damage, iOffset);
		iOffset += sizeof(Int64);

		MUtil.Write(Write, m_RankPercent, iOffset);
		iOffset += sizeof(Int32);

		MUtil.Write(Write, m_TopRank, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	/// <summary>
	/// Copies only the four scalars after the base copy; nothing is shared with pIn afterwards
	/// because all fields are value types.
	/// </summary>
	public void Set(JPPacketRaidPlayerDataAck pIn)
	{
		base.Set(pIn);

		m_RaidTID = pIn.m_RaidTID;

		m_Damage = pIn.m_Damage;

		m_RankPercent = pIn.m_RankPercent;

		m_TopRank = pIn.m_TopRank;
	}

	/// <summary>
	/// Consumes Int32, Int64, Int32, Int32 in that order. BitConverter decodes in the machine's
	/// native byte order and throws if fewer bytes remain than a field needs, so the buffer must
	/// hold the full packet from iOffset.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_RaidTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		m_Damage = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);

		m_RankPercent = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		m_TopRank = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	/// <summary>
	/// Mirrors Write's widths. A field added to Write and Read must be added here too, or callers
	/// that size buffers with Size() will allocate too little.
	/// </summary>
	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		i += sizeof(Int64);

		i += sizeof(Int32);

		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// Four parallel arrays of 5 entries each, sent array by array rather than entry by entry, adding
/// 120 bytes after the base.
/// </summary>
public class JPPacketRaidDataAck : JPPacket
{
	public const Int16 g_Type = 18721;

	/// <summary>
	/// Each array must hold at least 5 entries when written or copied; entries past index 4 are
	/// never sent, read or copied.
	/// </summary>
	public Int64[] m_RaidOpenTime = new Int64[5];
	public Int32[] m_RaidPlayCount = new Int32[5];
	public Int64[] m_RaidPlayTime = new Int64[5];
	public Int32[] m_RaidRechargeCount = new Int32[5];

	public JPPacketRaidDataAck()
	{
	}

	/// <summary>
	/// A null array is replaced by a zero-filled one before writing. A null field therefore goes
	/// out as zeros, and the instance keeps the new array afterwards.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Write(Write, iOffset);

		if (m_RaidOpenTime == null)
		{
			m_RaidOpenTime = new Int64[5];
		}
		// If the base ends at offset b, the four blocks start at b, b + 40, b + 60 and b + 100,
		// and b + 120 is returned.
		for (i = 0; i < 5; i++)
		{
			MUtil.Write(Write, m_RaidOpenTime[i], iOffset);
			iOffset += sizeof(Int64);
		}

		if (m_RaidPlayCount == null)
		{
			m_RaidPlayCount = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			MUtil.Write(Write, m_RaidPlayCount[i], iOffset);
			iOffset += sizeof(Int32);
		}

		if (m_RaidPlayTime == null)
		{
			m_RaidPlayTime = new Int64[5];
		}
		for (i = 0; i < 5; i++)
		{
			MUtil.Write(Write, m_RaidPlayTime[i], iOffset);
			iOffset += sizeof(Int64);
		}

		if (m_RaidRechargeCount == null)
		{
			m_RaidRechargeCount = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			MUtil.Write(Write, m_RaidRechargeCount[i], iOffset);
			iOffset += sizeof(Int32);
		}

		return iOffset;
	}

	/// <summary>
	/// Copies element values into this packet's own arrays rather than taking pIn's references.
	/// pIn's arrays are indexed without a null check, so they must exist with at least 5 entries.
	/// </summary>
	public void Set(JPPacketRaidDataAck pIn)
	{
		Int32 i = 0;
		base.Set(pIn);

		if (m_RaidOpenTime == null)
		{
			m_RaidOpenTime = new Int64[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidOpenTime[i] = pIn.m_RaidOpenTime[i];
		}

		if (m_RaidPlayCount == null)
		{
			m_RaidPlayCount = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidPlayCount[i] = pIn.m_RaidPlayCount[i];
		}

		if (m_RaidPlayTime == null)
		{
			m_RaidPlayTime = new Int64[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidPlayTime[i] = pIn.m_RaidPlayTime[i];
		}

		if (m_RaidRechargeCount == null)
		{
			m_RaidRechargeCount = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidRechargeCount[i] = pIn.m_RaidRechargeCount[i];
		}
	}

	/// <summary>
	/// Existing arrays are reused and their first five entries overwritten in place, so any
	/// reference to them held elsewhere sees the new values.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Read(Read, iOffset);

		if (m_RaidOpenTime == null)
		{
			m_RaidOpenTime = new Int64[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidOpenTime[i] = BitConverter.ToInt64(Read, iOffset);
			iOffset += sizeof(Int64);
		}

		if (m_RaidPlayCount == null)
		{
			m_RaidPlayCount = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidPlayCount[i] = BitConverter.ToInt32(Read, iOffset);
			iOffset += sizeof(Int32);
		}

		if (m_RaidPlayTime == null)
		{
			m_RaidPlayTime = new Int64[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidPlayTime[i] = BitConverter.ToInt64(Read, iOffset);
			iOffset += sizeof(Int64);
		}

		if (m_RaidRechargeCount == null)
		{
			m_RaidRechargeCount = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			m_RaidRechargeCount[i] = BitConverter.ToInt32(Read, iOffset);
			iOffset += sizeof(Int32);
		}

		return iOffset;
	}

	/// <summary>
	/// 5 × 8 + 5 × 4 + 5 × 8 + 5 × 4 = 120 bytes beyond base.Size().
	/// </summary>
	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += (sizeof(Int64) * 5);

		i += (sizeof(Int32) * 5);

		i += (sizeof(Int64) * 5);

		i += (sizeof(Int32) * 5);

		return i;
	}

}


/// <summary>
/// One Int32, 4 bytes after the base fields.
/// </summary>
public class JPPacketRaidEnterReq : JPPacket
{
	public const Int16 g_Type = 18730;

	public Int32 m_RaidTID;

	public JPPacketRaidEnterReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_RaidTID, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	/// <summary>
	/// Copies the base state and then the single Int32.
	/// </summary>
	public void Set(JPPacketRaidEnterReq pIn)
	{
		base.Set(pIn);

		m_RaidTID = pIn.m_RaidTID;
	}

	/// <summary>
	/// Reads the same 4-byte Int32 that Write emits, immediately after the base fields.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_RaidTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// Has no fields of its own. Write, Read and Size only delegate to the base, so its encoded form is
/// exactly what JPPacket produces.
/// </summary>
public class JPPacketRaidEnterAck : JPPacket
{
	public const Int16 g_Type = 18731;


	public JPPacketRaidEnterAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketRaidEnterAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// Same layout as JPPacketRaidEnterReq: the base fields followed by one 4-byte Int32.
/// </summary>
public class JPPacketRaidTimeResetReq : JPPacket
{
	public const Int16 g_Type = 18740;

	public Int32 m_RaidTID;

	public JPPacketRaidTimeResetReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_RaidTID, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public void Set(JPPacketRaidTimeResetReq pIn)
	{
		base.Set(pIn);

		m_RaidTID = pIn.m_RaidTID;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// Throws from BitConverter if fewer than 4 bytes remain after the base fields.
		m_RaidTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// Body adds zero bytes; Size() equals base.Size().
/// </summary>
public class JPPacketRaidTimeResetAck : JPPacket
{
	public const Int16 g_Type = 18741;


	public JPPacketRaidTimeResetAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketRaidTimeResetAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// One Int32 after the base, 4 bytes.
/// </summary>
public class JPPacketRaidRechargeReq : JPPacket
{
	public const Int16 g_Type = 18750;

	public Int32 m_RaidTID;

	public JPPacketRaidRechargeReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_RaidTID, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public void Set(JPPacketRaidRechargeReq pIn)
	{
		base.Set(pIn);

		m_RaidTID = pIn.m_RaidTID;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_RaidTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// Carries no fields beyond the base, so Write returns the incoming offset plus base.Write's return
/// value.
/// </summary>
public class JPPacketRaidRechargeAck : JPPacket
{
	public const Int16 g_Type = 18751;


	public JPPacketRaidRechargeAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketRaidRechargeAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// An Int32 followed by 8 Int32 entries, 36 bytes after the base fields.
/// </summary>
public class JPPacketRaidSlotReq : JPPacket
{
	public const Int16 g_Type = 18760;

	public Int32 m_PlaySlotType;
	/// <summary>
	/// Must hold at least 8 entries; only indices 0 to 7 are written, read and copied.
	/// </summary>
	public Int32[] m_RaidSlot = new Int32[8];

	public JPPacketRaidSlotReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_PlaySlotType, iOffset);
		iOffset += sizeof(Int32);

		// A null array is replaced with 8 zeros and kept on the instance.
		if (m_RaidSlot == null)
		{
			m_RaidSlot = new Int32[8];
		}
		// If the base ends at b, m_PlaySlotType is at b, entry i is at b + 4 + 4i, entry 7 is at b
		// + 32, and b + 36 is returned.
		for (i = 0; i < 8; i++)
		{
			MUtil.Write(Write, m_RaidSlot[i], iOffset);
			iOffset += sizeof(Int32);
		}

		return iOffset;
	}

	public void Set(JPPacketRaidSlotReq pIn)
	{
		Int32 i = 0;
		base.Set(pIn);

		m_PlaySlotType = pIn.m_PlaySlotType;

		if (m_RaidSlot == null)
		{
			m_RaidSlot = new Int32[8];
		}
		for (i = 0; i < 8; i++)
		{
			m_RaidSlot[i] = pIn.m_RaidSlot[i];
		}
	}

	/// <summary>
	/// Overwrites the existing array in place when present, after reading m_PlaySlotType first.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Read(Read, iOffset);

		m_PlaySlotType = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		if (m_RaidSlot == null)
		{
			m_RaidSlot = new Int32[8];
		}
		for (i = 0; i < 8; i++)
		{
			m_RaidSlot[i] = BitConverter.ToInt32(Read, iOffset);
			iOffset += sizeof(Int32);
		}

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		// 4 for m_PlaySlotType plus 8 × 4 for the slots.
		i += (sizeof(Int32) * 8);

		return i;
	}

}


/// <summary>
/// Empty body beyond the base; all three methods pass through.
/// </summary>
public class JPPacketRaidSlotAck : JPPacket
{
	public const Int16 g_Type = 18761;


	public JPPacketRaidSlotAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketRaidSlotAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// One Int32 after the base fields.
/// </summary>
public class JPPacketRaidStartReq : JPPacket
{
	public const Int16 g_Type = 18770;

	public Int32 m_RaidTID;

	public JPPacketRaidStartReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_RaidTID, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public void Set(JPPacketRaidStartReq pIn)
	{
		base.Set(pIn);

		m_RaidTID = pIn.m_RaidTID;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_RaidTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// Adds one Int32, 4 bytes, after the base fields.
/// </summary>
public class JPPacketRaidStartAck : JPPacket
{
	public const Int16 g_Type = 18771;

	public Int32 m_Money;
	public JPPacketRaidStartAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_Money, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public void Set(JPPacketRaidStartAck pIn)
	{
		base.Set(pIn);

		m_Money = pIn.m_Money;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_Money = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		return i;
	}

}


public class JPPacketRaidEndReq : JPPacket
{
	public const Int16 g_Type = 18780;


	public JPPacketRaidEndReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketRaidEndReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// Adds one Int32 of 4 bytes.
/// </summary>
public class JPPacketRaidEndAck : JPPacket
{
	public const Int16 g_Type = 18781;

	public Int32 m_Damage;
	public JPPacketRaidEndAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_Damage, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public void Set(JPPacketRaidEndAck pIn)
	{
		base.Set(pIn);

		m_Damage = pIn.m_Damage;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// Decodes 4 bytes, matching the Int32 written by Write.
		m_Damage = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// One Int32 after the base, 4 bytes.
/// </summary>
public class JPPacketRaidRefreshReq : JPPacket
{
	public const Int16 g_Type = 18790;

	public Int32 m_RaidTID;

	public JPPacketRaidRefreshReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_RaidTID, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public void Set(JPPacketRaidRefreshReq pIn)
	{
		base.Set(pIn);

		m_RaidTID = pIn.m_RaidTID;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_RaidTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// No fields of its own; the encoded size is base.Size().
/// </summary>
public class JPPacketRaidRefreshAck : JPPacket
{
	public const Int16 g_Type = 18791;


	public JPPacketRaidRefreshAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketRaidRefreshAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// Adds nothing beyond the base fields.
/// </summary>
public class JPPacketArenaMainReq : JPPacket
{
	public const Int16 g_Type = 18800;


	public JPPacketArenaMainReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketArenaMainReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// Adds nothing beyond the base fields; Read returns the offset advanced only by base.Read.
/// </summary>
public class JPPacketArenaMainAck : JPPacket
{
	public const Int16 g_Type = 18801;


	public JPPacketArenaMainAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketArenaMainAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// Wraps a single ARENA_USER_DATA after the base fields.
/// </summary>
public class JPPacketArenaTopPlayerInfoAck : JPPacket
{
	public const Int16 g_Type = 18811;

	public ARENA_USER_DATA m_Data;

	public JPPacketArenaTopPlayerInfoAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// The return value of m_Data.Write is ignored and the offset advances by m_Data.Size()
		// instead. Write, Read and Size therefore rely on that Size() matching what
		// ARENA_USER_DATA actually writes and reads.
		m_Data.Write(Write, iOffset);
		iOffset += m_Data.Size();

		return iOffset;
	}

	public void Set(JPPacketArenaTopPlayerInfoAck pIn)
	{
		base.Set(pIn);

		// The copy is delegated to ARENA_USER_DATA's own Set.
		m_Data.Set(pIn.m_Data);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// As in Write, the advance comes from m_Data.Size(), not from anything Read returns.
		m_Data.Read(Read, iOffset);
		iOffset += m_Data.Size();

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += m_Data.Size();

		return i;
	}

}


/// <summary>
/// No fields beyond the base.
/// </summary>
public class JPPacketArenaRecommendListReq : JPPacket
{
	public const Int16 g_Type = 18820;


	public JPPacketArenaRecommendListReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketArenaRecommendListReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// An Int16 count followed by exactly 4 ARENA_USER_DATA entries.
/// </summary>
public class JPPacketArenaRecommendListAck : JPPacket
{
	public const Int16 g_Type = 18821;

	public Int16 m_DataCount;
	public ARENA_USER_DATA[] m_Data = new ARENA_USER_DATA[4];

	public JPPacketArenaRecommendListAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Write(Write, iOffset);

		// m_DataCount is sent as its own value, but all 4 entries are written and read whatever it
		// holds.
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += sizeof(Int16);

		if (m_Data == null)
		{
			m_Data = new ARENA_USER_DATA[4];
		}
		for (i = 0; i < 4; i++)
		{
			// Each entry is placed directly after the previous one, using that entry's own Size()
			// to advance.
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketArenaRecommendListAck pIn)
	{
		Int32 i = 0;
		base.Set(pIn);

		m_DataCount = pIn.m_DataCount;

		if (m_Data == null)
		{
			m_Data = new ARENA_USER_DATA[4];
		}
		for (i = 0; i < 4; i++)
		{
			// Copies entry by entry through ARENA_USER_DATA.Set; pIn.m_Data must exist with at
			// least 4 entries.
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Read(Read, iOffset);

		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(Int16);

		if (m_Data == null)
		{
			m_Data = new ARENA_USER_DATA[4];
		}
		for (i = 0; i < 4; i++)
		{
			// Read advances by each entry's Size() in turn, so the layout matches Write only if
			// each entry reports the width it consumes.
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int16);

		// Like Write and Read, Size() allocates the array when it is null, so calling it can
		// change the instance.
		if (m_Data == null)
		{
			m_Data = new ARENA_USER_DATA[4];
		}
		// Assumes every entry is as wide as entry 0. With an entry size of s, the packet adds 2 +
		// 4s bytes.
		i += m_Data[0].Size() * 4;

		return i;
	}

}


/// <summary>
/// No fields beyond the base.
/// </summary>
public class JPPacketArenaMyInfoReq : JPPacket
{
	public const Int16 g_Type = 18830;


	public JPPacketArenaMyInfoReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketArenaMyInfoReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// Order on the wire is ARENA_USER_DATA, then Int16, then Int64, adding m_Data.Size() + 10 bytes.
/// </summary>
public class JPPacketArenaMyInfoAck : JPPacket
{
	public const Int16 g_Type = 18831;

	public ARENA_USER_DATA m_Data;
	public Int16 m_TodayPlayCount;
	public Int64 m_RewardRemainSecond;

	public JPPacketArenaMyInfoAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		m_Data.Write(Write, iOffset);
		iOffset += m_Data.Size();

		// The Int16 takes 2 bytes, so the Int64 that follows starts 2 bytes after m_Data, not 4.
		MUtil.Write(Write, m_TodayPlayCount, iOffset);
		iOffset += sizeof(Int16);

		MUtil.Write(Write, m_RewardRemainSecond, iOffset);
		iOffset += sizeof(Int64);

		return iOffset;
	}

	public void Set(JPPacketArenaMyInfoAck pIn)
	{
		base.Set(pIn);

		m_Data.Set(pIn.m_Data);

		m_TodayPlayCount = pIn.m_TodayPlayCount;

		m_RewardRemainSecond = pIn.m_RewardRemainSecond;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// Must follow the same order as Write: the nested data, then 2 bytes, then 8 bytes.
		m_Data.Read(Read, iOffset);
		iOffset += m_Data.Size();

		m_TodayPlayCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(Int16);

		m_RewardRemainSecond = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += m_Data.Size();
		i += sizeof(Int16);

		i += sizeof(Int64);

		return i;
	}

}


/// <summary>
/// Five Int32 entries, 20 bytes after the base fields.
/// </summary>
public class JPPacketArenaSetDefenseSlotReq : JPPacket
{
	public const Int16 g_Type = 18840;

	public Int32[] m_DefenseSlot = new Int32[5];

	public JPPacketArenaSetDefenseSlotReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Write(Write, iOffset);

		// A null array goes out as five zeros and stays allocated afterwards.
		if (m_DefenseSlot == null)
		{
			m_DefenseSlot = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			MUtil.Write(Write, m_DefenseSlot[i], iOffset);
			iOffset += sizeof(Int32);
		}

		return iOffset;
	}

	public void Set(JPPacketArenaSetDefenseSlotReq pIn)
	{
		Int32 i = 0;
		base.Set(pIn);

		if (m_DefenseSlot == null)
		{
			m_DefenseSlot = new Int32[5];
		}
		for (i = 0; i < 5; i++)
		{
			// pIn.m_DefenseSlot is indexed without a null check, so it must hold at least 5
			// entries.
			m_DefenseSlot[i] = pIn.m_DefenseSlot[i];
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		Int32 i = 0;
		iOffset += base.Read(Read, iOffset);

		if (m_DefenseSlot == null)
		{
			m_DefenseSlot = new Int32[5];
		}
		// Fills the first five entries of the existing array in place.
		for (i = 0; i < 5; i++)
		{
			m_DefenseSlot[i] = BitConverter.ToInt32(Read, iOffset);
			iOffset += sizeof(Int32);
		}

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += (sizeof(Int32) * 5);

		return i;
	}

}


/// <summary>
/// Adds nothing beyond the base.
/// </summary>
public class JPPacketArenaSetDefenseSlotAck : JPPacket
{
	public const Int16 g_Type = 18841;


	public JPPacketArenaSetDefenseSlotAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketArenaSetDefenseSlotAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// A string in a fixed 64-byte slot after the base fields.
/// </summary>
public class JPPacketArenaReservedBattleReq : JPPacket
{
	public const Int16 g_Type = 18850;

	public String m_TargetNickName;

	public JPPacketArenaReservedBattleReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// The offset advances by 64 whatever the string's length, so the next field, if any,
		// always starts 64 bytes later.
		MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public void Set(JPPacketArenaReservedBattleReq pIn)
	{
		base.Set(pIn);

		// Assigns the reference. Strings are immutable in .NET, so a later reassignment of pIn's
		// field does not change this one.
		m_TargetNickName = pIn.m_TargetNickName;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// The string comes from MUtil.ReadString over exactly 64 bytes, and the offset moves past
		// the whole slot.
		m_TargetNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += 64;

		return i;
	}

}


/// <summary>
/// Same layout as JPPacketArenaReservedBattleReq: the base fields and one 64-byte string slot.
/// </summary>
public class JPPacketArenaReservedBattleAck : JPPacket
{
	public const Int16 g_Type = 18851;

	public String m_TargetNickName;

	public JPPacketArenaReservedBattleAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// Fixed 64-byte slot; Size() counts the same 64.
		MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public void Set(JPPacketArenaReservedBattleAck pIn)
	{
		base.Set(pIn);

		m_TargetNickName = pIn.m_TargetNickName;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_TargetNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += 64;

		return i;
	}

}


/// <summary>
/// The base fields followed by a 64-byte string slot.
/// </summary>
public class JPPacketArenaStartBattleReq : JPPacket
{
	public const Int16 g_Type = 18860;

	public String m_TargetNickName;

	public JPPacketArenaStartBattleReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// Always consumes 64 bytes of the buffer regardless of the string's length.
		MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public void Set(JPPacketArenaStartBattleReq pIn)
	{
		base.Set(pIn);

		m_TargetNickName = pIn.m_TargetNickName;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_TargetNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += 64;

		return i;
	}

}


/// <summary>
/// Same 64-byte string layout as its request.
/// </summary>
public class JPPacketArenaStartBattleAck : JPPacket
{
	public const Int16 g_Type = 18861;

	public String m_TargetNickName;

	public JPPacketArenaStartBattleAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public void Set(JPPacketArenaStartBattleAck pIn)
	{
		base.Set(pIn);

		m_TargetNickName = pIn.m_TargetNickName;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// Reads the full 64-byte slot and returns the offset just past it.
		m_TargetNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += 64;

		return i;
	}

}


/// <summary>
/// No fields beyond the base.
/// </summary>
public class JPPacketArenaEndBattleReq : JPPacket
{
	public const Int16 g_Type = 18870;


	public JPPacketArenaEndBattleReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketArenaEndBattleReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}


/// <summary>
/// Three Int32 values, 12 bytes after the base fields, in the order m_ModifyRank, m_ArenaBestRank,
/// m_ArenaGrade.
/// </summary>
public class JPPacketArenaEndBattleAck : JPPacket
{
	public const Int16 g_Type = 18871;

	public Int32 m_ModifyRank;
	public Int32 m_ArenaBestRank;
	public Int32 m_ArenaGrade;

	public JPPacketArenaEndBattleAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// Order must match Read. All three fields are the same width, so a swap would not change
		// the size but would silently swap the values.
		MUtil.Write(Write, m_ModifyRank, iOffset);
		iOffset += sizeof(Int32);

		MUtil.Write(Write, m_ArenaBestRank, iOffset);
		iOffset += sizeof(Int32);

		MUtil.Write(Write, m_ArenaGrade, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public void Set(JPPacketArenaEndBattleAck pIn)
	{
		base.Set(pIn);

		m_ModifyRank = pIn.m_ModifyRank;

		m_ArenaBestRank = pIn.m_ArenaBestRank;

		m_ArenaGrade = pIn.m_ArenaGrade;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// If the base ends at b, the three fields are read from b, b + 4 and b + 8, and b + 12 is
		// returned.
		m_ModifyRank = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		m_ArenaBestRank = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		m_ArenaGrade = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();
		i += sizeof(Int32);

		i += sizeof(Int32);

		i += sizeof(Int32);

		return i;
	}

}


/// <summary>
/// No fields beyond the base; Write, Read and Size delegate entirely to JPPacket.
/// </summary>
public class JPPacketArenaRecordReq : JPPacket
{
	public const Int16 g_Type = 18880;


	public JPPacketArenaRecordReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}

	public void Set(JPPacketArenaRecordReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		return iOffset;
	}

	public override Int32 Size()
	{
		Int32 i = base.Size();

		return i;
	}

}
