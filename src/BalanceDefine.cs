/// <summary>
/// Balance codes of the character table.
/// </summary>
public static class BalanceDefine
{
	/// <summary>
	/// CharacterData.iJobType; the same codes as Common.Define.Define.Job.
	/// </summary>
	public enum eJobType
	{
		eJobType_Warrior = Common.Define.Define.Job.EJob_Warrior,
		eJobType_Crusader = Common.Define.Define.Job.EJob_Crusader,
		eJobType_Assassin = Common.Define.Define.Job.EJob_Assassin,
		eJobType_Sorcerer = Common.Define.Define.Job.EJob_Sorcerer,
		eJobType_Priest = Common.Define.Define.Job.EJob_Priest
	}
}
