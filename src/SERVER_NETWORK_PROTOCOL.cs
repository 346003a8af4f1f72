/// <summary>
/// Builds and parses fixed-layout binary packets for mailbox receipt, battle info, battle play and
/// results, and stage data, reset, slots, start, end and immediate play. Every packet overrides
/// Write, Read and Size and adds a typed Set copy, and each of these first calls the JPPacket base,
/// which handles the header. Each then lays its own fields down in a fixed order, moving an offset
/// forward by each field's width. Read must walk the same order and widths as Write, and Size must
/// add them up, so a change to one of the three must be made in the other two as well. Array fields
/// always travel at full capacity whatever their count fields hold, and a null array is recreated
/// before it is used. In each request and acknowledgement pair shown, the acknowledgement's g_Type
/// is one above the request's.
/// </summary>
public class JPPacketMailBoxReceiveReq : JPPacket
{
	/// <summary>
	/// Message identifier; the matching acknowledgement below uses the next number, 19911.
	/// </summary>
	public const short g_Type = 19910;
	public long m_MailBoxUID;

	public JPPacketMailBoxReceiveReq()
	{
	}

	/// <summary>
	/// Appends the 8-byte mailbox UID after the base header and returns the moved offset; if the
	/// base call adds H, writing at offset 0 returns H + 8, the same total that Size reports.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// iOffset is passed by value, so nothing this call does moves it; the next line adds the
		// width by hand, and that width must equal the field's size.
		MUtil.Write(Write, m_MailBoxUID, iOffset);
		iOffset += 8;

		return iOffset;
	}

	/// <summary>
	/// Copies the header through base.Set and then the UID; no buffer is involved.
	/// </summary>
	public void Set(JPPacketMailBoxReceiveReq pIn)
	{
		base.Set(pIn);
		m_MailBoxUID = pIn.m_MailBoxUID;
	}

	/// <summary>
	/// Mirror of Write: the header first, then an 8-byte signed UID decoded by BitConverter in the
	/// machine's byte order.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_MailBoxUID = System.BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 8;

		return iRtn;
	}
}

/// <summary>
/// Carries a mailbox UID, a money value, a count and a fixed block of 50 item entries.
/// </summary>
public class JPPacketMailBoxReceiveAck : JPPacket
{
	public const short g_Type = 19911;
	public long m_MailBoxUID;
	public int m_MoneyLog;
	/// <summary>
	/// Count of entries in use; no loop here is bounded by it, so all 50 slots are always written
	/// and read.
	/// </summary>
	public short m_DataCount;
	/// <summary>
	/// The capacity of 50 is part of the wire layout; Write, Read, Set and Size all assume exactly
	/// this many elements.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];

	public JPPacketMailBoxReceiveAck()
	{
	}

	/// <summary>
	/// Layout after the header: UID at +0, money at +8, count at +12, then items from +14, each
	/// item taking its own Size() bytes.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_MailBoxUID, iOffset);
		iOffset += 8;
		MUtil.Write(Write, m_MoneyLog, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;

		// A null array is replaced with a fresh 50-element one so the loop has slots to write;
		// serializing therefore changes the packet as a side effect.
		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}

		// Covers all 50 slots whatever m_DataCount holds, so the packet length stays the same.
		for(i=0; i<50; i++)
		{
			// The element's Write return value is discarded and the offset moves by its Size()
			// instead, so those two must agree for later fields to stay aligned.
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Field-by-field copy from another packet of the same type; pIn.m_Data must hold at least 50
	/// entries, or the indexing throws.
	/// </summary>
	public void Set(JPPacketMailBoxReceiveAck pIn)
	{
		int i;

		base.Set(pIn);
		m_MailBoxUID = pIn.m_MailBoxUID;
		m_MoneyLog = pIn.m_MoneyLog;
		m_DataCount = pIn.m_DataCount;

		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			// Each slot is copied through the element's own Set rather than by assigning the array
			// reference.
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}

	/// <summary>
	/// Decodes the sequence Write produced; the buffer needs header + 14 + 50 item sizes from
	/// iOffset, or BitConverter throws when it reads past the end.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		m_MailBoxUID = System.BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_MoneyLog = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		// Stored as read; the loops below do not depend on it.
		m_DataCount = System.BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;

		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			// Reads into the existing array element in place; the offset again moves by Size()
			// rather than by the call's return value.
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Header + 8 + 4 + 2 + 50 × item size; with a 20-byte item, that is header + 1014.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 8;
		iRtn += 4;
		iRtn += 2;

		if (m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}

		// Only element 0 is measured and then multiplied by 50, so this matches Write only while
		// every element reports the same size.
		iRtn += m_Data[0].Size() * 50;
		return iRtn;
	}
}

