namespace Common.Define
{
	/// <summary>
	/// Job codes of the character table (CharacterData.iJobType): 1 warrior to 5 priest.
	/// </summary>
	public static class Define
	{
		public enum Job
		{
			EJob_Warrior = 1,
			EJob_Crusader,
			EJob_Assassin,
			EJob_Sorcerer,
			EJob_Priest
		}
	}
}
