/*
 * Fixed-layout binary records for conquest and world arena rankings, arena players, grades, bans,
 * mission packages, stage reward status and banners. Every record has the same four methods. Write
 * puts the fields, in declaration order, into a caller's byte buffer from an offset and returns
 * the offset just past the record. Read parses that layout back into the struct and returns the
 * next offset, Set copies values from another instance, and Size gives the byte count. Callers
 * chain records by passing each returned offset to the next call, so Write, Read and Size must
 * agree field by field on order and width.
 */
using System;

/// <summary>
/// Level, nickname and damage, 76 bytes on the wire (4 + 64 + 8).
/// </summary>
public struct CONQUEST_RANKING_DATA
{
    public int m_UserLevel;
    public string m_NickName;
    public long m_Damage;

    /// <summary>
    /// Returns iOffset + 76, so a write at 0 returns 76 and the next record starts there; the
    /// buffer needs at least 76 bytes from iOffset.
    /// </summary>
    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_UserLevel, iOffset);
        iOffset += 4;
        // The nickname always uses 64 bytes however short it is, so the damage field stays at
        // offset +68.
        MUtil.WriteString(Write, m_NickName, iOffset, 64);
        iOffset += 64;
        MUtil.Write(Write, m_Damage, iOffset);
        iOffset += 8;
        return iOffset;
    }
    /// <summary>
    /// Plain field assignment; the nickname string reference is shared, which cannot cause aliasing
    /// trouble because .NET strings are immutable.
    /// </summary>
    public void Set(CONQUEST_RANKING_DATA pIn)
    {
        m_UserLevel = pIn.m_UserLevel;
        m_NickName = pIn.m_NickName;
        m_Damage = pIn.m_Damage;
    }
    /// <summary>
    /// BitConverter decodes in the machine's byte order and throws if fewer than 4 or 8 bytes
    /// remain at the offset; fields read before such a throw keep their new values.
    /// </summary>
    public int Read(byte[] Read, int iOffset)
    {
        m_UserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;
        m_Damage = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        return iOffset;
    }
    /// <summary>
    /// A constant 76 that must match the widths used in Write and Read, because callers use it to
    /// step over a record.
    /// </summary>
    public int Size()
    {
        int iSize = 0;
        iSize += 4; // m_UserLevel
        iSize += 64; // m_Nickname
        iSize += 8; // m_Damage
        return iSize;
    }
}
/// <summary>
/// Ranker entry that places a leader-slot record between the guild name and the score, so its size
/// is 204 fixed bytes plus m_LeaderSlot.Size().
/// </summary>
public struct WORLD_ARENA_RANKER_DATA
{
    public int m_WorldCode;
    public long m_AccountUID;
    public int m_UserLevel;
    public string m_NickName;
    public string m_GuildName;
    public DB_CHARACTER_DATA m_LeaderSlot;
    public int m_Score;
    public int m_Rank;
    public int m_Grade;
    public int m_WeeklyTotal;
    public int m_WeeklyWin;
    public int m_WeeklyRate;

