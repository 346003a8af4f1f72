/// <summary>
/// Top-bar point slots (AllBGUI.ChangePoint) under the reward names.
/// </summary>
public static class E_Reward_Type
{
	public const int E_Reward_Type_Energy = (int)AllBGUI.ePointType.PLAYCOIN;
}