/// <summary>
/// Acknowledgement holding a timestamp, a count and a fixed block of 28 battle info entries.
/// </summary>
public class JPPacketBattleInfoAck : JPPacket
{
	public const short g_Type = 18001;
	public int m_TimeStamp;
	public short m_DataCount;
	/// <summary>
	/// All 28 entries are always serialized; changing the capacity means updating every literal 28
	/// in this class together.
	/// </summary>
	public BATTLEINFO[] m_Data = new BATTLEINFO[28];

	public JPPacketBattleInfoAck()
	{
	}

	/// <summary>
	/// After the header: timestamp at +0, count at +4, entries from +6.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_TimeStamp, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLEINFO[28];
		}

		// The bound is the literal 28, not m_Data.Length, so the loop always visits 28 slots.
		for(i=0; i<28; i++)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// pIn must carry at least 28 entries; each one is copied through BATTLEINFO.Set.
	/// </summary>
	public void Set(JPPacketBattleInfoAck pIn)
	{
		int i;

		base.Set(pIn);
		m_TimeStamp = pIn.m_TimeStamp;
		m_DataCount = pIn.m_DataCount;

		if (m_Data == null)
		{
			m_Data = new BATTLEINFO[28];
		}

		for(i=0; i<28; i++)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}

	/// <summary>
	/// Reads in Write's order: a 4-byte timestamp, a 2-byte count, then 28 entries, each moving the
	/// offset by its Size().
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		m_TimeStamp = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_DataCount = System.BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLEINFO[28];
		}

		for(i=0; i<28; i++)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Header + 6 + 28 × entry size; with a 10-byte entry, that is header + 286.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 4;
		iRtn += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLEINFO[28];
		}

		iRtn += m_Data[0].Size() * 28;
		return iRtn;
	}
}

/// <summary>
/// Request carrying a count and a fixed block of 100 play entries.
/// </summary>
public class JPPacketBattlePlayReq : JPPacket
{
	public const short g_Type = 18010;
	public short m_DataCount;
	public BATTLE_PLAY_DATA[] m_Data = new BATTLE_PLAY_DATA[100];

	public JPPacketBattlePlayReq()
	{
	}

	/// <summary>
	/// The count comes first, at +0 after the header, and the entries start at +2.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLE_PLAY_DATA[100];
		}

		// All 100 entries are sent even when the count is smaller, so unused slots go out with
		// whatever values they hold.
		for(i=0; i<100; i++)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Copies the count and all 100 entries; a pIn.m_Data with fewer than 100 entries throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void Set(JPPacketBattlePlayReq pIn)
	{
		int i;

		base.Set(pIn);
		m_DataCount = pIn.m_DataCount;

		if (m_Data == null)
		{
			m_Data = new BATTLE_PLAY_DATA[100];
		}

		for(i=0; i<100; i++)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}

	/// <summary>
	/// Needs header + 2 + 100 entry sizes available from iOffset.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		m_DataCount = System.BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLE_PLAY_DATA[100];
		}

		for(i=0; i<100; i++)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Header + 2 + 100 × entry size, with the size measured from element 0 only.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLE_PLAY_DATA[100];
		}

		iRtn += m_Data[0].Size() * 100;
		return iRtn;
	}
}

/// <summary>
/// Header-only acknowledgement: every method just calls the base, so its size equals the base
/// header size.
/// </summary>
public class JPPacketBattlePlayAck : JPPacket
{
	public const short g_Type = 18011;

	public JPPacketBattlePlayAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketBattlePlayAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iRtn = base.Size();
		return iRtn;
	}
}

/// <summary>
/// Same shape as the play request but with 100 result entries: a 2-byte count followed by the full
/// block.
/// </summary>
public class JPPacketBattleResultReq : JPPacket
{
	public const short g_Type = 18020;
	public short m_DataCount;
	public BATTLE_RESULT_DATA[] m_Data = new BATTLE_RESULT_DATA[100];

