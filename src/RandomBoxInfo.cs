/// <summary>
/// Time and count values for normal random boxes, and a time for premium ones.
/// </summary>
public class RandomBoxInfo
{
    public RandomBoxInfo() {
    }

	public long m_RandomBoxNormalTime;

	public int m_RandomBoxNormalCount;

	public long m_RandomBoxPremiumTime;
}
