/// <summary>
/// A skill. Values that grow with the skill level are a base plus an amount per level above 1.
/// Times are in milliseconds, rates in ten-thousandths, distances in hundredths.
/// </summary>
public class SkillData
{
	/// <summary>
	/// Read fills iID through pTargetEffectName in this declared order, so a new table column must
	/// be read at its matching place or every later field shifts.
	/// </summary>
	public int iID;
	public string pSkillName;
	public string pSkillDesc;
	public int iIconID;
	/// <summary>
	/// Every byte field comes from ReadByte, so a table value of 300 is stored as 44.
	/// </summary>
	public byte bySkillType;
	public byte byAbnormalType;
	public byte byUseType;
	public byte byIdentityType;
	public byte byTriggerType;
	public byte byMoveFlag;
	public byte bySeachType;
	public byte byisBuff;
	public byte bySkillAnimationID;
	public byte byBuffEffectPosition;
	public byte byHitEffectPosition;
	public byte byEffectType;
	public byte byCameraShake;
	public int iUseForcePoint;
	public int iUseRagePoint;
	public int iUseHP;
	public int iCoolingTime;
	public int iCastingTime;
	public int iAnimationTime;
	public int iDelayTime;
	public int iUseDistance;
	public int iMaxTarget;
	public int iIsLoop;
	public int iLoopCount;
	public int iHoldingCount;
	public int iLinkSkillTID;
	public int iFamilyID;
	public int iBaseLevel;
	public int iMaxLevel;
	public int iSkillAdditionalTID;
	public string pHitEffectName;
	public string pBuffEffectName;
	public string pProjectileName;
	public string pTargetEffectName;
	/// <summary>
	/// Seconds a projectile flies (milliseconds in the table).
	/// </summary>
	public float fProjectileMoveTime;

	// Base value and growth per level.
	int[] m_iActionBaseParam = new int[2];
	int[] m_iActionBaseParam2 = new int[2];
	int[] m_iHoldingTime = new int[2];
	int[] m_iUseRate = new int[2];
	int[] m_iActionPlayRate = new int[2];
	int[] m_iUseRange = new int[2];

	/// <summary>
	/// Set while loading a summon skill's effects (LoadingScene, PhaseModelLoad).
	/// </summary>
	public CharacterData pSummonChar;
	/// <summary>
	/// Read leaves both summon fields untouched; they stay null until something else sets them.
	/// </summary>
	public SummonCharacterData pSummonData;

	/// <summary>
	/// Reads the next column as an int and keeps only its low eight bits, with no range check.
	/// </summary>
	static byte ReadByte(DSDataFile pFile)
	{
		int iValue;
		pFile.ReadNumber(out iValue);
		return (byte)iValue;
	}

	/// <summary>
	/// Slot 0 gets the base and slot 1 the growth from two consecutive columns; each level array is
	/// created with exactly two slots.
	/// </summary>
	static void ReadLevelValue(DSDataFile pFile, int[] aiValue)
	{
		pFile.ReadNumber(out aiValue[0]);
		pFile.ReadNumber(out aiValue[1]);
	}

	/// <summary>
	/// Column order: id, name, description, icon, thirteen byte flags, seventeen numbers, four
	/// effect names, the projectile time, then six base-and-growth pairs.
	/// </summary>
	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadString(out pSkillName);
		pFile.ReadString(out pSkillDesc);
		pFile.ReadNumber(out iIconID);
		bySkillType = ReadByte(pFile);
		byAbnormalType = ReadByte(pFile);
		byUseType = ReadByte(pFile);
		byIdentityType = ReadByte(pFile);
		byTriggerType = ReadByte(pFile);
		byMoveFlag = ReadByte(pFile);
		bySeachType = ReadByte(pFile);
		byisBuff = ReadByte(pFile);
		bySkillAnimationID = ReadByte(pFile);
		byBuffEffectPosition = ReadByte(pFile);
		byHitEffectPosition = ReadByte(pFile);
		byEffectType = ReadByte(pFile);
		byCameraShake = ReadByte(pFile);
		pFile.ReadNumber(out iUseForcePoint);
		pFile.ReadNumber(out iUseRagePoint);
		pFile.ReadNumber(out iUseHP);
		pFile.ReadNumber(out iCoolingTime);
		pFile.ReadNumber(out iCastingTime);
		pFile.ReadNumber(out iAnimationTime);
		pFile.ReadNumber(out iDelayTime);
		pFile.ReadNumber(out iUseDistance);
		pFile.ReadNumber(out iMaxTarget);
		pFile.ReadNumber(out iIsLoop);
		pFile.ReadNumber(out iLoopCount);
		pFile.ReadNumber(out iHoldingCount);
		pFile.ReadNumber(out iLinkSkillTID);
		pFile.ReadNumber(out iFamilyID);
		pFile.ReadNumber(out iBaseLevel);
		pFile.ReadNumber(out iMaxLevel);
		pFile.ReadNumber(out iSkillAdditionalTID);
		pFile.ReadString(out pHitEffectName);
		pFile.ReadString(out pBuffEffectName);
		pFile.ReadString(out pProjectileName);
		pFile.ReadString(out pTargetEffectName);
		int iMoveTime;
		pFile.ReadNumber(out iMoveTime);
		// A value of 250 in the table gives 0.25 seconds.
		fProjectileMoveTime = iMoveTime * 0.001f;
		ReadLevelValue(pFile, m_iActionBaseParam);
		ReadLevelValue(pFile, m_iActionBaseParam2);
		ReadLevelValue(pFile, m_iHoldingTime);
		ReadLevelValue(pFile, m_iUseRate);
		ReadLevelValue(pFile, m_iActionPlayRate);
		ReadLevelValue(pFile, m_iUseRange);
	}

	/// <summary>
	/// Level 0 and 1 both give the base value.
	/// </summary>
	static int GetLevelValue(int[] aiValue, int iLevel)
	{
		// Base 500 and growth 50 at level 4 give 500 + 50 * 3 = 650; any level of 1 or below adds
		// no growth.
		return aiValue[0] + aiValue[1] * System.Math.Max(0, iLevel - 1);
	}

	/// <summary>
	/// The table's unit is kept; the tooltip divides by 100 to show a percent with two decimals.
	/// </summary>
	public float GetActionBaseParam(int iLevel)
	{
		return GetLevelValue(m_iActionBaseParam, iLevel);
	}

	/// <summary>
	/// Uses the enum's numeric value as the level.
	/// </summary>
	public float GetActionBaseParam(eSkillParam eLevel)
	{
		return GetActionBaseParam((int)eLevel);
	}

	public float GetActionBaseParam2(int iLevel)
	{
		return GetLevelValue(m_iActionBaseParam2, iLevel);
	}

	/// <summary>
	/// Kept in the table's milliseconds; nothing converts it to seconds here.
	/// </summary>
	public int GetHoldingTime(int iLevel)
	{
		return GetLevelValue(m_iHoldingTime, iLevel);
	}

	/// <summary>
	/// Like the other getters, an integer base plus growth, left unscaled.
	/// </summary>
	public int GetUseRate(int iLevel)
	{
		return GetLevelValue(m_iUseRate, iLevel);
	}

	public int GetActionPlayRate(int iLevel)
	{
		return GetLevelValue(m_iActionPlayRate, iLevel);
	}

	/// <summary>
	/// Returned as a float, though the sum is built in int, so it is always a whole number.
	/// </summary>
	public float GetUseRange(int iLevel)
	{
		return GetLevelValue(m_iUseRange, iLevel);
	}
}
