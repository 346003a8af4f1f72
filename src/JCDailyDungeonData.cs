/// <summary>
/// Tracks one shared daily-dungeon play count plus state, change-time and play-time arrays of five
/// entries each.
/// </summary>
public class JCDailyDungeonData
{
    public JCDailyDungeonData()
    {
		this.m_DailyDungeonState = new byte[5];
		this.m_DailyDungeonChangeTime = new long[5];
		this.m_DailyDungeonPlayTime = new long[5];
    }

	public int m_DailyDungeonPlayCount;

	public byte[] m_DailyDungeonState;

	public long[] m_DailyDungeonChangeTime;

	public long[] m_DailyDungeonPlayTime;
}
