/*
 * Shows the arena pre-battle screen for one opponent. SetArenaUserInfo, called after Create,
 * stores the target and records it as the battle user. It then sets up ModeStart for arena slots,
 * hides the top menu and fills the opponent's rank, power, name and record. The start button
 * checks the arena party, sends any pending slot change and then requests the battle. A successful
 * reply switches to the game scene. Closing either shows ArenaUI again or removes it together with
 * the background.
 */
using UnityEngine;

public class ArenaStartUI : UIBase
{
    /// <summary>
    /// Opponent chosen in SetArenaUserInfo; the start, leader-card and enter handlers all read it.
    /// </summary>
    private ARENA_USER_DATA m_TargetData;
    protected int m_iRevengeIndex = -1;

    /// <summary>
    /// Holds the arena party-slot UI; clicks on buttons not handled here are forwarded to it.
    /// </summary>
    private ModeStart m_pModeStart = new ModeStart();
    protected UIButton m_pButtonHero;

    public ArenaStartUI()
    {
    }

    public override void Create()
    {
        base.Create();

        UIButton[] pButton = m_pParent.GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < pButton.Length; i++)
        {
            if (pButton[i].name == "HeroButton")
            {
                m_pButtonHero = pButton[i];

                // The "new" mark follows whether new heroes are pending; SetActive refreshes it
                // when the screen returns.
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
            }
        }

