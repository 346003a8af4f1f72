/*
 * The arena lobby screen. It holds three sub-views: the player's own info, the ban-vote top three
 * and the top-three rankers' models. It builds them on its first activation through InitUI, and on
 * later activations it refreshes only the ban view. Clicks are routed by object name to popups.
 * Closing runs as a countdown: CloseUI sets m_iRemoveCount to 5, input is ignored while the count
 * is positive, and Update decrements it on each call until it removes this UI and reactivates
 * LobbyUI. Release switches the coin label back to energy and frees the unit models.
 */
using UnityEngine;

public class CombineArenaLobbyUI : UIBase
{
    /// <summary>
    /// Set by InitUI; SetActive uses it to choose between first-time setup and refresh.
    /// </summary>
    bool m_bInit = false;
    /// <summary>
    /// Positive while the close countdown is running; OnActivate and OnClick return early during
    /// that time.
    /// </summary>
    public int m_iRemoveCount = 0;
    CombineArenaLobbyUI_MyInfoView        m_pMyInfoView = new CombineArenaLobbyUI_MyInfoView();

    CombineArenaLobbyUI_BanVolePresentView m_pBanVolePresentView = new CombineArenaLobbyUI_BanVolePresentView();

    CombineArenaLobbyUI_GameUnitView       m_pGameUnitView = new CombineArenaLobbyUI_GameUnitView();

    public override void Create()
    {
        base.Create();

        // Adds PvpSelUI only when this view is configured for it and it does not exist yet; the
        // callback hides it once created.
        if (IsSetView("PvpSelUI"))
        {
            PvpSelUI ui = UIManager.Instance().GetUI("PvpSelUI") as PvpSelUI;

            if (ui == null)
            {
                UIManager.Instance().AddUI("PvpSelUI", UICallback_PvpSelUI);
            }
        }
    }

    void UICallback_PvpSelUI(UIBase pUi, int iSel)
    {
        PvpSelUI ui = pUi as PvpSelUI;

        if (ui != null)
        {
            ui.SetActive(false);
            UIManager.Instance().ResetUIFade(ui.GetParentUI());
        }
    }

    public override void InitUI()
    {
        // Flipped before any sub-view is built, so later SetActive(true) calls take the refresh
        // path.
        m_bInit = true;
        base.InitUI();

        m_pMyInfoView.Create(m_pParent);
        // The ban view receives this lobby as the UIBase for its slots; each sub-view's Create
        // runs its own first refresh.
        m_pBanVolePresentView.Create(this, m_pParent);
        m_pGameUnitView.Create(m_pParent);

        SoundManager.Instance().PlayBGM("Warofhonor");

        // Switches the shared background coin label to the world-arena coin; Release switches it
        // back to energy.
        ChangeEnergyIcon();
    }

    public override void Release()
    {
        AllBGUI box = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        if (box != null)
        {
            box.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
        }
        
        // 유닛 제거
        m_pGameUnitView.Release();

        base.Release();
    }

    public override bool CloseUI()
    {
        // A repeated close during the countdown keeps the current count instead of restarting it.
        if (m_iRemoveCount > 0)
            return base.CloseUI();

        // Removal happens on the fifth Update call after this.
        m_iRemoveCount = 5;
        return base.CloseUI();
    }


    public void ChangeEnergyIcon()
    {
        AllBGUI box = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        if (box != null)
        {
            box.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_WORLDARENA);
        }
    }

    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);
        // On later activations only the ban view is refreshed; the my-info and ranker views keep
        // what InitUI drew.
        if (bActive && m_bInit == false)
        {
            InitUI();
        }
        else if(bActive)
        {
            RefreshUIPanels();

            ChangeEnergyIcon();

            Refresh();
        }
    }

    public void Refresh()
    {
        m_pBanVolePresentView.Refresh();
    }

    public override void OnActivate(GameObject gs)
    {
        if (m_iRemoveCount > 0)
            return;
        base.OnActivate(gs);
    }

    public override void OnClick(GameObject gs)
    {
        if (m_iRemoveCount > 0)
            return;

        // Dispatches on the clicked GameObject's name; unmatched names still reach base.OnClick
        // below.
        switch (gs.name)
        {
            case "CloseButton":
                {
                    CloseUI();
                }
                break;
            case "ReadyButton":
                {
                    UIManager.Instance().AddUI("CombineArenaStartUI", UICallback_CombineArenaStartUI);
                }
                break;
            case "VoteButton":
                {
                    UIManager.Instance().AddUI("VotePopupUI", null);
                }
                break;
            // 도움말
            case "RuleButton":
                {
                    UIManager.Instance().AddUI("RuleUI", UICallback_RuleUI);
                }
                break;
            case "ListButton" :
                {
                    UIManager.Instance().AddUI("CombineArenaPopupUI", null);
                }
                break;
            case "ShopButton" :
                {
                    // 상점으로 이동.
                    AllBGUI box = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
                    if (box != null)
                        box.OpenShopUI(EShopType.EShopType_Arena);
                }
                break;
        }

        base.OnClick(gs);
    }

    public override bool Update()
    {
        if (m_iRemoveCount > 0)
        {
            // Counts down once per Update call; at zero it removes this UI by name and shows the
            // main lobby.
            --m_iRemoveCount;
            if (m_iRemoveCount <= 0)
            {
                UIManager.Instance().RemoveUI("CombineArenaLobbyUI");
                LobbyUI lobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
                if (lobby != null)
                    lobby.SetActive(true);
                // Returns false right after removal, skipping the unit update and base.Update.
                return false;
            }
        }
        // Drives the ranker models' idle animation and activation each frame.
        m_pGameUnitView.Update();
        return base.Update();
    }


    public void UICallback_CombineArenaStartUI(UIBase pUi, int iSel)
    {
        if(pUi == null)
            return;

        // When the start popup's callback delivers a UI, the lobby hides itself.
        SetActive(false);
    }

    public void UICallback_RuleUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
            return;
        
        RuleUI ui = (RuleUI)pUi;
        // Gives the rule popup a reference to this lobby.
        ui.SettingMainUI(this);
    }
}
