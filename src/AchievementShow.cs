/// <summary>
/// Achievement step of a kind: the current step's ID and the step shown on screen.
/// </summary>
public class AchievementShow
{
	public int TID;
	public int ShowTID;
}
