/// <summary>
/// An upgrade source: a material that raises a hero's stats when applied, or equipment exp.
/// Crafting it takes iReqItemCount of each iReqItemID.
/// </summary>
public class ItemUpgradeRequirementData : ItemBase
{
	public int iGrade;
	public int iItemMaxCount;
	public int iMoney;
	public int iEXP;
	public int iUpgradeType;
	public int[] iStatType = new int[6];
	public int[] iStatBaseValue = new int[6];
	public int[] iReqItemID = new int[6];
	public int[] iReqItemCount = new int[6];

	public ItemUpgradeRequirementData()
	{
		iItemGroup = 4;
	}

	public override void Read(DSDataFile pFile)
	{
		base.Read(pFile);
		pFile.ReadNumber(out iGrade);
		pFile.ReadNumber(out iItemMaxCount);
		pFile.ReadNumber(out iMoney);
		pFile.ReadNumber(out iEXP);
		pFile.ReadNumber(out iUpgradeType);
		for (int i = 0; i < iStatType.Length; ++i)
		{
			pFile.ReadNumber(out iStatType[i]);
			pFile.ReadNumber(out iStatBaseValue[i]);
		}
		for (int i = 0; i < iReqItemID.Length; ++i)
		{
			pFile.ReadNumber(out iReqItemID[i]);
			pFile.ReadNumber(out iReqItemCount[i]);
		}
	}

	protected override int GetRare()
	{
		return iGrade;
	}
}
