/// <summary>
/// Holds one character's level, experience, grade, rarity, skills, equipment and play-slot bytes.
/// The two helpers read a play slot by enum index.
/// </summary>
public class JCItemCharacter
{
	public int m_TID;

	public byte m_Level;

	public int m_EXP;

	public byte m_Grade;

	public byte m_Rare;

	public byte[] m_PlaySlot = new byte[60];

	public byte[] m_SkillLevel = new byte[8];

	public byte m_ConquestHP;

	public byte m_ConquestSP;

	public byte[] m_Requirement = new byte[6];

	public DB_EQUIPMENT_DATA[] m_Equipment = new DB_EQUIPMENT_DATA[4];

	public int m_CostumeTID;

	public int iBeforeExp;

	public int iNextExp;

    /// <summary>
    /// The enum value indexes the 60-byte slot array, and any nonzero byte counts as occupied.
    /// </summary>
    public bool IsSlotUnit(EPlaySlotType eType)
    {
        if (this.m_PlaySlot[(int)eType] == 0)
        {
            return false;
        }

        return true;
    }

	public int GetSlotUnitNumber(EPlaySlotType eType)
	{
		// Returns the raw slot byte, from 0 to 255, with 0 meaning empty.
		return (int)this.m_PlaySlot[(int)eType];
	}
}
