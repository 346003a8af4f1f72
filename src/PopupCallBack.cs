/// <summary>
/// Answer of a popup: true for OK, false for cancel.
/// </summary>
public delegate void PopupCallBack(bool bOK);