	public JPPacketBattleResultReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLE_RESULT_DATA[100];
		}

		// Always 100 iterations, independent of m_DataCount.
		for(i=0; i<100; i++)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketBattleResultReq pIn)
	{
		int i;

		base.Set(pIn);
		m_DataCount = pIn.m_DataCount;

		if (m_Data == null)
		{
			m_Data = new BATTLE_RESULT_DATA[100];
		}

		for(i=0; i<100; i++)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		m_DataCount = System.BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLE_RESULT_DATA[100];
		}

		for(i=0; i<100; i++)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Header + 2 + 100 × result entry size; with an 8-byte entry, that is header + 802.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 2;

		if (m_Data == null)
		{
			m_Data = new BATTLE_RESULT_DATA[100];
		}

		iRtn += m_Data[0].Size() * 100;
		return iRtn;
	}
}

/// <summary>
/// Acknowledgement that adds one result byte after the header.
/// </summary>
public class JPPacketBattleResultAck : JPPacket
{
	public const short g_Type = 18021;
	public byte m_BattleResult;

	public JPPacketBattleResultAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// Stored as one raw byte, so no conversion or byte order applies, and the offset moves by
		// 1.
		Write[iOffset] = m_BattleResult;
		++iOffset;

		return iOffset;
	}

	public void Set(JPPacketBattleResultAck pIn)
	{
		base.Set(pIn);
		m_BattleResult = pIn.m_BattleResult;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_BattleResult = Read[iOffset];
		++iOffset;

		return iOffset;
	}

	/// <summary>
	/// Header plus 1 for the result byte.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		++iRtn;

		return iRtn;
	}
}

/// <summary>
/// Acknowledgement with a start index followed by three 100-byte arrays written back to back.
/// </summary>
public class JPPacketStageDataAck : JPPacket
{
	public const short g_Type = 18101;
	/// <summary>
	/// A 4-byte int placed directly after the header; the three arrays follow it.
	/// </summary>
	public int m_StartIndex;
	public byte[] m_Score = new byte[100];
	public byte[] m_PlayCount = new byte[100];
	public byte[] m_ResetCount = new byte[100];

	public JPPacketStageDataAck()
	{
	}

	/// <summary>
	/// Layout after the header: start index at +0, scores at +4 to +103, play counts at +104 to
	/// +203, reset counts at +204 to +303, so 304 bytes follow the header.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_StartIndex, iOffset);
		iOffset += 4;

		if (m_Score == null)
		{
			m_Score = new byte[100];
		}

		// Bytes are copied one at a time; the destination buffer must have 100 free bytes from
		// here, or the indexing throws.
		for(i=0; i<100; i++)
		{
			Write[iOffset] = m_Score[i];
			++iOffset;
		}

		if (m_PlayCount == null)
		{
			m_PlayCount = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			Write[iOffset] = m_PlayCount[i];
			++iOffset;
		}

		if (m_ResetCount == null)
		{
			m_ResetCount = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			Write[iOffset] = m_ResetCount[i];
			++iOffset;
		}

		return iOffset;
	}

	/// <summary>
	/// Each array is copied value by value into this packet's own arrays; each of pIn's arrays must
	/// hold at least 100 bytes.
	/// </summary>
	public void Set(JPPacketStageDataAck pIn)
	{
		int i;

		base.Set(pIn);
		m_StartIndex = pIn.m_StartIndex;

		if (m_Score == null)
		{
			m_Score = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			m_Score[i] = pIn.m_Score[i];
		}

		if (m_PlayCount == null)
		{
			m_PlayCount = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			m_PlayCount[i] = pIn.m_PlayCount[i];
		}

		if (m_ResetCount == null)
		{
			m_ResetCount = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			m_ResetCount[i] = pIn.m_ResetCount[i];
		}
	}

	/// <summary>
	/// Fills the three arrays in the same order Write emptied them, using up header + 304 bytes.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		m_StartIndex = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_Score == null)
		{
			m_Score = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			m_Score[i] = Read[iOffset];
			++iOffset;
		}

		if (m_PlayCount == null)
		{
			m_PlayCount = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			m_PlayCount[i] = Read[iOffset];
			++iOffset;
		}

		if (m_ResetCount == null)
		{
			m_ResetCount = new byte[100];
		}

		for(i=0; i<100; i++)
		{
			m_ResetCount[i] = Read[iOffset];
			++iOffset;
		}

		return iOffset;
	}

	/// <summary>
	/// Fixed at header + 304: 4 for the index and 100 for each array; unlike the item-based
	/// packets, it never reads the arrays.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 4;
		iRtn += 100;
		iRtn += 100;
		iRtn += 100;
		return iRtn;
	}
}

