/// <summary>
/// Battle stats of a unit, 1-based as GameUnitInfo indexes them (slot stat - 1 of its arrays).
/// The nine character stats come first as ECharStat (HP 1, physical attack 2, physical
/// defence 3, magical attack 4, magical defence 5, hit 6, dodge 7, critical 8, block 9); the
/// bonus-HP shield follows.
/// </summary>
public static class ServiceStatData
{
	public const int STAT_FORM_PHYSICALDAMAGE = (int)ECharStat.PATK;
	public const int STAT_FORM_PHYSICALDEF = (int)ECharStat.PDEF;
	public const int STAT_FORM_MAGICALDAMAGE = (int)ECharStat.MATK;
	public const int STAT_FORM_MAGICALDEF = (int)ECharStat.MDEF;
	public const int STAT_FAKE_HP = (int)ECharStat.MAX;
	public const int STAT_ARRAY_CNT = STAT_FAKE_HP;
}
