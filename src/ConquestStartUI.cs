/*
 * Pre-battle party screen for conquest mode. Create hands the party-slot handling to a ModeStart
 * helper set to the conquest slot type, marks the hero button's new icon, and hides the top menu
 * and NewconquestUI. OnClick checks the party before starting, and any click it does not handle
 * itself goes to ModeStart. StartGame sends pending slot changes and then the start request, and
 * OnEnterStage switches to the game scene on success. CloseUI brings NewconquestUI back and
 * removes this UI along with any FormationUI.
 */
using UnityEngine;

public class ConquestStartUI : UIBase
{
    protected bool m_bReadyStage = false;
    protected bool m_bSendServer = false;

    protected int m_iCheckItem = -1;
    protected int m_iCheckUnit = -1;
    protected int m_iCheckSelCombine = -1;
    /// <summary>
    /// When positive, Update counts it down once per frame and releases the UI when it reaches
    /// zero; clicks are ignored meanwhile.
    /// </summary>
    protected int m_iCloseCount = 0;

    UILabel[] m_pLabelList = null;
    UIButton[] m_pButtonList = null;

    ModeStart m_pModeStart = new ModeStart();

    UIButton m_pButtonHero = null;

    UITextureInfo[] m_pTexInfoEnemy = new UITextureInfo[10];
    UITexture[] m_pTextureEnemy = new UITexture[10];

    public override void Create()
    {
        base.Create();

        if (m_pParent == null)
        {
            return;
        }

        m_pLabelList = m_pParent.GetComponentsInChildren<UILabel>(true);
        m_pButtonList = m_pParent.GetComponentsInChildren<UIButton>(true);

        m_pModeStart.Create(m_pParent, this);
        m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Conquest);
        
        UIButton[] aUIButtonList = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < aUIButtonList.Length; i++)
        {
            if (aUIButtonList[i].name == "HeroButton")
            {
                m_pButtonHero = aUIButtonList[i];
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
                break;
            }
        }

        AllBGUI pTopUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pTopUI != null)
        {
            pTopUI.SetActiveTopMenu(false);
        }


        UIBase ConquestUI = UIManager.Instance().GetUI("NewconquestUI");
        // NewconquestUI stays hidden while this screen is open; CloseUI shows and reinitialises
        // it.
        if (ConquestUI != null)
            ConquestUI.SetActive(false);


    }

    public override void OnClick(GameObject gs)
    {
        // Clicks are ignored while a start request is pending, while m_bSendServer is set, or
        // during the close countdown.
        if (m_bReadyStage)
            return;

        if (m_bSendServer)
            return;

        if (m_iCloseCount > 0)
            return;

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "StartButton")
        {
            // Checks run in order: an all-empty party or a dead member only shows a message. A
            // partly empty party asks for confirmation, and OK goes through PopupNeedMoreUnit to
            // StartGame.
            if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Conquest))
            {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("ConquestLOneMoreParty"));
            }
            else if (JCNetworkManager.Instance.IsDeadPlaySlot(EPlaySlotType.EPlaySlotType_Conquest))
            {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("ConquestDeadParty"));
            }
            else if (JCNetworkManager.Instance.IsEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Conquest))
            {
                UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
            }
            else
            {
                StartGame();
            }
        }
        else if(gs.name == "HeroButton")
        {
            LobbyScene pLobby = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
            // Opens the hero screen and hides this UI; SetActive(false) also brings the top menu
            // back.
            pLobby.CreateUI(HSceneUI.HEROUI, 0, this);
            SetActive(false);
        }
        else
        {
            m_pModeStart.OnClick(gs);
        }
    }

    public override bool Update()
    {
        
        if (m_pModeStart != null)
        {
            m_pModeStart.Update();
        }

        if(m_iCloseCount > 0)
        {
            m_iCloseCount--;
            if (m_iCloseCount <= 0)
            {
                ReleaseUI();
                return false;
            }
        }

        if (UIManager.Instance().GetUI("FormationUI") != null)
        {
            // The hero button is disabled while FormationUI is open.
            SetEnabled(m_pButtonHero, false, true);
        }
        else
        {
            SetEnabled(m_pButtonHero, true, true);
        }

        base.Update();
        return true;
    }

    public void StartGame()
    {
        // Unsaved party changes are sent before the start request.
        if(m_pModeStart != null && m_pModeStart.m_bChangeUnit)
        {
            m_pModeStart.SendChangeSlot(null);
        }

        // Blocks further clicks until OnEnterStage runs; on failure it clears the flag so the
        // player can retry.
        m_bReadyStage = true;
        JCNetworkManager.Instance.SendConquestStartReq(OnEnterStage);
    }

    public override void Release()
    {
        base.Release();
    }

    public void ReleaseUI()
    {
        if (UIManager.Instance().GetUI("FormationUI") != null)
        {
            UIManager.Instance().RemoveUI("FormationUI");
        }
        UIManager.Instance().RemoveUI("ConquestStartUI");
    }

    public override bool CloseUI()
    {
        NewconquestUI pBoardUI = UIManager.Instance().GetUI("NewconquestUI") as NewconquestUI;
        if (pBoardUI != null)
        {
            pBoardUI.SetActive(true);
            pBoardUI.InitUI();
            pBoardUI.m_bBlock = false;
        }

        ReleaseUI();

        return true;
    }

    public void PopupNeedMoreUnit(bool bOK)
    {
        if (!bOK)
            return;

        StartGame();
    }

    public void OnEnterStage(short Error)
    {
        if (Error != (short)GameErrorCode.Success)
        {
            m_bReadyStage = false;
            return;
        }

        // Records the floor being entered and the play type before loading the game scene.
        int TID = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID;
        JCNetworkManager.Instance.m_ConquestData.m_EnterID = TID;
        JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Conquest;
        SceneManager.Instance().ChangeScene(SceneType.EScene_Game);
    }

    /// <summary>
    /// The top menu is shown whenever this UI is hidden, and hidden when it is shown. Reactivating
    /// the UI also makes ModeStart refresh and updates the hero new icon.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        AllBGUI pTopUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pTopUI != null)
        {
            pTopUI.SetActiveTopMenu(!bActive);
        }

        if (bActive)
        {
            m_pModeStart.m_bRefresh = true;
            if (m_pButtonHero != null)
            {
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
            }
        }
        base.SetActive(bActive);
    }
}
