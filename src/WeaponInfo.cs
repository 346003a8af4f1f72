/// <summary>
/// A weapon of a model display: its model file, scale and the bone it hangs on.
/// </summary>
public class WeaponInfo
{
	public string strFile = string.Empty;
	public float fScale = 1.0f;
	public string strAttachBone = string.Empty;
}
