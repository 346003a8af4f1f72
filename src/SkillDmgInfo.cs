/// <summary>
/// One use of a skill: the caster, the aimed unit or point, and per target slot (up to ten) the
/// target, its damage, its hit type and whether its first strike is still to come.
/// </summary>
public class SkillDmgInfo
{
	public const int MAXTARGET = 10;

	public SkillData pSkill;
	public int iSkillLevel;
	public GameUnitInfo pActor;
	public int SkillTarget;
	public float SkillTargetX;
	public float SkillTargetZ;

	public int iTargetCount;
	public int[] iTargetIDs = new int[MAXTARGET];
	public int[] iTargetDmgs = new int[MAXTARGET];
	public byte[] byTargetDmgTypes = new byte[MAXTARGET];
	public bool[] bFirstStrike = new bool[MAXTARGET];

	public void DataCopy(SkillDmgInfo pInfo)
	{
		if (pInfo == null)
			return;

		pSkill = pInfo.pSkill;
		iSkillLevel = pInfo.iSkillLevel;
		pActor = pInfo.pActor;
		SkillTarget = pInfo.SkillTarget;
		SkillTargetX = pInfo.SkillTargetX;
		SkillTargetZ = pInfo.SkillTargetZ;
		iTargetCount = pInfo.iTargetCount;

		for (int i = 0; i < MAXTARGET; i++)
		{
			iTargetIDs[i] = pInfo.iTargetIDs[i];
			iTargetDmgs[i] = pInfo.iTargetDmgs[i];
			byTargetDmgTypes[i] = pInfo.byTargetDmgTypes[i];
			bFirstStrike[i] = pInfo.bFirstStrike[i];
		}
	}
}
