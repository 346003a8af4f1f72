/// <summary>
/// Codes of the skill table (SkillData bySkillType, byUseType, bySeachType, byAbnormalType,
/// byisBuff, byIdentityType) and battle constants. The numbers are the data's: the skill table is
/// written with them, and other enums that name the same fields (ESkillType, SKILL_USE_TYPE,
/// SKILL_ABNORMAL_TYPE, DAMAGE_TYPE) take their values from here.
/// </summary>
public static class DataDefine
{
	/// <summary>
	/// Degrees to radians, for the Mathf.Cos/Sin moves on the battle plane.
	/// </summary>
	public const float DegToRad = 0.0174532924f;
	/// <summary>
	/// Rates, shares and chances are in units of 1/10000 (a rate of 2500 is 25%).
	/// </summary>
	public const int PROBABILITY_BASE = 10000;

	/// <summary>
	/// bySkillType as the battle code also tests it by number: 1 the normal attack, 3 the
	/// summoner's skill, 5 and 6 the passives that can act without an actor.
	/// </summary>
	public const int SkillType_Attack = 1;
	public const int SkillType_Rank = 2;
	public const int SkillType_Commander = 3;
	public const int SkillType_Phase = 4;
	public const int SkillType_Continuous = 5;
	public const int SkillType_Trap = 6;

	/// <summary>
	/// byUseType, likewise tested by number: 0 chains as a link skill, 2 turns to the target
	/// unit, 3 and 5 to a point, 4 faces the other side.
	/// </summary>
	public const int SkillUseType_No = 0;
	public const int SkillUseType_MeTarget = 1;
	public const int SkillUseType_Article = 2;
	public const int SkillUseType_TargetArea = 3;
	public const int SkillUseType_Direction = 4;
	public const int SkillUseType_Object = 5;
	public const int SkillUseType_ObjectFixed = 6;
	public const int SkillUseType_TargetAreaFixed = 7;
	public const int SkillUseType_Scope = 8;

	public const int SkillSeachType_Nearest = 0;
	public const int SkillSeachType_Seek = 1;
	public const int SkillSeachType_HighAggravation = 2;
	public const int SkillSeachType_Debuff = 3;
	public const int SkillSeachType_Buff = 4;
	public const int SkillSeachType_Dead = 5;
	public const int SkillSeachType_All = 6;
	public const int SkillSeachType_Assignment = 7;

	public const int SkillIsBuff_False = 0;
	public const int SkillIsBuff_True = 1;

	/// <summary>
	/// byIdentityType 1 is a skill aimed at friends (GameUnitInfo tests "== 1"); 2 at enemies.
	/// </summary>
	public const int IdentityType_Enemy = 2;

	public const int DamageType_None = 0;
	public const int DamageType_Physical = 1;
	public const int DamageType_Magic = 2;
	public const int DamageType_Penalty = 3;

	/// <summary>
	/// Hit kinds of a damage roll; 0 is an ordinary hit.
	/// </summary>
	public const int DAMAGETYPE_CRITICAL = 1;
	public const int DAMAGETYPE_MISS = 2;

