//------------------------------------------------------------------------------
//	NetProtocol.ForClient.cs
//------------------------------------------------------------------------------
using System;

//------------------------------------------------------------------------------
public struct DB_CHARACTER_DATA_SUMMARY
{
	/// <summary>
	/// 캐릭터 트리플 아이디
	/// </summary>
	public Int32 m_TID;
	/// <summary>
	/// 레벨
	/// </summary>
	public Byte m_Level;
	/// <summary>
	/// 진화 단계
	/// </summary>
	public Byte m_Grade;
	/// <summary>
	/// 등급
	/// </summary>
	public Byte m_Rare;
	/// <summary>
	/// 각성 조건
	/// </summary>
	public Byte[] m_Requirement;
	/// <summary>
	/// 장비정보
	/// </summary>
	public DB_EQUIPMENT_DATA[] m_Equipment;
	public Int32 disable_CostumeTID;

	/// <summary>
	/// Lays the fields out back to back with no padding, starting at iOffset, and returns the
	/// offset just past the record, so callers can chain records in one buffer. The order is TID
	/// (4), then level, grade and rare (1 each), then six requirement bytes, four equipment blocks
	/// and a final Int32. With E as the equipment block size, the record spans 17 + 4E bytes, the
	/// same figure Size reports. The buffer must have that much room past iOffset, or indexing
	/// throws.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		int a = 0;
		// The offset is moved by a fixed 4 after this call, so MUtil.Write must place exactly 4
		// bytes here or every later field lands in the wrong place.
		MUtil.Write(Write, m_TID, iOffset);
		iOffset += 4;

		Write[iOffset] = m_Level;
		iOffset += 1;

		Write[iOffset] = m_Grade;
		iOffset += 1;

		Write[iOffset] = m_Rare;
		iOffset += 1;

		// A default struct has null arrays. Allocating a zeroed 6-byte array lets an unfilled
		// record still emit six zero bytes, so the record keeps its fixed length. The new array
		// stays on this instance afterward.
		if (m_Requirement == null)
		{
			m_Requirement = new Byte[6];
		}

		for (a = 0; a < 6; ++a)
		{
			Write[iOffset] = m_Requirement[a];
			iOffset += 1;
		}

		// Same fallback for equipment: four default DB_EQUIPMENT_DATA values are written when none
		// were set.
		if (m_Equipment == null)
		{
			m_Equipment = new DB_EQUIPMENT_DATA[4];
		}

		for (a = 0; a < 4; ++a)
		{
			// The value each element's Write returns is not used. The offset moves by that
			// element's Size() instead, so the bytes each element writes must equal what its Size
			// reports, or every later field shifts.
			m_Equipment[a].Write(Write, iOffset);
			iOffset += m_Equipment[a].Size();
		}
		MUtil.Write(Write, disable_CostumeTID, iOffset);
		iOffset += 4;

