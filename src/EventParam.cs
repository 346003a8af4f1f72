/// <summary>
/// One animation event: its type, its time as a share (0..1) of the animation, and up to four
/// text parameters whose meaning depends on the type.
/// </summary>
public class EventParam
{
	public eAniEventType m_eEventType = eAniEventType.eEvent_None;
	public float m_fTime;
	public string m_StrParam = string.Empty;
	public string m_StrParam2 = string.Empty;
	public string m_StrParam3 = string.Empty;
	public string m_StrParam4 = string.Empty;
}