	/// <summary>
	/// byAbnormalType codes. Real (1) is plain physical damage and 2 plain magical damage, which
	/// GameUnitInfo.PlayDmg writes as a bare 2; the named effects follow from 3. The codes the
	/// battle code tests as bare numbers (7-19, 38, 39, 51, 64-76, 84-94, 153) are left to those
	/// tests and skipped here.
	/// </summary>
	public const int AbnormalType_Real = 1;
	public const int AbnormalType_Dreki_Ripping_Bite_Attack = 3;
	public const int AbnormalType_STurn = 4;
	public const int AbnormalType_Shock = 5;
	public const int AbnormalType_Freeze = 6;
	public const int AbnormalType_Stone = 20;
	public const int AbnormalType_Silent = 21;
	public const int AbnormalType_Airborne = 22;
	public const int AbnormalType_Cantmove = 23;
	public const int AbnormalType_KnockBack = 24;
	public const int AbnormalType_Charm = 25;
	public const int AbnormalType_Panic = 26;
	public const int AbnormalType_Bleeding = 27;
	public const int AbnormalType_Burn = 28;
	public const int AbnormalType_Poison = 29;
	public const int AbnormalType_Suppression = 30;
	public const int AbnormalType_Jeck = 31;
	public const int AbnormalType_DeBuff_Immune = 32;
	public const int AbnormalType_CantUseSkill = 33;
	public const int AbnormalType_BuffRemove = 34;
	public const int AbnormalType_DebuffRemove = 35;
	public const int AbnormalType_Revival = 36;
	public const int AbnormalType_Rank = 37;
	public const int AbnormalType_RageAddForce = 40;
	public const int AbnormalType_RageAddRage = 41;
	public const int AbnormalType_RageAddTime = 42;
	public const int AbnormalType_RageForceSteal = 43;
	public const int AbnormalType_RageRageSteal = 44;
	public const int AbnormalType_RageTimeSteal = 45;
	public const int AbnormalType_RageVampire = 46;
	public const int AbnormalType_Dead = 47;
	public const int AbnormalType_True_Damage = 48;
	public const int AbnormalType_WaveSlotPlayPassiveSkill = 49;
	public const int AbnormalType_RankOveridden = 50;
	public const int AbnormalType_Exception = 52;
	public const int AbnormalType_GeneralSkillUnable = 53;
	public const int AbnormalType_Physics_Barrier = 54;
	public const int AbnormalType_Magic_Barrier = 55;
	public const int AbnormalType_Total_Barrier = 56;
	public const int AbnormalType_Aggroscale_Increase = 57;
	public const int AbnormalType_Hiding = 58;
	public const int AbnormalType_PenaltyDoT_Change = 59;
	public const int AbnormalType_Physics_Barrier_Removal = 60;
	public const int AbnormalType_Magic_Barrier_Removal = 61;
	public const int AbnormalType_Barrier_Removal = 62;
	public const int AbnormalType_Stun_Immune = 63;
	public const int AbnormalType_Shock_Immune = 77;
	public const int AbnormalType_Freeze_Immune = 78;
	public const int AbnormalType_Bleeding_Immune = 79;
	public const int AbnormalType_Burn_Immune = 80;
	public const int AbnormalType_Poison_Immune = 81;
	public const int AbnormalType_Silent_Immune = 82;
	public const int AbnormalType_Stone_Immune = 83;
	public const int AbnormalType_Charm_Immune = 95;
	public const int AbnormalType_Panic_Immune = 96;
	public const int AbnormalType_Aibone_Immune = 97;
	public const int AbnormalType_KnockBack_Immune = 98;
	public const int AbnormalType_Juck_Immune = 99;
	public const int AbnormalType_Exception_Immune = 100;
	public const int AbnormalType_Attackmove = 101;
	public const int AbnormalType_Prevent_Suppression = 102;
	public const int AbnormalType_GeneralSkillUnable_Immune = 103;
	public const int AbnormalType_Siese_AssasinRole = 104;
	public const int AbnormalType_Siese_SniperRole = 105;
	public const int AbnormalType_PenaltyDoT_NonDamage = 106;
	public const int AbnormalType_AggroScale_Change = 107;
	public const int AbnormalType_Skill_Cooltime_Decrease = 108;
	public const int AbnormalType_Rage_Gage_Increase = 109;
	public const int AbnormalType_Power_Gage_Increase = 110;
	public const int AbnormalType_DamageBlood_HealingRobot = 111;
	public const int AbnormalType_DamageBlood_PhysicalDamage = 112;
	public const int AbnormalType_DamageBlood_MagicalDamage = 113;
	public const int AbnormalType_DamageBlood_Allround = 114;
	public const int AbnormalType_Hp_DamageBlood_Allround = 115;
	public const int AbnormalType_DefencePower_DamageBlood_Allround = 116;
	public const int AbnormalType_Recovery = 117;
	public const int AbnormalType_Barrier = 118;
}