        m_iRevengeIndex = -1;
    }

    public override void OnClick(GameObject gs)
    {
        if (gs.name == "CloseButton")
        {
            CloseUI(true);
            return;
        }
        else if (gs.name == "StartButton")
        {
            if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Arena))
            {
                // With no units at all the battle is refused; the popup only has OK and no
                // callback.
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"),
                                                            ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            }
            else if (JCNetworkManager.Instance.IsEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Arena))
            {
                // A partly filled party may still start: choosing OK in this popup runs
                // PopupNeedMoreUnit.
                UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null, DataManager.Instance().GetGameText("notenoughparty"),
                                                                ePopupType.ePopup_Basic,
                                                                ePopupButtonType.eOKCancel);
            }
            else
            {
                // Slot changes are sent before the battle request so the server has the edited
                // party.
                if (m_pModeStart != null && m_pModeStart.m_bChangeUnit == true)
                    m_pModeStart.SendChangeSlot();

                JCNetworkManager.Instance.SendArenaStartBattleReq(m_TargetData.m_NickName, new JCCallbackFunc(OnEnterArena));
            }
        }
        else if (gs.name == "HeroButton")
        {
            LobbyScene pLobby = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
            // Opens the hero screen with this UI passed as its owner.
            pLobby.CreateUI(HSceneUI.HEROUI, 0, this);
        }
        else
        {
            m_pModeStart.OnClick(gs);
        }
    }

    public override bool CloseUI()
    {
        // The parameterless close always returns to ArenaUI.
        CloseUI(true);
        return true;
    }

    public override bool Update()
    {
        // Redraws the leader card whenever ModeStart raises its refresh flag.
        if(m_pModeStart.m_bRefresh)
        {
            RefreshLeaderSlot();
        }

        if(UIManager.Instance().GetUI("FormationUI") != null)
        {
            // The hero button is disabled while the formation screen is open.
            SetEnabled(m_pButtonHero, false, true);
        }
        else
        {
            SetEnabled(m_pButtonHero, true, true);
        }

        m_pModeStart.Update();

        return true;
    }

    public void CloseUI(bool bBack)
    {
        AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pAllBG != null)
        {
            // Restores the top menu that SetArenaUserInfo and SetActive hide.
            pAllBG.SetActiveTopMenu(true);
        }

        UIManager.Instance().RemoveUI("ArenaStartUI");
        
        if (UIManager.Instance().GetUI("FormationUI") != null)
        {
            UIManager.Instance().RemoveUI("FormationUI");
        }

        if (bBack)
        {
            ArenaUI pArena = UIManager.Instance().GetUI("ArenaUI") as ArenaUI;
            if (pArena != null)
                pArena.SetActive(true);
        }
        else
        {
            // When not going back, the arena list and shared background are removed too.
            UIManager.Instance().RemoveUI("ALLBG");
            UIManager.Instance().RemoveUI("ArenaUI");
        }
    }

    public void SetArenaUserInfo(ARENA_USER_DATA pData)
    {
        bool bRandom = false;

        m_TargetData = pData;

        RefreshLeaderSlot();

        // The opponent is stored here before battle and again in OnEnterArena.
        JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser = pData;

        // ModeStart is created only here, so its slot UI exists only after this call.
        m_pModeStart.Create(m_pParent, this);
        m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Arena, bRandom);

        AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pAllBG != null)
        {
            pAllBG.SetActiveTopMenu(false);
        }

        Transform[] TopObj = m_pParent.GetComponentsInChildren<Transform>(true);
        int i = 0;

        GameObject pPanel = null;
        for (i = 0; i < TopObj.Length; i++)
        {
            if (TopObj[i].name == "Panel")
            {
                pPanel = TopObj[i].gameObject;
                break;
            }
        }

        if (pPanel == null)
            return;

        UILabel[] pLabel = pPanel.GetComponentsInChildren<UILabel>(true);
        for (i = 0; i < pLabel.Length; i++)
        {
            if (pLabel[i].name == "RankingLabel")
            {
                pLabel[i].text = pData.m_ArenaRank.ToString();
            }
            else if (pLabel[i].name == "PowerLabel")
            {
                int iPower = 0;
                // Sums the first five defense slots and skips empty ones (TID 0). For example,
                // slots worth 1200, empty and 800 give 2000.
                for (int j = 0; j < 5; j++)
                {
                    if (pData.m_DefenseSlot[j].m_TID == 0)
                        continue;

                    iPower += DataManager.Instance().CalcPower(pData.m_DefenseSlot[j]);
                }
                pLabel[i].text = iPower.ToString();
            }
            else if (pLabel[i].name == "UserLabel")
            {
                // Shown as the level word, the level, a space, then the nickname.
                pLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;
            }
            else if (pLabel[i].name == "RecordLabel")
            {
                pLabel[i].text = pData.m_WinCount + DataManager.Instance().GetGameText("Win") + " " + pData.m_LoseCount + DataManager.Instance().GetGameText("Lose");
            }
        }

    }

    public void RefreshLeaderSlot()
    {
        UITexture[] pItem = m_pParent.GetComponentsInChildren<UITexture>(true);

        for (int i = 0; i < pItem.Length; i++)
        {
            if (pItem[i].name == "LeaderItemCard")
            {
                // The card is hidden until the leader's icon has been set on it.
                pItem[i].gameObject.SetActive(false);

                CharacterData pRefData = DataManager.Instance().GetCharacterData(m_TargetData.m_LeaderSlot.m_TID);

                // A leader whose character data is missing leaves the card hidden.
                if (pRefData == null)
                    continue;

                UITextureInfo pInfo = UIManager.Instance().GetUITex(GetIconPath(pRefData.iIconID));
                if (pInfo != null)
                {
                    pItem[i].SetCustomTexture(pInfo);
                    pItem[i].gameObject.SetActive(true);
                }
            }
        }
    }

    public void PopupNeedMoreUnit(bool bOK)
    {
        // Cancel leaves the screen open without starting.
        if (bOK == false)
            return;

        if (m_pModeStart != null && m_pModeStart.m_bChangeUnit == true)
            m_pModeStart.SendChangeSlot();

        JCNetworkManager.Instance.SendArenaStartBattleReq(m_TargetData.m_NickName, new JCCallbackFunc(OnEnterArena));
    }
    public void OnEnterArena(short sError)
    {
        if (sError != (short)eJC_NetError.eJC_InvalidPacket_Success)
            return;

        // The server accepted the battle, so the global arena state and stage type are set before
        // the game scene loads.
        JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser = m_TargetData;
        JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Arena;

        LoadingScene pScene = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
        // Gives the loading scene the map name to show before the battle.
        if (pScene != null)
            pScene.SetMapString("Background_09");

        SceneManager pSManager = SceneManager.Instance();
        if (pSManager != null)
            pSManager.ChangeScene(SceneType.EScene_Game);
    }



    public override void SetActive(bool bActive)
    {
        if (bActive)
        {
            AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (pAllBG != null)
            {
                pAllBG.SetActiveTopMenu(false);
            }

            // Forces Update to redraw the leader card on the next frame after the screen comes
            // back.
            m_pModeStart.m_bRefresh = true;

            if(m_pButtonHero != null)
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
        }

        // The base call runs for both showing and hiding.
        base.SetActive(bActive);
    }
}
