/// <summary>
/// Told whether the limited-offer window was shown.
/// </summary>
public delegate void ShowLimitedUICallbackFunc(bool bShow);
