/// <summary>
/// A limited offer as the limited-edition screen shows it: the offer, its remaining time, whether
/// it has been viewed, and its loaded banner.
/// </summary>
public class LimitItemData
{
	public LimitItemInfo pData;
	public LimitSeasonData pRemineTime;
	public bool m_bView0;
	public UITextureInfo pTexInfo;
}
