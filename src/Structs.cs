/*
 * Defines fixed-layout binary records for guild war, guild maze, minigame, special mission and
 * conquest ranking data, each packed back to back with no padding between fields. Every struct has
 * the same four methods: Write packs fields into a byte array at an offset, Read unpacks them in
 * the same order, Set copies another instance field by field, and Size returns the packed length.
 * Write and Read return the offset just past the record, so callers chain records through one
 * buffer. Nested records, such as the maze records that hold DB_CHARACTER_DATA or the minigame
 * records that hold ITEM_BASE_DATA, delegate to the nested type's methods and then advance by its
 * Size(). Null fixed-length arrays are allocated on demand in every method that touches them, so a
 * default-constructed instance still packs to its full size.
 */
using System;

/// <summary>
/// Packs to 91 bytes: three ints after the level, a 64-byte name slot, a short, a byte, and two
/// pairs of shorts.
/// </summary>
public struct GUILDWARMEBER
{
	public int m_Level;

	public string m_NickName;

	public int m_LeaderTID;

	public int disable_LeaderCostumeTID;

	public int m_GuildUID;

	public short m_FieldIndex;

	public byte m_BattleState;

	public short[] m_HeroCountSlot;

	public short[] m_RemainHPSlot;

	/// <summary>
	/// The caller must supply at least Size() bytes from iOffset; otherwise the direct byte store
	/// or the writer throws. The returned value is iOffset + 91.
	/// </summary>
	public int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		MUtil.Write(Write, this.m_Level, iOffset);
		iOffset += 4;
		// The name always takes a 64-byte slot, so the next field starts 64 bytes later whatever
		// the name's length.
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_LeaderTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.disable_LeaderCostumeTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_GuildUID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_FieldIndex, iOffset);
		iOffset += 2;
		// Bytes are stored directly with no helper, so they need no byte-order handling.
		Write[iOffset] = this.m_BattleState;
		iOffset++;
		// A null slot array is replaced with a zeroed array of two, so an unset instance writes
		// zeros rather than throwing.
		if (this.m_HeroCountSlot == null)
		{
			this.m_HeroCountSlot = new short[2];
		}
		// Only the first two entries are packed. Longer arrays lose the rest, and an array shorter
		// than two throws here.
		for (i = 0; i < 2; i++)
		{
			MUtil.Write(Write, this.m_HeroCountSlot[i], iOffset);
			iOffset += 2;
		}
		if (this.m_RemainHPSlot == null)
		{
			this.m_RemainHPSlot = new short[2];
		}
		for (i = 0; i < 2; i++)
		{
			MUtil.Write(Write, this.m_RemainHPSlot[i], iOffset);
			iOffset += 2;
		}
		return iOffset;
	}

	/// <summary>
	/// Each array is copied element by element into this instance's own array, not by taking pIn's
	/// reference. pIn's arrays must therefore have at least two entries.
	/// </summary>
	public void Set(GUILDWARMEBER pIn)
	{
		int i = 0;
		this.m_Level = pIn.m_Level;
		this.m_NickName = pIn.m_NickName;
		this.m_LeaderTID = pIn.m_LeaderTID;
		this.disable_LeaderCostumeTID = pIn.disable_LeaderCostumeTID;
		this.m_GuildUID = pIn.m_GuildUID;
		this.m_FieldIndex = pIn.m_FieldIndex;
		this.m_BattleState = pIn.m_BattleState;
		if (this.m_HeroCountSlot == null)
		{
			this.m_HeroCountSlot = new short[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_HeroCountSlot[i] = pIn.m_HeroCountSlot[i];
		}
		if (this.m_RemainHPSlot == null)
		{
			this.m_RemainHPSlot = new short[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_RemainHPSlot[i] = pIn.m_RemainHPSlot[i];
		}
	}

	/// <summary>
	/// This must read fields in exactly the order Write packs them; any reordering shifts every
	/// later field.
	/// </summary>
	public int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		// BitConverter decodes in the machine's byte order, so multi-byte fields only round-trip
		// if the writer used that same order.
		this.m_Level = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_LeaderTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.disable_LeaderCostumeTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_GuildUID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_FieldIndex = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_BattleState = Read[iOffset];
		iOffset++;
		// An existing array is refilled in place. Any earlier copy of this struct that shares the
		// array reference therefore sees the new values.
		if (this.m_HeroCountSlot == null)
		{
			this.m_HeroCountSlot = new short[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_HeroCountSlot[i] = BitConverter.ToInt16(Read, iOffset);
			iOffset += 2;
		}
		if (this.m_RemainHPSlot == null)
		{
			this.m_RemainHPSlot = new short[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_RemainHPSlot[i] = BitConverter.ToInt16(Read, iOffset);
			iOffset += 2;
		}
		return iOffset;
	}

	/// <summary>
	/// Trace: 4 + 64 + 4 + 4 + 4 + 2 + 1 gives 83, then 4 bytes for two hero-count shorts and 4 for
	/// two HP shorts give 91. This must stay equal to what Write advances.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num += 64;
		num += 4;
		num += 4;
		num += 4;
		num += 2;
		num++;
		num += 4;
		return num + 4;
	}
}

/// <summary>
/// Packs to 4 bytes: two shorts, with no array or string fields to allocate.
/// </summary>
public struct GUILDWAR_ATTACKCOUNT
{
	public short m_FinishAttackerCount;

	public short m_TotalGuildWarMember;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_FinishAttackerCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_TotalGuildWarMember, iOffset);
		iOffset += 2;
		return iOffset;
	}

	public void Set(GUILDWAR_ATTACKCOUNT pIn)
	{
		this.m_FinishAttackerCount = pIn.m_FinishAttackerCount;
		this.m_TotalGuildWarMember = pIn.m_TotalGuildWarMember;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_FinishAttackerCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_TotalGuildWarMember = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 2;
		num += 2;
		return num;
	}
}

