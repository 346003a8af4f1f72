/// <summary>
/// The stats an equipment option can roll: ten entries, one DS row each (option, slot, then
/// the entry).
/// </summary>
public class EquipmentOptionData
{
	public const int OPTION_COUNT = 10;

	public EQUIPMENT_OPTION_PROBABILITY_DATA[] pData = new EQUIPMENT_OPTION_PROBABILITY_DATA[OPTION_COUNT];

	public void ReadSlot(DSDataFile pFile, int iSlot)
	{
		pFile.ReadNumber(out pData[iSlot].m_Type);
		pFile.ReadNumber(out pData[iSlot].m_BaseMin);
		pFile.ReadNumber(out pData[iSlot].m_BaseMax);
		pFile.ReadNumber(out pData[iSlot].m_BaseMultiple);
		pFile.ReadNumber(out pData[iSlot].m_Expand);
		pFile.ReadNumber(out pData[iSlot].m_Probability);
	}
}
