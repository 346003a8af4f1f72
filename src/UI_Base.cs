/*
 * Data records for UI handling. They cover a created UI asset with its ID, value, callback,
 * object, popup info and creation time, and a child attached to a parent UIBase. They also cover
 * popup settings with pay, action and network callback, and a named deletion entry with a destroy
 * flag.
 */
using UnityEngine;

public class UIAssetNode
{
    public string pID;
    public int iValue;
	public UICallback pUICallback;
	public GameObject pUIObj;
    public AddPopupInfo pPopUpInfo;
	public float fCreatetime;
}

public class UIAttachAssetNode
{
	public string pID;
	public int iValue;
    public UIBase m_pParent;
	public GameObject pChildObj;
    public UIAttackCallback pUICallback;
	public float fCreatetime;
}

public class AddPopupInfo
{
    public PopupCallBack pCall;

    public string sTitle;
    public string sText;

    public ePopupType                 eType;
    public ePopupButtonType           eButtonType;

    public int iPayType;
    public int iPay;

    public EUserActionType ActionType;
    public int ActionIndex;
    public int EtcValue1;

    public JCCallbackFunc            pNetCall;
}

public class DeleteUIListNode
{
	public string name; 
	public bool bDestroy;
}
