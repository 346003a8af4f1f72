/// <summary>
/// Price currencies of the explore search as item table IDs: the free gem and the paid (cash)
/// gem.
/// </summary>
public static class ItemPurchaseUI
{
	public const int UNITED_GEM = (int)ECurrencyType.eCash;
	public const int UNITED_CASH = (int)ECurrencyType.eCASH_OWN;
}