/// <summary>
/// Packs to 117 bytes and starts with a single byte, so every later multi-byte field sits at an odd
/// offset within the record.
/// </summary>
public struct GUILDWAR_RANKING_DATA
{
	public byte m_Win;

	public int m_Rank;

	public short m_GuildMark;

	public short m_League;

	public string m_GuildName;

	public short m_TotalWinCount;

	public short m_TotalLoseCount;

	public int m_WarPoint;

	public int Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = this.m_Win;
		iOffset++;
		MUtil.Write(Write, this.m_Rank, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_GuildMark, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_League, iOffset);
		iOffset += 2;
		// The guild name uses a 100-byte slot, unlike the 64-byte nickname slots used elsewhere in
		// this file.
		MUtil.WriteString(Write, this.m_GuildName, iOffset, 100);
		iOffset += 100;
		MUtil.Write(Write, this.m_TotalWinCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_TotalLoseCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_WarPoint, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(GUILDWAR_RANKING_DATA pIn)
	{
		this.m_Win = pIn.m_Win;
		this.m_Rank = pIn.m_Rank;
		this.m_GuildMark = pIn.m_GuildMark;
		this.m_League = pIn.m_League;
		this.m_GuildName = pIn.m_GuildName;
		this.m_TotalWinCount = pIn.m_TotalWinCount;
		this.m_TotalLoseCount = pIn.m_TotalLoseCount;
		this.m_WarPoint = pIn.m_WarPoint;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_Win = Read[iOffset];
		iOffset++;
		this.m_Rank = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_GuildMark = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_League = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_GuildName = MUtil.ReadString(Read, iOffset, 100);
		iOffset += 100;
		this.m_TotalWinCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_TotalLoseCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_WarPoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	/// <summary>
	/// Trace: 1 + 4 + 2 + 2 + 100 + 2 + 2 + 4 = 117.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num++;
		num += 4;
		num += 2;
		num += 2;
		num += 100;
		num += 2;
		num += 2;
		return num + 4;
	}
}

/// <summary>
/// Wraps one DB_CHARACTER_DATA followed by an 8-byte long, so its length depends on that nested
/// type.
/// </summary>
public struct GUILD_MAZE_HELPER_DATA
{
	public DB_CHARACTER_DATA m_HelperSlot;

