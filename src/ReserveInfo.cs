/// <summary>
/// One reserved order of a unit: a move order, a skill, the summoner skill or the remembered
/// skill of a casting. GameUnitInfo.m_ReserveInfos holds one per slot below.
/// </summary>
public class ReserveInfo
{
	public const int RESERVEORDER		= 0;	// 이동 명령
	public const int RESERVESKILL		= 1;	// 스킬 예약
	public const int RESERVESUMMONSKILL	= 2;	// 소환수 스킬 예약
	public const int MEMORYSKILLINFO	= 3;	// 영창중 스킬 기억
	public const int RESERVEMAX			= 4;

	public bool bActive;
	public int m_iSkillID = -1;			// m_pUseSkill 인덱스
	public int m_iTarget;
	public float m_fTargetPosX;
	public float m_fTargetPosZ;
	public bool m_bPosition;
}
