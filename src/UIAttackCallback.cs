/// <summary>
/// Called when a panel attached to a screen (UIManager.UIAttach) is ready: the parent screen, the
/// attached panel's object (null when it failed to load) and the value passed with the request.
/// </summary>
public delegate void UIAttackCallback(UIBase pParent, UnityEngine.GameObject pPanel, int iValue);
