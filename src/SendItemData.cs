/// <summary>
/// Holds one reward's info together with a summon flag and a count-increase flag, set once in the
/// constructor.
/// </summary>
public class SendItemData
{
    public RewardInfo m_pInfo;
    public bool m_bSummon;
    public bool m_bIncreaseCount;

    public SendItemData(RewardInfo pInfo, bool bSummon, bool bIncreaseCount)
    {
        m_pInfo  = pInfo;
        m_bSummon = bSummon;
        m_bIncreaseCount = bIncreaseCount;
    }
}