		return iOffset;
	}

	/// <summary>
	/// Copies pIn into this instance. Value fields are assigned directly, while the requirement
	/// bytes and equipment entries are copied element by element into this instance's own arrays.
	/// Later edits to pIn's arrays therefore do not show here, unless both already point at the
	/// same array. pIn must carry non-null arrays of at least 6 and 4 elements, or the copy loops
	/// throw.
	/// </summary>
	public void Set(DB_CHARACTER_DATA_SUMMARY pIn)
	{
		int a = 0;
		m_TID = pIn.m_TID;
		m_Level = pIn.m_Level;
		m_Grade = pIn.m_Grade;
		m_Rare = pIn.m_Rare;

		// The array is only allocated when missing; an existing array is reused and overwritten in
		// place.
		if (m_Requirement == null)
		{
			m_Requirement = new Byte[6];
		}

		for (a = 0; a < 6; ++a)
		{
			m_Requirement[a] = pIn.m_Requirement[a];
		}

		if (m_Equipment == null)
		{
			m_Equipment = new DB_EQUIPMENT_DATA[4];
		}

		for (a = 0; a < 4; ++a)
		{
			m_Equipment[a].Set(pIn.m_Equipment[a]);
		}
		disable_CostumeTID = pIn.disable_CostumeTID;
	}

	/// <summary>
	/// Mirrors Write: reads the same fields in the same order from iOffset and returns the offset
	/// past the record. Int32 values are decoded with BitConverter, which uses the machine's byte
	/// order. Example with iOffset = 0: m_Level comes from byte 4, m_Grade from 5, m_Rare from 6,
	/// the requirement bytes from 7 to 12, and equipment starts at 13.
	/// </summary>
	public Int32 Read(byte[] Read, int iOffset)
	{
		int a = 0;
		m_TID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_Level = Read[iOffset];
		iOffset += 1;

		m_Grade = Read[iOffset];
		iOffset += 1;

		m_Rare = Read[iOffset];
		iOffset += 1;

		if (m_Requirement == null)
		{
			m_Requirement = new Byte[6];
		}

		for (a = 0; a < 6; ++a)
		{
			m_Requirement[a] = Read[iOffset];
			iOffset += 1;
		}

		if (m_Equipment == null)
		{
			m_Equipment = new DB_EQUIPMENT_DATA[4];
		}

		for (a = 0; a < 4; ++a)
		{
			// Read fills the array slot in place. The offset then moves by that element's Size, as
			// in Write.
			m_Equipment[a].Read(Read, iOffset);
			iOffset += m_Equipment[a].Size();
		}
		disable_CostumeTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		return iOffset;
	}

	/// <summary>
	/// Counts the fixed layout: 4 + 1 + 1 + 1 + 6 = 13 bytes of scalars, plus four equipment
	/// blocks, plus the trailing 4, giving 17 + 4E. Only the first equipment entry is measured and
	/// multiplied by four, so the result matches Write only while every entry has the same size.
	/// </summary>
	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Byte) * 6;

		// Size can allocate the equipment array as a side effect, because element 0 must exist
		// before it can be measured.
		if (m_Equipment == null)
		{
			m_Equipment = new DB_EQUIPMENT_DATA[4];
		}

		myTotalSize += m_Equipment[0].Size() * 4;

		myTotalSize += sizeof(Int32);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct BATTLE_PLAY_DATA
{
	/// <summary>
	/// The single-byte field comes first, so every Int32 after it starts at iOffset + 1, + 5, + 9,
	/// + 13 and + 17; the layout has no alignment padding.
	/// </summary>
	public Byte m_Player;
	public Int32 m_UID;
	public Int32 m_SkillTID;
	public Int32 m_Default;
	public Int32 m_Final;
	public Int32 m_TimeStamp;

	/// <summary>
	/// Writes 1 + 5 × 4 = 21 bytes and returns iOffset + 21, matching Size.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = m_Player;
		iOffset += 1;

		MUtil.Write(Write, m_UID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_SkillTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_Default, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_Final, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_TimeStamp, iOffset);
		iOffset += 4;

		return iOffset;
	}

	/// <summary>
	/// Every member is a value type, so Set is a plain field-by-field copy with no arrays to
	/// allocate.
	/// </summary>
	public void Set(BATTLE_PLAY_DATA pIn)
	{
		m_Player = pIn.m_Player;
		m_UID = pIn.m_UID;
		m_SkillTID = pIn.m_SkillTID;
		m_Default = pIn.m_Default;
		m_Final = pIn.m_Final;
		m_TimeStamp = pIn.m_TimeStamp;
	}

	/// <summary>
	/// Reads back the 21-byte layout Write produces. BitConverter throws if fewer than 4 bytes
	/// remain at an Int32 position, and the fields read before that point are already overwritten.
	/// </summary>
	public Int32 Read(byte[] Read, int iOffset)
	{
		m_Player = Read[iOffset];
		iOffset += 1;

		m_UID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_SkillTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_Default = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_Final = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_TimeStamp = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		return iOffset;
	}

	/// <summary>
	/// Always 21 bytes. It is kept as a sum of field sizes so it can be checked against Write and
	/// Read field by field.
	/// </summary>
	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct BATTLE_RESULT_DATA
{
	public Byte m_Player;
	public Int32 m_UID;
	public Byte m_HP;
	public Byte m_SP;

	/// <summary>
	/// The record is 7 bytes: a player byte, a 4-byte UID, then HP and SP as single bytes, which
	/// can each hold only 0 to 255. Starting at iOffset = 10, the UID goes to bytes 11–14, HP to 15
	/// and SP to 16, and the method returns 17.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = m_Player;
		iOffset += 1;

		MUtil.Write(Write, m_UID, iOffset);
		iOffset += 4;

		Write[iOffset] = m_HP;
		iOffset += 1;

		Write[iOffset] = m_SP;
		iOffset += 1;

		return iOffset;
	}

	public void Set(BATTLE_RESULT_DATA pIn)
	{
		m_Player = pIn.m_Player;
		m_UID = pIn.m_UID;
		m_HP = pIn.m_HP;
		m_SP = pIn.m_SP;
	}

	/// <summary>
	/// Reads the same 7-byte sequence. The two trailing bytes are taken raw, with no range checks.
	/// </summary>
	public Int32 Read(byte[] Read, int iOffset)
	{
		m_Player = Read[iOffset];
		iOffset += 1;

		m_UID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_HP = Read[iOffset];
		iOffset += 1;

		m_SP = Read[iOffset];
		iOffset += 1;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Byte);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct FRIEND_DATA
{
	/// <summary>
	/// 우정 컨텐츠 UID
	/// </summary>
	public Int64 m_AccountUID;
	/// <summary>
	/// 레벨
	/// </summary>
	public Int32 m_UserLevel;
	/// <summary>
	/// 닉네임
	/// </summary>
	public String m_NickName;
	/// <summary>
	/// 대표 캐릭터
	/// </summary>
	public DB_CHARACTER_DATA m_LeaderSlot;
	/// <summary>
	/// 캠페인
	/// </summary>
	public Int32 m_ConquestTID;
	/// <summary>
	/// 정복 포인트
	/// </summary>
	public Int32 m_RecvGivePoint;
	/// <summary>
	/// 정벌 포인트
	/// </summary>
	public Int32 m_RecvHelpPoint;
	/// <summary>
	/// 마지막 정복 포인트 보낸 시간
	/// </summary>
	public Int64 m_GiveTime;
	/// <summary>
	/// 마지막으로 정벌 포인트 받은 시간
	/// </summary>
	public Int64 m_HelpTime;
	/// <summary>
	/// 접속시간
	/// </summary>
	public Int64 m_LoginTime;
	/// <summary>
	/// 우정 상태
	/// </summary>
	public Byte m_State;

	/// <summary>
	/// Layout: UID (8), level (4), a 64-byte nickname slot, the leader character block, three Int32
	/// values, three Int64 values and the state byte. With L as the leader block size, the record
	/// is 8 + 4 + 64 + L + 12 + 24 + 1 = 113 + L bytes.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, m_AccountUID, iOffset);
		iOffset += 8;

		MUtil.Write(Write, m_UserLevel, iOffset);
		iOffset += 4;

		// The nickname always occupies a 64-byte slot, and the offset moves 64 whatever the string
		// length. Encoding and padding inside the slot belong to MUtil.WriteString and must match
		// MUtil.ReadString on the reading side.
		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;

		// The leader block's length comes from its Size(), so any change to the DB_CHARACTER_DATA
		// layout moves every field after it.
		m_LeaderSlot.Write(Write, iOffset);
		iOffset += m_LeaderSlot.Size();

		MUtil.Write(Write, m_ConquestTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_RecvGivePoint, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_RecvHelpPoint, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_GiveTime, iOffset);
		iOffset += 8;

		MUtil.Write(Write, m_HelpTime, iOffset);
		iOffset += 8;

		MUtil.Write(Write, m_LoginTime, iOffset);
		iOffset += 8;

		Write[iOffset] = m_State;
		iOffset += 1;

		return iOffset;
	}

	/// <summary>
	/// Strings are immutable, so sharing the nickname reference is enough. The leader slot is
	/// copied through its own Set.
	/// </summary>
	public void Set(FRIEND_DATA pIn)
	{
		m_AccountUID = pIn.m_AccountUID;
		m_UserLevel = pIn.m_UserLevel;
		m_NickName = pIn.m_NickName;
		m_LeaderSlot.Set(pIn.m_LeaderSlot);
		m_ConquestTID = pIn.m_ConquestTID;
		m_RecvGivePoint = pIn.m_RecvGivePoint;
		m_RecvHelpPoint = pIn.m_RecvHelpPoint;
		m_GiveTime = pIn.m_GiveTime;
		m_HelpTime = pIn.m_HelpTime;
		m_LoginTime = pIn.m_LoginTime;
		m_State = pIn.m_State;
	}

	/// <summary>
	/// Reads the fields in Write's order and returns the offset past the 113 + L bytes.
	/// </summary>
	public Int32 Read(byte[] Read, int iOffset)
	{
		m_AccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		m_UserLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;

		m_LeaderSlot.Read(Read, iOffset);
		iOffset += m_LeaderSlot.Size();

		m_ConquestTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_RecvGivePoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_RecvHelpPoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_GiveTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		m_HelpTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		m_LoginTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		m_State = Read[iOffset];
		iOffset += 1;

		return iOffset;
	}

	/// <summary>
	/// The leader slot's Size is the only term here that is not a constant.
	/// </summary>
	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Byte) * 64;

		myTotalSize += m_LeaderSlot.Size();

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Byte);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct ITEM_BASE_DATA
{
	/// <summary>
	/// 아이템 TID
	/// </summary>
	public Int32 m_ItemTID;
	/// <summary>
	/// 아이템 개수
	/// </summary>
	public Int32 m_ItemCount;

	/// <summary>
	/// Two Int32 values back to back, 8 bytes in total. The call returns iOffset + 8, so a run of
	/// items can be written by passing each return value into the next call.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, m_ItemTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_ItemCount, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public void Set(ITEM_BASE_DATA pIn)
	{
		m_ItemTID = pIn.m_ItemTID;
		m_ItemCount = pIn.m_ItemCount;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		m_ItemTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_ItemCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct CREATE_ITEM_DATA
{
	/// <summary>
	/// 아이템 구분
	/// </summary>
	public Byte m_CreateItemType;
	/// <summary>
	/// 아이템 TID
	/// </summary>
	public Int32 m_ItemTID;
	/// <summary>
	/// 아이템 개수
	/// </summary>
	public Int32 m_ItemCount;

	/// <summary>
	/// Same as the item pair but prefixed by the type byte, giving 9 bytes. The TID therefore sits
	/// at iOffset + 1 and the count at iOffset + 5.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = m_CreateItemType;
		iOffset += 1;

		MUtil.Write(Write, m_ItemTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_ItemCount, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public void Set(CREATE_ITEM_DATA pIn)
	{
		m_CreateItemType = pIn.m_CreateItemType;
		m_ItemTID = pIn.m_ItemTID;
		m_ItemCount = pIn.m_ItemCount;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		m_CreateItemType = Read[iOffset];
		iOffset += 1;

		m_ItemTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		m_ItemCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct MAIL_BOX_DATA
{
	/// <summary>
	/// 고유 번호
	/// </summary>
	public Int64 m_UID;
	/// <summary>
	/// 우편 타입
	/// </summary>
	public Byte m_MailType;
	/// <summary>
	/// 보낸 이
	/// </summary>
	public String m_Sender;
	/// <summary>
	/// 메시지
	/// </summary>
	public String m_Message;
	/// <summary>
	/// 아이템 정보
	/// </summary>
	public Int32[] m_ItemTID;
	/// <summary>
	/// 아이템 정보
	/// </summary>
	public Int32[] m_ItemCount;
	/// <summary>
	/// 삭제될 시간
	/// </summary>
	public Int64 m_RemoveTime;
	/// <summary>
	/// 상태
	/// </summary>
	public Byte m_State;

	/// <summary>
	/// Fixed 282-byte layout: UID (8), type (1), a 64-byte sender slot, a 128-byte message slot,
	/// nine item TIDs (36), nine counts (36), remove time (8) and state (1). Each array is written
	/// as its own run of nine, not interleaved as TID/count pairs.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		int a = 0;
		MUtil.Write(Write, m_UID, iOffset);
		iOffset += 8;

		Write[iOffset] = m_MailType;
		iOffset += 1;

		MUtil.WriteString(Write, m_Sender, iOffset, 64);
		iOffset += 64;

		// The message slot is twice the size of the sender slot. As with the sender, the offset
		// advances the full 128 bytes whatever the text length.
		MUtil.WriteString(Write, m_Message, iOffset, 128);
		iOffset += 128;

		// A null array is replaced by nine zeros, so the mail still writes its fixed 36 bytes of
		// TIDs. Only the first nine elements are written, and an array shorter than nine throws.
		if (m_ItemTID == null)
		{
			m_ItemTID = new Int32[9];
		}

		for (a = 0; a < 9; ++a)
		{
			MUtil.Write(Write, m_ItemTID[a], iOffset);
			iOffset += 4;
		}

		if (m_ItemCount == null)
		{
			m_ItemCount = new Int32[9];
		}

		// Counts follow after all nine TIDs, so the count for item k sits 36 bytes after its TID.
		for (a = 0; a < 9; ++a)
		{
			MUtil.Write(Write, m_ItemCount[a], iOffset);
			iOffset += 4;
		}

		MUtil.Write(Write, m_RemoveTime, iOffset);
		iOffset += 8;

		Write[iOffset] = m_State;
		iOffset += 1;

		return iOffset;
	}

	/// <summary>
	/// Copies the nine TIDs and nine counts into this instance's own arrays. pIn's arrays must be
	/// non-null with at least nine elements each.
	/// </summary>
	public void Set(MAIL_BOX_DATA pIn)
	{
		int a = 0;
		m_UID = pIn.m_UID;
		m_MailType = pIn.m_MailType;
		m_Sender = pIn.m_Sender;
		m_Message = pIn.m_Message;

		if (m_ItemTID == null)
		{
			m_ItemTID = new Int32[9];
		}

		for (a = 0; a < 9; ++a)
		{
			m_ItemTID[a] = pIn.m_ItemTID[a];
		}

		if (m_ItemCount == null)
		{
			m_ItemCount = new Int32[9];
		}

		for (a = 0; a < 9; ++a)
		{
			m_ItemCount[a] = pIn.m_ItemCount[a];
		}
		m_RemoveTime = pIn.m_RemoveTime;
		m_State = pIn.m_State;
	}

	/// <summary>
	/// Example with iOffset = 0: UID at bytes 0–7, type at 8, sender at 9–72, message at 73–200,
	/// TIDs at 201–236, counts at 237–272, remove time at 273–280 and state at 281; the method
	/// returns 282.
	/// </summary>
	public Int32 Read(byte[] Read, int iOffset)
	{
		int a = 0;
		m_UID = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		m_MailType = Read[iOffset];
		iOffset += 1;

		m_Sender = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;

		m_Message = MUtil.ReadString(Read, iOffset, 128);
		iOffset += 128;

		if (m_ItemTID == null)
		{
			m_ItemTID = new Int32[9];
		}

		for (a = 0; a < 9; ++a)
		{
			m_ItemTID[a] = BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		if (m_ItemCount == null)
		{
			m_ItemCount = new Int32[9];
		}

		for (a = 0; a < 9; ++a)
		{
			m_ItemCount[a] = BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}

		m_RemoveTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		m_State = Read[iOffset];
		iOffset += 1;

		return iOffset;
	}

	/// <summary>
	/// The total is a constant, because both nine-element arrays hold plain Int32 values. No
	/// element needs measuring, so this Size never allocates.
	/// </summary>
	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Byte) * 64;

		myTotalSize += sizeof(Byte) * 128;

		myTotalSize += sizeof(Int32) * 9;

		myTotalSize += sizeof(Int32) * 9;

		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Byte);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct DB_USER_DATA
{
	/// <summary>
	/// 레벨
	/// </summary>
	public Int32 m_UserLevel;
	/// <summary>
	/// 닉네임
	/// </summary>
	public String m_NickName;
	/// <summary>
	/// 대표 캐릭터
	/// </summary>
	public DB_CHARACTER_DATA m_LeaderSlot;
	/// <summary>
	/// 접속시간
	/// </summary>
	public Int64 m_LoginTime;

	/// <summary>
	/// Writes 4 + 64 + L + 8 = 76 + L bytes, where L is the leader character block size. The login
	/// time comes last, after the variable-size block.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, m_UserLevel, iOffset);
		iOffset += 4;

		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;

		m_LeaderSlot.Write(Write, iOffset);
		iOffset += m_LeaderSlot.Size();

		MUtil.Write(Write, m_LoginTime, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public void Set(DB_USER_DATA pIn)
	{
		m_UserLevel = pIn.m_UserLevel;
		m_NickName = pIn.m_NickName;
		m_LeaderSlot.Set(pIn.m_LeaderSlot);
		m_LoginTime = pIn.m_LoginTime;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		m_UserLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		m_LeaderSlot.Read(Read, iOffset);
		iOffset += m_LeaderSlot.Size();
		m_LoginTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Byte) * 64;

		myTotalSize += m_LeaderSlot.Size();

		myTotalSize += sizeof(Int64);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct USER_DATA_LEADER_SUMMARY
{
	/// <summary>
	/// 레벨
	/// </summary>
	public Int32 m_UserLevel;
	/// <summary>
	/// 닉네임
	/// </summary>
	public String m_NickName;
	/// <summary>
	/// 대표 캐릭터
	/// </summary>
	public Int32 m_LeaderTID;
	/// <summary>
	/// 접속시간
	/// </summary>
	public Int64 m_LoginTime;

	/// <summary>
	/// Same field order as DB_USER_DATA, but the leader is a 4-byte TID instead of a full character
	/// block. The record is therefore a constant 4 + 64 + 4 + 8 = 80 bytes.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, m_UserLevel, iOffset);
		iOffset += 4;

		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;

		MUtil.Write(Write, m_LeaderTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_LoginTime, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public void Set(USER_DATA_LEADER_SUMMARY pIn)
	{
		m_UserLevel = pIn.m_UserLevel;
		m_NickName = pIn.m_NickName;
		m_LeaderTID = pIn.m_LeaderTID;
		m_LoginTime = pIn.m_LoginTime;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		m_UserLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		m_LeaderTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_LoginTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Byte) * 64;

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int64);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct RAID_DATA
{
	/// <summary>
	/// 레이드 TID
	/// </summary>
	public Int32 m_RaidTID;
	/// <summary>
	/// 레이드 생성번호
	/// </summary>
	public Int64 m_SpawnIndex;
	/// <summary>
	/// 보스 레이드 오픈 타입(급습, 연구소)
	/// </summary>
	public Byte m_OpenType;
	/// <summary>
	/// 레이드보스 HP
	/// </summary>
	public Int64 m_HP;
	/// <summary>
	/// 레이드보스 최대 HP
	/// </summary>
	public Int64 m_HPMax;
	/// <summary>
	/// 레이드 레벨
	/// </summary>
	public Int32 m_Level;
	/// <summary>
	/// 레이드 시간 제한
	/// </summary>
	public Int64 m_CloseTime;

	/// <summary>
	/// 41 bytes: TID (4), spawn index (8), open type (1), HP (8), max HP (8), level (4) and close
	/// time (8). The lone byte at iOffset + 12 shifts HP to iOffset + 13 and max HP to iOffset +
	/// 21.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, m_RaidTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_SpawnIndex, iOffset);
		iOffset += 8;

		Write[iOffset] = m_OpenType;
		iOffset += 1;

		MUtil.Write(Write, m_HP, iOffset);
		iOffset += 8;

		MUtil.Write(Write, m_HPMax, iOffset);
		iOffset += 8;

		MUtil.Write(Write, m_Level, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_CloseTime, iOffset);
		iOffset += 8;

		return iOffset;
	}

	/// <summary>
	/// Straight field copy. HP and max HP are copied independently, with no check relating one to
	/// the other.
	/// </summary>
	public void Set(RAID_DATA pIn)
	{
		m_RaidTID = pIn.m_RaidTID;
		m_SpawnIndex = pIn.m_SpawnIndex;
		m_OpenType = pIn.m_OpenType;
		m_HP = pIn.m_HP;
		m_HPMax = pIn.m_HPMax;
		m_Level = pIn.m_Level;
		m_CloseTime = pIn.m_CloseTime;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		m_RaidTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_SpawnIndex = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_OpenType = Read[iOffset];
		iOffset += 1;
		m_HP = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_HPMax = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_Level = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_CloseTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Byte);

		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Int64);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int64);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct RAID_RANKING_DATA
{
	/// <summary>
	/// 레벨
	/// </summary>
	public Int32 m_UserLevel;
	/// <summary>
	/// 닉네임
	/// </summary>
	public String m_NickName;
	/// <summary>
	/// 점수
	/// </summary>
	public Int64 m_Damage;

	/// <summary>
	/// Level, a 64-byte nickname slot and the damage total: 4 + 64 + 8 = 76 bytes, with the damage
	/// starting at iOffset + 68.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, m_UserLevel, iOffset);
		iOffset += 4;

		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;

		MUtil.Write(Write, m_Damage, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public void Set(RAID_RANKING_DATA pIn)
	{
		m_UserLevel = pIn.m_UserLevel;
		m_NickName = pIn.m_NickName;
		m_Damage = pIn.m_Damage;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		m_UserLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		m_Damage = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Byte) * 64;

		myTotalSize += sizeof(Int64);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct RAID_RANKING_DB_DATA
{
	/// <summary>
	/// 레벨
	/// </summary>
	public Int32 m_UserLevel;
	/// <summary>
	/// 닉네임
	/// </summary>
	public String m_NickName;
	/// <summary>
	/// 대표 캐릭터
	/// </summary>
	public DB_CHARACTER_DATA m_LeaderSlot;
	/// <summary>
	/// 레이드 슬롯
	/// </summary>
	public DB_CHARACTER_DATA[] m_RaidSlot;
	/// <summary>
	/// 점수
	/// </summary>
	public Int64 m_Damage;

	/// <summary>
	/// Adds the leader block and eight raid-slot blocks between the nickname and the damage. The
	/// damage value's position therefore depends on the Size of every character block before it.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		int a = 0;
		MUtil.Write(Write, m_UserLevel, iOffset);
		iOffset += 4;

		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;

		m_LeaderSlot.Write(Write, iOffset);
		iOffset += m_LeaderSlot.Size();

		// Null slots become eight default characters, so the record always carries eight slot
		// blocks.
		if (m_RaidSlot == null)
		{
			m_RaidSlot = new DB_CHARACTER_DATA[8];
		}

		for (a = 0; a < 8; ++a)
		{
			m_RaidSlot[a].Write(Write, iOffset);
			iOffset += m_RaidSlot[a].Size();
		}

		MUtil.Write(Write, m_Damage, iOffset);
		iOffset += 8;

		return iOffset;
	}

	/// <summary>
	/// pIn.m_RaidSlot must hold at least eight entries. Each entry is copied through
	/// DB_CHARACTER_DATA.Set into this instance's array.
	/// </summary>
	public void Set(RAID_RANKING_DB_DATA pIn)
	{
		int a = 0;
		m_UserLevel = pIn.m_UserLevel;
		m_NickName = pIn.m_NickName;
		m_LeaderSlot.Set(pIn.m_LeaderSlot);

		if (m_RaidSlot == null)
		{
			m_RaidSlot = new DB_CHARACTER_DATA[8];
		}

		for (a = 0; a < 8; ++a)
		{
			m_RaidSlot[a].Set(pIn.m_RaidSlot[a]);
		}
		m_Damage = pIn.m_Damage;
	}

	/// <summary>
	/// Example with leader size L, slot size S and iOffset = 0: the slots start at 68 + L and the
	/// damage at 68 + L + 8S.
	/// </summary>
	public Int32 Read(byte[] Read, int iOffset)
	{
		int a = 0;
		m_UserLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		m_LeaderSlot.Read(Read, iOffset);
		iOffset += m_LeaderSlot.Size();

		if (m_RaidSlot == null)
		{
			m_RaidSlot = new DB_CHARACTER_DATA[8];
		}

		for (a = 0; a < 8; ++a)
		{
			m_RaidSlot[a].Read(Read, iOffset);
			iOffset += m_RaidSlot[a].Size();
		}
		m_Damage = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		return iOffset;
	}

	/// <summary>
	/// Totals 76 + L + 8 × S, where S is the size of slot 0 only. Write and Read step through each
	/// slot's own Size instead, so the three methods agree only while all eight slots have the same
	/// size.
	/// </summary>
	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Byte) * 64;

		myTotalSize += m_LeaderSlot.Size();

		// Allocating here lets Size be called on a default instance before Write or Read has
		// filled the slots.
		if (m_RaidSlot == null)
		{
			m_RaidSlot = new DB_CHARACTER_DATA[8];
		}

		myTotalSize += m_RaidSlot[0].Size() * 8;

		myTotalSize += sizeof(Int64);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct ACHIEVEMENT_DATA
{
	/// <summary>
	/// 메인 타입
	/// </summary>
	public Int32 m_MainType;
	/// <summary>
	/// 서브 타입
	/// </summary>
	public Int32 m_SubType;
	/// <summary>
	/// 통합 카운트
	/// </summary>
	public Int32 m_TotalValue;
	/// <summary>
	/// 활성화 TID
	/// </summary>
	public Int32 m_CurrentTID;
	/// <summary>
	/// 활성화 Value
	/// </summary>
	public Int32 m_CurrentCount;
	/// <summary>
	/// 활성화 Max
	/// </summary>
	public Int32 m_CurrentMax;

	/// <summary>
	/// Six Int32 values in declaration order, 24 bytes in all.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, m_MainType, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_SubType, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_TotalValue, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_CurrentTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_CurrentCount, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_CurrentMax, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public void Set(ACHIEVEMENT_DATA pIn)
	{
		m_MainType = pIn.m_MainType;
		m_SubType = pIn.m_SubType;
		m_TotalValue = pIn.m_TotalValue;
		m_CurrentTID = pIn.m_CurrentTID;
		m_CurrentCount = pIn.m_CurrentCount;
		m_CurrentMax = pIn.m_CurrentMax;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		m_MainType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_SubType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_TotalValue = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_CurrentTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_CurrentCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_CurrentMax = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		return iOffset;
	}

	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct DB_SHOP_ITEM_DATA
{
	/// <summary>
	/// 아이템 TID
	/// </summary>
	public Int32 m_ItemTID;
	/// <summary>
	/// 아이템 개수
	/// </summary>
	public Int32 m_ItemCount;
	/// <summary>
	/// 옵션 정보
	/// </summary>
	public DB_EQUIPMENT_OPTION_DATA[] m_DefaultOption;
	/// <summary>
	/// 구매 비용 아이템 TID
	/// </summary>
	public Int32 m_PaymentTID;
	/// <summary>
	/// 구매 비용
	/// </summary>
	public Int32 m_PaymentAmount;
	/// <summary>
	/// 구매 정보
	/// </summary>
	public Int32 m_BuyFlag;
	public Int32 m_UID;

	/// <summary>
	/// Layout: item TID and count (8), three option blocks, then payment TID, payment amount, buy
	/// flag and UID (16). With O as the option block size, that is 24 + 3O bytes.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		int a = 0;
		MUtil.Write(Write, m_ItemTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_ItemCount, iOffset);
		iOffset += 4;

		// Three default option blocks fill the gap when no options are set, so the payment fields
		// always sit at the same distance after the count.
		if (m_DefaultOption == null)
		{
			m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		}

		for (a = 0; a < 3; ++a)
		{
			m_DefaultOption[a].Write(Write, iOffset);
			iOffset += m_DefaultOption[a].Size();
		}

		MUtil.Write(Write, m_PaymentTID, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_PaymentAmount, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_BuyFlag, iOffset);
		iOffset += 4;

		MUtil.Write(Write, m_UID, iOffset);
		iOffset += 4;

		return iOffset;
	}

	/// <summary>
	/// pIn.m_DefaultOption must hold at least three entries. They are copied element by element
	/// into this instance's array.
	/// </summary>
	public void Set(DB_SHOP_ITEM_DATA pIn)
	{
		int a = 0;
		m_ItemTID = pIn.m_ItemTID;
		m_ItemCount = pIn.m_ItemCount;

		if (m_DefaultOption == null)
		{
			m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		}

		for (a = 0; a < 3; ++a)
		{
			m_DefaultOption[a].Set(pIn.m_DefaultOption[a]);
		}
		m_PaymentTID = pIn.m_PaymentTID;
		m_PaymentAmount = pIn.m_PaymentAmount;
		m_BuyFlag = pIn.m_BuyFlag;
		m_UID = pIn.m_UID;
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		int a = 0;
		m_ItemTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_ItemCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		if (m_DefaultOption == null)
		{
			m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		}

		for (a = 0; a < 3; ++a)
		{
			m_DefaultOption[a].Read(Read, iOffset);
			iOffset += m_DefaultOption[a].Size();
		}
		m_PaymentTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_PaymentAmount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_BuyFlag = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_UID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;

		return iOffset;
	}

	/// <summary>
	/// Measures option 0 and multiplies it by three. Write and Read step element by element, so all
	/// three options must have the same size.
	/// </summary>
	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		if (m_DefaultOption == null)
		{
			m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		}

		myTotalSize += m_DefaultOption[0].Size() * 3;

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		myTotalSize += sizeof(Int32);

		return myTotalSize;
	}
}

//------------------------------------------------------------------------------
public struct DB_SHOP_LIST_DATA
{
	/// <summary>
	/// 갱신 시간
	/// </summary>
	public Int64 m_RefreshTime;
	/// <summary>
	/// 아이템 정보
	/// </summary>
	public DB_SHOP_ITEM_DATA[] m_ItemData;

	/// <summary>
	/// Refresh time followed by exactly six shop entries, each placed after the previous entry's
	/// Size. With entry size I, the record is 8 + 6I bytes; using DB_SHOP_ITEM_DATA's 24 + 3O per
	/// entry, that is 152 + 18O.
	/// </summary>
	public Int32 Write(byte[] Write, int iOffset)
	{
		int a = 0;
		MUtil.Write(Write, m_RefreshTime, iOffset);
		iOffset += 8;

		if (m_ItemData == null)
		{
			m_ItemData = new DB_SHOP_ITEM_DATA[6];
		}

		for (a = 0; a < 6; ++a)
		{
			m_ItemData[a].Write(Write, iOffset);
			iOffset += m_ItemData[a].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Copies the six entries through DB_SHOP_ITEM_DATA.Set, which in turn copies each entry's
	/// three options element by element. pIn.m_ItemData must hold at least six entries.
	/// </summary>
	public void Set(DB_SHOP_LIST_DATA pIn)
	{
		int a = 0;
		m_RefreshTime = pIn.m_RefreshTime;

		if (m_ItemData == null)
		{
			m_ItemData = new DB_SHOP_ITEM_DATA[6];
		}

		for (a = 0; a < 6; ++a)
		{
			m_ItemData[a].Set(pIn.m_ItemData[a]);
		}
	}

	public Int32 Read(byte[] Read, int iOffset)
	{
		int a = 0;
		m_RefreshTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;

		if (m_ItemData == null)
		{
			m_ItemData = new DB_SHOP_ITEM_DATA[6];
		}

		for (a = 0; a < 6; ++a)
		{
			m_ItemData[a].Read(Read, iOffset);
			iOffset += m_ItemData[a].Size();
		}

		return iOffset;
	}

	/// <summary>
	/// Sizes the list by entry 0 alone. Entry 0's own Size may allocate its option array, and
	/// because the method runs on the array element in place, that allocation stays in
	/// m_ItemData[0].
	/// </summary>
	public Int32 Size()
	{
		int myTotalSize = 0;
		myTotalSize += sizeof(Int64);

		if (m_ItemData == null)
		{
			m_ItemData = new DB_SHOP_ITEM_DATA[6];
		}

		myTotalSize += m_ItemData[0].Size() * 6;

		return myTotalSize;
	}
}
