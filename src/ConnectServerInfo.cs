
/// <summary>
/// One game server of the certify answer's list, or the one this account plays on.
/// </summary>
public class ConnectServerInfo
{
	public string strServerCode = string.Empty;
	public string strName = string.Empty;
	public string strIP = string.Empty;
	public string strPort = string.Empty;
	public string strServerStat = string.Empty;		// 0 hidden, 1 maintenance, 2 busy, 3 good
	public string strServerDefault = string.Empty;	// "1" recommended
	public string strServerNew = string.Empty;		// "1" new
	public string strServerCharLV = string.Empty;	// the account's level there, "0" none
	public string strGroup = string.Empty;			// countries served, comma list
	public string strOS = string.Empty;				// "A", "I" or empty for all
	public ServerGroupType eServerGroup;
	public int iIconIdx;
	public int iServerNO;
}
