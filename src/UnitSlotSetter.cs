/// <summary>
/// Unit slot setter settings.
/// </summary>
public static class UnitSlotSetter
{
	/// <summary>
	/// Extra mode of a unit slot (UIBase.SetUnitSlot); NON is none.
	/// </summary>
	public enum eMode
	{
		NON
	}
}
