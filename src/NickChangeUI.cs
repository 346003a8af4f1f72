/// <summary>
/// Lets the player change their nickname. Create finds the NickInput field and caps it at 12
/// characters, OnClick validates the text and sends a change request, and OnRegisterNIck handles
/// the server reply. On success it closes itself and refreshes the inventory, the lobby name and
/// the chat lists that show the old name.
/// </summary>
public class NickChangeUI : UIBase {
    protected UIInput m_pNickUI;
    /// <summary>
    /// Set when a request is sent and cleared in OnRegisterNIck whatever the error code, so a
    /// failed change can be retried.
    /// </summary>
    private bool m_bNickReqPending;
    public NickChangeUI() {
    }
    public override void Create() {
        base.Create();
        if (m_pParent == null) {
            return;
        }
        UIInput[] tempInput = m_pParent.GetComponentsInChildren<UIInput>();
        int i = 0;
        if (tempInput == null) {
            return;
        }
        for (i = 0; i < tempInput.Length; i++) {
            if (tempInput[i] != null && tempInput[i].name == "NickInput") {
                m_pNickUI = tempInput[i];
                m_pNickUI.maxChars = 12;
            }
        }
    }
    public override void Release() {
        base.Release();
    }
    public override void OnClick(UnityEngine.GameObject gs) {
        if (gs.name == "PopupOKButton") {
            if (m_pNickUI != null) {
                // Text that is empty or shorter than two characters shows the length error and
                // sends nothing. Text with special characters or emoji shows the prohibition
                // error.
                if (string.IsNullOrEmpty(m_pNickUI.text) || m_pNickUI.text.Length < 2) {
                    UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_AccountIDLength"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                } else if (DataManager.Instance().CheckingSpecialText(m_pNickUI.text) || DataManager.Instance().IsInEmojiString(m_pNickUI.text, true)) {
                    UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NickNameProhibition"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                } else if (!m_bNickReqPending) {
                    // Further presses are ignored while the request is pending, so only one change
                    // request is sent at a time.
                    m_bNickReqPending = true;
                    JCNetworkManager.Instance.SendNickNameChangeReq(OnRegisterNIck, m_pNickUI.text);
                }
            }
        } else if (gs.name == "PopupCancelButton") {
            CloseUI();
        }
    }
    public void OnRegisterNIck(short sError) {
        m_bNickReqPending = false;
        // Zero means success. On any other code the dialog stays open and this handler shows no
        // message.
        if (sError == 0) {
            CloseUI();
            // Reloads the inventory and reselects the current slot so item views pick up the new
            // name.
            if (UIManager.Instance().GetUI("InvenUI") is InvenUI invenUI) {
                invenUI.RefreshItem(true);
                invenUI.SelectEtcSlot(invenUI.GetSelectItemSlot());
            }
            if (UIManager.Instance().GetUI("LobbyUI") is LobbyUI lobbyUI) {
                lobbyUI.ChangeNickName();
            }
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("nickname_changeconfirm"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            ChatUI.ClearChatList(ECHARTUI.EGUiLD);
            ChatUI.ClearChatList(ECHARTUI.ENORMAL);
        }
    }
    public override bool Update() {
        return true;
    }
    public override bool CloseUI() {
        UIManager.Instance().RemoveUI("NickChangeUI");
        return true;
    }
}
