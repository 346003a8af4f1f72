/// <summary>
/// A countable item: currencies, boosters, tickets, boxes. A box lists the items it gives in
/// iItems / iNums.
/// </summary>
public class ItemEtcData : ItemBase
{
	public int iItemType;
	public int iRare;
	public int iItemMaxCount;
	public int iSellGold;
	public int[] iItems = new int[3];
	public int[] iNums = new int[3];

	public ItemEtcData()
	{
		iItemGroup = 2;
	}

	public override void Read(DSDataFile pFile)
	{
		base.Read(pFile);
		pFile.ReadNumber(out iItemType);
		pFile.ReadNumber(out iRare);
		pFile.ReadNumber(out iItemMaxCount);
		pFile.ReadNumber(out iSellGold);
		for (int i = 0; i < iItems.Length; ++i)
		{
			pFile.ReadNumber(out iItems[i]);
			pFile.ReadNumber(out iNums[i]);
		}
	}

	protected override int GetRare()
	{
		return iRare;
	}
}
