
/// <summary>
/// Adds no members to ShopUI, so it inherits all of its behavior from the base class.
/// </summary>
public class ConquestShopUI : ShopUI {
	public ConquestShopUI()
	{
	}
}
