/// <summary>
/// Registers a new player's nickname. Create finds the NickInput field and caps it at 12
/// characters, and OnClick validates the text and sends a register request. The reply handler opens
/// StorySelPopupUI, whose callback marks success and removes this dialog. m_bServerWait blocks
/// clicks from the send until the reply arrives.
/// </summary>
public class NickRegisterUI : UIBase {
    protected UIInput m_pNickUI;

    /// <summary>
    /// Static, so every instance shares it and it can still be read after this dialog is removed.
    /// StorySelPopupUI receives it through SetSkip.
    /// </summary>
    public static bool m_bSkipTutorial;

    public bool m_bRegisterSuccess;

    private bool m_bServerWait;

    public NickRegisterUI() {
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
        if (m_bServerWait) {
            return;
        }
        if (gs.name == "PopupOKButton" && m_pNickUI != null) {
            if (string.IsNullOrEmpty(m_pNickUI.text) || m_pNickUI.text.Length < 2) {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_AccountIDLength"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            } else if (DataManager.Instance().CheckingSpecialText(m_pNickUI.text) || DataManager.Instance().IsInEmojiString(m_pNickUI.text, true)) {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NickNameProhibition"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            } else {
                // The OK path always sends skip byte 0 and leaves m_bSkipTutorial unchanged.
                m_bServerWait = true;
                JCNetworkManager.Instance.SendPlayerRegisterReq(OnRegisterNIck, m_pNickUI.text, 0);
            }
        }
    }
    private void OnTutorialPopup(bool bOk) {
        // Maps the answer to the skip byte: accepting sends 0 and stores false, and declining
        // sends 1 and stores true.
        byte bSkipTutorial = 1;
        if (bOk) {
            bSkipTutorial = 0;
        }
        m_bSkipTutorial = !bOk;
        m_bServerWait = true;
        JCNetworkManager.Instance.SendPlayerRegisterReq(OnRegisterNIck, m_pNickUI.text, bSkipTutorial);
    }
    public void OnRegisterNIck(short sError) {
        m_bServerWait = false;
        if (sError == 0) {
            // On failure only the wait flag is cleared, so the player can try again.
            // IsRegisterNickSucces becomes true only once the story popup calls back.
            UIManager.Instance().AddUI("StorySelPopupUI", delegate (UIBase pUI, int iSel) {
                ((StorySelPopupUI)pUI).SetSkip(m_bSkipTutorial);
                m_bRegisterSuccess = true;
                UIManager.Instance().RemoveUI("NickRegisterUI");
            }, 0);
        }
    }
    public override bool Update() {
        return true;
    }
    public bool IsRegisterNickSucces() {
        return m_bRegisterSuccess;
    }
}
