
// 게임서버 소켓 및 데이터 패킷 관련 헤더
using System;


/// <summary>
/// Serialized as 483 bytes plus the master's leader slot. The layout holds three fixed-width
/// strings (100, 130 and 130 bytes), eight 2-byte, five 4-byte and two 8-byte numbers, a 7-byte
/// skill array and a 64-byte master name. Write, Read and Size all follow the same order.
/// </summary>
public struct GUILD_SUMMARY
{
    public int m_GuildUID;				// 길드UID

    public short m_GuildRank;			// 길드순위

    public string m_GuildName;			// 길드 명

    public string m_GuildGreeting;		// 인사말

    public string m_GuildNotice;		// 공지사항

    public short m_League;				// 현재 리그
    
    public short m_GuildLevel;			// 길드 레벨

    /// <summary>
    /// Occupies 4 bytes between the level and the experience value and is copied and read like any
    /// other field, so it cannot be removed without changing the layout.
    /// </summary>
    public int disable_GuildPoint;

    public int m_GuildExp;              // 현재 레벨에서 쌓은 경험치

    public short m_GuildSP;

    public short m_GuildMark;			// 길드 마크

    /// <summary>
    /// Always serialized as exactly seven bytes. Entries beyond index 6 are ignored, and a shorter
    /// array throws in Write, Set and Read.
    /// </summary>
    public byte [] m_GuildSkill;		// 길드 스킬

    public short m_CurrentMemberCount;	// 현재 가입 인원

    public short m_MaxMemberCount;		// 최대 가입 인원

    public short m_GuildJoinType;		// 길드 가입 방식

    public int m_AttendanceCount;	// 길드 출석 카운트

    public long m_MasterAccountUID;		// 길마계정UID

    public string m_MasterNickName;  		// 길마 닉네임

    public int m_MasterLevel;			// 길마 레벨

    public DB_CHARACTER_DATA m_MasterLeaderSlot;		// 길마 리더 슬롯

    public long m_MasterLastConnetTime;	// 길마 접속 시간

    public int Write(byte[] Write, int iOffset)
    {
        int iInx = 0;

        MUtil.Write(Write, this.m_GuildUID, iOffset);
        iOffset += 4;

        // The short overload must produce exactly 2 bytes, since the offset advances only by 2 and
        // Read decodes this field with ToInt16.
        MUtil.Write(Write, this.m_GuildRank, iOffset);
        iOffset += 2;

        // Each string has its own fixed width: 100 bytes for the name and 130 each for greeting
        // and notice. The offset jumps by that width whatever the string's length.
        MUtil.WriteString(Write, this.m_GuildName, iOffset, 100);
        iOffset += 100;

        MUtil.WriteString(Write, this.m_GuildGreeting, iOffset, 130);
        iOffset += 130;

        MUtil.WriteString(Write, this.m_GuildNotice, iOffset, 130);
        iOffset += 130;

        MUtil.Write(Write, this.m_League, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_GuildLevel, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.disable_GuildPoint, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_GuildExp, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_GuildSP, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_GuildMark, iOffset);
        iOffset += 2;

        // A null skill array becomes seven zero bytes so the field is always present. An existing
        // array is written as it stands.
        if (this.m_GuildSkill == null)
        {
            this.m_GuildSkill = new byte[7];
        }
        for (iInx = 0; iInx < 7; iInx++)
        {
            // Skill bytes are copied one by one straight into the buffer, not through MUtil.
            Write[iOffset] = this.m_GuildSkill[iInx];
            iOffset += 1;
        }

        MUtil.Write(Write, this.m_CurrentMemberCount, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_MaxMemberCount, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_GuildJoinType, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_AttendanceCount, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_MasterAccountUID, iOffset);
        iOffset += 8;

        MUtil.WriteString(Write, this.m_MasterNickName, iOffset, 64);
        iOffset += 64;

        MUtil.Write(Write, this.m_MasterLevel, iOffset);
        iOffset += 4;

        // As in the other records, the nested Write's return is ignored and the offset advances by
        // the slot's Size().
        this.m_MasterLeaderSlot.Write(Write, iOffset);
        iOffset += this.m_MasterLeaderSlot.Size();

        MUtil.Write(Write, this.m_MasterLastConnetTime, iOffset);
        iOffset += 8;


        return iOffset;
    }