	public long m_NextUseTime;

	/// <summary>
	/// The nested Write's return value is ignored and the offset advances by Size() instead. The
	/// nested type's Size must match what its Write consumes, or the long lands at the wrong place.
	/// </summary>
	public int Write(byte[] Write, int iOffset)
	{
		this.m_HelperSlot.Write(Write, iOffset);
		iOffset += this.m_HelperSlot.Size();
		MUtil.Write(Write, this.m_NextUseTime, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(GUILD_MAZE_HELPER_DATA pIn)
	{
		this.m_HelperSlot.Set(pIn.m_HelperSlot);
		this.m_NextUseTime = pIn.m_NextUseTime;
	}

	public int Read(byte[] Read, int iOffset)
	{
		// Read advances by Size() in the same way as Write, so both sides agree on the offset even
		// if the nested Read returns something else.
		this.m_HelperSlot.Read(Read, iOffset);
		iOffset += this.m_HelperSlot.Size();
		this.m_NextUseTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	/// <summary>
	/// If the nested record is C bytes, this returns C + 8.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += this.m_HelperSlot.Size();
		return num + 8;
	}
}

/// <summary>
/// Packs to 15 bytes: an int, three single bytes, then a long.
/// </summary>
public struct GUILD_MAZE_HELPER_DATA_SUMMARY
{
	public int m_TID;

	public byte m_Level;

	public byte m_Grade;

	public byte m_Rare;

	public long m_NextUseTime;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_TID, iOffset);
		iOffset += 4;
		Write[iOffset] = this.m_Level;
		iOffset++;
		Write[iOffset] = this.m_Grade;
		iOffset++;
		Write[iOffset] = this.m_Rare;
		iOffset++;
		MUtil.Write(Write, this.m_NextUseTime, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(GUILD_MAZE_HELPER_DATA_SUMMARY pIn)
	{
		this.m_TID = pIn.m_TID;
		this.m_Level = pIn.m_Level;
		this.m_Grade = pIn.m_Grade;
		this.m_Rare = pIn.m_Rare;
		this.m_NextUseTime = pIn.m_NextUseTime;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_TID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Level = Read[iOffset];
		iOffset++;
		this.m_Grade = Read[iOffset];
		iOffset++;
		this.m_Rare = Read[iOffset];
		iOffset++;
		this.m_NextUseTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	/// <summary>
	/// Trace: 4 + 1 + 1 + 1 + 8 = 15.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num++;
		num++;
		num++;
		return num + 8;
	}
}

/// <summary>
/// Packs a long id, a 64-byte name slot and a short, then exactly two helper records. With a helper
/// size of C + 8, the total is 74 + 2(C + 8) = 90 + 2C.
/// </summary>
public struct GUILD_MAZE_GUILD_MEMBER_DATA
{
	public long m_AccountUID;

	public string m_NickName;

	public short m_MemberType;

	public GUILD_MAZE_HELPER_DATA[] m_HelperData;

	public int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		MUtil.Write(Write, this.m_AccountUID, iOffset);
		iOffset += 8;
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_MemberType, iOffset);
		iOffset += 2;
		// A null helper array becomes two default helpers, which in turn pack whatever the default
		// DB_CHARACTER_DATA writes.
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA[2];
		}
		for (i = 0; i < 2; i++)
		{
			// Each element is written in place through the array so its own lazy allocations
			// persist. The offset then steps by that element's Size().
			this.m_HelperData[i].Write(Write, iOffset);
			iOffset += this.m_HelperData[i].Size();
		}
		return iOffset;
	}

