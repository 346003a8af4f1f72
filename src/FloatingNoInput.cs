
/// <summary>
/// Stays open: Update always returns true, and SetActive only defers to the base.
/// </summary>
public class FloatingNoInput : UIBase
{
	public FloatingNoInput() 
	{}

	public override bool Update() {
		return true;
	}


	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
	}
}
