/// <summary>
/// A limited bundle: up to four offers of one group sold together.
/// </summary>
public class LimitMonthItem
{
	public const int MAX_ITEM = 4;

	public int iItemCount;
	public LimitItemInfo[] pMonthItem = new LimitItemInfo[MAX_ITEM];
}
