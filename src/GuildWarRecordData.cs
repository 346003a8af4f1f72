/// <summary>
/// Plain record of one guild-war result: guild identity, league, win and loss counts, points, win
/// flag and ranking change.
/// </summary>
public class GuildWarRecordData {
    public int m_GuildUID;
    public string m_GuildName;
    public string m_GuildGreeting;
    public short m_GuildMark;
    public short m_League;
    public short m_WinCount;
    public short m_LoseCount;
    public int m_WarPoint;
    public bool m_Win;
    public int m_ChangeRankingValue;

    public GuildWarRecordData() {
    }
}
