/// <summary>
/// Hero experience for one level: the level runs from iBeginExp to iNextExp and needs at least
/// rarity iReqRare.
/// </summary>
public class CharacterExpData
{
	public int iLevel;
	public int iBeginExp;
	public int iNextExp;
	public int iReqRare;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iLevel);
		pFile.ReadNumber(out iBeginExp);
		pFile.ReadNumber(out iNextExp);
		pFile.ReadNumber(out iReqRare);
	}
}