    /// <summary>
    /// Strings are assigned by reference, and the skill bytes are copied element-wise into this
    /// instance's array, which is created when missing. pIn needs a non-null skill array of at
    /// least seven bytes.
    /// </summary>
    public void Set(GUILD_SUMMARY pIn)
    {
        int iInx = 0;

        this.m_GuildUID = pIn.m_GuildUID;
        this.m_GuildRank = pIn.m_GuildRank;
        this.m_GuildName = pIn.m_GuildName;
        this.m_GuildGreeting = pIn.m_GuildGreeting;

        this.m_GuildNotice = pIn.m_GuildNotice;
        this.m_League = pIn.m_League;
        this.m_GuildLevel = pIn.m_GuildLevel;
        this.disable_GuildPoint = pIn.disable_GuildPoint;

        this.m_GuildExp = pIn.m_GuildExp;
        this.m_GuildSP = pIn.m_GuildSP;
        this.m_GuildMark = pIn.m_GuildMark;

        if (this.m_GuildSkill == null)
        {
            this.m_GuildSkill = new byte[7];
        }
        for ( iInx = 0; iInx < 7; iInx++ )
        {
            this.m_GuildSkill[iInx] = pIn.m_GuildSkill[iInx];
        }

        this.m_CurrentMemberCount = pIn.m_CurrentMemberCount;
        this.m_MaxMemberCount = pIn.m_MaxMemberCount;
        this.m_GuildJoinType = pIn.m_GuildJoinType;
        this.m_AttendanceCount = pIn.m_AttendanceCount;

        this.m_MasterAccountUID = pIn.m_MasterAccountUID;
        this.m_MasterNickName = pIn.m_MasterNickName;
        this.m_MasterLevel = pIn.m_MasterLevel;
        this.m_MasterLeaderSlot.Set(pIn.m_MasterLeaderSlot);
        this.m_MasterLastConnetTime = pIn.m_MasterLastConnetTime;
    }

    public int Read(byte[] Read, int iOffset)
    {
        int iInx = 0;

        this.m_GuildUID = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_GuildRank = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_GuildName = MUtil.ReadString(Read, iOffset, 100);
        iOffset += 100;

        this.m_GuildGreeting = MUtil.ReadString(Read, iOffset, 130);
        iOffset += 130;

        this.m_GuildNotice = MUtil.ReadString(Read, iOffset, 130);
        iOffset += 130;

        this.m_League = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_GuildLevel = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.disable_GuildPoint = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_GuildExp = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_GuildSP = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_GuildMark = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        if (this.m_GuildSkill == null)
        {
            this.m_GuildSkill = new byte[7];
        }
        // Fills the existing array in place, so another struct copy that shares the same array
        // reference also sees the new values.
        for (iInx = 0; iInx < 7; iInx++)
        {
            this.m_GuildSkill[iInx] = Read[iOffset];
            iOffset += 1;
        }

        this.m_CurrentMemberCount = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_MaxMemberCount = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_GuildJoinType = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_AttendanceCount = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_MasterAccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_MasterNickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;

        this.m_MasterLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_MasterLeaderSlot.Read(Read, iOffset);
        iOffset += this.m_MasterLeaderSlot.Size();

        this.m_MasterLastConnetTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        
        return iOffset;
    }

    /// <summary>
    /// Example: 4+2+100+130+130+2+2+4+4+2+2+7+2+2+2+4+8+64+4 = 475 bytes come before the leader
    /// slot, plus 8 for the last-connect time, giving 483 + L.
    /// </summary>
    public int Size()
    {
        int iSize = 0;

        iSize += 4;
        iSize += 2;
        iSize += 100;
        iSize += 130;
        iSize += 130;
        iSize += 2;
        iSize += 2;
        iSize += 4;
        iSize += 4;
        iSize += 2;
        iSize += 2;
        // The skill array is counted as a constant 7, so this Size needs no null check and never
        // allocates.
        iSize += 7;
        iSize += 2;
        iSize += 2;
        iSize += 2;
        iSize += 4;
        iSize += 8;
        iSize += 64;
        iSize += 4;
        iSize += this.m_MasterLeaderSlot.Size();
        iSize += 8;
        return iSize;
    }
};

/// <summary>
/// Member record with an 8-byte account id, a 64-byte name and one full leader slot, ending in two
/// raw bytes. Its size is 104 + the leader slot's Size().
/// </summary>
public struct GUILD_MEMBER
{
    public int m_GuildUID;				// 길드UID
     
    public long m_AccountUID;			// 계정UID

    public string m_NickName;			// 닉네임

    public int m_Level;				// 계정 레벨

    public short m_MemberType;			// 맴버타입

    public int m_DonatePoint;			// 기여포인트
    
    public DB_CHARACTER_DATA m_LeaderSlot;		// 리더 슬롯

    public long m_GuildMemberHelpTime;		// 길드지원시간

    public long m_LastLoginTime;            // 마지막 로그인    

    public byte m_Attendance;               // 출석

