/// <summary>
/// Pay types of a buy check (UIManager.IsBuyCheck) as item table IDs.
/// </summary>
public static class GAME_PAY
{
	public const int eGP_GAMEPOINT = (int)ECurrencyType.eGold;
}
