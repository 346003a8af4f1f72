/*
 * Defines three fixed-layout arena records: a user record with a leader slot and five defense
 * slots, a record entry with one leader slot, and a detail entry that adds five party slots. Each
 * is serialized into a caller's byte buffer. Every struct offers the same four operations. Write
 * and Read walk an identical field order and return the offset just past the record, Set copies
 * another instance field by field, and Size reports the byte count. Embedded DB_CHARACTER_DATA
 * values go through their own Write, Read, Set and Size. The nickname always takes a fixed 64-byte
 * slot, so records can be packed back to back by passing each returned offset into the next call.
 */
using System;

// 게임서버 소켓 및 데이터 패킷 관련 헤더

public struct ARENA_USER_DATA
{
    public int m_UserLevel;			// 계정 레벨
    
    public string m_NickName;		// 닉네임
    
    public DB_CHARACTER_DATA m_LeaderSlot;		// 리더 슬롯
    public DB_CHARACTER_DATA [] m_DefenseSlot;		// 방어 슬롯

    public int m_ArenaGrade;                      // 등급
    public int m_ArenaRank;                       // 랭킹

    public int m_WinCount;                        // 승수
    public int m_LoseCount;                       // 패수
    public int m_TotalCount;                        // 승수+패수

    public int disable_ArenaPoint;
    public int m_ArenaPoint;                  // 보유 아레나 포인트

    public int m_ArenaResetCount;             // 오늘 횟수 초기화 구매횟수    
    public long m_ArenaPointRecoveryTime;          // 아레나 포인트 회복시간
    
    public int m_ArenaScore;                      // 아레나 매칭 스코어
    public int m_ArenaBestRank;                   // 전일 매칭 최고 랭킹




    /// <summary>
    /// Emits 116 fixed bytes plus one leader block and five defense blocks, in the order Read
    /// expects. The returned offset equals iOffset + Size() only when every slot reports the size
    /// of slot 0, because Size multiplies that one value by five.
    /// </summary>
    public int Write(byte[] Write, int iOffset)
    {
        int iInx = 0;

        MUtil.Write(Write, m_UserLevel, iOffset);
        iOffset += 4;

        MUtil.WriteString(Write, m_NickName, iOffset, 64);
        iOffset += 64;

        // The nested Write's return value is discarded and the offset advances by Size() instead,
        // so the two must agree or every later field shifts.
        this.m_LeaderSlot.Write(Write, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        // A null array becomes five default-valued slots so exactly five defense blocks are always
        // written. The new array is stored on this struct instance.
        if (this.m_DefenseSlot == null)
        {
            this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_DefenseSlot[iInx].Write(Write, iOffset);
            iOffset += this.m_DefenseSlot[iInx].Size();
        }

        MUtil.Write(Write, this.m_ArenaGrade, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_ArenaRank, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_WinCount, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_LoseCount, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_TotalCount, iOffset);
        iOffset += 4;

        // Occupies its 4 bytes between the total count and m_ArenaPoint, and Read expects it
        // there. Dropping it would shift every following field.
        MUtil.Write(Write, this.disable_ArenaPoint, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_ArenaPoint, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_ArenaResetCount, iOffset);
        iOffset += 4;

        // The recovery time is the only 8-byte field in this tail. The other counters here are 4
        // bytes each.
        MUtil.Write(Write, this.m_ArenaPointRecoveryTime, iOffset);
        iOffset += 8;

        MUtil.Write(Write, this.m_ArenaScore, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_ArenaBestRank, iOffset);
        iOffset += 4;


        return iOffset;
    }

    /// <summary>
    /// The nickname string is assigned by reference, while slot data goes through
    /// DB_CHARACTER_DATA.Set into this instance's own array. pIn.m_DefenseSlot must therefore be
    /// non-null and hold at least five entries.
    /// </summary>
    public void Set(ARENA_USER_DATA pIn)
    {
        int iInx = 0;

        this.m_UserLevel = pIn.m_UserLevel;
        this.m_NickName = pIn.m_NickName;
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);

        if (this.m_DefenseSlot == null)
        {
            this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_DefenseSlot[iInx].Set(pIn.m_DefenseSlot[iInx]);
        }
       
        this.m_ArenaGrade = pIn.m_ArenaGrade;

        this.m_ArenaRank = pIn.m_ArenaRank;

        this.m_WinCount = pIn.m_WinCount;

        this.m_LoseCount = pIn.m_LoseCount;

        this.m_TotalCount = pIn.m_TotalCount;

        this.disable_ArenaPoint = pIn.disable_ArenaPoint;

        this.m_ArenaPoint = pIn.m_ArenaPoint;

        this.m_ArenaResetCount = pIn.m_ArenaResetCount;

        this.m_ArenaPointRecoveryTime = pIn.m_ArenaPointRecoveryTime;

        this.m_ArenaScore = pIn.m_ArenaScore;

        this.m_ArenaBestRank = pIn.m_ArenaBestRank;
    }

