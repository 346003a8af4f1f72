
/// <summary>
/// Holds one friend-point entry: name, friend index, love type and amount, which MailPanelList
/// turns into a mail row.
/// </summary>
public class UIMailFriendPoint
{
    public string m_Name;
    public long m_lFriendIndex;
    public int m_sLoveType;
    public int m_sLoveNumber;

    public UIMailFriendPoint(string Name, long lFriendIndex, int sLoveType, int sLoveNumber)
    {
        m_Name = Name;
        m_lFriendIndex = lFriendIndex;
        m_sLoveType = sLoveType;
        m_sLoveNumber = sLoveNumber;
    }
}
