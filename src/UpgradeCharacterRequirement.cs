/// <summary>
/// The six upgrade sources a hero class applies at each grade, and the hero level each needs:
/// [grade - 1, slot]. One DS row holds one grade.
/// </summary>
public class UpgradeCharacterRequirement
{
	// grades 1 to 21, as the hero list (UnitListPanel) and the grade names (CharacterEnhanceUI) go
	public const int MAX_GRADE = 21;
	public const int SLOT_COUNT = 6;

	public int iSubJobType;
	public int[,] m_iItems = new int[MAX_GRADE, SLOT_COUNT];
	public int[,] m_ReqLevel = new int[MAX_GRADE, SLOT_COUNT];

	/// <summary>
	/// Reads one row (class, grade, six item and level pairs) into this record's grade.
	/// </summary>
	public void ReadGrade(DSDataFile pFile, int iGrade)
	{
		for (int i = 0; i < SLOT_COUNT; ++i)
		{
			pFile.ReadNumber(out m_iItems[iGrade - 1, i]);
			pFile.ReadNumber(out m_ReqLevel[iGrade - 1, i]);
		}
	}
}
