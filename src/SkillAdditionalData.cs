/// <summary>
/// Extra motion values of a skill (airborne time and height) and the skill it sets off.
/// Times and distances are stored in thousandths.
/// </summary>
public class SkillAdditionalData
{
	public int iID;
	public float fTime;
	public float fUpTime;
	public float fDist;
	public int iLinkSkillID;

	public void Read(DSDataFile pFile)
	{
		int iTime, iUpTime, iDist;
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iTime);
		pFile.ReadNumber(out iUpTime);
		pFile.ReadNumber(out iDist);
		pFile.ReadNumber(out iLinkSkillID);
		fTime = iTime * 0.001f;
		fUpTime = iUpTime * 0.001f;
		fDist = iDist * 0.001f;
	}
}
