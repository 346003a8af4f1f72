/// <summary>
/// Gold paid for dismantling equipment of a rarity and required level.
/// </summary>
public class EquipmentDismantleInfo
{
	public int m_iRare;
	public int m_iReqLevel;
	public int m_GamePoint;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iRare);
		pFile.ReadNumber(out m_iReqLevel);
		pFile.ReadNumber(out m_GamePoint);
	}
}
