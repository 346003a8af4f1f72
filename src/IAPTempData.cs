
/// <summary>
/// Plain data holder pairing an integer TID with a product ID string.
/// </summary>
public class IAPTempData
{
	public int TID;
	public string productID;
}
