
/// <summary>
/// An empty UIBase screen with only a parameterless constructor and no behaviour of its own.
/// </summary>
public class GotchaSelectUI : UIBase
{
	public GotchaSelectUI()
	{
	}
}
