/// <summary>
/// Item table IDs of the enhancement materials that SortMaterial always lists first.
/// </summary>
public enum ItemMaterial_Index
{
	Sword_Slot = 2017,
	Bow_Slot = 2018,
	Magic_Slot = 2019,
	Staff_Slot = 2020,
	Shield_Slot = 2021,
	Togget_Hammer_Normal_EXP = 7306,
	Togget_Hammer_Hero_EXP = 7307,
	Togget_Hammer_Mystery_EXP = 7308,
	Togget_Hammer_More_EXP = 7309,
	Togget_Hammer_Legend_EXP = 7310,
	Togget_Hammer_Myth_EXP = 7311,
	Dwarf_Gold_EXP = 7312,
	Dwarf_Gem_EXP = 7313
}
