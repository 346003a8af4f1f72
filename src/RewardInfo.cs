/// <summary>
/// One reward: item table ID and count.
/// </summary>
public class RewardInfo
{
	public int m_TID;
	public int m_Count;
}
