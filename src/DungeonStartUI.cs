/*
 * Drives the start screen for one dungeon level before battle. SetInfo, called from DungeonUI's
 * open callback, stores the level, derives the play slot from its group, hides the top menu and
 * fills the remaining-count label. CloseUI, StartBattle and OnEnterDungeon all read the level
 * SetInfo stores, so it must run first. OnClick sends the start button to party checks and
 * FriendSelUI, the hero button to the lobby's hero screen, and any other click to ModeStart, which
 * also gets each Update. StartBattle checks state, play count and cooldown, then opens ContinueUI
 * or sends a start request; its reply, OnEnterDungeon, records the stage and changes scene.
 */
using UnityEngine;

public class DungeonStartUI : UIBase
{
    /// <summary>
    /// Set only in SetInfo. Its m_Group and m_Index feed CloseUI, StartBattle, OnEnterDungeon and
    /// the ContinueUI callback.
    /// </summary>
    private DungeonInfo			m_pDInfo;
    /// <summary>
    /// Derived in SetInfo. It is used for the start-button party checks and copied to
    /// m_PlayStageType when the dungeon is entered.
    /// </summary>
    private	EPlaySlotType		m_eSlot;
    /// <summary>
    /// Left null when no child is named HeroButton; SetActive checks for null before refreshing its
    /// icon.
    /// </summary>
    private	UIButton			m_pButtonHero;
    private bool				m_bDailyDungeon;
    private	ModeStart			m_pModeStart			= new ModeStart();

