/// <summary>
/// A buff or debuff on a unit, with its remaining time and, for damage over time, the ticks dealt.
/// </summary>
public class SBuffInfo
{
	public SkillData pBuffSkill;
	public int iSkillLevel;
	public GameUnitInfo pActor;
	public float fBuffRemainTime;
	public float fBuffPlayTime;
	public int iBuffHoldingCount;
}
