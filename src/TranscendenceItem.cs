/// <summary>
/// One transcendence step: equipment of grade iEquipItemGrade reaches level iGrade with
/// iRequiredItemCount of iRequiredItem and gold. Rates are in ten-thousandths.
/// </summary>
public class TranscendenceItem
{
	public int iID;
	public int iGrade;
	public int iEquipItemGrade;
	public int iRequiredItem;
	public int iRequiredItemCount;
	public int iRateOfSuccess;
	public int iProbaiity;
	public int iGoldAmmount;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iGrade);
		pFile.ReadNumber(out iEquipItemGrade);
		pFile.ReadNumber(out iRequiredItem);
		pFile.ReadNumber(out iRequiredItemCount);
		pFile.ReadNumber(out iRateOfSuccess);
		pFile.ReadNumber(out iProbaiity);
		pFile.ReadNumber(out iGoldAmmount);
	}
}