	public void Set(GUILD_MAZE_GUILD_MEMBER_DATA pIn)
	{
		int i = 0;
		this.m_AccountUID = pIn.m_AccountUID;
		this.m_NickName = pIn.m_NickName;
		this.m_MemberType = pIn.m_MemberType;
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA[2];
		}
		for (i = 0; i < 2; i++)
		{
			// pIn.m_HelperData must hold at least two entries, and each helper is copied through
			// its own Set, not by reference.
			this.m_HelperData[i].Set(pIn.m_HelperData[i]);
		}
	}

	public int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		this.m_AccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_MemberType = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_HelperData[i].Read(Read, iOffset);
			iOffset += this.m_HelperData[i].Size();
		}
		return iOffset;
	}

	/// <summary>
	/// Size allocates the helper array when it is null, so calling it changes the instance.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 8;
		num += 64;
		num += 2;
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA[2];
		}
		// Multiplies element 0's size by two, relying on every helper record having the same
		// length.
		return num + this.m_HelperData[0].Size() * 2;
	}
}

/// <summary>
/// Packs to 96 bytes: a 64-byte name slot, a short, and two 15-byte helper summaries.
/// </summary>
public struct GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY
{
	public string m_NickName;

	public short m_MemberType;

	public GUILD_MAZE_HELPER_DATA_SUMMARY[] m_HelperData;

	public int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_MemberType, iOffset);
		iOffset += 2;
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA_SUMMARY[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_HelperData[i].Write(Write, iOffset);
			iOffset += this.m_HelperData[i].Size();
		}
		return iOffset;
	}

	public void Set(GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY pIn)
	{
		int i = 0;
		this.m_NickName = pIn.m_NickName;
		this.m_MemberType = pIn.m_MemberType;
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA_SUMMARY[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_HelperData[i].Set(pIn.m_HelperData[i]);
		}
	}

	public int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_MemberType = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA_SUMMARY[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_HelperData[i].Read(Read, iOffset);
			iOffset += this.m_HelperData[i].Size();
		}
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 64;
		num += 2;
		if (this.m_HelperData == null)
		{
			this.m_HelperData = new GUILD_MAZE_HELPER_DATA_SUMMARY[2];
		}
		// Trace: 64 + 2 = 66, plus 15 × 2 = 30, gives 96.
		return num + this.m_HelperData[0].Size() * 2;
	}
}

/// <summary>
/// Packs to 9 bytes: one byte followed by two ints.
/// </summary>
public struct GUILD_MAZE_REWARD_DATA
{
	public byte m_RewardType;

	public int m_ItemTID;

	public int m_Quantity;

	public int Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = this.m_RewardType;
		iOffset++;
		MUtil.Write(Write, this.m_ItemTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Quantity, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(GUILD_MAZE_REWARD_DATA pIn)
	{
		this.m_RewardType = pIn.m_RewardType;
		this.m_ItemTID = pIn.m_ItemTID;
		this.m_Quantity = pIn.m_Quantity;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_RewardType = Read[iOffset];
		iOffset++;
		this.m_ItemTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Quantity = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	/// <summary>
	/// Trace: 1 + 4 + 4 = 9.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num++;
		num += 4;
		return num + 4;
	}
}

/// <summary>
/// The largest record here. Eleven scalar fields take 53 bytes, followed by exactly 32 reward
/// records and exactly 30 member records.
/// </summary>
public struct GUILD_MAZE_DATA
{
	public int m_GID;

	public int m_MazeLevel;

	public int m_BossTID;

	public long m_MaxHP;

	public long m_CurHP;

	public int m_AttExtend;

	public int m_DefExtend;

	public int m_SkillLevel;

	public int m_MaxClearLevel;

	public byte m_ReceiveReward;

	public long m_SlayerAccountUID;

	public GUILD_MAZE_REWARD_DATA[] m_RewardData;

	public GUILD_MAZE_GUILD_MEMBER_DATA[] m_MemberData;

