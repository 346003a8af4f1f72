using System.Collections.Generic;

/// <summary>
/// The limit of a limited offer: its group (main, sub), how often it may be bought a day, where
/// its button leads, and the offer whose state gates it (m_pCheckBillingItem). m_bBuy and
/// m_iDayBuyCount follow the server's purchase history.
/// </summary>
public class LimitItemInfo
{
	public BillingInfo m_pBillingInfo;
	public BillingInfo m_pCheckBillingItem;
	public List<BillingInfo> m_SubList = new List<BillingInfo>();
	public int m_pMainID;
	public int m_iSubID;
	public int m_iMaxBuyCount;
	public int m_iDayBuyCount;
	public EUIName m_eLinkUI;
	public bool m_bBuy;
	/// <summary>
	/// TID of m_pCheckBillingItem, resolved once every offer is read.
	/// </summary>
	public int m_iCheckTID;

	public void Read(DSDataFile pFile)
	{
		int iLinkUI;
		pFile.ReadNumber(out m_pMainID);
		pFile.ReadNumber(out m_iSubID);
		pFile.ReadNumber(out m_iMaxBuyCount);
		pFile.ReadNumber(out iLinkUI);
		pFile.ReadNumber(out m_iCheckTID);
		m_eLinkUI = (EUIName)iLinkUI;
	}
}
