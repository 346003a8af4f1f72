/// <summary>
/// A hero or monster template. Its stats at level 1 and their growth per level come from the
/// table; ECharStat gives the order of the nine stats.
/// </summary>
public class CharacterData : ItemBase
{
	public const int STAT_COUNT = 9;

	public int iDisplayID;
	public string pResoureceFileName;
	public int iJobType;
	public int iSubJobType;
	public int iStartRare;
	public int iTear;
	public int iPlayable;
	public int iBodySize;
	public int iAttackkType;
	public int iMoveTime;
	public int[] aiSkillTID = new int[8];
	public int[] aiBaseStat = new int[STAT_COUNT];
	public int[] aiGrowStat = new int[STAT_COUNT];

	public CharacterData()
	{
		iItemGroup = 1;
	}

	public override void Read(DSDataFile pFile)
	{
		base.Read(pFile);
		pFile.ReadNumber(out iDisplayID);
		pFile.ReadString(out pResoureceFileName);
		pFile.ReadNumber(out iJobType);
		pFile.ReadNumber(out iSubJobType);
		pFile.ReadNumber(out iStartRare);
		pFile.ReadNumber(out iTear);
		pFile.ReadNumber(out iPlayable);
		pFile.ReadNumber(out iBodySize);
		pFile.ReadNumber(out iAttackkType);
		pFile.ReadNumber(out iMoveTime);
		for (int i = 0; i < aiSkillTID.Length; ++i)
			pFile.ReadNumber(out aiSkillTID[i]);
		for (int i = 0; i < STAT_COUNT; ++i)
			pFile.ReadNumber(out aiBaseStat[i]);
		for (int i = 0; i < STAT_COUNT; ++i)
			pFile.ReadNumber(out aiGrowStat[i]);
	}

	protected override int GetRare()
	{
		return iStartRare;
	}

	/// <summary>
	/// Hero icons are numbered icon * 10 + display (evolution step): icon 12, step 1 gives
	/// "unit/icon_0121". A piece (soul stone) uses the "unit/piece_" form of the same number.
	/// </summary>
	public override string GetIconFileName(bool bBig = false, bool bPiece = false, int iDisplayID = 1)
	{
		return string.Format(bPiece ? "unit/piece_{0:0000}" : "unit/icon_{0:0000}", iIconID * 10 + iDisplayID) + (bBig ? "_b" : string.Empty);
	}
}
