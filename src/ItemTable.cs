/// <summary>
/// Codes of the item table.
/// </summary>
public static class ItemTable
{
	/// <summary>
	/// Price currencies as item table IDs (PriceData.GetType returns one): gold, free gem, paid
	/// gem and the social point coin.
	/// </summary>
	public static class eTYPE
	{
		public const int eTYPE_GOLD = (int)ECurrencyType.eGold;
		public const int eTYPE_DIA = (int)ECurrencyType.eCash;
		public const int eTYPE_DIA2 = (int)ECurrencyType.eCASH_OWN;
		public const int eTYPE_COIN = 2006;
	}
}
