

/// <summary>
/// Groups parallel arrays of item data, icon paths, names, levels, rarity, grade, counts and flags,
/// plus one bool.
/// </summary>
public class InvenItemInfo
{
	public	ItemBase[]	pItemBase;
	public	string[]	sIconPath;
	public	string[]	sName;
	public	int[]		iLevel;
	public	int[]		iRare;
	public	int[]		iGrade;
	public	int[]		iNumber;
	public	bool[]		bInvenNew;
	public	bool[]		bCheck;
	public bool bBeforeActive;
}
