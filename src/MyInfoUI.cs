/// <summary>
/// Fills a player-info panel from JCNetworkManager data when it is created, then waits for its
/// close button. Create writes level, nickname and experience text into child labels matched by
/// name, and scales the experience bar sprite by the experience ratio. OnClick removes the panel
/// and reactivates the lobby UI if one is open.
/// </summary>
public class MyInfoUI : UIBase {
    public MyInfoUI() {
    }
    public override void Create() {
        base.Create();
        if (m_pParent == null) {
            return;
        }
        UILabel[] tempLabels = m_pParent.GetComponentsInChildren<UILabel>();
        int i = 0;
        for (i = 0; i < tempLabels.Length; i++) {
            if (tempLabels[i].name == "LevelLabel") {
                tempLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + JCNetworkManager.Instance.GetLV();
            } else if (tempLabels[i].name == "NameLabel") {
                tempLabels[i].text = JCNetworkManager.Instance.GetNickName();
            } else if (tempLabels[i].name == "ExpLabel") {
                // Reads as current/next followed by the truncated percentage. For example, 150,
                // 300 and a ratio of 0.5 give "150/300(50%)", and a ratio of 0.999 shows 99%.
                tempLabels[i].text = JCNetworkManager.Instance.GetNowLevelExp().ToString() + "/" + JCNetworkManager.Instance.GetNextLevelExp().ToString() + "(" + (int)(JCNetworkManager.Instance.GetEXPPercent() * (float)100) + "%)";
            }
        }
        UISprite[] tempSprites = m_pParent.GetComponentsInChildren<UISprite>();
        if (tempSprites == null) {
            return;
        }
        for (i = 0; i < tempSprites.Length; i++) {
            if (tempSprites[i].name == "ExpImg") {
                float fPer = JCNetworkManager.Instance.GetEXPPercent();
                // The bar's x scale is multiplied by the ratio. A ratio of 0, or a zero starting
                // width, hides the bar rather than leaving a zero-width sprite. The z scale is
                // written as 0.
                if (tempSprites[i].transform.localScale.x * fPer == 0) {
                    tempSprites[i].gameObject.SetActive(value: false);
                } else {
                    tempSprites[i].gameObject.SetActive(value: true);
                    tempSprites[i].transform.localScale = new UnityEngine.Vector3(tempSprites[i].transform.localScale.x * fPer, tempSprites[i].transform.localScale.y, 0f);
                }
            }
        }
    }
    public override void OnClick(UnityEngine.GameObject gs) {
        if (gs.name == "CloseButton") {
            UIManager.Instance().RemoveUI("MyInfoUI");
            LobbyUI uiLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            if (uiLobby != null) {
                uiLobby.SetActive(bActive: true);
            }
        }
    }
    public override bool Update() {
        return true;
    }
    public override void Release() {
        base.Release();
    }
}