    public	DungeonStartUI() {}
    public	override void		Create()
    {
        base.Create();

        UIButton[] btns = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < btns.Length; ++i)
        {
            if (btns[i].name == "HeroButton")
            {
                m_pButtonHero = btns[i];
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
                break;
            }
        }
    }
    public void SetInfo(DungeonInfo pInfo, bool bDailyDungeon)
    {
        m_pDInfo			= pInfo;
        m_pModeStart.Create(m_pParent, this);
        m_bDailyDungeon		= bDailyDungeon;
        // The slot is the base enum member offset by group. Group 2 gives the member two past
        // ePlaySlot_Stage1, or two past ePlaySlot_DailyDungeon1 for a daily dungeon, so the slots
        // must follow each base in group order.
        if (!m_bDailyDungeon)
            m_eSlot				= (EPlaySlotType)EPlaySlotType.ePlaySlot_Stage1 + pInfo.m_Group;
        else
            m_eSlot				= (EPlaySlotType)EPlaySlotType.ePlaySlot_DailyDungeon1 + pInfo.m_Group;
        m_pModeStart.SetSlotType(m_eSlot);

        // CloseUI shows the top menu again, and SetActive(true) hides it again.
        AllBGUI pABUi = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pABUi != null)
            pABUi.SetActiveTopMenu(false);

        UILabel[] tls = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < tls.Length; ++i)
        {
            if (tls[i].name == "ChanceLeftLabel")
            {
                // Daily dungeons show the shared daily count. For normal dungeons the group index is
                // used straight as an array index with no range check. It must lie within m_DungeonPlayCount.
                int iPlayCount = m_bDailyDungeon ? (int)JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonPlayCount : (int)JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayCount[pInfo.m_Group];
                string strDesc = DataManager.Instance().GetGameText("BossStage_RemainCount");
                if (strDesc != null)
                    tls[i].text = string.Format(strDesc, iPlayCount, 5);
                break;
            }
        }
    }

    public	bool		GetDailyDungeon()	
    {  
        return m_bDailyDungeon; 
    }
    public	override	void OnClick(GameObject gs)
    {
        if(gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if(gs.name == "StartButton")
        {
            // When IsAllEmptyPlaySlot holds, only an OK popup shows. Otherwise, unless ContinueUI
            // is open, IsEmptyPlaySlot leads to an OK/Cancel popup whose OK opens FriendSelUI
            // through PopupNeedMoreUnit. With ContinueUI open, FriendSelUI opens without that
            // check.
            if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(m_eSlot))
            {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0);
            }
            else if(UIManager.Instance().GetUI("ContinueUI") == null)
            {
                if ( JCNetworkManager.Instance.IsEmptyPlaySlot(m_eSlot) )
                {
                    UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
                }
                else
                {
                    UIManager.Instance().AddUI("FriendSelUI", null);
                }
            }
            else
            {
                UIManager.Instance().AddUI("FriendSelUI", null);
            }
        }
        else if(gs.name == "HeroButton")
        {
            // An open CharacterInfoUI is hidden, and the CombineUI and LocationUI over it are
            // removed, before the hero screen is created.
            CharacterInfoUI pCharacterInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
            if (pCharacterInfo != null)
            {
                CombineUI pCombineUi = UIManager.Instance().GetUI("CombineUI") as CombineUI;
                if ( pCombineUi != null )
                    UIManager.Instance().RemoveUI("CombineUI");

                LocationUI pLocationUi = UIManager.Instance().GetUI("LocationUI") as LocationUI;
                if ( pLocationUi != null )
                    UIManager.Instance().RemoveUI("LocationUI");

                pCharacterInfo.SetActive(false);
            }
            LobbyScene pLobby = (LobbyScene)SceneManager.Instance().GetScene(SceneType.EScene_Lobby);
            pLobby.CreateUI(HSceneUI.HEROUI, 0, this);
        }
        else
        {
            m_pModeStart.OnClick(gs);
        }
    }
    /// <summary>
    /// Forwards each frame to ModeStart and keeps the hero button disabled while a FormationUI
    /// exists; always returns true.
    /// </summary>
    public override bool	Update()
    {
        m_pModeStart.Update();

        if (UIManager.Instance().GetUI("FormationUI") != null)
            SetEnabled(m_pButtonHero, false, true);
        else
            SetEnabled(m_pButtonHero, true, true);

        return true;
    }

    /// <summary>
    /// Order of steps: the top menu comes back, this screen and FormationUI are removed and
    /// FriendSelUI is closed. Then DungeonUI and DailyDungeonUI are shown again if they exist.
    /// </summary>
    public override bool	CloseUI()
    {
        AllBGUI pABUi = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pABUi != null)
            pABUi.SetActiveTopMenu(true);

        UIManager.Instance().RemoveUI("DungeonStartUI");
        if ( UIManager.Instance().GetUI("FormationUI") != null )
            UIManager.Instance().RemoveUI("FormationUI");

        FriendSelUI pFriendSelUi = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;
        if (pFriendSelUi != null)
            pFriendSelUi.CloseUI();

        int iGroupIndex = m_pDInfo.m_Group;

        DungeonUI pDungeonUi = UIManager.Instance().GetUI("DungeonUI") as DungeonUI;
        if (pDungeonUi != null)
        {
            pDungeonUi.SetActive(true);
            // The bounds check keeps the group inside m_DungeonState. With a length of 5, group 3
            // is reloaded when open, while group 7 only reactivates DungeonUI.
            if (iGroupIndex >= 0 && iGroupIndex < JCNetworkManager.Instance.m_DungeonData.m_DungeonState.Length)
                if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iGroupIndex] == (byte)DungeonGroupInfo.eSTATE.OPEN)
                    pDungeonUi.SettingDungeonInfo(iGroupIndex);
        }

        DailyDungeonUI pDailyUi = UIManager.Instance().GetUI("DailyDungeonUI") as DailyDungeonUI;
        if (pDailyUi != null)
            pDailyUi.SetActive(true);

        return true;
    }
    /// <summary>
    /// Cancel (bOK false) does nothing; OK goes on to friend selection.
    /// </summary>
    public void PopupNeedMoreUnit(bool bOK)
    {
        if (!bOK)
            return;

        UIManager.Instance().AddUI("FriendSelUI", null);
    }
    /// <summary>
    /// For an open group with a count of 0, the play-count error shows and its callback closes this
    /// screen. With a count of 3 but cooldown left, the play-time error shows with no callback, so
    /// the screen stays; with a count of 3 and no cooldown it proceeds. A group that is not open
    /// gets the close error and the closing callback.
    /// </summary>
    public void StartBattle(bool bContinue)
    {
        bool        bSendCheck              = false;
        string	    strErrorDesc			= string.Empty;
        int         iGroupIndex             = m_pDInfo.m_Group;
        PopupCallBack pOkFunc               = null;

        byte		iDungeonState           = (byte)DungeonGroupInfo.eSTATE.CLOSE;
        long		lRemainPlayTime         = 0;
        int         iCanPlayCount           = 0;
        if (m_bDailyDungeon)
        {
            iDungeonState			= JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[iGroupIndex];
            lRemainPlayTime			= JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonPlayTime[iGroupIndex]; 
            iCanPlayCount           = (int)JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonPlayCount;
        }
        else
        {
            iDungeonState			= JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iGroupIndex];
            lRemainPlayTime			= JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayTime[iGroupIndex];
            iCanPlayCount           = (int)JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayCount[iGroupIndex];
        }
        
        if (iDungeonState == (byte)DungeonGroupInfo.eSTATE.OPEN)
        {
            // Set true first and cleared by each failing check, so only an open group with plays
            // left and no cooldown sends.
            bSendCheck = true;
            if (iCanPlayCount > 0)
            {
                if (DataManager.Instance().GetRemainTime(lRemainPlayTime) > 0)
                {
                    bSendCheck = false;
                    strErrorDesc	= DataManager.Instance().GetGameText("EErrorType_DungeonPlayTime");
                }
            }
            else
            {
                bSendCheck = false;
                pOkFunc = PopupCallBack_StartError;
                strErrorDesc	= DataManager.Instance().GetGameText("EErrorType_DungeonPlayCount");
            }
        }
        else
        {
            pOkFunc = PopupCallBack_StartError;
            strErrorDesc	= DataManager.Instance().GetGameText("EErrorType_DungeonClose");
        }

        if (bSendCheck)
        {
            // With bContinue, ContinueUI opens and its callback hands it the level index; no
            // request is sent from here.
            if (bContinue)
            {
                UIManager.Instance().AddUI("ContinueUI", UICallback_ContinueUI, 0);
            }
            else
            {
                // A pending party change goes out before the start request, whose reply lands in
                // OnEnterDungeon.
                if (m_pModeStart != null && m_pModeStart.m_bChangeUnit)
                    m_pModeStart.SendChangeSlot();
                
                if (!m_bDailyDungeon)
                    JCNetworkManager.Instance.SendDungeonStartReq(m_pDInfo.m_Index, OnEnterDungeon);
                else
                    JCNetworkManager.Instance.SendDailyDungeonStartReq(m_pDInfo.m_Index, OnEnterDungeon);
            }
        }
        else
        {
            UIManager.Instance().OpenPopup(pOkFunc, null, strErrorDesc, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            // Any failure also stops a running ContinueUI.
            ContinueUI pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
            if (pContinueUI != null)
                pContinueUI.Stop(false);
        }
    }
    private void UICallback_ContinueUI(UIBase pUi, int iSel)
    {
        ContinueUI pContinueUI = pUi as ContinueUI;
        if (pContinueUI == null)
            return;

        pContinueUI.SetDungonType(m_pDInfo.m_Index);
    }
    /// <summary>
    /// bOk is ignored, so the popup always closes this screen.
    /// </summary>
    private void PopupCallBack_StartError(bool bOk)
    {
        CloseUI();
    }
    /// <summary>
    /// A nonzero sError stops here. Otherwise the slot and stage are recorded and the loading scene
    /// gets the map name before the scene changes.
    /// </summary>
    public void OnEnterDungeon(short sError)
    {
        if (sError != 0)
            return;

        JCNetworkManager.Instance.m_PlayStageType = m_eSlot;
        JCNetworkManager.Instance.SetSelStage(m_pDInfo.m_Index);

        LoadingScene pLoading = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
		if (pLoading != null && m_pDInfo != null)
		{
			pLoading.SetMapString(m_pDInfo.m_MapName);
		}

        SceneManager pSceneManager = SceneManager.Instance();
        if (pSceneManager != null)
            pSceneManager.ChangeScene(SceneType.EScene_Game);
    }
    /// <summary>
    /// On show, hides the top menu, sets m_bRefresh on ModeStart and rechecks the hero New marker;
    /// the base call runs for both show and hide.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        if (bActive)
        {
            AllBGUI pABUi = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (pABUi != null)
                pABUi.SetActiveTopMenu(false);

            m_pModeStart.m_bRefresh = true;
            if (m_pButtonHero != null)
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
        }

	    base.SetActive(bActive);
    }
}
