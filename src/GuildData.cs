
/// <summary>
/// Client-side mirror of one guild, filled from several server packet types. Each Set overload
/// copies only the fields its packet carries, so values from earlier calls survive. GUILD_SUMMARY,
/// JPPacketGuildLoadAck and JPPacketGuildInfoUpdateAck update the general guild info. GUILDWARGUILD
/// and GUILDWAR_RANKING_DATA update the war statistics. Get_GUILD_SUMMARY and Get rebuild the
/// matching packet shapes from the current fields.
/// </summary>
public class GuildData {
    public int m_GuildUID;
    public short m_GuildRank;
    public string m_GuildName;
    public string m_GuildGreeting;
    public string m_GuildNotice;
    public short m_GuildLevel;
    public int m_GuildPoint;
    public int m_GuildExp;
    public short m_GuildMark;
    public byte[] m_GuildSkill;
    public short m_GuildSP;
    public short m_CurrentMemberCount;
    public short m_MaxMemberCount;
    public short m_GuildJoinType;
    public byte m_Attendance;
    public int m_AttendanceCount;
    public long m_MasterAccountUID;
    public string m_MasterNickName;
    public int m_MasterLevel;
    public DB_CHARACTER_DATA m_MasterLeaderSlot;
    public long m_MasterLastConnetTime;
    public bool m_bWin;
    public int m_Rank;
    public short m_League;
    public short m_RewardSymbolIndex;
    public short m_WinCount;
    public short m_LoseCount;
    public short m_TotalWinCount;
    public short m_TotalLoseCount;
    public int m_WarPoint;
    public bool m_bGuildAttend;
    public bool m_bDelegationState;
    public bool m_bDelegatedBySystem;

    public GuildData() {
    }

    /// <summary>
    /// Overwrites the general guild info and the master info. m_Attendance, m_bWin and the war
    /// fields are left untouched.
    /// </summary>
    public void Set(GUILD_SUMMARY pIn) {
        int b;
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_GuildRank = pIn.m_GuildRank;
        this.m_GuildName = pIn.m_GuildName;
        this.m_GuildGreeting = pIn.m_GuildGreeting;
        this.m_GuildNotice = pIn.m_GuildNotice;
        this.m_League = pIn.m_League;
        this.m_GuildLevel = pIn.m_GuildLevel;
        this.m_GuildExp = pIn.m_GuildExp;
        this.m_GuildSP = pIn.m_GuildSP;
        this.m_GuildMark = pIn.m_GuildMark;
        // The skill buffer is created on first use and reused afterwards. Exactly seven bytes are
        // copied, so the packet's skill array needs at least seven entries.
        if (this.m_GuildSkill == null)
            this.m_GuildSkill = new byte[7];
        b = 0;
        while (b < 7) {
            this.m_GuildSkill[b] = pIn.m_GuildSkill[b];
            b++;
        }

        this.m_CurrentMemberCount = pIn.m_CurrentMemberCount;
        this.m_MaxMemberCount = pIn.m_MaxMemberCount;
        this.m_GuildJoinType = pIn.m_GuildJoinType;
        this.m_AttendanceCount = pIn.m_AttendanceCount;
        this.m_MasterAccountUID = pIn.m_MasterAccountUID;
        this.m_MasterNickName = pIn.m_MasterNickName;
        this.m_MasterLevel = pIn.m_MasterLevel;
        // The leader slot is filled through its own Set, not by assigning the packet's value.
        this.m_MasterLeaderSlot.Set(pIn.m_MasterLeaderSlot);
        this.m_MasterLastConnetTime = pIn.m_MasterLastConnetTime;
    }
    /// <summary>
    /// Builds a new GUILD_SUMMARY from the current fields. This is the reverse of
    /// Set(GUILD_SUMMARY), but the skill array is copied at its current length.
    /// </summary>
    public GUILD_SUMMARY Get_GUILD_SUMMARY() {
        GUILD_SUMMARY temp;
        int idx;
        temp = new GUILD_SUMMARY();

        temp.m_GuildUID = this.m_GuildUID;
        temp.m_GuildRank = this.m_GuildRank;
        temp.m_GuildName = this.m_GuildName;
        temp.m_GuildGreeting = this.m_GuildGreeting;
        temp.m_GuildNotice = this.m_GuildNotice;
        temp.m_League = this.m_League;
        temp.m_GuildLevel = this.m_GuildLevel;
        temp.m_GuildExp = this.m_GuildExp;
        temp.m_GuildSP = this.m_GuildSP;
        temp.m_GuildMark = this.m_GuildMark;
        // If no skills are held, or the array is empty, the summary gets null instead of an empty
        // array.
        temp.m_GuildSkill = null;
        if (this.m_GuildSkill != null && this.m_GuildSkill.Length > 0) {
            temp.m_GuildSkill = new byte[this.m_GuildSkill.Length];
            idx = 0;
            while (idx < this.m_GuildSkill.Length) {
                temp.m_GuildSkill[idx] = this.m_GuildSkill[idx];
                idx++;
            }
        }
        temp.m_CurrentMemberCount = this.m_CurrentMemberCount;
        temp.m_MaxMemberCount = this.m_MaxMemberCount;
        temp.m_GuildJoinType = this.m_GuildJoinType;
        temp.m_AttendanceCount = this.m_AttendanceCount;
        temp.m_MasterAccountUID = this.m_MasterAccountUID;
        temp.m_MasterNickName = this.m_MasterNickName;
        temp.m_MasterLevel = this.m_MasterLevel;
        // The summary gets a new DB_CHARACTER_DATA filled through Set, rather than the mirror's
        // own slot object.
        temp.m_MasterLeaderSlot = new DB_CHARACTER_DATA();
        temp.m_MasterLeaderSlot.Set(this.m_MasterLeaderSlot);
        temp.m_MasterLastConnetTime = this.m_MasterLastConnetTime;
        return temp;
    }

