/// <summary>
/// Animation clips of a model, in the order of GameModelDraw.PlayAniNames: the name lookup walks
/// 24 names and casts the index, so eAni_Max is 24. A skill's bySkillAnimationID (1 to 3) is added
/// to Attack1, Skill1 or Skill1Ready, so each of those runs of three is consecutive, and callers
/// test Attack1..Skill1_3 and Skill1Ready..Skill1_3 as ranges.
/// </summary>
public enum eAniType
{
	eAni_AttackIdle,
	eAni_Idle1,
	eAni_Idle2,
	eAni_Idle3,
	eAni_Walk,
	eAni_Appearance,
	eAni_Victory,
	eAni_Damage1,
	eAni_Damage2,
	eAni_Die,
	eAni_Attack1,
	eAni_Attack2,
	eAni_Attack3,
	eAni_Skill1Ready,
	eAni_Skill1Ready2,
	eAni_Skill1Ready3,
	eAni_Skill1,
	eAni_Skill1_2,
	eAni_Skill1_3,
	eAni_Skill2,
	eAni_Skill3,
	eAni_Skill4,
	eAni_Casting,
	eAni_Attack,
	eAni_Max,

	// Count and "no animation" under the names the callers use.
	eAniType_MAX = eAni_Max,
	eAni_End = eAni_Max,
	eAni_None = eAni_Max
}