/// <summary>
/// Request naming a single stage by its 4-byte TID.
/// </summary>
public class JPPacketStageResetReq : JPPacket
{
	public const short g_Type = 18110;
	public int m_StageTID;

	public JPPacketStageResetReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_StageTID, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public void Set(JPPacketStageResetReq pIn)
	{
		base.Set(pIn);
		m_StageTID = pIn.m_StageTID;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_StageTID = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 4;

		return iRtn;
	}
}

/// <summary>
/// Header-only acknowledgement to the reset request.
/// </summary>
public class JPPacketStageResetAck : JPPacket
{
	public const short g_Type = 18111;

	public JPPacketStageResetAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketStageResetAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iRtn = base.Size();
		return iRtn;
	}
}

/// <summary>
/// Request carrying exactly five 4-byte stage slot values.
/// </summary>
public class JPPacketStageSlotReq : JPPacket
{
	public const short g_Type = 18120;
	public int[] m_StageSlot = new int[5];

	public JPPacketStageSlotReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);

		if (m_StageSlot == null)
		{
			m_StageSlot = new int[5];
		}

		// Each of the five ints takes 4 bytes, so the slots fill +0 to +19 after the header.
		for(i=0; i<5; i++)
		{
			MUtil.Write(Write, m_StageSlot[i], iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public void Set(JPPacketStageSlotReq pIn)
	{
		int i;

		base.Set(pIn);

		if (m_StageSlot == null)
		{
			m_StageSlot = new int[5];
		}

		for(i=0; i<5; i++)
		{
			m_StageSlot[i] = pIn.m_StageSlot[i];
		}
	}

	/// <summary>
	/// Decodes five ints with BitConverter; the loop count 5 and the width 4 must match Write.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);

		if (m_StageSlot == null)
		{
			m_StageSlot = new int[5];
		}

		for(i=0; i<5; i++)
		{
			m_StageSlot[i] = System.BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	/// <summary>
	/// 20 is 5 slots × 4 bytes; it is a literal, so it must change whenever the array length
	/// changes.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 20;
		return iRtn;
	}
}

/// <summary>
/// Same five-slot layout as the request above, field for field.
/// </summary>
public class JPPacketStageSlotAck : JPPacket
{
	public const short g_Type = 18121;
	public int[] m_StageSlot = new int[5];

	public JPPacketStageSlotAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);

		if (m_StageSlot == null)
		{
			m_StageSlot = new int[5];
		}

		for(i=0; i<5; i++)
		{
			MUtil.Write(Write, m_StageSlot[i], iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public void Set(JPPacketStageSlotAck pIn)
	{
		int i;

		base.Set(pIn);

		if (m_StageSlot == null)
		{
			m_StageSlot = new int[5];
		}

		for(i=0; i<5; i++)
		{
			m_StageSlot[i] = pIn.m_StageSlot[i];
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);

		if (m_StageSlot == null)
		{
			m_StageSlot = new int[5];
		}

		for(i=0; i<5; i++)
		{
			m_StageSlot[i] = System.BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 20;
		return iRtn;
	}
}

/// <summary>
/// Request to start a stage: a stage TID, a friend account UID and two one-byte booster flags.
/// </summary>
public class JPPacketStageStartReq : JPPacket
{
	public const short g_Type = 18130;
	public int m_StageTID;
	public long m_FriendAccountUID;
	/// <summary>
	/// Sent as a raw byte; no method here limits it to particular values.
	/// </summary>
	public byte m_UseEXPBooster;
	public byte m_UseItemBooster;

	public JPPacketStageStartReq()
	{
	}

	/// <summary>
	/// Offsets after the header: TID at +0, friend UID at +4, EXP booster at +12, item booster at
	/// +13.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_StageTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_FriendAccountUID, iOffset);
		iOffset += 8;
		Write[iOffset] = m_UseEXPBooster;
		++iOffset;
		Write[iOffset] = m_UseItemBooster;
		++iOffset;

		return iOffset;
	}

	public void Set(JPPacketStageStartReq pIn)
	{
		base.Set(pIn);
		m_StageTID = pIn.m_StageTID;
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_UseEXPBooster = pIn.m_UseEXPBooster;
		m_UseItemBooster = pIn.m_UseItemBooster;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_StageTID = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_FriendAccountUID = System.BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_UseEXPBooster = Read[iOffset];
		++iOffset;
		m_UseItemBooster = Read[iOffset];
		++iOffset;

		return iOffset;
	}

	/// <summary>
	/// Header + 4 + 8 + 1 + 1 = header + 14.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 4;
		iRtn += 8;
		++iRtn;
		++iRtn;

		return iRtn;
	}
}

/// <summary>
/// Acknowledgement with a friend UID and two reward blocks of 50 items, each block preceded by its
/// own count.
/// </summary>
public class JPPacketStageStartAck : JPPacket
{
	public const short g_Type = 18131;
	public long m_FriendAccountUID;
	public int m_RandomRewardCount;
	public int m_FixedRewardCount;
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];

	public JPPacketStageStartAck()
	{
	}

	/// <summary>
	/// The order is UID, random count, 50 random items, fixed count, 50 fixed items; the fixed
	/// count comes after the first block, not beside the random count.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_FriendAccountUID, iOffset);
		iOffset += 8;
		MUtil.Write(Write, m_RandomRewardCount, iOffset);
		iOffset += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Write(Write, iOffset);
			iOffset += m_RandomReward[i].Size();
		}

		// Written only after all the random items, so it sits 12 + 50 × item size past the header.
		MUtil.Write(Write, m_FixedRewardCount, iOffset);
		iOffset += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Write(Write, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Follows Write's order; both of pIn's arrays need at least 50 entries.
	/// </summary>
	public void Set(JPPacketStageStartAck pIn)
	{
		int i;

		base.Set(pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_RandomRewardCount = pIn.m_RandomRewardCount;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Set(pIn.m_RandomReward[i]);
		}

		m_FixedRewardCount = pIn.m_FixedRewardCount;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Set(pIn.m_FixedReward[i]);
		}
	}

	/// <summary>
	/// Must decode in Write's interleaved order; moving the fixed count next to the random count
	/// would shift every later field.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		m_FriendAccountUID = System.BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_RandomRewardCount = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Read(Read, iOffset);
			iOffset += m_RandomReward[i].Size();
		}

		// Its position depends on each random item's Size(); with 20-byte items, it is 1012 bytes
		// past the header.
		m_FixedRewardCount = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Read(Read, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Header + 8 + 4 + 50 × item + 4 + 50 × item; with 20-byte items, that is header + 2016.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 8;
		iRtn += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		iRtn += m_RandomReward[0].Size() * 50;
		iRtn += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		iRtn += m_FixedReward[0].Size() * 50;
		return iRtn;
	}
}