    /// <summary>
    /// Applies a guild load reply. Unlike the summary path, this stores the attendance flag byte,
    /// and the notice comes from the packet's m_Notice.
    /// </summary>
    public void Set(JPPacketGuildLoadAck pIn) {
        int b;
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_GuildLevel = pIn.m_GuildLevel;
        this.m_GuildExp = pIn.m_GuildExp;
        this.m_GuildSP = pIn.m_GuildSP;
        this.m_GuildMark = pIn.m_GuildMark;
        this.m_GuildName = pIn.m_GuildName;
        if (this.m_GuildSkill == null)
            this.m_GuildSkill = new byte[7];

        b = 0;
        while (b < 7) {
            this.m_GuildSkill[b] = pIn.m_GuildSkill[b];
            b++;
        }
        this.m_Attendance = pIn.m_Attendance;
        this.m_GuildNotice = pIn.m_Notice;
    }

    /// <summary>
    /// Applies an info update. Only the mark, level, experience, SP, skills and attendance count
    /// change, and name and notice are kept.
    /// </summary>
    public void Set(JPPacketGuildInfoUpdateAck pIn) {
        int b;
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_GuildMark = pIn.m_GuildMark;
        this.m_GuildLevel = pIn.m_GuildLevel;
        this.m_GuildExp = pIn.m_GuildExp;
        this.m_GuildSP = pIn.m_GuildSP;
        if (this.m_GuildSkill == null)
            this.m_GuildSkill = new byte[7];
        b = 0;
        while (b < 7) {
            this.m_GuildSkill[b] = pIn.m_GuildSkill[b];
            b++;
        }
        this.m_AttendanceCount = pIn.m_AttendanceCount;
    }

    /// <summary>
    /// Copies the guild-war standing fields and leaves the identity and master info as they were.
    /// </summary>
    public void Set(GUILDWARGUILD pIn) {
        this.m_GuildRank = pIn.m_GuildRank;
        this.m_League = pIn.m_League;
        this.m_RewardSymbolIndex = pIn.m_RewardSymbolIndex;
        this.m_GuildMark = pIn.m_GuildMark;
        this.m_GuildName = pIn.m_GuildName;
        this.m_WinCount = pIn.m_WinCount;
        this.m_LoseCount = pIn.m_LoseCount;
        this.m_TotalWinCount = pIn.m_TotalWinCount;
        this.m_TotalLoseCount = pIn.m_TotalLoseCount;
        this.m_WarPoint = pIn.m_WarPoint;
    }
    /// <summary>
    /// Builds a new GUILDWARGUILD from exactly the fields that Set(GUILDWARGUILD) writes.
    /// </summary>
    public GUILDWARGUILD Get() {
        GUILDWARGUILD result = new GUILDWARGUILD();
        result.m_GuildRank = this.m_GuildRank;
        result.m_League = this.m_League;
        result.m_RewardSymbolIndex = this.m_RewardSymbolIndex;
        result.m_GuildMark = this.m_GuildMark;
        result.m_GuildName = this.m_GuildName;
        result.m_WinCount = this.m_WinCount;
        result.m_LoseCount = this.m_LoseCount;
        result.m_TotalWinCount = this.m_TotalWinCount;
        result.m_TotalLoseCount = this.m_TotalLoseCount;
        result.m_WarPoint = this.m_WarPoint;
        return result;
    }
    public void Set(GUILDWAR_RANKING_DATA pIn) {
        // Any nonzero m_Win byte counts as a win. For example, 0x00 gives false and 0x02 gives
        // true.
        if (pIn.m_Win == 0x00)
            this.m_bWin = false;
        else
            this.m_bWin = true;
        // The ranking is narrowed to short and stored in m_GuildRank, not m_Rank. A value above
        // 32767 wraps, so 40000 becomes -25536.
        this.m_GuildRank = (short)pIn.m_Rank;
        this.m_GuildMark = pIn.m_GuildMark;
        this.m_League = pIn.m_League;
        this.m_GuildName = pIn.m_GuildName;
        this.m_TotalWinCount = pIn.m_TotalWinCount;
        this.m_TotalLoseCount = pIn.m_TotalLoseCount;
        this.m_WarPoint = pIn.m_WarPoint;
    }
}
