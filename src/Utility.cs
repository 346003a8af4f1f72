/// <summary>
/// Shared client settings.
/// </summary>
public static class Utility
{
	/// <summary>
	/// The package argument of PackagePopupUI.ShowUI when the top bar opens it: no package
	/// preselected.
	/// </summary>
	public static class PackageShowType
	{
		public const int ALL_BG_TIMMING = 0;
	}
}
