/// <summary>
/// Three 100-entry byte arrays for score, play count and reset count.
/// </summary>
public class JCStagePlayInfo
{
	public byte[] m_Score = new byte[100];

	public byte[] m_PlayCount = new byte[100];

	public byte[] m_ResetCount = new byte[100];

    public JCStagePlayInfo()
    {
    }
}