    public int Read(byte[] Read, int iOffset)
    {
        int iInx = 0;

        this.m_UserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        // ReadString consumes the full 64-byte field, and the offset moves by 64 however long the
        // decoded name is.
        this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;

        this.m_LeaderSlot.Read(Read, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        // An existing array is reused and its first five entries are overwritten in place. A null
        // one is allocated first.
        if (this.m_DefenseSlot == null)
        {
            this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_DefenseSlot[iInx].Read(Read, iOffset);
            iOffset += this.m_DefenseSlot[iInx].Size();
        }

        this.m_ArenaGrade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_ArenaRank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_WinCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_LoseCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_TotalCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.disable_ArenaPoint = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_ArenaPoint = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_ArenaResetCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_ArenaPointRecoveryTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_ArenaScore = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_ArenaBestRank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;


        return iOffset;
    }

    /// <summary>
    /// For leader size L and slot size D the total is 4 + 64 + L + 5 x D + 48. The 48 is eight
    /// 4-byte ints, one 8-byte time and two more 4-byte ints, giving 116 + L + 5 x D.
    /// </summary>
    public int Size()
    {
        int iSize = 0;

        iSize += 4;
        iSize += 64;
        iSize += this.m_LeaderSlot.Size();

        // Size is not read-only: on a null array it allocates one so that element 0 exists to be
        // measured, then counts that single size five times.
        if (this.m_DefenseSlot == null)
        {
            this.m_DefenseSlot = new DB_CHARACTER_DATA[5];
        }
        iSize += this.m_DefenseSlot[0].Size() * 5;

        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 8;
        iSize += 4;
        iSize += 4;


        return iSize;
    }
};

/// <summary>
/// Flat record with one leader slot and no arrays, so Write, Read and Size need no null handling.
/// Size is 97 + the leader slot's Size().
/// </summary>
public struct ARENA_RECORD_DATA
{
    public int m_ArenaIndex;				// 전투 종류
    public long m_BattleTime;				// 전투 일시
    public int m_Attack;					// 공격한 사람
    public int m_Win;						// 0패 1승
    public int m_UserLevel;					// 계정 레벨
    public string m_NickName;				// 닉네임
    public DB_CHARACTER_DATA m_LeaderSlot;	// 리더 슬롯
    public int m_ModifyRank;				// 랭킹 증감
    public int m_BattlePower;               // 전투력

    public byte m_Revenge;                  // 복수여부


    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_ArenaIndex, iOffset);
        iOffset += 4;

        MUtil.Write(Write, m_BattleTime, iOffset);
        iOffset += 8;

        MUtil.Write(Write, m_Attack, iOffset);
        iOffset += 4;

        MUtil.Write(Write, m_Win, iOffset);
        iOffset += 4;

        MUtil.Write(Write, m_UserLevel, iOffset);
        iOffset += 4;

        MUtil.WriteString(Write, m_NickName, iOffset, 64);
        iOffset += 64;

        this.m_LeaderSlot.Write(Write, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        MUtil.Write(Write, this.m_ModifyRank, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_BattlePower, iOffset);
        iOffset += 4;

        // Written as a single raw byte and closing the record, so anything packed afterwards
        // starts at the returned offset.
        Write[iOffset] = this.m_Revenge;
        iOffset += 1;


        return iOffset;
    }

    /// <summary>
    /// No arrays here, so Set never allocates. Only the leader slot goes through a nested Set, and
    /// the rest are plain assignments.
    /// </summary>
    public void Set(ARENA_RECORD_DATA pIn)
    {
        this.m_ArenaIndex = pIn.m_ArenaIndex;
        this.m_BattleTime = pIn.m_BattleTime;
        this.m_Attack = pIn.m_Attack;
        this.m_Win = pIn.m_Win;
        this.m_UserLevel = pIn.m_UserLevel;
        this.m_NickName = pIn.m_NickName;
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
        this.m_ModifyRank = pIn.m_ModifyRank;
        this.m_BattlePower = pIn.m_BattlePower;
        this.m_Revenge = pIn.m_Revenge;
    }

