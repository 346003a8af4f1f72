
/// <summary>
/// Holds the guild-war season, step, remaining time and war index. Set copies all four from the
/// guild-war main reply at once.
/// </summary>
public class GuildWarSeasonData {
    public short m_Season;
    public short m_Step;
    public long m_RemainTime;
    public int m_GuildWarIndex;

    public GuildWarSeasonData() {
    }
    public void Set(JPPacketGetGuildWarMainAck pIn) {
        this.m_Season = pIn.m_Season;
        this.m_Step = pIn.m_Step;
        this.m_RemainTime = pIn.m_RemainTime;
        this.m_GuildWarIndex = pIn.m_GuildWarIndex;
    }
}