	/// <summary>
	/// Packing order is scalars, then all 32 rewards, then all 30 members. Read walks the same
	/// order, so the member block starts at offset 53 + 288 = 341 within the record.
	/// </summary>
	public int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		MUtil.Write(Write, this.m_GID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_MazeLevel, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_BossTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_MaxHP, iOffset);
		iOffset += 8;
		MUtil.Write(Write, this.m_CurHP, iOffset);
		iOffset += 8;
		MUtil.Write(Write, this.m_AttExtend, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_DefExtend, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_SkillLevel, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_MaxClearLevel, iOffset);
		iOffset += 4;
		Write[iOffset] = this.m_ReceiveReward;
		iOffset++;
		MUtil.Write(Write, this.m_SlayerAccountUID, iOffset);
		iOffset += 8;
		if (this.m_RewardData == null)
		{
			// Missing arrays are allocated at their fixed counts, 32 and 30, so a fresh instance
			// still fills the whole layout with default records.
			this.m_RewardData = new GUILD_MAZE_REWARD_DATA[32];
		}
		// Exactly 32 reward entries are written. A shorter array throws, and entries past 32 are
		// ignored.
		for (i = 0; i < 32; i++)
		{
			this.m_RewardData[i].Write(Write, iOffset);
			iOffset += this.m_RewardData[i].Size();
		}
		if (this.m_MemberData == null)
		{
			this.m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA[30];
		}
		for (i = 0; i < 30; i++)
		{
			this.m_MemberData[i].Write(Write, iOffset);
			iOffset += this.m_MemberData[i].Size();
		}
		return iOffset;
	}

	public void Set(GUILD_MAZE_DATA pIn)
	{
		int i = 0;
		this.m_GID = pIn.m_GID;
		this.m_MazeLevel = pIn.m_MazeLevel;
		this.m_BossTID = pIn.m_BossTID;
		this.m_MaxHP = pIn.m_MaxHP;
		this.m_CurHP = pIn.m_CurHP;
		this.m_AttExtend = pIn.m_AttExtend;
		this.m_DefExtend = pIn.m_DefExtend;
		this.m_SkillLevel = pIn.m_SkillLevel;
		this.m_MaxClearLevel = pIn.m_MaxClearLevel;
		this.m_ReceiveReward = pIn.m_ReceiveReward;
		this.m_SlayerAccountUID = pIn.m_SlayerAccountUID;
		if (this.m_RewardData == null)
		{
			this.m_RewardData = new GUILD_MAZE_REWARD_DATA[32];
		}
		for (i = 0; i < 32; i++)
		{
			// pIn's reward and member arrays must have at least 32 and 30 entries. Each element
			// goes through its own Set, so member helper arrays are copied too.
			this.m_RewardData[i].Set(pIn.m_RewardData[i]);
		}
		if (this.m_MemberData == null)
		{
			this.m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA[30];
		}
		for (i = 0; i < 30; i++)
		{
			this.m_MemberData[i].Set(pIn.m_MemberData[i]);
		}
	}

	public int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		this.m_GID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_MazeLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_BossTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_MaxHP = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_CurHP = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_AttExtend = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_DefExtend = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_SkillLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_MaxClearLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_ReceiveReward = Read[iOffset];
		iOffset++;
		this.m_SlayerAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		if (this.m_RewardData == null)
		{
			this.m_RewardData = new GUILD_MAZE_REWARD_DATA[32];
		}
		for (i = 0; i < 32; i++)
		{
			this.m_RewardData[i].Read(Read, iOffset);
			iOffset += this.m_RewardData[i].Size();
		}
		if (this.m_MemberData == null)
		{
			this.m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA[30];
		}
		for (i = 0; i < 30; i++)
		{
			// Each member record advances by its own Size(), which itself depends on the nested
			// character record's size.
			this.m_MemberData[i].Read(Read, iOffset);
			iOffset += this.m_MemberData[i].Size();
		}
		return iOffset;
	}

	/// <summary>
	/// Trace: 4 + 4 + 4 + 8 + 8 + 4 + 4 + 4 + 4 + 1 + 8 = 53, plus 32 × 9 = 288, plus 30 × (90 +
	/// 2C), gives 3041 + 60C, where C is the nested character record's size.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num += 4;
		num += 4;
		num += 8;
		num += 8;
		num += 4;
		num += 4;
		num += 4;
		num += 4;
		num++;
		num += 8;
		if (this.m_RewardData == null)
		{
			this.m_RewardData = new GUILD_MAZE_REWARD_DATA[32];
		}
		// Uses element 0's size as the size of every reward entry, which holds because reward
		// records have a fixed 9-byte length.
		num += this.m_RewardData[0].Size() * 32;
		if (this.m_MemberData == null)
		{
			this.m_MemberData = new GUILD_MAZE_GUILD_MEMBER_DATA[30];
		}
		return num + this.m_MemberData[0].Size() * 30;
	}
}