    public byte m_DelegationState;

    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, this.m_GuildUID, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_AccountUID, iOffset);
        iOffset += 8;

        MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
        iOffset += 64;

        MUtil.Write(Write, this.m_Level, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_MemberType, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_DonatePoint, iOffset);
        iOffset += 4;

        this.m_LeaderSlot.Write(Write, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        // Both 8-byte times follow the leader block, so their position in the buffer depends on
        // DB_CHARACTER_DATA.Size().
        MUtil.Write(Write, this.m_GuildMemberHelpTime, iOffset);
        iOffset += 8;

        MUtil.Write(Write, this.m_LastLoginTime, iOffset);
        iOffset += 8;

        Write[iOffset] = this.m_Attendance;
        iOffset += 1;

        // The final byte of the record, right after the attendance byte.
        Write[iOffset] = this.m_DelegationState;
        iOffset += 1;

        return iOffset;
    }

    /// <summary>
    /// No arrays here, so Set only assigns and hands the leader slot to its own Set.
    /// </summary>
    public void Set(GUILD_MEMBER pIn)
    {
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_AccountUID = pIn.m_AccountUID;
        this.m_NickName = pIn.m_NickName;
        this.m_Level = pIn.m_Level;
        this.m_MemberType = pIn.m_MemberType;
        this.m_DonatePoint = pIn.m_DonatePoint;
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
        this.m_GuildMemberHelpTime = pIn.m_GuildMemberHelpTime;
        this.m_LastLoginTime = pIn.m_LastLoginTime;
        this.m_Attendance = pIn.m_Attendance;
        this.m_DelegationState = pIn.m_DelegationState;
    }

    public int Read(byte[] Read, int iOffset)
    {
        this.m_GuildUID = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_AccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;

        this.m_Level = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_MemberType = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_DonatePoint = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_LeaderSlot.Read(Read, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        this.m_GuildMemberHelpTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_LastLoginTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_Attendance = Read[iOffset];
        iOffset += 1;

        this.m_DelegationState = Read[iOffset];
        iOffset += 1;

        return iOffset;
    }

    public int Size()
    {
        int iSize = 0;

        iSize += 4;
        iSize += 8;
        iSize += 64;
        iSize += 4;
        iSize += 2;
        iSize += 4;
        iSize += this.m_LeaderSlot.Size();
        iSize += 8;
        iSize += 8;
        iSize += 1;
        iSize += 1;
        return iSize;
    }
};

/// <summary>
/// Lighter layout than GUILD_MEMBER. It drops the account id and help time, places the attendance
/// byte and 8-byte login time ahead of the leader block, and embeds a DB_CHARACTER_DATA_SUMMARY
/// instead of a full character block.
/// </summary>
public struct GUILD_MEMBER_SUMMARY
{
    public int m_GuildUID;				// 길드UID

    public string m_NickName;			// 닉네임

    public int m_Level;				// 계정 레벨

    public short m_MemberType;			// 맴버타입

    public int m_DonatePoint;			// 기여포인트

    public byte m_Attendance;			// 오늘 출석여부

    public long m_LastLoginTime;		// 마지막 로그인 시간

    public DB_CHARACTER_DATA_SUMMARY m_LeaderSlot;		// 리더 슬롯

    public byte m_DelegationState;

    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, this.m_GuildUID, iOffset);
        iOffset += 4;

        MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
        iOffset += 64;

        MUtil.Write(Write, this.m_Level, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_MemberType, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_DonatePoint, iOffset);
        iOffset += 4;

        // Attendance comes before the login time here, unlike GUILD_MEMBER, so these bytes must be
        // decoded with this struct's Read.
        Write[iOffset] = this.m_Attendance;
        iOffset += 1;

        MUtil.Write(Write, this.m_LastLoginTime, iOffset);
        iOffset += 8;

        // Length comes from DB_CHARACTER_DATA_SUMMARY's own Size(), and only the trailing
        // delegation byte follows it.
        this.m_LeaderSlot.Write(Write, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        Write[iOffset] = this.m_DelegationState;
        iOffset += 1;

        return iOffset;
    }

    public void Set(GUILD_MEMBER_SUMMARY pIn)
    {
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_NickName = pIn.m_NickName;
        this.m_Level = pIn.m_Level;
        this.m_MemberType = pIn.m_MemberType;
        this.m_DonatePoint = pIn.m_DonatePoint;
        this.m_Attendance = pIn.m_Attendance;
        this.m_LastLoginTime = pIn.m_LastLoginTime;
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
        this.m_DelegationState = pIn.m_DelegationState;
    }

    public int Read(byte[] Read, int iOffset)
    {
        this.m_GuildUID = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;

        this.m_Level = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_MemberType = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_DonatePoint = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_Attendance = Read[iOffset];
        iOffset += 1;

        this.m_LastLoginTime = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_LeaderSlot.Read(Read, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        this.m_DelegationState = Read[iOffset];
        iOffset += 1;

        return iOffset;
    }

    /// <summary>
    /// Example: 4 + 64 + 4 + 2 + 4 + 1 + 8 = 87 bytes before the leader summary and 1 after, so a
    /// summary of size S yields 88 + S.
    /// </summary>
    public int Size()
    {
        int iSize = 0;

        iSize += 4;
        iSize += 64;
        iSize += 4;
        iSize += 2;
        iSize += 4;
        iSize += 1;
        iSize += 8;
        iSize += this.m_LeaderSlot.Size();
        iSize += 1;
        return iSize;
    }
};

