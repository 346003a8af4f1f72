/*
 * Drives the screen where a party is chosen and a ship is sent exploring. SetExploreIdx must run
 * first: it stores the area, duration and ship index, creates the ModeStart helper and maps the
 * ship index to a play-slot type. Starting runs a chain of callbacks: the slot change is sent,
 * then the voyage start for that ship, then a status request, and success on that last request
 * sets m_bShipLeave. Update turns that flag, or a close, into a five-frame countdown. When the
 * countdown ends, this UI and the formation and friend-selection UIs are removed and the top menu
 * is shown again.
 */
using UnityEngine;

public class ExploreStartUI : UIBase
{
    public EPlaySlotType m_ePlaySlotType;
    public int m_nAreaType;
    /// <summary>
    /// Index into the explore ship list. It stays -1 until SetExploreIdx runs, and it is used as an
    /// array index when the voyage start is sent.
    /// </summary>
    public int m_nShipIdx = -1;
    public int m_nTimeIdx = 1;

    /// <summary>
    /// Set on close so that the next Update reactivates ExplorePopupUI.
    /// </summary>
    public bool m_bExplorePopupView = false;
    /// <summary>
    /// Frames left before the UI removes itself. While this is above zero, clicks are dropped and
    /// CloseUI returns early.
    /// </summary>
    int m_nRemoveCount = 0;

    /// <summary>
    /// Set when the status request that follows a voyage start succeeds. When the UI leaves, Update
    /// uses it to remove ExplorePopupUI and refresh ExploreUI.
    /// </summary>
    public bool m_bShipLeave = false;

    public UIButton m_pFriendSlot;
    public UIButton m_pButtonHero;
    ModeStart m_pModeStart = new ModeStart();

    bool m_bFormationUIActiveOnFrame = false;  // SetActive(true)후 한프레임 지나면 Refresh 하도록 하기 위함
    /// <summary>
    /// Friend chosen for the friend slot. An m_TID of 0 marks the slot as empty.
    /// </summary>
    public DB_CHARACTER_DATA m_pSelectFriendData;



