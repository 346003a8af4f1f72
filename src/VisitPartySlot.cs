/// <summary>
/// One hero slot of a visited player's party: its button, the hero shown in it, its place in the
/// party and the play slot it stands for.
/// </summary>
public class VisitPartySlot
{
	public UIButton m_pButton = null;
	public DB_CHARACTER_DATA m_pInfo;
	public int m_iIndex = 0;
	public int m_iPlaySlot = 0;
}
