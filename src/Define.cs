/// <summary>
/// Client constants.
/// </summary>
public static class Define
{
	/// <summary>
	/// Notice page shown in NoticeUI; served by the local file server.
	/// </summary>
	public const string NOTICE_URL = "http://127.0.0.1:22786/notice.html";

	/// <summary>
	/// Battle outcome under the battle scene's name; the values are EBattleResultType's.
	/// </summary>
	public enum BATTLETYPE
	{
		BATTLETYPE_WIN = EBattleResultType.EBattleResultType_Win,
		BATTLETYPE_LOSE = EBattleResultType.EBattleResultType_Lose
	}
}
