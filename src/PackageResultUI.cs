
/// <summary>
/// Empty AcceptAllUI subclass that LimitedEdition fills with purchased rewards.
/// </summary>
public class PackageResultUI : AcceptAllUI
{
	public PackageResultUI()
	{
	}
}