/// <summary>
/// Header-only request; it carries no field beyond what the base writes.
/// </summary>
public class JPPacketStageEndReq : JPPacket
{
	public const short g_Type = 18140;

	public JPPacketStageEndReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketStageEndReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iRtn = base.Size();
		return iRtn;
	}
}

/// <summary>
/// Same reward layout as the start acknowledgement, but led by a one-byte score instead of a friend
/// UID.
/// </summary>
public class JPPacketStageEndAck : JPPacket
{
	public const short g_Type = 18141;
	public byte m_Score;
	public int m_RandomRewardCount;
	public int m_FixedRewardCount;
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];

	public JPPacketStageEndAck()
	{
	}

	/// <summary>
	/// After the header: score at +0, random count at +1, random items from +5, then the fixed
	/// count and the fixed items.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		Write[iOffset] = m_Score;
		++iOffset;
		MUtil.Write(Write, m_RandomRewardCount, iOffset);
		iOffset += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Write(Write, iOffset);
			iOffset += m_RandomReward[i].Size();
		}

		MUtil.Write(Write, m_FixedRewardCount, iOffset);
		iOffset += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Write(Write, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketStageEndAck pIn)
	{
		int i;

		base.Set(pIn);
		m_Score = pIn.m_Score;
		m_RandomRewardCount = pIn.m_RandomRewardCount;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Set(pIn.m_RandomReward[i]);
		}

		m_FixedRewardCount = pIn.m_FixedRewardCount;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Set(pIn.m_FixedReward[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		// The one-byte score shifts every later field by 1 compared with the start
		// acknowledgement's 8-byte UID.
		m_Score = Read[iOffset];
		++iOffset;
		m_RandomRewardCount = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Read(Read, iOffset);
			iOffset += m_RandomReward[i].Size();
		}

		m_FixedRewardCount = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Read(Read, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Header + 1 + 4 + 50 × item + 4 + 50 × item; with 20-byte items, that is header + 2009.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		++iRtn;
		iRtn += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		iRtn += m_RandomReward[0].Size() * 50;
		iRtn += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		iRtn += m_FixedReward[0].Size() * 50;
		return iRtn;
	}
}