/// <summary>
/// Packs to 76 bytes: a byte, an int, a 64-byte name slot, a byte, an int, then two trailing bytes.
/// </summary>
public struct GUILD_MAZE_SPECIAL_REWARD_INFO
{
	public byte m_RewardType;

	public int m_RewardTID;

	public string m_NickName;

	public byte m_DamageRank;

	public int m_CharTID;

	public byte m_CharRare;

	public byte m_CharGrade;

	public int Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = this.m_RewardType;
		iOffset++;
		MUtil.Write(Write, this.m_RewardTID, iOffset);
		iOffset += 4;
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		Write[iOffset] = this.m_DamageRank;
		iOffset++;
		MUtil.Write(Write, this.m_CharTID, iOffset);
		iOffset += 4;
		Write[iOffset] = this.m_CharRare;
		iOffset++;
		Write[iOffset] = this.m_CharGrade;
		iOffset++;
		return iOffset;
	}

	public void Set(GUILD_MAZE_SPECIAL_REWARD_INFO pIn)
	{
		this.m_RewardType = pIn.m_RewardType;
		this.m_RewardTID = pIn.m_RewardTID;
		this.m_NickName = pIn.m_NickName;
		this.m_DamageRank = pIn.m_DamageRank;
		this.m_CharTID = pIn.m_CharTID;
		this.m_CharRare = pIn.m_CharRare;
		this.m_CharGrade = pIn.m_CharGrade;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_RewardType = Read[iOffset];
		iOffset++;
		this.m_RewardTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_DamageRank = Read[iOffset];
		iOffset++;
		this.m_CharTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_CharRare = Read[iOffset];
		iOffset++;
		this.m_CharGrade = Read[iOffset];
		iOffset++;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num++;
		num += 4;
		num += 64;
		num++;
		num += 4;
		num++;
		// Trace: 1 + 4 + 64 + 1 + 4 + 1 = 75, and the final + 1 for the last byte gives 76.
		return num + 1;
	}
}

/// <summary>
/// Packs to 9 bytes: a long followed by one byte.
/// </summary>
public struct GUILD_MAZE_DAMAGE_RANK_DATA
{
	public long m_AccountUID;

	public byte m_Rank;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_AccountUID, iOffset);
		iOffset += 8;
		Write[iOffset] = this.m_Rank;
		iOffset++;
		return iOffset;
	}

	public void Set(GUILD_MAZE_DAMAGE_RANK_DATA pIn)
	{
		this.m_AccountUID = pIn.m_AccountUID;
		this.m_Rank = pIn.m_Rank;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_AccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_Rank = Read[iOffset];
		iOffset++;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 8;
		// The pre-increment returns the incremented value, so this yields 8 + 1 = 9.
		return ++num;
	}
}

/// <summary>
/// Packs to 16 bytes: four ints in declaration order.
/// </summary>
public struct MINIGAME_DATA
{
	public int m_UserPos;

	public int m_EnemyPos;

	public int m_Reward;

	public int m_FinishCount;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_UserPos, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_EnemyPos, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Reward, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_FinishCount, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(MINIGAME_DATA pIn)
	{
		this.m_UserPos = pIn.m_UserPos;
		this.m_EnemyPos = pIn.m_EnemyPos;
		this.m_Reward = pIn.m_Reward;
		this.m_FinishCount = pIn.m_FinishCount;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_UserPos = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_EnemyPos = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Reward = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_FinishCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 4;
		num += 4;
		num += 4;
		return num + 4;
	}
}

/// <summary>
/// Packs 18 bytes of scalars, then exactly two item records. With an item size of I, the total is
/// 18 + 2I.
/// </summary>
public struct MINIGAME_ACTION_DATA
{
	public byte m_ActionType;