    /// <summary>
    /// Fixed offsets from iOffset: world code 0, account id 4, level 12, nickname 16, guild name
    /// 80, leader slot 180, then the six ints right after the slot.
    /// </summary>
    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_WorldCode, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_AccountUID, iOffset);
        iOffset += 8;
        MUtil.Write(Write, m_UserLevel, iOffset);
        iOffset += 4;
        MUtil.WriteString(Write, m_NickName, iOffset, 64);
        iOffset += 64;
        MUtil.WriteString(Write, m_GuildName, iOffset, 100);
        iOffset += 100;
        // The nested Write's returned offset is discarded and the cursor moves by
        // m_LeaderSlot.Size(), so the layout holds only while that Size() equals the bytes the
        // nested Write produces.
        m_LeaderSlot.Write(Write, iOffset);
        iOffset += m_LeaderSlot.Size();
        MUtil.Write(Write, m_Score, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Rank, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Grade, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyTotal, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyWin, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyRate, iOffset);
        iOffset += 4;
        return iOffset;
    }
    /// <summary>
    /// The leader slot is copied through its own Set, so how it is copied is decided by that type.
    /// </summary>
    public void Set(WORLD_ARENA_RANKER_DATA pIn)
    {
        m_WorldCode = pIn.m_WorldCode;
        m_AccountUID = pIn.m_AccountUID;
        m_UserLevel = pIn.m_UserLevel;
        m_NickName = pIn.m_NickName;
        m_GuildName = pIn.m_GuildName;
        m_LeaderSlot.Set(pIn.m_LeaderSlot);
        m_Score = pIn.m_Score;
        m_Rank = pIn.m_Rank;
        m_Grade = pIn.m_Grade;
        m_WeeklyTotal = pIn.m_WeeklyTotal;
        m_WeeklyWin = pIn.m_WeeklyWin;
        m_WeeklyRate = pIn.m_WeeklyRate;
    }
    /// <summary>
    /// Mirrors Write field for field; a mismatch in any width would shift every field after it.
    /// </summary>
    public int Read(byte[] Read, int iOffset)
    {
        m_WorldCode = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_AccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        m_UserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;
        m_GuildName = MUtil.ReadString(Read, iOffset, 100);
        iOffset += 100;
        // As in Write, the cursor moves by Size() and does not use the nested Read's return value.
        m_LeaderSlot.Read(Read, iOffset);
        iOffset += m_LeaderSlot.Size();
        m_Score = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Rank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Grade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyTotal = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyWin = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyRate = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
    }
    /// <summary>
    /// 4 + 8 + 4 + 64 + 100 + 6 * 4 = 204 fixed bytes, plus whatever m_LeaderSlot.Size() reports.
    /// </summary>
    public int Size()
    {
        int iSize = 0;
        iSize += 4; // m_WorldCode
        iSize += 8; // m_AccountUID
        iSize += 4; // m_UserLevel
        iSize += 64; // m_Nickname
        iSize += 100; // m_GuildName
        iSize += m_LeaderSlot.Size(); // m_LeaderSlot
        iSize += 4; // m_Score
        iSize += 4; // m_Rank
        iSize += 4; // m_Grade
        iSize += 4; // m_WeeklyTotal
        iSize += 4; // m_WeeklyWin
        iSize += 4; // m_WeeklyRate
        return iSize;
    }
}
/// <summary>
/// Same fields as the ranker record without the leader slot, exactly 204 bytes; score starts at
/// +180 here but after the slot in the ranker, so the two layouts are not interchangeable.
/// </summary>
public struct WORLD_ARENA_PLAYER_DATA
{
    public int m_WorldCode;
    public long m_AccountUID;
    public int m_UserLevel;
    public string m_NickName;
    public string m_GuildName;
    public int m_Score;
    public int m_Rank;
    public int m_Grade;
    public int m_WeeklyTotal;
    public int m_WeeklyWin;
    public int m_WeeklyRate;

