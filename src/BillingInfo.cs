/// <summary>
/// A priced action: a real-money product (m_ProductID set) or a purchase with an in-game
/// currency (m_PriceItemID). Rows of one action type are indexed by m_iActionIndex.
/// </summary>
public class BillingInfo
{
	public const int CONTAIN_COUNT = 6;

	public int m_TID;
	public EUserActionType m_eActionType;
	public int m_iActionIndex;
	public byte m_MarketID;
	public string m_ProductID;
	public string m_Name;
	public string m_NameID;
	public int m_PriceItemID;
	public int m_PriceValue;
	/// <summary>The price paid when too little of the first is held (0: none).</summary>
	public int m_PriceItemID2;
	public int m_PriceValue2;
	public string m_PriceString;
	public int m_DisplayID;
	public int m_VIPEXP;
	public byte m_byViewType;
	public int m_iPer;
	public int m_SendMail;
	public string m_pBackTextureID;
	public int m_iMinLevel;
	public int m_iMaxLevel;
	public ITEM_BASE_DATA[] m_ContainItem = new ITEM_BASE_DATA[CONTAIN_COUNT];
	public string[] m_ItemSpriteName = new string[CONTAIN_COUNT];
	/// <summary>
	/// Purchase limit and group of the offer (main group 0 and buy count 0 for an unlimited one).
	/// </summary>
	public LimitItemInfo m_pLimitData;

	public void Read(DSDataFile pFile)
	{
		int iValue;
		pFile.ReadNumber(out m_TID);
		pFile.ReadNumber(out iValue);
		m_eActionType = (EUserActionType)iValue;
		pFile.ReadNumber(out m_iActionIndex);
		pFile.ReadNumber(out iValue);
		m_MarketID = (byte)iValue;
		pFile.ReadString(out m_ProductID);
		pFile.ReadString(out m_Name);
		pFile.ReadString(out m_NameID);
		pFile.ReadNumber(out m_PriceItemID);
		pFile.ReadNumber(out m_PriceValue);
		pFile.ReadNumber(out m_PriceItemID2);
		pFile.ReadNumber(out m_PriceValue2);
		pFile.ReadString(out m_PriceString);
		pFile.ReadNumber(out m_DisplayID);
		pFile.ReadNumber(out m_VIPEXP);
		pFile.ReadNumber(out iValue);
		m_byViewType = (byte)iValue;
		pFile.ReadNumber(out m_iPer);
		pFile.ReadNumber(out m_SendMail);
		pFile.ReadString(out m_pBackTextureID);
		pFile.ReadNumber(out m_iMinLevel);
		pFile.ReadNumber(out m_iMaxLevel);
		for (int i = 0; i < CONTAIN_COUNT; ++i)
		{
			pFile.ReadNumber(out m_ContainItem[i].m_ItemTID);
			pFile.ReadNumber(out m_ContainItem[i].m_ItemCount);
			pFile.ReadString(out m_ItemSpriteName[i]);
		}
	}
}
