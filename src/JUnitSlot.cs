/// <summary>
/// Unit slot display settings.
/// </summary>
public static class JUnitSlot
{
	/// <summary>
	/// What a unit slot shows beside the unit (UIBase.SetUnitSlot).
	/// </summary>
	public enum Value
	{
		USE_SELECT
	}
}