    /// <summary>
    /// Offsets: world code 0, account id 4, level 12, nickname 16, guild name 80, score 180, rank
    /// 184, grade 188, weekly total 192, weekly win 196, weekly rate 200; returns iOffset + 204.
    /// </summary>
    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_WorldCode, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_AccountUID, iOffset);
        iOffset += 8;
        MUtil.Write(Write, m_UserLevel, iOffset);
        iOffset += 4;
        MUtil.WriteString(Write, m_NickName, iOffset, 64);
        iOffset += 64;
        MUtil.WriteString(Write, m_GuildName, iOffset, 100);
        iOffset += 100;
        MUtil.Write(Write, m_Score, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Rank, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Grade, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyTotal, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyWin, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_WeeklyRate, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public void Set(WORLD_ARENA_PLAYER_DATA pIn)
    {
        m_WorldCode = pIn.m_WorldCode;
        m_AccountUID = pIn.m_AccountUID;
        m_UserLevel = pIn.m_UserLevel;
        m_NickName = pIn.m_NickName;
        m_GuildName = pIn.m_GuildName;
        m_Score = pIn.m_Score;
        m_Rank = pIn.m_Rank;
        m_Grade = pIn.m_Grade;
        m_WeeklyTotal = pIn.m_WeeklyTotal;
        m_WeeklyWin = pIn.m_WeeklyWin;
        m_WeeklyRate = pIn.m_WeeklyRate;
    }
    /// <summary>
    /// Reads the same 204-byte layout back and returns iOffset + 204.
    /// </summary>
    public int Read(byte[] Read, int iOffset)
    {
        m_WorldCode = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_AccountUID = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;
        m_UserLevel = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_NickName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;
        m_GuildName = MUtil.ReadString(Read, iOffset, 100);
        iOffset += 100;
        m_Score = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Rank = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Grade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyTotal = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyWin = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_WeeklyRate = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public int Size()
    {
        int iSize = 0;
        iSize += 4; // m_WorldCode
        iSize += 8; // m_AccountUID
        iSize += 4; // m_UserLevel
        iSize += 64; // m_Nickname
        iSize += 100; // m_GuildName
        iSize += 4; // m_Score
        iSize += 4; // m_Rank
        iSize += 4; // m_Grade
        iSize += 4; // m_WeeklyTotal
        iSize += 4; // m_WeeklyWin
        iSize += 4; // m_WeeklyRate
        return iSize;
    }
}
/// <summary>
/// Two ints, 8 bytes in total.
/// </summary>
public struct WORLD_ARENA_GRADE_DATA
{
    public int m_Grade;
    public int m_Count;

    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_Grade, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Count, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public void Set(WORLD_ARENA_GRADE_DATA pIn)
    {
        m_Grade = pIn.m_Grade;
        m_Count = pIn.m_Count;
    }
    public int Read(byte[] Read, int iOffset)
    {
        m_Grade = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Count = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
    }
    public int Size()
    {
        int iSize = 0;
        iSize += 4; // m_Grade
        iSize += 4; // m_Count
        return iSize;
    }
}
/// <summary>
/// Two ints and a one-byte state, 9 bytes with no padding between fields.
/// </summary>
public struct WORLD_ARENA_BAN_DATA
{
    public int m_CharacterTID;
    public int m_Count;
    public byte m_State;

    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_CharacterTID, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Count, iOffset);
        iOffset += 4;
        // The state is stored directly as one byte, so the record ends at iOffset + 9.
        Write[iOffset] = m_State;
        iOffset += 1;
        return iOffset;
    }
    public void Set(WORLD_ARENA_BAN_DATA pIn)
    {
        m_CharacterTID = pIn.m_CharacterTID;
        m_Count = pIn.m_Count;
        m_State = pIn.m_State;
    }
    public int Read(byte[] Read, int iOffset)
    {
        m_CharacterTID = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Count = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_State = Read[iOffset];
        iOffset += 1;
        return iOffset;
    }
    public int Size()
    {
        int iSize = 0;
        iSize += 4; // m_CharacterTID
        iSize += 4; // m_Count
        iSize += 1; // m_State
        return iSize;
    }
}
/// <summary>
/// Three ints followed by a single state byte, 13 bytes in total.
/// </summary>
public struct MISSION_PACKAGE_DATA
{
    public int m_Group;
    public int m_Index;
    public int m_Value;
    public byte m_State;

    public int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_Group, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Index, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_Value, iOffset);
        iOffset += 4;
        Write[iOffset] = m_State;
        iOffset += 1;
        return iOffset;
    }
    public void Set(MISSION_PACKAGE_DATA pIn)
    {
        m_Group = pIn.m_Group;
        m_Index = pIn.m_Index;
        m_Value = pIn.m_Value;
        m_State = pIn.m_State;
    }
    public int Read(byte[] Read, int iOffset)
    {
        m_Group = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Index = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_Value = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_State = Read[iOffset];
        iOffset += 1;
        return iOffset;
    }
    public int Size()
    {
        int iSize = 0;
        iSize += 4; // m_Group
        iSize += 4; // m_Index
        iSize += 4; // m_Value
        iSize += 1; // m_State
        return iSize;
    }
}
/// <summary>
/// Three status bytes written back to back, 3 bytes in total.
/// </summary>
public struct STAGE_THEME_REWARD_STATUS_DATA
{
    public byte m_RwdStat1;
    public byte m_RwdStat2;
    public byte m_RwdStat3;

    public int Write(byte[] Write, int iOffset)
    {
        Write[iOffset] = m_RwdStat1;
        iOffset += 1;
        Write[iOffset] = m_RwdStat2;
        iOffset += 1;
        Write[iOffset] = m_RwdStat3;
        iOffset += 1;
        return iOffset;
    }
    public void Set(STAGE_THEME_REWARD_STATUS_DATA pIn)
    {
        m_RwdStat1 = pIn.m_RwdStat1;
        m_RwdStat2 = pIn.m_RwdStat2;
        m_RwdStat3 = pIn.m_RwdStat3;
    }
    public int Read(byte[] Read, int iOffset)
    {
        m_RwdStat1 = Read[iOffset];
        iOffset += 1;
        m_RwdStat2 = Read[iOffset];
        iOffset += 1;
        m_RwdStat3 = Read[iOffset];
        iOffset += 1;
        return iOffset;
    }
    public int Size()
    {
        int iSize = 0;
        iSize += 1; // m_RwdStat1
        iSize += 1; // m_RwdStat2
        iSize += 1; // m_RwdStat3
        return iSize;
    }
}
/// <summary>
/// Fixed array of 13 theme entries. Every method allocates a 13-element array when m_Theme is null,
/// so a default instance writes as 39 zero bytes.
/// </summary>
public struct STAGE_WORLD_REWARD_STATUS_DATA
{
    /// <summary>
    /// A replacement array needs at least 13 elements, because every loop indexes 0 through 12
    /// without checking Length.
    /// </summary>
    public STAGE_THEME_REWARD_STATUS_DATA[] m_Theme;

