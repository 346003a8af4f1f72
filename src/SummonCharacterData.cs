/// <summary>
/// What a summon skill calls up: the character template iTID, with attack, defence and HP that
/// grow with the skill level (base plus an amount per level above 1).
/// </summary>
public class SummonCharacterData
{
	public int iID;
	public int iTID;
	int[] m_iATK = new int[2];
	int[] m_iDEF = new int[2];
	int[] m_iHP = new int[2];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iTID);
		for (int i = 0; i < 2; ++i)
		{
			pFile.ReadNumber(out m_iATK[i]);
			pFile.ReadNumber(out m_iDEF[i]);
			pFile.ReadNumber(out m_iHP[i]);
		}
	}

	static int GetLevelValue(int[] aiValue, int iSkillLevel)
	{
		return aiValue[0] + aiValue[1] * System.Math.Max(0, iSkillLevel - 1);
	}

	public int GetATK(int iSkillLevel)
	{
		return GetLevelValue(m_iATK, iSkillLevel);
	}

	public int GetDEF(int iSkillLevel)
	{
		return GetLevelValue(m_iDEF, iSkillLevel);
	}

	public int GetHP(int iSkillLevel)
	{
		return GetLevelValue(m_iHP, iSkillLevel);
	}
}
