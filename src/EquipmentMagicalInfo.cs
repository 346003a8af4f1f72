/// <summary>
/// An enchant step (index) of an equipment type: three materials and the gold it costs.
/// </summary>
public class EquipmentMagicalInfo
{
	public int m_iIndex;
	public int m_iEquipmentType;
	public int m_GamePoint;
	public ITEM_BASE_DATA[] m_ReqMaterial = new ITEM_BASE_DATA[3];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iIndex);
		pFile.ReadNumber(out m_iEquipmentType);
		pFile.ReadNumber(out m_GamePoint);
		for (int i = 0; i < m_ReqMaterial.Length; ++i)
		{
			pFile.ReadNumber(out m_ReqMaterial[i].m_ItemTID);
			pFile.ReadNumber(out m_ReqMaterial[i].m_ItemCount);
		}
	}
}
