/// <summary>
/// Serializes fixed-layout request and acknowledgement messages as JPPacket subclasses, each
/// putting its own fields into a byte buffer after the base packet's part. Every class follows one
/// pattern. Write and Read first advance the offset by what the base call returns, then handle the
/// class's own fields in a fixed order and return the offset just past them. Size adds those
/// fields' byte count to base.Size(), and Set copies another instance of the same class field by
/// field. Fixed-length arrays are always sent in full, and a null array is replaced with a new
/// zero-filled one before use. In the shown request/acknowledgement pairs, the acknowledgement's
/// g_Type is the request's plus one.
/// </summary>
public class JPPacketSetGuildMazeHelperSlotReq : JPPacket
{
	/// <summary>
	/// Message id for this request; the acknowledgement class below uses 16251.
	/// </summary>
	public const short	g_Type	 = 16250;

	/// <summary>
	/// Two 32-bit slot values, always sent in full; the array length, the loop bound of 2 in Write,
	/// Read and Set, and the 8 bytes in Size must stay in step.
	/// </summary>
	public int[] m_MazeHelperSlot = new int[2];

	public JPPacketSetGuildMazeHelperSlotReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		// Adds what base.Write returns to the offset, and this packet's own fields start at the
		// resulting position.
		iOffset				 += base.Write(Write, iOffset);
		
