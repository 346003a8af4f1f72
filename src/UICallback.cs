/// <summary>
/// Called when a screen requested through UIManager is ready: the screen and the value passed with
/// the request.
/// </summary>
public delegate void UICallback(UIBase pUI, int iSel);
