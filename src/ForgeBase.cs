/// <summary>
/// The forge step of an equipment item (iID) at its upgrade cap: the item it needs, and the two
/// ways to fill the gauge (gold and material).
/// </summary>
public class ForgeBase
{
	public int iID;
	public int iUpgradeItem;
	public int iUpgradeCount;
	public int iRequiredMaterial1;
	public int iRequiredMaterialCount1;
	public int iRequiredGuage1;
	public int iPayGoldAmount1;
	public int iRequiredMaterial2;
	public int iRequiredMaterialCount2;
	public int iRequiredGuage2;
	public int iPayGoldAmount2;
	public string InfoDesc;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iUpgradeItem);
		pFile.ReadNumber(out iUpgradeCount);
		pFile.ReadNumber(out iRequiredMaterial1);
		pFile.ReadNumber(out iRequiredMaterialCount1);
		pFile.ReadNumber(out iRequiredGuage1);
		pFile.ReadNumber(out iPayGoldAmount1);
		pFile.ReadNumber(out iRequiredMaterial2);
		pFile.ReadNumber(out iRequiredMaterialCount2);
		pFile.ReadNumber(out iRequiredGuage2);
		pFile.ReadNumber(out iPayGoldAmount2);
		pFile.ReadString(out InfoDesc);
	}
}
