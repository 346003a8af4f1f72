
/// <summary>
/// Holds one guild member's data and fills it from three member packet shapes. Each Set overload
/// copies only what its packet holds. The detail variant leaves attendance and delegation state as
/// they were.
/// </summary>
public class GuildMemberData {

    public int m_GuildUID;
    public string m_NickName;
    public int m_Level;
    public short m_MemberType;
    public int m_DonatePoint;
    public long m_LastLoginTime;
    public byte m_Attendance;
    public DB_CHARACTER_DATA m_LeaderSlot;
    public byte m_DelegationState;

    public GuildMemberData() {
    }

    public void Set(GUILD_MEMBER pIn) {
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_NickName = pIn.m_NickName;
        this.m_Level = pIn.m_Level;
        this.m_MemberType = pIn.m_MemberType;
        this.m_DonatePoint = pIn.m_DonatePoint;
        this.m_LastLoginTime = pIn.m_LastLoginTime;
        this.m_Attendance = pIn.m_Attendance;
        // The whole leader slot is copied through DB_CHARACTER_DATA.Set.
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
        this.m_DelegationState = pIn.m_DelegationState;
    }

    /// <summary>
    /// The summary packet carries a reduced leader slot. Only its TID, level, grade, rarity, six
    /// requirement bytes and four equipment entries are copied, field by field, and other slot
    /// fields keep their earlier values.
    /// </summary>
    public void Set(GUILD_MEMBER_SUMMARY pIn) {
        int temp1;
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_NickName = pIn.m_NickName;
        this.m_Level = pIn.m_Level;
        this.m_MemberType = pIn.m_MemberType;
        this.m_DonatePoint = pIn.m_DonatePoint;
        this.m_Attendance = pIn.m_Attendance;
        this.m_LastLoginTime = pIn.m_LastLoginTime;
        this.m_LeaderSlot.m_TID = pIn.m_LeaderSlot.m_TID;
        this.m_LeaderSlot.m_Level = pIn.m_LeaderSlot.m_Level;
        this.m_LeaderSlot.m_Grade = pIn.m_LeaderSlot.m_Grade;
        this.m_LeaderSlot.m_Rare = pIn.m_LeaderSlot.m_Rare;
        // Both slot arrays are created only when missing, and then exactly six and four entries
        // are read from the packet.
        if (this.m_LeaderSlot.m_Requirement == null)
            this.m_LeaderSlot.m_Requirement = new byte[6];
        temp1 = 0;
        while (temp1 < 6) {
            this.m_LeaderSlot.m_Requirement[temp1] = pIn.m_LeaderSlot.m_Requirement[temp1];
            temp1++;
        }
        if (this.m_LeaderSlot.m_Equipment == null)
            this.m_LeaderSlot.m_Equipment = new DB_EQUIPMENT_DATA[4];
        int temp = 0;
        while (temp < 4) {
            // Each equipment entry is filled through its own Set, one index at a time.
            this.m_LeaderSlot.m_Equipment[temp].Set(pIn.m_LeaderSlot.m_Equipment[temp]);
            temp++;
        }
        this.m_DelegationState = pIn.m_DelegationState;
    }

    /// <summary>
    /// Detail updates leave m_Attendance and m_DelegationState untouched.
    /// </summary>
    public void Set(GUILD_MEMBER_DETAIL pIn) {
        this.m_GuildUID = pIn.m_GuildUID;
        this.m_NickName = pIn.m_NickName;
        this.m_Level = pIn.m_Level;
        this.m_MemberType = pIn.m_MemberType;
        this.m_DonatePoint = pIn.m_DonatePoint;
        this.m_LastLoginTime = pIn.m_LastLoginTime;
        this.m_LeaderSlot.Set(pIn.m_LeaderSlot);
    }
}