/// <summary>
/// Like the start request, but with a 4-byte play count in place of the 8-byte friend UID.
/// </summary>
public class JPPacketStageImmediatelyReq : JPPacket
{
	public const short g_Type = 18150;
	public int m_StageTID;
	public int m_PlayCount;
	public byte m_UseEXPBooster;
	public byte m_UseItemBooster;

	public JPPacketStageImmediatelyReq()
	{
	}

	/// <summary>
	/// Offsets after the header: TID at +0, play count at +4, boosters at +8 and +9.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_StageTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_PlayCount, iOffset);
		iOffset += 4;
		Write[iOffset] = m_UseEXPBooster;
		++iOffset;
		Write[iOffset] = m_UseItemBooster;
		++iOffset;

		return iOffset;
	}

	public void Set(JPPacketStageImmediatelyReq pIn)
	{
		base.Set(pIn);
		m_StageTID = pIn.m_StageTID;
		m_PlayCount = pIn.m_PlayCount;
		m_UseEXPBooster = pIn.m_UseEXPBooster;
		m_UseItemBooster = pIn.m_UseItemBooster;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_StageTID = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_PlayCount = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_UseEXPBooster = Read[iOffset];
		++iOffset;
		m_UseItemBooster = Read[iOffset];
		++iOffset;

		return iOffset;
	}

	/// <summary>
	/// Header + 4 + 4 + 1 + 1 = header + 10.
	/// </summary>
	public override int Size()
	{
		int iRtn = base.Size();
		iRtn += 4;
		iRtn += 4;
		++iRtn;
		++iRtn;

		return iRtn;
	}
}

/// <summary>
/// Byte for byte the same layout as the stage end acknowledgement: score, random count and items,
/// fixed count and items.
/// </summary>
public class JPPacketStageImmediatelyAck : JPPacket
{
	public const short g_Type = 18151;
	public byte m_Score;
	public int m_RandomRewardCount;
	public int m_FixedRewardCount;
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];

	public JPPacketStageImmediatelyAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);
		Write[iOffset] = m_Score;
		++iOffset;
		MUtil.Write(Write, m_RandomRewardCount, iOffset);
		iOffset += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Write(Write, iOffset);
			iOffset += m_RandomReward[i].Size();
		}

		MUtil.Write(Write, m_FixedRewardCount, iOffset);
		iOffset += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Write(Write, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketStageImmediatelyAck pIn)
	{
		int i;

		base.Set(pIn);
		m_Score = pIn.m_Score;
		m_RandomRewardCount = pIn.m_RandomRewardCount;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Set(pIn.m_RandomReward[i]);
		}

		m_FixedRewardCount = pIn.m_FixedRewardCount;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Set(pIn.m_FixedReward[i]);
		}
	}

	/// <summary>
	/// Uses up header + 9 + 100 item sizes; with 20-byte items, that is header + 2009, matching
	/// Size.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);
		m_Score = Read[iOffset];
		++iOffset;
		m_RandomRewardCount = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_RandomReward[i].Read(Read, iOffset);
			iOffset += m_RandomReward[i].Size();
		}

		m_FixedRewardCount = System.BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		for(i=0; i<50; i++)
		{
			m_FixedReward[i].Read(Read, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	public override int Size()
	{
		int iRtn = base.Size();
		++iRtn;
		iRtn += 4;

		if (m_RandomReward == null)
		{
			m_RandomReward = new ITEM_BASE_DATA[50];
		}

		iRtn += m_RandomReward[0].Size() * 50;
		iRtn += 4;

		if (m_FixedReward == null)
		{
			m_FixedReward = new ITEM_BASE_DATA[50];
		}

		iRtn += m_FixedReward[0].Size() * 50;
		return iRtn;
	}
}
