/// <summary>
/// When a limited offer's sale ends (ticks) and whether that time is shown.
/// </summary>
public class LimitSeasonData
{
	public bool bView;
	public long i64RemineTime;
}
