
/// <summary>
/// Holds conquest and raid progress: refresh and play counts, damage figures, reset times,
/// per-enemy HP and SP bytes, raid ranking, replay flags and several point totals.
/// </summary>
public class JCConquestData
{
	public int m_ConquestTID;

	public int m_ConquestRefreshCount;

	public int m_RaidPlayCount;

	public int m_RaidDamage;

	public int m_RaidBestDamage;

	public byte m_InitFlag;

	public long m_InitDateTime;

	public long m_RaidResetTime;

    public int m_EnterID = -1;

    public byte[] m_ConquestEnemyHP;

    public byte[] m_ConquestEnemySP;

    public float m_InitDateCheckTimer;
    public CONQUEST_RANKING_DATA[] m_RaidRank;

	public JCConquestData()
	{
		// Ten HP and ten SP bytes, one per enemy slot.
		this.m_ConquestEnemyHP = new byte[10];
		this.m_ConquestEnemySP = new byte[10];

		// -1 is the starting enter ID, the same as the field initializer.
		this.m_EnterID = -1;
	}
    public int m_RefreshResult;

    public bool m_bReplayConquest;

    public bool m_bReplayRaid;

	public int iEnergyPoint;

	public int iGamePoint;
	
	public int iCashPoint;

	public int iSocialPoint;
}
