/// <summary>
/// An equipment template.
/// </summary>
public class ItemEquipData : ItemBase
{
	/// <summary>
	/// Numbered from 0, so NONE is 0 and ACC is 4.
	/// </summary>
	public enum EITEMTYPE
	{
		NONE,
		WEAPON,
		ARMOR,
		HELMET,
		ACC,
	}

	public int iItemType;
	public int iRare;
	public int iReqLevel;
	public int iReqSubJob;
	public int EquipmentType;
	public int EquipmentDivision;
	public int iMoney;
	public int iUpgradeType;
	public int iUpgradeMaxLevel;
	public int iAddtiveSkill;
	public int iExpandOptionCount;
	public int[] iDefaultOptionTID = new int[3];

	public ItemEquipData()
	{
		iItemGroup = 3;
	}

	/// <summary>
	/// Columns are read in file order after the base class's four, so moving, adding or dropping a
	/// read shifts every later column of the row.
	/// </summary>
	public override void Read(DSDataFile pFile)
	{
		base.Read(pFile);
		pFile.ReadNumber(out iItemType);
		pFile.ReadNumber(out iRare);
		pFile.ReadNumber(out iReqLevel);
		pFile.ReadNumber(out iReqSubJob);
		pFile.ReadNumber(out EquipmentType);
		pFile.ReadNumber(out EquipmentDivision);
		pFile.ReadNumber(out iMoney);
		pFile.ReadNumber(out iUpgradeType);
		pFile.ReadNumber(out iUpgradeMaxLevel);
		pFile.ReadNumber(out iAddtiveSkill);
		pFile.ReadNumber(out iExpandOptionCount);
		for (int i = 0; i < iDefaultOptionTID.Length; ++i)
			pFile.ReadNumber(out iDefaultOptionTID[i]);
	}

	/// <summary>
	/// GetItemColorName picks the name colour by this value: 4 gives "4fa8ff", and values outside 0
	/// to 6 fall back to white.
	/// </summary>
	protected override int GetRare()
	{
		return iRare;
	}
}
