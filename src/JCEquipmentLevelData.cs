/// <summary>
/// Equipment experience needed to pass one upgrade level.
/// </summary>
public class JCEquipmentLevelData
{
	public int m_iLevel;
	public int m_iEXPMax;

	public JCEquipmentLevelData(int iLevel)
	{
		m_iLevel = iLevel;
	}
}