    public override void Create()
    {
        base.Create();

        if (m_pParent == null)
        {
            return;
        }

        // Inactive buttons are included. "HeroIcon6" is kept as the friend slot, and the hero
        // button gets its new-marker from the hero-new check.
        UIButton[] ButtonAry = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < ButtonAry.Length; i++)
        {
            if (ButtonAry[i].name == "HeroIcon6")
            {
                m_pFriendSlot = ButtonAry[i];
            }
            else if (ButtonAry[i].name == "HeroButton")
            {
                m_pButtonHero = ButtonAry[i];
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
            }
        }
    }


    /// <summary>
    /// Last step of the start chain. A nonzero error leaves m_bShipLeave false, so the screen stays
    /// open.
    /// </summary>
    public void JCCallbackFunc_SendExploreStatusReq(short Error)
    {
        if (Error != 0)
        {
            return;
        }

        m_bShipLeave = true;
    }

    /// <summary>
    /// Runs after the voyage start is accepted. Only then is the status request sent, so the leave
    /// flag is set only when both requests succeed.
    /// </summary>
    public void JCCallbackFunc_SendExploreStartVoyageReq(short Error)
    {
        if (Error != 0)
        {
            return;
        }

        JCNetworkManager.Instance.SendExploreStatusReq(JCCallbackFunc_SendExploreStatusReq);
    }

    /// <summary>
    /// Any error stops the chain silently. The friend UID stays 0 when no friend is selected. The
    /// area is sent one higher than stored, so area 0 goes out as 1, and the ship UID comes from
    /// the explore ship list at m_nShipIdx.
    /// </summary>
    public void Callback_SendChangeSlot(short sError)
    {
        if (sError != 0)
        {
            return;
        }

        long FriendUID = 0;

        int iPower = 0;
        if (m_pModeStart != null)
        {
            iPower = m_pModeStart.GetUnitPower();

            if (m_pModeStart.m_pSelectFriend != null)
            {
                FriendUID = m_pModeStart.m_pSelectFriend.m_FriendAccountUID;
            }
        }

        MyShipData shipdata = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[m_nShipIdx];
        JCNetworkManager.Instance.SendExploreStartVoyageReq(shipdata.m_ShipUID, (short)(m_nAreaType + 1), (short)m_nTimeIdx, FriendUID, iPower, JCCallbackFunc_SendExploreStartVoyageReq);
    }

    /// <summary>
    /// An all-empty party only shows a notice. A partly empty party asks for confirmation and
    /// continues through PopupNeedMoreUnit on OK. A full party sends the slot change directly.
    /// </summary>
    private void StartExplore()
    {
        if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(m_ePlaySlotType))
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            return;
        }
        else if (JCNetworkManager.Instance.IsEmptyPlaySlot(m_ePlaySlotType))
        {
            UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
            return;
        }
        else if (m_pModeStart != null)
        {
            m_pModeStart.SendChangeSlot(Callback_SendChangeSlot);
        }
    }

    public override void OnClick(GameObject gs)
    {
        // Clicks during the removal countdown are dropped, and so is the call to the base handler.
        if (m_nRemoveCount > 0)
        {
            return;
        }

        if(gs.name == "HeroButton")
        {
            // Opens the hero UI through the lobby scene and passes this UI along.
            LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;

			pScene.CreateUI(HSceneUI.HEROUI, E_PLAYSLOT_SELECT_ARG.SET, this);
        }
        else if (gs.name == "StartButton")
        {
            StartExplore();
        }
        else if (gs.name == "CloseButton")
        {
            // Close arms the countdown and asks Update to show ExplorePopupUI again. The explore
            // friend selection is removed at once.
            m_bExplorePopupView = true;
            m_nRemoveCount = 5;
            UIManager.Instance().RemoveUI("ExploreFriendSelUI");
        }
        else
        {
            // Any other button name is handled by ModeStart.
            m_pModeStart.OnClick(gs);
        }

        base.OnClick(gs);
    }

    public override void SetActive(bool bActive)
    {
        // Showing the UI hides the top menu and refreshes the hero new-marker. FormationUI is not
        // shown here but on a later Update, through m_bFormationUIActiveOnFrame.
        if (bActive == true)
        {
            AllBGUI pALLBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
            if (pALLBGUI != null)
            {
                pALLBGUI.SetActiveTopMenu(false);
            }

            if (m_pButtonHero != null)
            {
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
            }
        }

        if (bActive == false)
        {
            // Hiding this UI also hides FormationUI.
            FormationUI pFormationUI = (FormationUI)UIManager.Instance().GetUI("FormationUI");
            if (pFormationUI != null)
            {
                pFormationUI.SetActive(false);
            }
        }
        else
        {
            m_bFormationUIActiveOnFrame = true;
        }

        base.SetActive(bActive);
    }

    public override void Release()
    {
        // Whenever this UI is released, the explore list underneath is reactivated.
        ExploreUI pExploreUI = (ExploreUI)UIManager.Instance().GetUI("ExploreUI");
        if (pExploreUI != null)
        {
            pExploreUI.SetActive(true);
        }

        base.Release();
    }

    public override bool Update()
    {
        if (m_bFormationUIActiveOnFrame)
        {
            // While HeroUI is open, the pending activation waits. Once HeroUI is gone, FormationUI
            // is shown and ModeStart is told to refresh.
            HeroUI pHeroUI = (HeroUI)UIManager.Instance().GetUI("HeroUI");

            if (pHeroUI == null)
            {
                FormationUI pFormationUI = (FormationUI)UIManager.Instance().GetUI("FormationUI");
                if (pFormationUI != null)
                {
                    pFormationUI.SetActive(true);
                }

                m_bFormationUIActiveOnFrame = false;         // 한번만 Refresh 하도록..
                m_pModeStart.m_bRefresh = true;
            }
        }


        if (m_bExplorePopupView == true)
        {
            ExplorePopupUI pUI = (ExplorePopupUI)UIManager.Instance().GetUI("ExplorePopupUI");
            if (pUI != null)
            {
                pUI.SetActive(true);
            }

            m_bExplorePopupView = false;
        }

        // ModeStart is ticked every frame before the removal countdown is checked.
        m_pModeStart.Update();

        // A successful launch arms the same five-frame countdown that closing uses, unless a
        // countdown is already running.
        if (m_bShipLeave == true && m_nRemoveCount <= 0)
        {
            m_nRemoveCount = 5;
        }

        if (m_nRemoveCount > 0)
        {
            m_nRemoveCount--;
            if (m_nRemoveCount <= 0)
            {
                // Only a launched ship removes ExplorePopupUI and refreshes ExploreUI; a plain
                // close leaves both alone. The flag is cleared so this happens once.
                if (m_bShipLeave == true)
                {
                    ExplorePopupUI pExplorePopUI = (ExplorePopupUI)UIManager.Instance().GetUI("ExplorePopupUI");
                    if (pExplorePopUI != null)
                    {
                        UIManager.Instance().RemoveUI("ExplorePopupUI");
                    }

                    ExploreUI pExploreUI = (ExploreUI)UIManager.Instance().GetUI("ExploreUI");
                    if (pExploreUI != null)
                    {
                        pExploreUI.Refresh();
                    }

                    m_bShipLeave = false;
                }

                UIManager.Instance().RemoveUI("ExploreStartUI");

                if (UIManager.Instance().GetUI("FormationUI") != null)
                {
                    UIManager.Instance().RemoveUI("FormationUI");
                }

                FriendSelUI pFriendSelUI = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;
                if (pFriendSelUI != null)
                {
                    UIManager.Instance().RemoveUI("FriendSelUI");
                }

                AllBGUI pAllBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
                if (pAllBGUI != null)
                {
                    pAllBGUI.SetActiveTopMenu(true);
                }

                // On the removal frame the method returns false instead of calling the base
                // Update.
                return false;
            }
        }


        return base.Update();
    }

    public void SetExploreIdx(int nAreaType, int nTimeIdx, int nShipIdx)
    {
        m_nAreaType = nAreaType;
        m_nShipIdx = nShipIdx;
        m_nTimeIdx = nTimeIdx;

        m_pModeStart.Create(m_pParent, this);

        // Ship indices 0 to 4 map to the five explore slot types. Any other index leaves
        // m_ePlaySlotType unchanged and gives ModeStart no slot type.
        switch (m_nShipIdx)
        {
            case 0:
                m_ePlaySlotType = EPlaySlotType.EPlaySlotType_Explore1;
                m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Explore1);
                break;
            case 1:
                m_ePlaySlotType = EPlaySlotType.EPlaySlotType_Explore2;
                m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Explore2);
                break;
            case 2:
                m_ePlaySlotType = EPlaySlotType.EPlaySlotType_Explore3;
                m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Explore3);
                break;
            case 3:
                m_ePlaySlotType = EPlaySlotType.EPlaySlotType_Explore4;
                m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Explore4);
                break;
            case 4:
                m_ePlaySlotType = EPlaySlotType.EPlaySlotType_Explore5;
                m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Explore5);
                break;
        }

        m_pModeStart.m_bRefresh = true;

        AllBGUI pAllBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        if (pAllBGUI != null)
        {
            pAllBGUI.SetActiveTopMenu(false);
        }

        // The formation UI is opened through ModeStart after the refresh is requested and the top
        // menu is hidden.
        m_pModeStart.OpenFormationUI();

    }

    public override bool CloseUI()
    {
        if (m_nRemoveCount > 0)
        {
            return true;
        }

        // If friend selection is open, only that UI is closed and this one stays. Otherwise the
        // countdown starts and ExplorePopupUI is shown again. In both cases the base close runs,
        // unless a countdown was already running.
        FriendSelUI pFriendSelUI = (FriendSelUI)UIManager.Instance().GetUI("FriendSelUI");
        if (pFriendSelUI != null)
        {
            pFriendSelUI.CloseUI();
        }
        else
        {
            m_bExplorePopupView = true;
            m_nRemoveCount = 5;
        }

        return base.CloseUI();
    }

    public void RefreshFriendSlot()
    {
        bool bReset = false;
        // An m_TID of 0 resets the slot to its empty look.
        if (m_pSelectFriendData.m_TID == 0)
        {
            bReset = true;
        }

        SetFriendSlot(m_pFriendSlot.gameObject, m_pSelectFriendData, bReset);
    }

    public void SetFriendSlot(GameObject pObj, DB_CHARACTER_DATA pData, bool bReset)
    {
        // On reset, only m_TID of the stored selection is cleared; otherwise pData becomes the
        // selection. SetUnitSlot always receives pData.
        if (bReset == true)
        {
            m_pSelectFriendData.m_TID = 0;
            bReset = true;
        }
        else
        {
            m_pSelectFriendData = pData;
        }


        SetUnitSlot(pObj, pData, JUnitSlot.Value.USE_SELECT, UnitSlotSetter.eMode.NON);

        {
            int i;
            // On reset the item card texture is hidden. A non-reset call does not show it again.
            UITexture[] texParams = pObj.gameObject.GetComponentsInChildren<UITexture>(true);
            for (i = 0; i < texParams.Length; ++i)
            {
                if (texParams[i].name == "ItemCard" && bReset)
                {
                    texParams[i].gameObject.SetActive(false);
                }
            }
        }


        {
            int i;
            UILabel[] lbParams = pObj.gameObject.GetComponentsInChildren<UILabel>(true);
            for (i = 0; i < lbParams.Length; ++i)
            {
                // 새로 셋팅된 값을 세팅하는 UILable만 체크하도록 한다.
                if (lbParams[i].name == "LevelLabel")
                {
                    // LevelLabel is hidden only on reset, and FriendSelLabel is shown exactly when
                    // the slot is reset to empty.
                    if (bReset)
                    {
                        lbParams[i].gameObject.SetActive(false);
                    }
                }
                else if(lbParams[i].name == "FriendSelLabel")
                {
                    if (!bReset)
                    {
                        lbParams[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        lbParams[i].gameObject.SetActive(true);
                    }
                }
            }
        }


        {
            UISprite[] sprParams = pObj.gameObject.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < sprParams.Length; ++i)
            {
                // RareImg is visible only when a friend is set. BoxSprite switches to "HeroIcon1"
                // on reset and is left as it is otherwise.
                if( sprParams[i].name == "RareImg" )
                {
                    if (bReset)
                    {
                        sprParams[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        sprParams[i].gameObject.SetActive(true);
                    }
                    
                }
                else if( sprParams[i].name == "BoxSprite" )
                {
                    if (bReset)
                    {
                        sprParams[i].spriteName = "HeroIcon1";
                    }
                }
            }
        }



        // 유닛슬롯에서는 update 하지 않으므로 여기서 파워바를 업데이트 해준다.
        if (m_pModeStart != null)
        {
            m_pModeStart.CalcUnitPower();
        }
    }

    /// <summary>
    /// OK on the partial-party confirmation continues the same start chain that a full party uses.
    /// Cancel does nothing.
    /// </summary>
    public void PopupNeedMoreUnit(bool bOK)
    {
        if (bOK == false)
        {
            return;
        }

        if (m_pModeStart != null)
        {
            m_pModeStart.SendChangeSlot(Callback_SendChangeSlot);
        }
    }


};
