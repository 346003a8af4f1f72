/// <summary>
/// Shows a notice page in a web view under a localized title. Closing the dialog also closes the
/// web view and removes the UI registered under this object's ToString() name.
/// </summary>
public class NoticeUI : UIBase {
    private UILabel m_pLabelTitle;

    public NoticeUI() {
    }
    public override void Create() {
        base.Create();
        if (m_pParent == null) {
            return;
        }
        UILabel[] tempLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < tempLabels.Length; i++) {
            if (tempLabels[i].name == "TitleLabel") {
                m_pLabelTitle = tempLabels[i];
            }
        }
    }
    public override bool Update() {
        return base.Update();
    }
    public override void OnClick(UnityEngine.GameObject gs) {
        switch (gs.name) {
            case "CloseButton":
                CloseUI();
                break;
        }
        // The click is forwarded to the base class even after CloseUI has run.
        base.OnClick(gs);
    }
    public override bool CloseUI() {
        UIManager.Instance().CloseWebView();
        UIManager.Instance().RemoveUI(ToString());
        return base.CloseUI();
    }
    public void ShowNotice(string sURL) {
        // Requires Create to have found a TitleLabel, since the label is used without a null
        // check.
        m_pLabelTitle.text = DataManager.Instance().GetGameText("Notice");
        UIManager.Instance().ShowWebView(sURL);
    }
}
