/// <summary>
/// Name plate over a hero model: level, name and rarity stars. Hidden for m_iActvieCount frames
/// after the model appears, until its place is known.
/// </summary>
public class ChUIUnitInfo
{
	public UILabel m_pLVLabel = null;
	public UILabel m_pNameLabel = null;
	public UISprite m_pClassImg = null;
	public int m_iActvieCount = 0;
}
