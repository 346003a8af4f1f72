namespace GameDefine
{
	/// <summary>
	/// Shop kinds; the value indexes the five-entry shop list (JCNetworkManager.m_ShopData) and is
	/// sent as the shop type byte. MAX is that count. The normal shop opened from the lobby is the
	/// lobby shop.
	/// </summary>
	public enum EShopType
	{
		EShopType_Lobby,
		EShopType_Arena,
		EShopType_Raid,
		EShopType_Conquest,
		EShopType_Guild,
		MAX,

		EShopType_Normal = EShopType_Lobby
	}
}
