/// <summary>
/// One reward tier of a raid (RaidReward table): a rank or damage range [iMin, iMax] and the two
/// rewards (item ID and amount) it gives.
/// </summary>
public class RaidReward
{
	public ERaidRewardType eRankType;
	public int iMin;
	public int iMax;
	public int[] iRewardType = new int[2];
	public int[] iRewardAmount = new int[2];
}
