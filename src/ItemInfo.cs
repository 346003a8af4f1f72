
/// <summary>
/// Plain data holder of parallel arrays, one entry per slot position, plus a single bBeforeActive
/// flag that applies to the whole holder.
/// </summary>
public class ItemInfo
{
	public ItemBase[]	pItemBase;
	public string[]		sIconPath;
	public string[]		sName;
	public int[]		iButtonType;
	public int[]		iLevel;
	public int[]		iRare;	
	public int[]		iGrade;
	public int[]		iNumber;
	public bool[]		bLevel;
	public bool[]		bClass;
	public bool			bBeforeActive;
	public bool[]		bSummonCharater;
}
