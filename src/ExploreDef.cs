/*
 * Defines three fixed-order records: a ship's voyage state, a battle-log entry, and a battle-log
 * detail holding six character records. In each struct, Write and Read walk the fields in one
 * order with no padding and return the offset past the record. Size adds the same widths, so a
 * caller can size a buffer from it and chain records. The latter two structs embed
 * DB_CHARACTER_DATA and advance by its Size() instead of by the return value of its Write or Read.
 */
using System;

/// <summary>
/// This is a 40-byte record. Shorts sit at offsets 4, 6 and 8, so the 8-byte finish time starts
/// unaligned at 10, and the friend account ID fills the last 8 bytes, 32–39.
/// </summary>
public struct EXPLORE_MYSHIP
{
	public int m_ShipUID;

	public short m_ShipState;

	public short m_AreaType;

	public short m_HourType;

	public long m_VoyageFinishTime;

	public int m_RewardType;

	public int m_RewardQuantity;

	public int m_PlunderQuantity;

	public short m_PlaySlotType;

	public long m_FriendAccountUID;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_ShipUID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_ShipState, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_AreaType, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_HourType, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_VoyageFinishTime, iOffset);
		iOffset += 8;
		MUtil.Write(Write, this.m_RewardType, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_RewardQuantity, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_PlunderQuantity, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_PlaySlotType, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_FriendAccountUID, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(EXPLORE_MYSHIP pIn)
	{
		this.m_ShipUID = pIn.m_ShipUID;
		this.m_ShipState = pIn.m_ShipState;
		this.m_AreaType = pIn.m_AreaType;
		this.m_HourType = pIn.m_HourType;
		this.m_VoyageFinishTime = pIn.m_VoyageFinishTime;
		this.m_RewardType = pIn.m_RewardType;
		this.m_RewardQuantity = pIn.m_RewardQuantity;
		this.m_PlunderQuantity = pIn.m_PlunderQuantity;
		this.m_PlaySlotType = pIn.m_PlaySlotType;
		this.m_FriendAccountUID = pIn.m_FriendAccountUID;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_ShipUID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_ShipState = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_AreaType = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_HourType = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_VoyageFinishTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_RewardType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_RewardQuantity = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_PlunderQuantity = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_PlaySlotType = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	/// <summary>
	/// 4 + 2 + 2 + 2 + 8 + 4 + 4 + 4 + 2 + 8 = 40, the same span that Write and Read advance over.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num += 2;
		num += 2;
		num += 2;
		num += 8;
		num += 4;
		num += 4;
		num += 4;
		num += 2;
		return num + 8;
	}
}

/// <summary>
/// The record is 103 fixed bytes plus the leader slot's Size(); every field after the leader slot
/// moves with that size.
/// </summary>
public struct EXPLORE_BATTLERECORD
{
	public int m_RecordIndex;

	public string m_NickName;

	public int m_Level;

	public DB_CHARACTER_DATA m_LeaderSlot;

	public int m_BattlePower;

	public long m_BattleTime;

	public byte m_BattleResult;

	public int m_PlunderType;

	public int m_PlunderQuantity;

	public short m_Revenge;

	public long m_RevengeTime;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_RecordIndex, iOffset);
		iOffset += 4;
		// The nickname always takes a 64-byte slot at offsets 4–67; the offset moves by 64
		// whatever the string's length, so later fields stay at fixed positions.
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_Level, iOffset);
		iOffset += 4;
		// The leader slot starts at offset 72.
		this.m_LeaderSlot.Write(Write, iOffset);
		iOffset += this.m_LeaderSlot.Size();
		MUtil.Write(Write, this.m_BattlePower, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_BattleTime, iOffset);
		iOffset += 8;
		// The battle result is stored as one raw byte, which leaves the following ints at
		// unaligned offsets.
		Write[iOffset] = this.m_BattleResult;
		iOffset++;
		MUtil.Write(Write, this.m_PlunderType, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_PlunderQuantity, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Revenge, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_RevengeTime, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(EXPLORE_BATTLERECORD pIn)
	{
		this.m_RecordIndex = pIn.m_RecordIndex;
		this.m_NickName = pIn.m_NickName;
		this.m_Level = pIn.m_Level;
		this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
		this.m_BattlePower = pIn.m_BattlePower;
		this.m_BattleTime = pIn.m_BattleTime;
		this.m_BattleResult = pIn.m_BattleResult;
		this.m_PlunderType = pIn.m_PlunderType;
		this.m_PlunderQuantity = pIn.m_PlunderQuantity;
		this.m_Revenge = pIn.m_Revenge;
		this.m_RevengeTime = pIn.m_RevengeTime;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_RecordIndex = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		// Read takes the nickname from the same 64-byte slot that Write filled.
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_Level = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_LeaderSlot.Read(Read, iOffset);
		iOffset += this.m_LeaderSlot.Size();
		this.m_BattlePower = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_BattleTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_BattleResult = Read[iOffset];
		iOffset++;
		this.m_PlunderType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_PlunderQuantity = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Revenge = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_RevengeTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	/// <summary>
	/// The fixed parts total 103 bytes (4 + 64 + 4 + 4 + 8 + 1 + 4 + 4 + 2 + 8), plus the leader
	/// slot.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num += 64;
		num += 4;
		num += this.m_LeaderSlot.Size();
		num += 4;
		num += 8;
		num++;
		num += 4;
		num += 4;
		num += 2;
		return num + 8;
	}
}

/// <summary>
/// Lays five defense character records and then one friend record end to end. When all six report
/// the same size L, the record is 6 × L bytes.
/// </summary>
public struct EXPLORE_BATTLERECORD_DETAIL
{
	public DB_CHARACTER_DATA[] m_DefenseSlot;

	public DB_CHARACTER_DATA m_FriendSlot;

	public int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		// A missing array is replaced by five default characters, so Write emits five blank slots.
		if (this.m_DefenseSlot == null)
		{
			this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
		}
		num = 0;
		while (num < 5)
		{
			this.m_DefenseSlot[num].Write(Write, iOffset);
			iOffset += this.m_DefenseSlot[num].Size();
			num++;
		}
		this.m_FriendSlot.Write(Write, iOffset);
		iOffset += this.m_FriendSlot.Size();
		return iOffset;
	}

	public void Set(EXPLORE_BATTLERECORD_DETAIL pIn)
	{
		int num = 0;
		if (this.m_DefenseSlot == null)
		{
			this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
		}
		num = 0;
		while (num < 5)
		{
			// Copies each slot into this struct's own array element rather than assigning pIn's
			// array reference.
			this.m_DefenseSlot[num].Set(pIn.m_DefenseSlot[num]);
			num++;
		}
		this.m_FriendSlot.Set(pIn.m_FriendSlot);
	}

	public int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		if (this.m_DefenseSlot == null)
		{
			this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
		}
		num = 0;
		while (num < 5)
		{
			this.m_DefenseSlot[num].Read(Read, iOffset);
			iOffset += this.m_DefenseSlot[num].Size();
			num++;
		}
		this.m_FriendSlot.Read(Read, iOffset);
		iOffset += this.m_FriendSlot.Size();
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		if (this.m_DefenseSlot == null)
		{
			this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
		}
		// Size multiplies slot 0's size by five, which matches the bytes written only while all
		// five defense slots report the same size.
		num += this.m_DefenseSlot[0].Size() * 5;
		return num + this.m_FriendSlot.Size();
	}
}
