
/// <summary>
/// Adds no members to ShopUI, so it inherits all of its behavior from the base class.
/// </summary>
public class RaidShopUI : ShopUI  
{
	public RaidShopUI()
	{
	}
}