	public int m_DiceValue;

	public int m_ExtraChance;

	public int m_MovePos;

	public byte m_bCatch;

	public int m_TargetPos;

	public ITEM_BASE_DATA[] m_Item;

	public int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		Write[iOffset] = this.m_ActionType;
		iOffset++;
		MUtil.Write(Write, this.m_DiceValue, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_ExtraChance, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_MovePos, iOffset);
		iOffset += 4;
		// A flag-like field is stored as a raw byte, so any value 0 to 255 round-trips unchanged.
		Write[iOffset] = this.m_bCatch;
		iOffset++;
		MUtil.Write(Write, this.m_TargetPos, iOffset);
		iOffset += 4;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[2];
		}
		for (i = 0; i < 2; i++)
		{
			// Each item is written in place and advances by its own Size(), so the item type's
			// Size must match what its Write consumes.
			this.m_Item[i].Write(Write, iOffset);
			iOffset += this.m_Item[i].Size();
		}
		return iOffset;
	}

	public void Set(MINIGAME_ACTION_DATA pIn)
	{
		int i = 0;
		this.m_ActionType = pIn.m_ActionType;
		this.m_DiceValue = pIn.m_DiceValue;
		this.m_ExtraChance = pIn.m_ExtraChance;
		this.m_MovePos = pIn.m_MovePos;
		this.m_bCatch = pIn.m_bCatch;
		this.m_TargetPos = pIn.m_TargetPos;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_Item[i].Set(pIn.m_Item[i]);
		}
	}

	public int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		this.m_ActionType = Read[iOffset];
		iOffset++;
		this.m_DiceValue = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_ExtraChance = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_MovePos = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_bCatch = Read[iOffset];
		iOffset++;
		this.m_TargetPos = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[2];
		}
		for (i = 0; i < 2; i++)
		{
			this.m_Item[i].Read(Read, iOffset);
			iOffset += this.m_Item[i].Size();
		}
		return iOffset;
	}

	/// <summary>
	/// Trace: 1 + 4 + 4 + 4 + 1 + 4 = 18, plus element 0's item size times two.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num++;
		num += 4;
		num += 4;
		num += 4;
		num++;
		num += 4;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[2];
		}
		return num + this.m_Item[0].Size() * 2;
	}
}

/// <summary>
/// Packs to 8 bytes: two ints.
/// </summary>
public struct DB_SPECIALMISSION_DATA
{
	public int m_Idx;

	public int m_Value;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_Idx, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Value, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(DB_SPECIALMISSION_DATA pIn)
	{
		this.m_Idx = pIn.m_Idx;
		this.m_Value = pIn.m_Value;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_Idx = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Value = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 4;
		return num + 4;
	}
}

/// <summary>
/// Packs an int, a 64-byte name slot, a nested character record and a long. If the nested record is
/// C bytes, the total is 76 + C.
/// </summary>
public struct CONQUEST_RANKING_DB_DATA
{
	public int m_UserLevel;

	public string m_NickName;

	public DB_CHARACTER_DATA m_LeaderSlot;

	public long m_Damage;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_UserLevel, iOffset);
		iOffset += 4;
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		// As in the helper record, the nested Write's result is discarded and the offset advances
		// by Size(), so the long that follows depends on that size being exact.
		this.m_LeaderSlot.Write(Write, iOffset);
		iOffset += this.m_LeaderSlot.Size();
		MUtil.Write(Write, this.m_Damage, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(CONQUEST_RANKING_DB_DATA pIn)
	{
		this.m_UserLevel = pIn.m_UserLevel;
		this.m_NickName = pIn.m_NickName;
		this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
		this.m_Damage = pIn.m_Damage;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_UserLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_LeaderSlot.Read(Read, iOffset);
		iOffset += this.m_LeaderSlot.Size();
		this.m_Damage = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	/// <summary>
	/// Trace: 4 + 64 = 68, plus the nested record's size, plus 8 for the long.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num += 64;
		num += this.m_LeaderSlot.Size();
		return num + 8;
	}
}