/// <summary>
/// Member detail with a full leader slot and five stage slots. No scalar follows the slots, so the
/// record ends with the last slot and totals 82 + L + 5 x D.
/// </summary>
public struct GUILD_MEMBER_DETAIL
{
    public int m_GuildUID;				// 길드UID

    public string m_NickName;			// 닉네임

    public int m_Level;				// 계정 레벨

    public short m_MemberType;			// 맴버타입

    public int m_DonatePoint;			// 기여포인트

    /// <summary>
    /// Declared as int, so the login time takes 4 bytes in this layout, whereas GUILD_MEMBER and
    /// GUILD_MEMBER_SUMMARY use an 8-byte long.
    /// </summary>
    public int m_LastLoginTime;		// 마지막 로그인 시간

    public DB_CHARACTER_DATA m_LeaderSlot;		// 리더 슬롯

    public DB_CHARACTER_DATA [] m_StageSlot;		// 파견 슬롯

    public int Write(byte[] Write, int iOffset)
    {
        int iInx = 0;

        MUtil.Write(Write, this.m_GuildUID, iOffset);
        iOffset += 4;

        MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
        iOffset += 64;

        MUtil.Write(Write, this.m_Level, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_MemberType, iOffset);
        iOffset += 2;

        MUtil.Write(Write, this.m_DonatePoint, iOffset);
        iOffset += 4;

        MUtil.Write(Write, this.m_LastLoginTime, iOffset);
        iOffset += 4;

        this.m_LeaderSlot.Write(Write, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        // A null stage array becomes five default slots so the detail always carries five blocks.
        if (this.m_StageSlot == null)
        {
            this.m_StageSlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_StageSlot[iInx].Write(Write, iOffset);
            iOffset += this.m_StageSlot[iInx].Size();
        }


        return iOffset;
    }

    /// <summary>
    /// pIn.m_StageSlot must be non-null with five entries. This instance's array is created if
    /// missing and filled through each slot's Set.
    /// </summary>
    public void Set(GUILD_MEMBER_DETAIL pIn)
    {
        int iInx = 0;

        this.m_GuildUID = pIn.m_GuildUID;
        this.m_NickName = pIn.m_NickName;
        this.m_Level = pIn.m_Level;
        this.m_MemberType = pIn.m_MemberType;
        this.m_DonatePoint = pIn.m_DonatePoint;
        this.m_LastLoginTime = pIn.m_LastLoginTime;
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);

        if (this.m_StageSlot == null)
        {
            this.m_StageSlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_StageSlot[iInx].Set(pIn.m_StageSlot[iInx]);
        }
    }

    public int Read(byte[] Read, int iOffset)
    {
        int iInx = 0;

        this.m_GuildUID = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;

        this.m_Level = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_MemberType = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;

        this.m_DonatePoint = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        // Matches the 4-byte write above. Decoding 8 bytes here would run into the leader block.
        this.m_LastLoginTime = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;

        this.m_LeaderSlot.Read(Read, iOffset);
        iOffset += this.m_LeaderSlot.Size();

        if (this.m_StageSlot == null)
        {
            this.m_StageSlot = new DB_CHARACTER_DATA[5];
        }
        for (iInx = 0; iInx < 5; iInx++)
        {
            this.m_StageSlot[iInx].Read(Read, iOffset);
            iOffset += this.m_StageSlot[iInx].Size();
        }

        return iOffset;
    }

    public int Size()
    {
        int iSize = 0;

        iSize += 4;
        iSize += 64;
        iSize += 4;
        iSize += 2;
        iSize += 4;
        iSize += 4;
        iSize += this.m_LeaderSlot.Size();

        // As in the arena structs, Size allocates the array on null and counts element 0's size
        // five times.
        if (this.m_StageSlot == null)
        {
            this.m_StageSlot = new DB_CHARACTER_DATA[5];
        }
        iSize += this.m_StageSlot[0].Size() * 5;

        return iSize;
    }
};
