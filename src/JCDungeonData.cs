/// <summary>
/// Holds four parallel five-entry arrays for dungeon state, change time, play count and play time.
/// </summary>
public class JCDungeonData
{
    public JCDungeonData()
    {
		this.m_DungeonState = new byte[5];
		this.m_DungeonChangeTime = new long[5];
		this.m_DungeonPlayCount = new int[5];
		this.m_DungeonPlayTime = new long[5];
    }

	public byte[] m_DungeonState;

	public long[] m_DungeonChangeTime;

	public int[] m_DungeonPlayCount;

	public long[] m_DungeonPlayTime;
}
