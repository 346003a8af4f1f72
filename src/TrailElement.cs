/// <summary>
/// A weapon trail from the trail list: its texture path and colour.
/// </summary>
public class TrailElement
{
	public string strID;
	public string strPath;
	public float fR;
	public float fG;
	public float fB;
	public float fA;
}