    /// <summary>
    /// Must mirror Write exactly: 4-byte index, 8-byte time, three 4-byte ints, 64-byte name,
    /// leader block, two ints and one byte.
    /// </summary>
    public int Read(byte[] Read, int iOffset)
    {
        this.m_ArenaIndex = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_BattleTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_Attack = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_Win = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_UserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;

        this.m_LeaderSlot.Read(Read, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        this.m_ModifyRank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_BattlePower = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_Revenge = Read[iOffset];
        iOffset += 1;


        return iOffset;
    }

    public int Size()
    {
        int iSize = 0;

        iSize += 4;
        iSize += 8;
        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 64;
        iSize += this.m_LeaderSlot.Size();
        iSize += 4;
        iSize += 4;
        iSize += 1;


        return iSize;
    }
};

/// <summary>
/// Shares the leading fields of ARENA_RECORD_DATA up to the leader slot, then adds five party slots
/// and the rank change. It has no battle power or revenge byte, so the two layouts are not
/// interchangeable.
/// </summary>
public struct ARENA_RECORD_DETAIL
{
    public int m_ArenaIndex;				    // 전투 종류
    public long m_BattleTime;				    // 전투 일시
    public int m_Attack;					    // 공격한 사람
    public int m_Win;						    // 0패 1승
    public int m_UserLevel;					    // 계정 레벨
    public string m_NickName;				    // 닉네임
    public DB_CHARACTER_DATA m_LeaderSlot;	    // 리더 슬롯
    public DB_CHARACTER_DATA [] m_PartySlot;	// 파견 슬롯
    public int m_ModifyRank;				    // 랭킹 증감

    /// <summary>
    /// Example: with each slot reporting D = 100 and leader L = 100, the result is iOffset + 92 +
    /// 100 + 500 = iOffset + 692.
    /// </summary>
    public int Write(byte[] Write, int iOffset)
    {
        int iInx = 0;

        MUtil.Write(Write, this.m_ArenaIndex, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_BattleTime, iOffset);
        iOffset += 8;

        MUtil.Write(Write, this.m_Attack, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_Win, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_UserLevel, iOffset);
        iOffset += 4;

        MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
        iOffset += 64;

        this.m_LeaderSlot.Write(Write, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        // A null party array becomes five default slots before writing, so the block count in the
        // buffer is always five.
        if (this.m_PartySlot == null)
        {
            this.m_PartySlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_PartySlot[iInx].Write(Write, iOffset);
            iOffset += this.m_PartySlot[iInx].Size();
        }

        MUtil.Write(Write, this.m_ModifyRank, iOffset);
        iOffset += 4;


        return iOffset;
    }

    public void Set(ARENA_RECORD_DETAIL pIn)
    {
        int iInx = 0;

        this.m_ArenaIndex = pIn.m_ArenaIndex;
        this.m_BattleTime = pIn.m_BattleTime;
        this.m_Attack = pIn.m_Attack;
        this.m_Win = pIn.m_Win;
        this.m_UserLevel = pIn.m_UserLevel;
        this.m_NickName = pIn.m_NickName;
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);

        // The destination array is allocated if missing, but pIn.m_PartySlot is indexed directly
        // and must already hold five entries.
        if (this.m_PartySlot == null)
        {
            this.m_PartySlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_PartySlot[iInx].Set(pIn.m_PartySlot[iInx]);
        }

        this.m_ModifyRank = pIn.m_ModifyRank;
    }

    public int Read(byte[] Read, int iOffset)
    {
        int iInx = 0;

        this.m_ArenaIndex = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_BattleTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_Attack = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_Win = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_UserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;

        this.m_LeaderSlot.Read(Read, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        // Same lazy allocation as Write. An existing array is refilled in place, and only its
        // first five entries are touched.
        if (this.m_PartySlot == null)
        {
            this.m_PartySlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_PartySlot[iInx].Read(Read, iOffset);
            iOffset += this.m_PartySlot[iInx].Size();
        }

        this.m_ModifyRank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;


        return iOffset;
    }

    /// <summary>
    /// There are 88 fixed bytes before the slots and 4 after, so the total is 92 + L + 5 x D.
    /// </summary>
    public int Size()
    {
        int iSize = 0;

        iSize += 4;
        iSize += 8;
        iSize += 4;
        iSize += 4;
        iSize += 4;
        iSize += 64;
        iSize += this.m_LeaderSlot.Size();

        // Allocates on null only to measure element 0, then multiplies that one slot's size by
        // five.
        if (this.m_PartySlot == null)
        {
            this.m_PartySlot = new DB_CHARACTER_DATA[5];
        }
        iSize += this.m_PartySlot[0].Size() * 5;

        iSize += 4;


        return iSize;
    }
};
