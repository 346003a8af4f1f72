/// <summary>
/// Battle tuning: rage and force points gained per hit, aggro decay, helper time and effect
/// timing (times in milliseconds, rates in thousandths in the table), and the buff effects
/// played per GameUnitInfo.BuffType plus the three reflections.
/// </summary>
public class ClientConfig
{
	/// <summary>
	/// Each buff constant is its GameUnitInfo.BuffType value as an int, so it can index
	/// m_BuffEffectID directly for that buff.
	/// </summary>
	public const int BLOOD_BUFF = (int)GameUnitInfo.BuffType.BLOOD_BUFF;
	public const int PDMGIMU_BUFF = (int)GameUnitInfo.BuffType.PDMGIMU_BUFF;
	public const int MDMGIMU_BUFF = (int)GameUnitInfo.BuffType.MDMGIMU_BUFF;
	public const int DMGIMU_BUFF = (int)GameUnitInfo.BuffType.DMGIMU_BUFF;
	public const int MESIMU_BUFF = (int)GameUnitInfo.BuffType.MESIMU_BUFF;
	public const int STURNIMMU_BUFF = (int)GameUnitInfo.BuffType.STURNIMMU_BUFF;
	public const int SHOCKIMMU_BUFF = (int)GameUnitInfo.BuffType.SHOCKIMMU_BUFF;
	public const int FREEZEIMMU_BUFF = (int)GameUnitInfo.BuffType.FREEZEIMMU_BUFF;
	public const int BLEEDINGIMMU_BUFF = (int)GameUnitInfo.BuffType.BLEEDINGIMMU_BUFF;
	public const int BURNIMMU_BUFF = (int)GameUnitInfo.BuffType.BURNIMMU_BUFF;
	public const int POISONIMMU_BUFF = (int)GameUnitInfo.BuffType.POISONIMMU_BUFF;
	public const int SILENTIMMU_BUFF = (int)GameUnitInfo.BuffType.SILENTIMMU_BUFF;
	public const int STONEIMMU_BUFF = (int)GameUnitInfo.BuffType.STONEIMMU_BUFF;
	public const int BARRIERPHYSICAL_BUFF = (int)GameUnitInfo.BuffType.BARRIERPHYSICAL_BUFF;
	public const int BARRIERMAGICAL_BUFF = (int)GameUnitInfo.BuffType.BARRIERMAGICAL_BUFF;
	public const int BARRIERALL_BUFF = (int)GameUnitInfo.BuffType.BARRIERALL_BUFF;
	/// <summary>
	/// The three reflections take the indices just past the enum: ALL_REFLECTION is MAX_COUNT,
	/// physical and magic follow it, and BUFF_EFFECT_COUNT is MAX_COUNT plus three. For example,
	/// with MAX_COUNT at 20 the reflections sit at 20, 21 and 22, and the array holds 23 entries.
	/// </summary>
	public const int ALL_REFLECTION = (int)GameUnitInfo.BuffType.MAX_COUNT;
	public const int PHYSIC_REFLECTION = ALL_REFLECTION + 1;
	public const int MAGIC_REFLECTION = ALL_REFLECTION + 2;
	public const int BUFF_EFFECT_COUNT = ALL_REFLECTION + 3;

	public int m_iForceAttackPoint;
	public int m_iForceCriticalAttackPoint;
	public int m_iForceDeadPoint;
	public int m_iRageAttackPoint;
	public int m_iRageHitPoint;
	public int m_iRageCriticalHitPoint;
	public int m_iRageSkillHitPoint;
	public int m_iRageDeadPoint;
	public int m_iAggravationSubValue;
	public float m_fAggravationCheckTime;
	public float m_fFriendUnitRemainTime;
	public float m_fDragEff_TimeRate;
	/// <summary>
	/// Sized to BUFF_EFFECT_COUNT so every buff and reflection index fits; Read leaves it
	/// untouched, so its entries start as null.
	/// </summary>
	public string[] m_BuffEffectID = new string[BUFF_EFFECT_COUNT];

	/// <summary>
	/// Reads the columns in a fixed order that must match the table's layout; a shifted column
	/// lands in the wrong field.
	/// </summary>
	public void Read(DSDataFile pFile)
	{
		int iCheckTime, iRemainTime, iTimeRate;
		pFile.ReadNumber(out m_iForceAttackPoint);
		pFile.ReadNumber(out m_iForceCriticalAttackPoint);
		pFile.ReadNumber(out m_iForceDeadPoint);
		pFile.ReadNumber(out m_iRageAttackPoint);
		pFile.ReadNumber(out m_iRageHitPoint);
		pFile.ReadNumber(out m_iRageCriticalHitPoint);
		pFile.ReadNumber(out m_iRageSkillHitPoint);
		pFile.ReadNumber(out m_iRageDeadPoint);
		pFile.ReadNumber(out m_iAggravationSubValue);
		pFile.ReadNumber(out iCheckTime);
		pFile.ReadNumber(out iRemainTime);
		pFile.ReadNumber(out iTimeRate);
		// The times and the rate are stored in the table as whole thousandths and scaled here:
		// 1500 becomes 1.5 seconds, and a rate of 250 becomes 0.25.
		m_fAggravationCheckTime = iCheckTime * 0.001f;
		m_fFriendUnitRemainTime = iRemainTime * 0.001f;
		m_fDragEff_TimeRate = iTimeRate * 0.001f;
	}
}
