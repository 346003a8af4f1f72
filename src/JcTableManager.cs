/// <summary>
/// Codes of the item and shop tables under the shop screen's names.
/// </summary>
public static class JcTableManager
{
	/// <summary>
	/// ItemBase.iItemGroup; the values are EItemGroup's.
	/// </summary>
	public enum E_ItemGroupType
	{
		ITEM_SUMMONCHARACTER = EItemGroup.EItemGroup_Character,
		ITEM_MATERIAL = EItemGroup.EItemGroup_Consumable,
		ITEM_EQUIP = EItemGroup.EItemGroup_Equipment,
		ITEM_CHARGRADEREQ = EItemGroup.EItemGroup_UpradeRequirement
	}

	/// <summary>
	/// ItemEquipData.iItemType; the values are EEquipType's.
	/// </summary>
	public enum E_EquipType
	{
		EQUIP_MAIN_WEAPON = EEquipType.EQUIP_TYPE_WEAPON,
		EQUIP_SUB = EEquipType.EQUIP_TYPE_SUBWEAPON,
		EQUIP_MAINARMOR = EEquipType.EQUIP_TYPE_ARMOR,
		EQUIP_ACCESSORY = EEquipType.EQUIP_TYPE_ACCESSORY
	}

	/// <summary>
	/// Payment currencies of a shop item as item table IDs.
	/// </summary>
	public enum E_ExcelShowType
	{
		PAY_GOLD = ITEMCATEGORY.ITEM_GOLD_TICKET,
		PAY_AZPOINT = ITEMCATEGORY.ITEM_DIAMOND_TICKET,
		PAY_ARENAPOINT = ITEMCATEGORY.ITEM_ARENA_TICKET,
		PAY_RAIDPOINT = ITEMCATEGORY.ITEM_RAID_TICKET,
		PAY_CONQUESTPOINT = ITEMCATEGORY.ITEM_CONQUEST_TICKET,
		PAY_GUILDPOINT = ITEMCATEGORY.ITEM_GUILD_POINT
	}
}