    public int Write(byte[] Write, int iOffset)
    {
        if (m_Theme == null)
        {
            m_Theme = new STAGE_THEME_REWARD_STATUS_DATA[13];
        }
        for (int i = 0; i < 13; ++i)
        {
            // Indexing an array of structs gives the stored element itself, so calls act in place;
            // the cursor moves by the element's Size() of 3, and Write's return value is ignored.
            m_Theme[i].Write(Write, iOffset);
            iOffset += m_Theme[i].Size();
        }
        return iOffset;
    }
    public void Set(STAGE_WORLD_REWARD_STATUS_DATA pIn)
    {
        if (m_Theme == null)
        {
            m_Theme = new STAGE_THEME_REWARD_STATUS_DATA[13];
        }
        for (int i = 0; i < 13; ++i)
        {
            // pIn.m_Theme is indexed directly, so a source whose array is still null or shorter
            // than 13 throws here.
            m_Theme[i].Set(pIn.m_Theme[i]);
        }
    }
    public int Read(byte[] Read, int iOffset)
    {
        if (m_Theme == null)
        {
            m_Theme = new STAGE_THEME_REWARD_STATUS_DATA[13];
        }
        for (int i = 0; i < 13; ++i)
        {
            // Read changes the array element in place, which is why the parsed values remain after
            // the loop; 13 entries take 39 bytes.
            m_Theme[i].Read(Read, iOffset);
            iOffset += m_Theme[i].Size();
        }
        return iOffset;
    }
    /// <summary>
    /// Allocates m_Theme when null so that m_Theme[0] can be read; the result is 3 * 13 = 39.
    /// </summary>
    public int Size()
    {
        int iSize = 0;
        if (m_Theme == null)
        {
            m_Theme = new STAGE_THEME_REWARD_STATUS_DATA[13];
        }
        iSize += m_Theme[0].Size() * 13;// m_Theme
        return iSize;
    }
}
/// <summary>
/// Banner entry of 579 bytes: three type bytes, a 512-byte link path slot and a 64-byte file name
/// slot.
/// </summary>
public struct BANNER_CLIENT_DATA
{
    public byte m_LanguageType;
    public byte m_DeviceType;
    public byte m_LinkType;
    public string m_LinkPath;
    public string m_FileName;

    public int Write(byte[] Write, int iOffset)
    {
        Write[iOffset] = m_LanguageType;
        iOffset += 1;
        Write[iOffset] = m_DeviceType;
        iOffset += 1;
        Write[iOffset] = m_LinkType;
        iOffset += 1;
        // The link path always takes 512 bytes, so the file name starts at +515 whatever the
        // path's length.
        MUtil.WriteString(Write, m_LinkPath, iOffset, 512);
        iOffset += 512;
        MUtil.WriteString(Write, m_FileName, iOffset, 64);
        iOffset += 64;
        return iOffset;
    }
    public void Set(BANNER_CLIENT_DATA pIn)
    {
        m_LanguageType = pIn.m_LanguageType;
        m_DeviceType = pIn.m_DeviceType;
        m_LinkType = pIn.m_LinkType;
        m_LinkPath = pIn.m_LinkPath;
        m_FileName = pIn.m_FileName;
    }
    /// <summary>
    /// Reads the three type bytes, then both fixed-width strings, and returns iOffset + 579.
    /// </summary>
    public int Read(byte[] Read, int iOffset)
    {
        m_LanguageType = Read[iOffset];
        iOffset += 1;
        m_DeviceType = Read[iOffset];
        iOffset += 1;
        m_LinkType = Read[iOffset];
        iOffset += 1;
        m_LinkPath = MUtil.ReadString(Read, iOffset, 512);
        iOffset += 512;
        m_FileName = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;
        return iOffset;
    }
    public int Size()
    {
        int iSize = 0;
        iSize += 1; // m_LanguageType
        iSize += 1; // m_DeviceType
        iSize += 1; // m_LinkType
        iSize += 512; // m_LinkPath
        iSize += 64; // m_FileName
        return iSize;
    }
}
