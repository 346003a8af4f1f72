/// <summary>
/// A hit reported by an arriving projectile or play event: iMaxCount hits, fAfterTime apart.
/// </summary>
public class SkillHitEventInfo
{
	public int iEventID;
	public int iMaxCount;
	public float fAfterTime;
}
