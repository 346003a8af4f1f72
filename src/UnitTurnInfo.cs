/// <summary>
/// A unit's smooth turn: from fOriginRot by fTargetRot degrees over fTime seconds of real time.
/// A struct, since GameUnit writes its field without creating it.
/// </summary>
public struct UnitTurnInfo
{
	public bool m_bTurn;
	public float fOriginRot;
	public float fTargetRot;
	public float fBeginTime;
	public float fTime;
}