		// A null array is replaced with a zero-filled one, so Write then sends two zero slots.
		if (m_MazeHelperSlot == null)
			m_MazeHelperSlot = new int[2];
		for (int i = 0; i < 2; i++)
		{
			// Each slot takes 4 bytes; if the own fields start at offset 10, slot 0 fills 10..13,
			// slot 1 fills 14..17, and 18 is returned.
			MUtil.Write(Write, m_MazeHelperSlot[i], iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public void Set(JPPacketSetGuildMazeHelperSlotReq pIn)
	{
		// Copies the base state first, then the slot values element by element into this
		// instance's own array rather than taking pIn's array reference.
		base.Set(pIn);
		
		if (m_MazeHelperSlot == null)
			m_MazeHelperSlot = new int[2];
		for (int i = 0; i < 2; i++)
		{
			m_MazeHelperSlot[i] = pIn.m_MazeHelperSlot[i];
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		// As in Write, the base part is consumed first and the two slots follow it.
		iOffset				 += base.Read(Read, iOffset);
		
		if (m_MazeHelperSlot == null)
			m_MazeHelperSlot = new int[2];
		for (int i = 0; i < 2; i++)
		{
			// BitConverter decodes in the running machine's byte order; Read must consume the same
			// 4 bytes per slot that Write produced.
			m_MazeHelperSlot[i] = System.BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		// Two slots of 4 bytes each give 8 bytes beyond the base packet.
		iSize				+= 8;

		return iSize;
	}
}


public class JPPacketSetGuildMazeHelperSlotAck : JPPacket
{
	/// <summary>
	/// Acknowledgement id, one above the request's 16250; the class adds no fields, so its wire
	/// form is the base packet alone.
	/// </summary>
	public const short g_Type	 = 16251;

	public JPPacketSetGuildMazeHelperSlotAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketSetGuildMazeHelperSlotAck pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketGetGuildMazeHelperListReq : JPPacket
{
	/// <summary>
	/// Request with no fields of its own, paired by id with the 16261 class below.
	/// </summary>
	public const short g_Type	 = 16260;

	public JPPacketGetGuildMazeHelperListReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketGetGuildMazeHelperListReq pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketGetGuildMazeHelperListAck : JPPacket
{
	public const short g_Type	 = 16261;

	/// <summary>
	/// Thirty member summaries, always sent in full; Write, Read, Set and Size all assume exactly
	/// 30 entries.
	/// </summary>
	public GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[] m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[30];

	public JPPacketGetGuildMazeHelperListAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		if (m_MemberData == null)
			m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[30];
		for (int i = 0; i < 30; i++)
		{
			// Each element writes itself at the current offset, and the offset then moves by that
			// element's Size() rather than by anything its Write returns.
			m_MemberData[i].Write(Write, iOffset);
			iOffset += m_MemberData[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketGetGuildMazeHelperListAck pIn)
	{
		base.Set(pIn);
		
		if (m_MemberData == null)
			m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[30];
		for (int i = 0; i < 30; i++)
		{
			// Copies each summary through the element's own Set, so entries in this instance's
			// array are updated in place.
			m_MemberData[i].Set(pIn.m_MemberData[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		if (m_MemberData == null)
			m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[30];
		for (int i = 0; i < 30; i++)
		{
			// Mirrors Write: each summary reads from the current offset, then the offset moves by
			// its Size().
			m_MemberData[i].Read(Read, iOffset);
			iOffset += m_MemberData[i].Size();
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		// Size also replaces a null array, because it reads element 0 to get the per-entry width.
		if (m_MemberData == null)
			m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[30];
		// Assumes every summary has the same size as element 0; for example, 20-byte summaries
		// give 30 × 20 = 600 bytes beyond the base packet.
		iSize				+= m_MemberData[0].Size() * 30;

		return iSize;
	}
}


public class JPPacketGuildMazeCharacterSlotReq : JPPacket
{
	public const short g_Type	 = 16270;

	/// <summary>
	/// Four 32-bit slots; the loop bound 4 and the 16 bytes in Size must change together with this
	/// length.
	/// </summary>
	public int[] m_MazeCharSlot = new int[4];

	public JPPacketGuildMazeCharacterSlotReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		if (m_MazeCharSlot == null)
			m_MazeCharSlot = new int[4];
		for (int i = 0; i < 4; i++)
		{
			// Slots are written in index order, 4 bytes apart, matching the order in which Read
			// decodes them.
			MUtil.Write(Write, m_MazeCharSlot[i], iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public void Set(JPPacketGuildMazeCharacterSlotReq pIn)
	{
		base.Set(pIn);
		
		if (m_MazeCharSlot == null)
			m_MazeCharSlot = new int[4];
		for (int i = 0; i < 4; i++)
		{
			m_MazeCharSlot[i] = pIn.m_MazeCharSlot[i];
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		if (m_MazeCharSlot == null)
			m_MazeCharSlot = new int[4];
		for (int i = 0; i < 4; i++)
		{
			m_MazeCharSlot[i] = System.BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		// 4 slots × 4 bytes = 16 bytes beyond the base packet.
		iSize				+= 16;

		return iSize;
	}
}


public class JPPacketGuildMazeCharacterSlotAck : JPPacket
{
	public const short g_Type	 = 16271;

	/// <summary>
	/// Same four-slot layout as the request, so both messages occupy the same number of bytes after
	/// their base parts.
	/// </summary>
	public int[] m_MazeCharSlot = new int[4];

	public JPPacketGuildMazeCharacterSlotAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		if (m_MazeCharSlot == null)
			m_MazeCharSlot = new int[4];
		for (int i = 0; i < 4; i++)
		{
			MUtil.Write(Write, m_MazeCharSlot[i], iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public void Set(JPPacketGuildMazeCharacterSlotAck pIn)
	{
		base.Set(pIn);
		
		if (m_MazeCharSlot == null)
			m_MazeCharSlot = new int[4];
		for (int i = 0; i < 4; i++)
		{
			m_MazeCharSlot[i] = pIn.m_MazeCharSlot[i];
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		if (m_MazeCharSlot == null)
			m_MazeCharSlot = new int[4];
		for (int i = 0; i < 4; i++)
		{
			// Decodes in the same index order Write used, each slot 4 bytes after the previous
			// one.
			m_MazeCharSlot[i] = System.BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		iSize				+= 16;

		return iSize;
	}
}


public class JPPacketGuildMazeStartReq : JPPacket
{
	/// <summary>
	/// Request with no own fields; its wire form is only the base packet.
	/// </summary>
	public const short g_Type	 = 16280;

	public JPPacketGuildMazeStartReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketGuildMazeStartReq pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketGuildMazeStartAck : JPPacket
{
	public const short g_Type	 = 16281;

	/// <summary>
	/// Two full character records, both always sent; each record's width comes from its own Size().
	/// </summary>
	public DB_CHARACTER_DATA[] m_HelperList = new DB_CHARACTER_DATA[2];

	public JPPacketGuildMazeStartAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		if (m_HelperList == null)
			m_HelperList = new DB_CHARACTER_DATA[2];
		for (int i = 0; i < 2; i++)
		{
			// The offset moves by m_HelperList[i].Size() after each record, so the second record
			// starts right after the first.
			m_HelperList[i].Write(Write, iOffset);
			iOffset += m_HelperList[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketGuildMazeStartAck pIn)
	{
		base.Set(pIn);
		
		if (m_HelperList == null)
			m_HelperList = new DB_CHARACTER_DATA[2];
		for (int i = 0; i < 2; i++)
		{
			// Each record copies itself from pIn's matching record through its own Set.
			m_HelperList[i].Set(pIn.m_HelperList[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		if (m_HelperList == null)
			m_HelperList = new DB_CHARACTER_DATA[2];
		for (int i = 0; i < 2; i++)
		{
			// Read fills the existing records in place rather than creating new ones, then steps
			// by each record's size.
			m_HelperList[i].Read(Read, iOffset);
			iOffset += m_HelperList[i].Size();
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		if (m_HelperList == null)
			m_HelperList = new DB_CHARACTER_DATA[2];
		// Counts two records of element 0's size, which matches Write while both records report
		// equal sizes.
		iSize				+= m_HelperList[0].Size() * 2;

		return iSize;
	}
}


public class JPPacketGuildMazeEndReq : JPPacket
{
	public const short g_Type	 = 16290;

	public JPPacketGuildMazeEndReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketGuildMazeEndReq pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketGuildMazeEndAck : JPPacket
{
	public const short g_Type	 = 16291;

	/// <summary>
	/// Wire layout after the base part is m_Damage (8 bytes), m_TotalDamage (8 bytes), then
	/// m_LastAttack (1 byte), 17 bytes in all.
	/// </summary>
	public long	m_Damage;
	public long	m_TotalDamage;
	public byte	m_LastAttack;

	public JPPacketGuildMazeEndAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		MUtil.Write(Write, m_Damage, iOffset);
		iOffset				 += 8;
		MUtil.Write(Write, m_TotalDamage, iOffset);
		iOffset				 += 8;
		// The single byte is stored directly, and the postfix increment moves the offset past it.
		Write[iOffset++]	 = m_LastAttack;

		return iOffset;
	}

	public void Set(JPPacketGuildMazeEndAck pIn)
	{
		base.Set(pIn);
		
		m_Damage	 = pIn.m_Damage;
		m_TotalDamage	 = pIn.m_TotalDamage;
		m_LastAttack	 = pIn.m_LastAttack;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		// Each 64-bit value is decoded in the running machine's byte order, 8 bytes each, before
		// the final single byte.
		m_Damage			= System.BitConverter.ToInt64(Read, iOffset);
		iOffset				 += 8;
		m_TotalDamage			= System.BitConverter.ToInt64(Read, iOffset);
		iOffset				 += 8;
		m_LastAttack			= Read[iOffset++];

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		// 8 + 8 + 1 = 17 bytes beyond the base packet.
		iSize				+= 8;
		iSize				+= 8;
		iSize				+= 1;

		return iSize;
	}
}


public class JPPacketDailyDungeonDataAck : JPPacket
{
	public const short g_Type	 = 16301;

	/// <summary>
	/// Declared first but sent last: the wire order is the five state bytes, then the five 64-bit
	/// change times, then this 32-bit count.
	/// </summary>
	public int	m_DailyDungeonPlayCount;
	public byte[]	m_DailyDungeonState = new byte[5];
	public long[]	m_DailyDungeonChangeTime = new long[5];

	public JPPacketDailyDungeonDataAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		// State values are copied as one raw byte each, so the five states fill bytes 0..4 of this
		// packet's own part.
		if (m_DailyDungeonState == null)
			m_DailyDungeonState = new byte[5];
		for (int i = 0; i < 5; i++)
		{
			Write[iOffset]		 = m_DailyDungeonState[i];
			iOffset++;
		}
		if (m_DailyDungeonChangeTime == null)
			m_DailyDungeonChangeTime = new long[5];
		for (int i = 0; i < 5; i++)
		{
			// Change times follow at 8 bytes each and fill bytes 5..44; the play count then takes
			// bytes 45..48.
			MUtil.Write(Write, m_DailyDungeonChangeTime[i], iOffset);
			iOffset += 8;
		}
		MUtil.Write(Write, m_DailyDungeonPlayCount, iOffset);
		iOffset				 += 4;

		return iOffset;
	}

	public void Set(JPPacketDailyDungeonDataAck pIn)
	{
		base.Set(pIn);
		
		if (m_DailyDungeonState == null)
			m_DailyDungeonState = new byte[5];
		for (int i = 0; i < 5; i++)
		{
			m_DailyDungeonState[i] = pIn.m_DailyDungeonState[i];
		}
		if (m_DailyDungeonChangeTime == null)
			m_DailyDungeonChangeTime = new long[5];
		for (int i = 0; i < 5; i++)
		{
			m_DailyDungeonChangeTime[i] = pIn.m_DailyDungeonChangeTime[i];
		}
		m_DailyDungeonPlayCount	 = pIn.m_DailyDungeonPlayCount;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		if (m_DailyDungeonState == null)
			m_DailyDungeonState = new byte[5];
		for (int i = 0; i < 5; i++)
		{
			// Read walks the same three groups in the same order as Write, so a reorder in one
			// method needs the same change in the other and in Size.
			m_DailyDungeonState[i] = Read[iOffset];
			iOffset++;
		}
		if (m_DailyDungeonChangeTime == null)
			m_DailyDungeonChangeTime = new long[5];
		for (int i = 0; i < 5; i++)
		{
			m_DailyDungeonChangeTime[i] = System.BitConverter.ToInt64(Read, iOffset);
			iOffset += 8;
		}
		m_DailyDungeonPlayCount	 = System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		// 5 state bytes + 40 bytes for five 8-byte times + 4 bytes for the count = 49 bytes beyond
		// the base packet.
		iSize				+= 5;
		iSize				+= 40;
		iSize				+= 4;

		return iSize;
	}
}


public class JPPacketDailyDungeonEnterReq : JPPacket
{
	public const short g_Type	 = 16310;

	public JPPacketDailyDungeonEnterReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketDailyDungeonEnterReq pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketDailyDungeonEnterAck : JPPacket
{
	public const short g_Type	 = 16311;

	public JPPacketDailyDungeonEnterAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketDailyDungeonEnterAck pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketDailyDungeonSlotReq : JPPacket
{
	public const short g_Type	 = 16320;

	public int	m_PlaySlotType;
	/// <summary>
	/// Five 32-bit slot values, sent after m_PlaySlotType.
	/// </summary>
	public int[]	m_Slot = new int[5];

	public JPPacketDailyDungeonSlotReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		// m_PlaySlotType goes first, then the five slots, giving 4 + 20 = 24 bytes of own data.
		MUtil.Write(Write, m_PlaySlotType, iOffset);
		iOffset				 += 4;
		if (m_Slot == null)
			m_Slot = new int[5];
		for (int i = 0; i < 5; i++)
		{
			MUtil.Write(Write, m_Slot[i], iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public void Set(JPPacketDailyDungeonSlotReq pIn)
	{
		base.Set(pIn);
		
		m_PlaySlotType	 = pIn.m_PlaySlotType;
		if (m_Slot == null)
			m_Slot = new int[5];
		for (int i = 0; i < 5; i++)
		{
			m_Slot[i] = pIn.m_Slot[i];
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		// Read decodes the type value first, matching Write, before the five slots.
		m_PlaySlotType		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;
		if (m_Slot == null)
			m_Slot = new int[5];
		for (int i = 0; i < 5; i++)
		{
			m_Slot[i] = System.BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		iSize				+= 4;
		// Five slots × 4 bytes = 20 bytes.
		iSize				+= 20;

		return iSize;
	}
}


public class JPPacketDailyDungeonSlotAck : JPPacket
{
	public const short g_Type	 = 16321;

	public JPPacketDailyDungeonSlotAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketDailyDungeonSlotAck pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketDailyDungeonStartReq : JPPacket
{
	public const short g_Type	 = 16330;

	/// <summary>
	/// A single 32-bit value, the whole of this request's own data.
	/// </summary>
	public int m_DailyDungeonTID;

	public JPPacketDailyDungeonStartReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		MUtil.Write(Write, m_DailyDungeonTID, iOffset);
		iOffset				 += 4;

		return iOffset;
	}

	public void Set(JPPacketDailyDungeonStartReq pIn)
	{
		base.Set(pIn);
		
		m_DailyDungeonTID	 = pIn.m_DailyDungeonTID;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		m_DailyDungeonTID		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		iSize				+= 4;

		return iSize;
	}
}


public class JPPacketDailyDungeonStartAck : JPPacket
{
	public const short g_Type	 = 16331;

	/// <summary>
	/// The count fields are carried as separate values and do not limit any loop: all 50 entries of
	/// each array are always written, read and copied.
	/// </summary>
	public int	m_RandomRewardCount;
	public int	m_FixedRewardCount;
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];

	public JPPacketDailyDungeonStartAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		// Layout is the random count, 50 random entries, the fixed count, then 50 fixed entries,
		// with each count directly before its own array.
		MUtil.Write(Write, m_RandomRewardCount, iOffset);
		iOffset				 += 4;
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			// Entries advance the offset by their own Size(), as in the other classes with record
			// arrays.
			m_RandomReward[i].Write(Write, iOffset);
			iOffset += m_RandomReward[i].Size();
		}
		MUtil.Write(Write, m_FixedRewardCount, iOffset);
		iOffset				 += 4;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_FixedReward[i].Write(Write, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketDailyDungeonStartAck pIn)
	{
		base.Set(pIn);
		
		m_RandomRewardCount	 = pIn.m_RandomRewardCount;
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_RandomReward[i].Set(pIn.m_RandomReward[i]);
		}
		m_FixedRewardCount	 = pIn.m_FixedRewardCount;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_FixedReward[i].Set(pIn.m_FixedReward[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		m_RandomRewardCount		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			// Read fills the existing entries in place and moves by each entry's Size(), in the
			// same order as Write.
			m_RandomReward[i].Read(Read, iOffset);
			iOffset += m_RandomReward[i].Size();
		}
		m_FixedRewardCount		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_FixedReward[i].Read(Read, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		iSize				+= 4;
		// Size replaces null arrays because it reads element 0 for the per-entry width.
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		// With s-byte entries, the own size is 4 + 50s + 4 + 50s = 8 + 100s; this assumes every
		// entry reports the same size as element 0.
		iSize				+= m_RandomReward[0].Size() * 50;
		iSize				+= 4;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		iSize				+= m_FixedReward[0].Size() * 50;

		return iSize;
	}
}


public class JPPacketDailyDungeonEndReq : JPPacket
{
	/// <summary>
	/// Request with no own fields; Write, Read and Size add nothing to the base packet.
	/// </summary>
	public const short g_Type	 = 16340;

	public JPPacketDailyDungeonEndReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketDailyDungeonEndReq pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}


public class JPPacketDailyDungeonEndAck : JPPacket
{
	public const short g_Type	 = 16341;

	/// <summary>
	/// m_Score is a single byte placed before the two reward groups, so every reward field sits one
	/// byte later than in the 16331 packet.
	/// </summary>
	public byte	m_Score;
	public int	m_RandomRewardCount;
	public int	m_FixedRewardCount;
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];

	public JPPacketDailyDungeonEndAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		// Score first, then the same count-plus-50-entries layout used by the start
		// acknowledgement.
		Write[iOffset++]	 = m_Score;
		MUtil.Write(Write, m_RandomRewardCount, iOffset);
		iOffset				 += 4;
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_RandomReward[i].Write(Write, iOffset);
			iOffset += m_RandomReward[i].Size();
		}
		MUtil.Write(Write, m_FixedRewardCount, iOffset);
		iOffset				 += 4;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_FixedReward[i].Write(Write, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketDailyDungeonEndAck pIn)
	{
		base.Set(pIn);
		
		m_Score	 = pIn.m_Score;
		m_RandomRewardCount	 = pIn.m_RandomRewardCount;
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_RandomReward[i].Set(pIn.m_RandomReward[i]);
		}
		m_FixedRewardCount	 = pIn.m_FixedRewardCount;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_FixedReward[i].Set(pIn.m_FixedReward[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		// Read takes the score byte first so that the following counts line up with what Write
		// produced.
		m_Score			= Read[iOffset++];
		m_RandomRewardCount		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_RandomReward[i].Read(Read, iOffset);
			iOffset += m_RandomReward[i].Size();
		}
		m_FixedRewardCount		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_FixedReward[i].Read(Read, iOffset);
			iOffset += m_FixedReward[i].Size();
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		// One score byte, then 4 + 50 entries + 4 + 50 entries; with s-byte entries that is 9 +
		// 100s.
		iSize				+= 1;
		iSize				+= 4;
		if (m_RandomReward == null)
			m_RandomReward = new ITEM_BASE_DATA[50];
		iSize				+= m_RandomReward[0].Size() * 50;
		iSize				+= 4;
		if (m_FixedReward == null)
			m_FixedReward = new ITEM_BASE_DATA[50];
		iSize				+= m_FixedReward[0].Size() * 50;

		return iSize;
	}
}


public class JPPacketEventDungeonDataAck : JPPacket
{
	public const short g_Type	 = 16401;

	/// <summary>
	/// Wire order is the 32-bit stage (4 bytes), then the 64-bit time (8 bytes), 12 bytes in all.
	/// </summary>
	public int	m_EventDungeonStage;
	public long	m_EventDungeonTime;

	public JPPacketEventDungeonDataAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		MUtil.Write(Write, m_EventDungeonStage, iOffset);
		iOffset				 += 4;
		MUtil.Write(Write, m_EventDungeonTime, iOffset);
		iOffset				 += 8;

		return iOffset;
	}

	public void Set(JPPacketEventDungeonDataAck pIn)
	{
		base.Set(pIn);
		
		m_EventDungeonStage	 = pIn.m_EventDungeonStage;
		m_EventDungeonTime	 = pIn.m_EventDungeonTime;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		m_EventDungeonStage		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;
		// The 64-bit value begins 4 bytes into this packet's own part, right after the stage.
		m_EventDungeonTime		= System.BitConverter.ToInt64(Read, iOffset);
		iOffset				 += 8;

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		iSize				+= 4;
		iSize				+= 8;

		return iSize;
	}
}


public class JPPacketEventDungeonStartReq : JPPacket
{
	public const short g_Type	 = 16410;

	/// <summary>
	/// The request carries only a 32-bit stage value, written and read as 4 bytes.
	/// </summary>
	public int m_EventDungeonStage;

	public JPPacketEventDungeonStartReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		MUtil.Write(Write, m_EventDungeonStage, iOffset);
		iOffset				 += 4;

		return iOffset;
	}

	public void Set(JPPacketEventDungeonStartReq pIn)
	{
		base.Set(pIn);
		
		m_EventDungeonStage	 = pIn.m_EventDungeonStage;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		m_EventDungeonStage		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		iSize				+= 4;

		return iSize;
	}
}


public class JPPacketEventDungeonStartAck : JPPacket
{
	public const short g_Type	 = 16411;

	/// <summary>
	/// m_RewardCount is sent before the array but does not bound the loops; all 50 entries always
	/// travel.
	/// </summary>
	public int	m_RewardCount;
	public ITEM_BASE_DATA[] m_Reward = new ITEM_BASE_DATA[50];

	public JPPacketEventDungeonStartAck()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		MUtil.Write(Write, m_RewardCount, iOffset);
		iOffset				 += 4;
		if (m_Reward == null)
			m_Reward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_Reward[i].Write(Write, iOffset);
			iOffset += m_Reward[i].Size();
		}

		return iOffset;
	}

	public void Set(JPPacketEventDungeonStartAck pIn)
	{
		base.Set(pIn);
		
		m_RewardCount	 = pIn.m_RewardCount;
		if (m_Reward == null)
			m_Reward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_Reward[i].Set(pIn.m_Reward[i]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		m_RewardCount		= System.BitConverter.ToInt32(Read, iOffset);
		iOffset				 += 4;
		if (m_Reward == null)
			m_Reward = new ITEM_BASE_DATA[50];
		for (int i = 0; i < 50; i++)
		{
			m_Reward[i].Read(Read, iOffset);
			iOffset += m_Reward[i].Size();
		}

		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();
		iSize				+= 4;
		if (m_Reward == null)
			m_Reward = new ITEM_BASE_DATA[50];
		// A 4-byte count plus 50 entries of element 0's size; with s-byte entries that is 4 + 50s.
		iSize				+= m_Reward[0].Size() * 50;

		return iSize;
	}
}


public class JPPacketEventDungeonEndReq : JPPacket
{
	/// <summary>
	/// Request with no own fields; Write, Read and Size reduce to the base packet's.
	/// </summary>
	public const short g_Type	 = 16420;

	public JPPacketEventDungeonEndReq()
	{}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset				 += base.Write(Write, iOffset);
		
		return iOffset;
	}

	public void Set(JPPacketEventDungeonEndReq pIn)
	{
		base.Set(pIn);
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset				 += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int	iSize				 = base.Size();

		return iSize;
	}
}
