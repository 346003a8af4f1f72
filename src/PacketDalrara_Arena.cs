/*
 * Turns each world-arena message into a fixed-layout byte block and back. Each class extends
 * JPPacket, adds its payload fields, and implements Write, Read, Size and a typed Set copy. Write
 * and Read let the base part go first at the given offset, then walk the payload one field at a
 * time in a fixed order, moving the offset by each field's byte width. Size adds the same widths
 * to the base size, and Read must follow exactly the order Write uses. Arrays and strings take a
 * fixed number of slots or bytes whatever they hold, so the layout does not change with a count
 * field or with text length.
 */
using System;
using System.Net.Sockets;

//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaGradeAck : JPPacket
{
	//WorldArena 등급별 Ranker 별 정보
	public const Int16 g_Type = 0x000041D3;
    /// <summary>
    /// Sent as 2 bytes ahead of the array, but nothing here checks it against 100 or uses it to
    /// limit the loops.
    /// </summary>
    public Int16 m_DataCount;                       // Length of Array m_Data !!!
    /// <summary>
    /// Always 100 slots on the wire. Write, Read and Set index slots 0 to 99 with no length check,
    /// so a replacement array shorter than 100 would throw IndexOutOfRangeException; only null is
    /// replaced.
    /// </summary>
    public WORLD_ARENA_GRADE_DATA[] m_Data = new WORLD_ARENA_GRADE_DATA[100];

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaGradeAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		Int32	i;
		// The base part goes first. Its return value is added to iOffset, so it is treated as the
		// number of header bytes, and the payload starts right after them.
		iOffset	+=base.Write(Write, iOffset);
        MUtil.Write(Write, m_DataCount, iOffset);
        iOffset += 2;
        // A null array is rebuilt with 100 default slots so the loop still writes a full-size
        // block; serializing therefore changes the object.
        if (m_Data == null) { m_Data = new WORLD_ARENA_GRADE_DATA[100]; }
        // Each slot writes itself at the running offset, and the offset grows by that slot's own
        // Size(). For example, if a slot were 20 bytes, the array would span 2000 bytes and slot 3
        // would start 60 bytes after the count.
        for (i = 0; i < 100; i++) { m_Data[i].Write(Write, iOffset); iOffset += m_Data[i].Size(); }
        // The result is the start offset plus every byte written, so a caller writing at offset 0
        // gets the packet length.
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaGradeAck pIn)
	{
		Int32	i;
		// Copies the base part, the count and all 100 slots. pIn.m_Data is indexed without a
		// check, so it must be non-null and hold at least 100 slots.
		base.Set(pIn);
        m_DataCount = pIn.m_DataCount;
        if (m_Data == null) { m_Data = new WORLD_ARENA_GRADE_DATA[100]; }
        // Each slot is filled through its own Set, so this packet keeps its own array rather than
        // sharing pIn's.
        for (i = 0; i < 100; i++) { m_Data[i].Set(pIn.m_Data[i]); }
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		Int32	i;
		// Mirrors Write: base part, then the 2-byte count, then 100 slots, all in the same order.
		iOffset	+=base.Read(Read, iOffset);
        // BitConverter decodes in the machine's byte order. The count is taken as-is, even if it
        // is negative or above 100.
        m_DataCount = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        if (m_Data == null) { m_Data = new WORLD_ARENA_GRADE_DATA[100]; }
        // Each slot reads its bytes and the offset moves by that slot's Size(), so the offset
        // stays in step with Write only while slot sizes match on both sides.
        for (i = 0; i < 100; i++) { m_Data[i].Read(Read, iOffset); iOffset += m_Data[i].Size(); }
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        iSize += 2;							// m_DataCount
        // Size can also allocate the array, because slot 0 is needed to learn the per-slot size.
        if (m_Data == null) { m_Data = new WORLD_ARENA_GRADE_DATA[100]; }
        // Slot 0's size times 100 equals the per-slot sum in Write only while every slot reports
        // the same size. For example, 20-byte slots give 2 + 2000 = 2002 payload bytes on top of
        // the header.
        iSize += m_Data[0].Size() * 100;	// m_Data
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaRechargeReq : JPPacket
{
	//WorldArena 입장료 지불 요청
	public const Int16 g_Type = 0x000041DC;

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaRechargeReq()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		// Has no payload: the packet is only the base part tagged with this class's g_Type, so
		// Write, Read and Size all reduce to the base result.
		iOffset	+=base.Write(Write, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaRechargeReq pIn)
	{
		base.Set(pIn);
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		// Equals the base size, since no payload bytes are added.
		Int32	iSize = 0;
        iSize = base.Size();
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaRechargeAck : JPPacket
{
	//WorldArena 입장료 지불 응답
	public const Int16 g_Type = 0x000041DD;

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaRechargeAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		// Header only, like the request. The response type 0x41DD is the request's type plus one.
		iOffset	+=base.Write(Write, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaRechargeAck pIn)
	{
		base.Set(pIn);
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaBanReq : JPPacket
{
	//WorldArena BAN 설정 요청
	public const Int16 g_Type = 0x000041E6;
    /// <summary>
    /// Exactly three 4-byte IDs are sent. Write, Read and Set index 0 to 2 without a length check,
    /// so a shorter replacement array throws, and entries past the third are ignored.
    /// </summary>
    public Int32[] m_CharacterTID = new Int32[3];

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaBanReq()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Write(Write, iOffset);
        if (m_CharacterTID == null) { m_CharacterTID = new Int32[3]; }
        // Each ID takes 4 bytes at the running offset, so the three fill 12 consecutive bytes; the
        // second starts 4 bytes into the payload.
        for (i = 0; i < 3; i++) { MUtil.Write(Write, m_CharacterTID[i], iOffset); iOffset += 4; }
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaBanReq pIn)
	{
		Int32	i;
		base.Set(pIn);
        if (m_CharacterTID == null) { m_CharacterTID = new Int32[3]; }
        // Copies the values into this packet's own array instead of taking pIn's reference.
        for (i = 0; i < 3; i++) { m_CharacterTID[i] = pIn.m_CharacterTID[i]; }
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Read(Read, iOffset);
        if (m_CharacterTID == null) { m_CharacterTID = new Int32[3]; }
        // Reads the three IDs back in the order Write stored them.
        for (i = 0; i < 3; i++) { m_CharacterTID[i] = BitConverter.ToInt32(Read, iOffset); iOffset += 4; }
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        // 3 IDs × 4 bytes = 12. This number must change together with the array length and the
        // loops.
        iSize += 12;						// m_CharacterTID
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaBanAck : JPPacket
{
	//WorldArena BAN 설정 응답
	public const Int16 g_Type = 0x000041E7;

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaBanAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		// Header only; the response type is the request's 0x41E6 plus one.
		iOffset	+=base.Write(Write, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaBanAck pIn)
	{
		base.Set(pIn);
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaDetailReq : JPPacket
{
	//WorldArena 플레이어 상세정보 요청
	public const Int16 g_Type = 0x000041F0;
    public Int32 m_TargetWorldCode;
    public Int64 m_TargetAccountUID;

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaDetailReq()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		iOffset	+=base.Write(Write, iOffset);
        // Wire order is the 4-byte world code, then the 8-byte account UID, 12 bytes in all; Read
        // uses the same order.
        MUtil.Write(Write, m_TargetWorldCode, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_TargetAccountUID, iOffset);
        iOffset += 8;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaDetailReq pIn)
	{
		base.Set(pIn);
        m_TargetWorldCode = pIn.m_TargetWorldCode;
        m_TargetAccountUID = pIn.m_TargetAccountUID;
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
        m_TargetWorldCode = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        // The 8-byte value starts 4 bytes into the payload, right after the world code.
        m_TargetAccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        iSize += 4;								// m_TargetWorldCode
        iSize += 8;								// m_TargetAccountUID
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaDetailAck : JPPacket
{
	//WorldArena 플레이어 상세정보 보냄
	public const Int16 g_Type = 0x000041F1;
    public Int32 m_TargetWorldCode;                     // Account Info
    public Int64 m_TargetAccountUID;        
    public Int32 m_TargetUserLevel;         
    public String m_TargetNickName;         
    public String m_TargetGuildName;        
    /// <summary>
    /// Not allocated here and used without a null check, so it must hold a usable value before
    /// Write, Read, Set or Size runs.
    /// </summary>
    public DB_CHARACTER_DATA m_TargetLeaderSlot;                                // Leader Slot
    /// <summary>
    /// Exactly six slots; every loop indexes 0 to 5 without a length check.
    /// </summary>
    public DB_CHARACTER_DATA[] m_TargetArenaSlot = new DB_CHARACTER_DATA[6];    // Arena Slot
    /// <summary>
    /// Declared as grade, rank, score, but written and read in the order score, rank, grade.
    /// </summary>
    public Int32 m_TargetGrade;             // Grade        /   Default
    public Int32 m_TargetRank;              // Rank
    public Int32 m_TargetScore;             // Score

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaDetailAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		Int32	i;
		// Payload: world code 4, account UID 8, level 4, nickname 64, guild name 100, leader slot,
		// six arena slots, then score, rank and grade at 4 bytes each.
		iOffset	+=base.Write(Write, iOffset);
        MUtil.Write(Write, m_TargetWorldCode, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_TargetAccountUID, iOffset);
        iOffset += 8;
        MUtil.Write(Write, m_TargetUserLevel, iOffset);
        iOffset += 4;
        // The nickname always takes 64 bytes on the wire: the offset moves 64 whatever the
        // string's length, and how a short, long or null string is stored is left to
        // MUtil.WriteString.
        MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
        iOffset += 64;
        // The guild name likewise takes a fixed 100 bytes.
        MUtil.WriteString(Write, m_TargetGuildName, iOffset, 100);
        iOffset += 100;
        m_TargetLeaderSlot.Write(Write, iOffset);
       	iOffset += m_TargetLeaderSlot.Size();
        // Same null rebuild as in the other packets; the six slots are written one after another,
        // each advancing by its own size.
        if (m_TargetArenaSlot == null) { m_TargetArenaSlot = new DB_CHARACTER_DATA[6]; }
        for (i = 0; i < 6; i++) { m_TargetArenaSlot[i].Write(Write, iOffset); iOffset += m_TargetArenaSlot[i].Size(); }
        // Score comes before rank and grade, the reverse of declaration order. Read takes them in
        // this same order, so the two must change together.
        MUtil.Write(Write, m_TargetScore, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_TargetRank, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_TargetGrade, iOffset);
        iOffset += 4;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaDetailAck pIn)
	{
		Int32	i;
		base.Set(pIn);
        m_TargetWorldCode = pIn.m_TargetWorldCode;
        m_TargetAccountUID = pIn.m_TargetAccountUID;
        m_TargetUserLevel = pIn.m_TargetUserLevel;
        m_TargetNickName = pIn.m_TargetNickName;
        m_TargetGuildName = pIn.m_TargetGuildName;
       	// Leader and arena slots are filled through their own Set, so this packet keeps its own
       	// slot array; pIn.m_TargetArenaSlot must hold at least six entries.
       	m_TargetLeaderSlot.Set(pIn.m_TargetLeaderSlot);
        if (m_TargetArenaSlot == null) { m_TargetArenaSlot = new DB_CHARACTER_DATA[6]; }
        for (i = 0; i < 6; i++) { m_TargetArenaSlot[i].Set(pIn.m_TargetArenaSlot[i]); }
        m_TargetScore = pIn.m_TargetScore;
        m_TargetRank = pIn.m_TargetRank;
        m_TargetGrade = pIn.m_TargetGrade;
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Read(Read, iOffset);
        m_TargetWorldCode = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_TargetAccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        m_TargetUserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        // The offset moves a fixed 64 bytes whatever text is decoded, keeping the guild name at
        // its place.
        m_TargetNickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;
        m_TargetGuildName = MUtil.ReadString(Read, iOffset, 100);
        iOffset += 100;
        m_TargetLeaderSlot.Read(Read, iOffset);
        iOffset += m_TargetLeaderSlot.Size();
        if (m_TargetArenaSlot == null) { m_TargetArenaSlot = new DB_CHARACTER_DATA[6]; }
        // Reads the six slots in the order Write put them, each moving the offset by its own size.
        for (i = 0; i < 6; i++) { m_TargetArenaSlot[i].Read(Read, iOffset); iOffset += m_TargetArenaSlot[i].Size(); }
        // Score, rank, grade: the same order as Write, not the declaration order.
        m_TargetScore = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_TargetRank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_TargetGrade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        // The fixed fields before the slots are 4 + 8 + 4 + 64 + 100 = 180 bytes, and there are 12
        // after. If every character slot is S bytes, the payload is 192 + 7S.
        iSize += 4;								// m_TargetWorldCode
        iSize += 8;								// m_TargetAccountUID
        iSize += 4;								// m_TargetUserLevel
        iSize += 64;							// m_TargetNickName
        iSize += 100;							// m_TargetGuildName
        iSize += m_TargetLeaderSlot.Size();	    // m_TargetLeaderSlot
        if (m_TargetArenaSlot == null) { m_TargetArenaSlot = new DB_CHARACTER_DATA[6]; }
        // Slot 0's size times six; this matches Write only while all six slots report the same
        // size.
        iSize += m_TargetArenaSlot[0].Size() * 6;	// m_TargetArenaSlot
        iSize += 4;								// m_TargetScore
        iSize += 4;								// m_TargetRank
        iSize += 4;								// m_TargetGrade
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaSlotReq : JPPacket
{
	//WorldArena 참가 슬롯 설정 요청
	public const Int16 g_Type = 0x000041FA;
    /// <summary>
    /// Six 4-byte IDs, 24 bytes; the loops index 0 to 5 without a length check, and a null array is
    /// rebuilt.
    /// </summary>
    public Int32[] m_CharacterTID = new Int32[6];

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaSlotReq()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Write(Write, iOffset);
        if (m_CharacterTID == null) { m_CharacterTID = new Int32[6]; }
        // Each ID takes 4 bytes; the sixth starts 20 bytes into the payload.
        for (i = 0; i < 6; i++) { MUtil.Write(Write, m_CharacterTID[i], iOffset); iOffset += 4; }
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaSlotReq pIn)
	{
		Int32	i;
		base.Set(pIn);
        if (m_CharacterTID == null) { m_CharacterTID = new Int32[6]; }
        // Copies values into this packet's own array; pIn's array must hold at least six entries.
        for (i = 0; i < 6; i++) { m_CharacterTID[i] = pIn.m_CharacterTID[i]; }
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Read(Read, iOffset);
        if (m_CharacterTID == null) { m_CharacterTID = new Int32[6]; }
        // Reads the six IDs in the order Write stored them.
        for (i = 0; i < 6; i++) { m_CharacterTID[i] = BitConverter.ToInt32(Read, iOffset); iOffset += 4; }
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        // 6 IDs × 4 bytes = 24; keep this in step with the array length.
        iSize += 24;						// m_CharacterTID
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaSlotAck : JPPacket
{
	//WorldArena 참가 슬롯 설정 응답
	public const Int16 g_Type = 0x000041FB;

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaSlotAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		// Header only; the response type is the request's 0x41FA plus one.
		iOffset	+=base.Write(Write, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaSlotAck pIn)
	{
		base.Set(pIn);
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaBattleStartReq : JPPacket
{
	//WorldArena 배틀 시작 요청
	public const Int16 g_Type = 0x00004204;

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaBattleStartReq()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		// Header only: the request is just the base part tagged with g_Type.
		iOffset	+=base.Write(Write, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaBattleStartReq pIn)
	{
		base.Set(pIn);
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaBattleStartAck : JPPacket
{
	//WorldArena 배틀 시작 응답
	public const Int16 g_Type = 0x00004205;
    /// <summary>
    /// The player's own block, written before the enemy block.
    /// </summary>
    public Int32 m_Score;                           // Cur Info
    public Int32 m_Rank;                    
    public Int32 m_Grade;                   
    /// <summary>
    /// Byte fields take one raw byte with no padding, so the 4-byte fields after them start at odd
    /// payload offsets; m_SuccessiveWin starts at 13.
    /// </summary>
    public Byte m_SuccessiveLast;
    public Int32 m_SuccessiveWin;
    public Int32 m_SuccessiveLose;
    public Int32 m_WeeklyTotal;
    public Int32 m_WeeklyWin;
    public Int32 m_WeeklyRate;
    public Byte m_Ban;
    /// <summary>
    /// The enemy block has the same shape as the detail response's payload.
    /// </summary>
    public Int32 m_EnemyWorldCode;                  // Account Info
    public Int64 m_EnemyAccountUID;         
    public Int32 m_EnemyUserLevel;          
    public String m_EnemyNickName;          
    public String m_EnemyGuildName;         
    public DB_CHARACTER_DATA m_EnemyLeaderSlot;                                 // Leader Slot
    public DB_CHARACTER_DATA[] m_EnemyArenaSlot = new DB_CHARACTER_DATA[6];     // Arena Slot
    /// <summary>
    /// Like the detail response, written and read as score, rank, grade, the reverse of this
    /// declaration order.
    /// </summary>
    public Int32 m_EnemyGrade;              // Grade        /   Default
    public Int32 m_EnemyRank;               // Rank
    public Int32 m_EnemyScore;              // Score

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaBattleStartAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		Int32	i;
		// Own block is 34 bytes (4 × 3, then 1, then 4 × 5, then 1). The enemy block follows: 180
		// fixed bytes, the leader and six arena slots, then score, rank and grade.
		iOffset	+=base.Write(Write, iOffset);
        MUtil.Write(Write, m_Score, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Rank, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Grade, iOffset);
        iOffset += 4;
        // Stored straight into the buffer as one byte. Score, rank and grade fill payload offsets
        // 0 to 11, so this byte is at 12 and the next field begins at 13.
        Write[iOffset] = m_SuccessiveLast;        
        iOffset += 1;
        MUtil.Write(Write, m_SuccessiveWin, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_SuccessiveLose, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyTotal, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyWin, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyRate, iOffset);
        iOffset += 4;
        // m_Ban sits at payload offset 33 (13 plus five 4-byte fields is 33), so the enemy world
        // code begins at 34.
        Write[iOffset] = m_Ban;        
        iOffset += 1;
        MUtil.Write(Write, m_EnemyWorldCode, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_EnemyAccountUID, iOffset);
        iOffset += 8;
        MUtil.Write(Write, m_EnemyUserLevel, iOffset);
        iOffset += 4;
        // Fixed widths of 64 and 100 bytes, whatever the strings hold.
        MUtil.WriteString(Write, m_EnemyNickName, iOffset, 64);
        iOffset += 64;
        MUtil.WriteString(Write, m_EnemyGuildName, iOffset, 100);
        iOffset += 100;
        m_EnemyLeaderSlot.Write(Write, iOffset);
       	iOffset += m_EnemyLeaderSlot.Size();
        // The enemy slots need six usable entries; a null array is rebuilt first.
        if (m_EnemyArenaSlot == null) { m_EnemyArenaSlot = new DB_CHARACTER_DATA[6]; }
        for (i = 0; i < 6; i++) { m_EnemyArenaSlot[i].Write(Write, iOffset); iOffset += m_EnemyArenaSlot[i].Size(); }
        // Enemy score, rank, grade: the same order Read uses.
        MUtil.Write(Write, m_EnemyScore, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_EnemyRank, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_EnemyGrade, iOffset);
        iOffset += 4;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaBattleStartAck pIn)
	{
		Int32	i;
		// Copies both blocks field by field; pIn.m_EnemyArenaSlot must hold at least six entries.
		base.Set(pIn);
        m_Score = pIn.m_Score;
        m_Rank = pIn.m_Rank;
        m_Grade = pIn.m_Grade;
        m_SuccessiveLast = pIn.m_SuccessiveLast;
        m_SuccessiveWin = pIn.m_SuccessiveWin;
        m_SuccessiveLose = pIn.m_SuccessiveLose;
        m_WeeklyTotal = pIn.m_WeeklyTotal;
        m_WeeklyWin = pIn.m_WeeklyWin;
        m_WeeklyRate = pIn.m_WeeklyRate;
        m_Ban = pIn.m_Ban;
        m_EnemyWorldCode = pIn.m_EnemyWorldCode;
        m_EnemyAccountUID = pIn.m_EnemyAccountUID;
        m_EnemyUserLevel = pIn.m_EnemyUserLevel;
        m_EnemyNickName = pIn.m_EnemyNickName;
        m_EnemyGuildName = pIn.m_EnemyGuildName;
       	m_EnemyLeaderSlot.Set(pIn.m_EnemyLeaderSlot);
        if (m_EnemyArenaSlot == null) { m_EnemyArenaSlot = new DB_CHARACTER_DATA[6]; }
        for (i = 0; i < 6; i++) { m_EnemyArenaSlot[i].Set(pIn.m_EnemyArenaSlot[i]); }
        m_EnemyScore = pIn.m_EnemyScore;
        m_EnemyRank = pIn.m_EnemyRank;
        m_EnemyGrade = pIn.m_EnemyGrade;
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		Int32	i;
		// Must follow Write's order byte for byte, including the two single-byte fields.
		iOffset	+=base.Read(Read, iOffset);
        m_Score = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Rank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Grade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        // Single bytes are taken raw, with no conversion.
        m_SuccessiveLast = Read[iOffset];        
        iOffset += 1;
        m_SuccessiveWin = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_SuccessiveLose = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyTotal = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyWin = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyRate = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        // The last field of the own block, at payload offset 33.
        m_Ban = Read[iOffset];        
        iOffset += 1;
        m_EnemyWorldCode = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_EnemyAccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        m_EnemyUserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_EnemyNickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;
        m_EnemyGuildName = MUtil.ReadString(Read, iOffset, 100);
        iOffset += 100;
        m_EnemyLeaderSlot.Read(Read, iOffset);
        iOffset += m_EnemyLeaderSlot.Size();
        if (m_EnemyArenaSlot == null) { m_EnemyArenaSlot = new DB_CHARACTER_DATA[6]; }
        // Six enemy slots, each moving the offset by its own size.
        for (i = 0; i < 6; i++) { m_EnemyArenaSlot[i].Read(Read, iOffset); iOffset += m_EnemyArenaSlot[i].Size(); }
        m_EnemyScore = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_EnemyRank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_EnemyGrade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        // Own block: 4 + 4 + 4 + 1 + 4 + 4 + 4 + 4 + 4 + 1 = 34 bytes.
        iSize += 4;								// m_Score
        iSize += 4;								// m_Rank
        iSize += 4;								// m_Grade
        iSize += 1;								// m_SuccessiveLast
        iSize += 4;								// m_SuccessiveWin
        iSize += 4;								// m_SuccessiveLose
        iSize += 4;								// m_WeeklyTotal
        iSize += 4;								// m_WeeklyWin
        iSize += 4;								// m_WeeklyRate
        iSize += 1;								// m_Ban
        // Enemy fixed fields: 4 + 8 + 4 + 64 + 100 = 180 bytes, plus 12 after the slots. With
        // character slots of S bytes, the payload is 34 + 180 + 12 + 7S = 226 + 7S.
        iSize += 4;								// m_EnemyWorldCode
        iSize += 8;								// m_EnemyAccountUID
        iSize += 4;								// m_EnemyUserLevel
        iSize += 64;							// m_EnemyNickName
        iSize += 100;							// m_EnemyGuildName
        iSize += m_EnemyLeaderSlot.Size();			// m_EnemyLeaderSlot
        if (m_EnemyArenaSlot == null) { m_EnemyArenaSlot = new DB_CHARACTER_DATA[6]; }
        // Slot 0's size times six, matching Write only while all slots are the same size.
        iSize += m_EnemyArenaSlot[0].Size() * 6;	// m_EnemyArenaSlot
        iSize += 4;								// m_EnemyScore
        iSize += 4;								// m_EnemyRank
        iSize += 4;								// m_EnemyGrade
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaBattleEndReq : JPPacket
{
	//WorldArena 배틀 종료 요청
	public const Int16 g_Type = 0x0000420E;

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaBattleEndReq()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		// Header only; the response type is the request's 0x420E plus one.
		iOffset	+=base.Write(Write, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaBattleEndReq pIn)
	{
		base.Set(pIn);
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaBattleEndAck : JPPacket
{
	//WorldArena 배틀 종료 응답
	public const Int16 g_Type = 0x0000420F;
    /// <summary>
    /// Same layout as the first 34 bytes of the battle-start response, with no enemy block after
    /// it.
    /// </summary>
    public Int32 m_Score;                           // Cur Info
    public Int32 m_Rank;                    
    public Int32 m_Grade;                   
    public Byte m_SuccessiveLast;
    public Int32 m_SuccessiveWin;
    public Int32 m_SuccessiveLose;
    public Int32 m_WeeklyTotal;
    public Int32 m_WeeklyWin;
    public Int32 m_WeeklyRate;
    public Byte m_Ban;                              // 이번 시즌 금지당한 블록

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaBattleEndAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		// Order: score, rank, grade, one byte, five 4-byte counters, one byte. Read must keep
		// exactly this order.
		iOffset	+=base.Write(Write, iOffset);
        MUtil.Write(Write, m_Score, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Rank, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Grade, iOffset);
        iOffset += 4;
        // A raw single byte at payload offset 12; the next 4-byte field starts at 13.
        Write[iOffset] = m_SuccessiveLast;        
        iOffset += 1;
        MUtil.Write(Write, m_SuccessiveWin, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_SuccessiveLose, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyTotal, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyWin, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyRate, iOffset);
        iOffset += 4;
        // Last field, at payload offset 33, which makes the payload 34 bytes long.
        Write[iOffset] = m_Ban;        
        iOffset += 1;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaBattleEndAck pIn)
	{
		base.Set(pIn);
        m_Score = pIn.m_Score;
        m_Rank = pIn.m_Rank;
        m_Grade = pIn.m_Grade;
        m_SuccessiveLast = pIn.m_SuccessiveLast;
        m_SuccessiveWin = pIn.m_SuccessiveWin;
        m_SuccessiveLose = pIn.m_SuccessiveLose;
        m_WeeklyTotal = pIn.m_WeeklyTotal;
        m_WeeklyWin = pIn.m_WeeklyWin;
        m_WeeklyRate = pIn.m_WeeklyRate;
        m_Ban = pIn.m_Ban;
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
        m_Score = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Rank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Grade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        // A raw byte, read back from the same offset Write used.
        m_SuccessiveLast = Read[iOffset];        
        iOffset += 1;
        m_SuccessiveWin = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_SuccessiveLose = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyTotal = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyWin = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyRate = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Ban = Read[iOffset];        
        iOffset += 1;
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        // Sums to 34 payload bytes, the same as the own block of the battle-start response.
        iSize += 4;								// m_Score
        iSize += 4;								// m_Rank
        iSize += 4;								// m_Grade
        iSize += 1;								// m_SuccessiveLast
        iSize += 4;								// m_SuccessiveWin
        iSize += 4;								// m_SuccessiveLose
        iSize += 4;								// m_WeeklyTotal
        iSize += 4;								// m_WeeklyWin
        iSize += 4;								// m_WeeklyRate
        iSize += 1;								// m_Ban
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketWorldArenaLastRewardInfoAck : JPPacket
{
	//WorldArena 보상 아이템 정보
	public const Int16 g_Type = 0x00004219;
    public Int32 m_Score;
    public Int32 m_Rank;
    public Int32 m_Grade;
    /// <summary>
    /// Exactly three item entries, with no count field beside them, so all three are always written
    /// and read; the loops index 0 to 2 without a length check.
    /// </summary>
    public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[3];

	//------------------------------------------------------------------------------------------
	public JPPacketWorldArenaLastRewardInfoAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		Int32	i;
		// Layout: score, rank, grade (12 bytes, in declaration order here), then the three item
		// entries.
		iOffset	+=base.Write(Write, iOffset);
        MUtil.Write(Write, m_Score, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Rank, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Grade, iOffset);
        iOffset += 4;
        if (m_Data == null) { m_Data = new ITEM_BASE_DATA[3]; }
        // Each entry writes itself and the offset moves by that entry's own Size().
        for (i = 0; i < 3; i++) { m_Data[i].Write(Write, iOffset); iOffset += m_Data[i].Size(); }
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketWorldArenaLastRewardInfoAck pIn)
	{
		Int32	i;
		base.Set(pIn);
        m_Score = pIn.m_Score;
        m_Rank = pIn.m_Rank;
        m_Grade = pIn.m_Grade;
        if (m_Data == null) { m_Data = new ITEM_BASE_DATA[3]; }
        // Entries are filled through their own Set; pIn.m_Data must hold at least three.
        for (i = 0; i < 3; i++) { m_Data[i].Set(pIn.m_Data[i]); }
	}
	//------------------------------------------------------------------------------------------
    public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Read(Read, iOffset);
        m_Score = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Rank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Grade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        if (m_Data == null) { m_Data = new ITEM_BASE_DATA[3]; }
        // Reads the three entries after the 12-byte header fields, in Write's order.
        for (i = 0; i < 3; i++) { m_Data[i].Read(Read, iOffset); iOffset += m_Data[i].Size(); }
        return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
        iSize = base.Size();
        iSize += 4;							// m_Score
        iSize += 4;							// m_Rank
        iSize += 4;							// m_Grade
        if (m_Data == null) { m_Data = new ITEM_BASE_DATA[3]; }
        iSize += m_Data[0].Size() * 3;		// m_Data
        return iSize;
	}
	//------------------------------------------------------------------------------------------
}
