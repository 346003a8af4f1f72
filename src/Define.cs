/// <summary>
/// Client constants.
/// </summary>
public static class Define
{
	/// <summary>
	/// Notice page shown in NoticeUI; the host points it at its file server.
	/// </summary>
	public static string NOTICE_URL = string.Empty;

	/// <summary>
	/// Battle outcome under the battle scene's name; the values are EBattleResultType's.
	/// </summary>
	public enum BATTLETYPE
	{
		BATTLETYPE_LOSE = EBattleResultType.EBattleResultType_Lose
	}
}
