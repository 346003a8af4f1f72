/*
 * Runs the event stage entry screen, which has five steps and reads the player's event progress
 * from the network manager. Create selects the next stage and marks each "StepN" object as cleared
 * or active. It also builds the reward list, finds the hero button and sets the story text and
 * image. OnClick first checks several wait flags, then routes the click to close, start, hero or
 * the mode-start helper. StartGame sets m_bReadyStage and sends the event dungeon start request;
 * OnEnterStage either clears that flag on error or changes to the game scene. CloseUI starts a
 * two-tick countdown, and Update counts it down and removes the screen when it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the clear and active marker objects found under one step object; both setters do nothing
/// for a marker that was not found.
/// </summary>
public class EventStepUI
{
    public GameObject m_pParent = null;
    public GameObject m_pClearObj = null;
    public GameObject m_pActiveObj = null;

    public void SetActiveObj(bool bActive)
    {
        if (m_pActiveObj != null)
            m_pActiveObj.SetActive(bActive);
    }

    public void SetClearObj(bool bClear)
    {
        if (m_pClearObj != null)
            m_pClearObj.SetActive(bClear);
    }
}

public class EventStartUI : UIBase
{
    protected UISprite[] m_pStarUI = new UISprite[3];	// 별모양
    public bool m_bReadyStage = false;					// stage 입장 했는지 체크
    public UISprite m_pInstanceItem = null;				// Instance 던전에 나올 아이템 정보
    /// <summary>
    /// Ticks left before the screen removes itself. While nonzero, OnClick ignores clicks and
    /// CloseUI returns at once.
    /// </summary>
    protected int m_iCloseCount = 0;
    protected UISprite m_pSpriteCoin = null;
    protected UIButton m_pButtonBossChance = null;

    public UIButton m_pButtonHero = null;
    /// <summary>
    /// While true, OnClick ignores every click.
    /// </summary>
    protected bool m_bServerWait = false;

    protected UISprite m_pStorySprite = null;
    protected UILabel m_pStoryLabel = null;
    protected DragPanel m_pRewardPanel = null;
    protected UILabel m_ResetTimeLabel = null;

    protected const int MAX_STEP = 5;
    /// <summary>
    /// One record per step, filled by SetStepUI; a null slot means that step's object has not been
    /// found yet.
    /// </summary>
    private EventStepUI[] m_pEventUIs = new EventStepUI[MAX_STEP];
    public ModeStart m_pModeStart = new ModeStart();

    /// <summary>
    /// Builds a step's record only once. An out-of-range index, a null object or a filled slot
    /// leaves it unchanged. The scan includes inactive descendants, so if several share a marker
    /// name, the last one found is kept.
    /// </summary>
    public void SetStepUI(GameObject pObj, int iStep)
    {
        if (iStep < 0 || iStep >= MAX_STEP || pObj == null)
            return;

        if (m_pEventUIs[iStep] != null)
            return;

        m_pEventUIs[iStep] = new EventStepUI();
        m_pEventUIs[iStep].m_pParent = pObj;

        Transform[] aParent = pObj.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < aParent.Length; i++)
        {
            if (aParent[i].name == "MapClearSprite")
                m_pEventUIs[iStep].m_pClearObj = aParent[i].gameObject;
            else if (aParent[i].name == "MapActiveSprite")
                m_pEventUIs[iStep].m_pActiveObj = aParent[i].gameObject;
        }
    }

    public override void Create()
    {
        base.Create();

        JCNetworkManager.Instance.m_FriendAccountUID = 0;

        // m_EventStageID acts as the count of cleared steps, so the stage to play is one past it.
        // For example, ID 2 selects stage 3, and ID 5 would give 6, which is capped to 5.
        int iTID = JCNetworkManager.Instance.m_EventStageID + 1;

        if (iTID > MAX_STEP)
            iTID = MAX_STEP;

        // select stage
        JCNetworkManager.Instance.SetSelStage(iTID);

        JCNetworkManager.Instance.m_eStagePlayType = eSelStageType.EventStage;

        m_pModeStart.Create(m_pParent, this);
        m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Stage, false);

        // Scans the whole hierarchy, inactive objects included. The RewardPanel object builds the
        // reward list and is kept out of step matching.
        Transform[] aParent = m_pParent.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < aParent.Length; i++)
        {
            if (aParent[i].name == "RewardPanel")
            {
                MakeReward(aParent[i].gameObject);
                continue;
            }

            // Matches names "Step1" to "Step5" to slots 0 to 4; a filled slot is skipped, so the
            // first match wins. A step is cleared when ID > j and active when ID == j. With ID 2,
            // steps 0 and 1 are cleared, step 2 is active, and steps 3 and 4 show neither marker.
            for (int j = 0; j < MAX_STEP; j++)
            {
                if (m_pEventUIs[j] != null)
                    continue;

                if (aParent[i].name == "Step" + (j + 1))
                {
                    SetStepUI(aParent[i].gameObject, j);

                    bool bActive = false;
                    bool bClear = false;

                    if (JCNetworkManager.Instance.m_EventStageID > j)
                        bClear = true;

                    if (JCNetworkManager.Instance.m_EventStageID == j)
                        bActive = true;

                    m_pEventUIs[j].SetActiveObj(bActive);
                    m_pEventUIs[j].SetClearObj(bClear);
                }
            }
        }

        UIButton[] aButton = m_pParent.GetComponentsInChildren<UIButton>(true);

        // Stops at the first HeroButton and sets its new badge from the hero-new check.
        for (int i = 0; i < aButton.Length; i++)
        {
            if (aButton[i].name == "HeroButton")
            {
                m_pButtonHero = aButton[i];
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
                break;
            }
        }

        UILabel[] aLabel = m_pParent.GetComponentsInChildren<UILabel>(true);

        for( int i = 0; i < aLabel.Length; i++ )
        {
            if (aLabel[i].name == "ChanceLeftLabel")
            {
                m_ResetTimeLabel = aLabel[i];
            }
            else if (aLabel[i].name == "StoryLabel")
            {
                m_pStoryLabel = aLabel[i];
                // When progress is past the last step, the success story text is shown; otherwise
                // the text key uses the capped stage number.
                if (JCNetworkManager.Instance.m_EventStageID + 1 <= MAX_STEP)
                    m_pStoryLabel.text = DataManager.Instance().GetGameText("EVENT_STAGE_STORY_" + iTID);
                else
                    m_pStoryLabel.text = DataManager.Instance().GetGameText("EVENT_STAGE_STORY_SUCCESS");
            }
        }

        UISprite[] aSprite = m_pParent.GetComponentsInChildren<UISprite>(true);

        for (int i = 0; i < aSprite.Length; i++)
        {
            if (aSprite[i].name == "ImgSprite")
            {
                m_pStorySprite = aSprite[i];
            }
        }

        // Uses the image named "img" plus the stage number; once all steps are done, the last
        // step's image stays.
        if (m_pStorySprite != null)
        {
            if (JCNetworkManager.Instance.m_EventStageID + 1 <= MAX_STEP)
                m_pStorySprite.spriteName = "img" + iTID;
            else
                m_pStorySprite.spriteName = "img" + MAX_STEP;
        }

        Refresh();
    }

    /// <summary>
    /// Each call replaces the reward panel and fills it right away.
    /// </summary>
    public void MakeReward(GameObject pObj)
    {
        if (pObj == null)
            return;

        m_pRewardPanel = new DragPanel();
        m_pRewardPanel.Create(pObj);

        RefreshReward();
    }

    /// <summary>
    /// Lays out one row per event stage entry, in dictionary enumeration order. The counter cnt is
    /// the row index, and it is compared with the progress ID to choose how each row is marked.
    /// Does nothing if the stage table or the panel is missing.
    /// </summary>
    public void RefreshReward()
    {
        Dictionary<int, StageInfo> dicStageInfo = DataManager.Instance().GetEventStageDic();
        if (dicStageInfo == null)
            return;

        if (m_pRewardPanel == null)
            return;

        int cnt = 0;
        // Sizes the panel to one row per stage before the rows are filled.
        m_pRewardPanel.ResetUICount(dicStageInfo.Count, true);
        foreach (StageInfo data in dicStageInfo.Values)
        {
            PanelItemInfo pInfo = m_pRewardPanel.GetPanel(cnt);
            if (pInfo == null)
                continue;

            int i = 0;

            Transform[] aParent = pInfo.pPanelRootObj.GetComponentsInChildren<Transform>(true);
            if (aParent == null)
                continue;

            // Names IconButton1 to IconButton3 map to drop list slots 0 to 2. The other named
            // children only change markers and labels, then skip the item setup below.
            for (i = 0; i < aParent.Length; i++)
            {
                int iIdx = -1;

                if (aParent[i].name == "IconButton1")
                    iIdx = 0;
                else if (aParent[i].name == "IconButton2")
                    iIdx = 1;
                else if (aParent[i].name == "IconButton3")
                    iIdx = 2;
                else if (aParent[i].name == "SelectSprite")
                {
                    // Only turns the selection marker on; other rows keep whatever state the
                    // prefab or an earlier refresh left.
                    if (cnt == JCNetworkManager.Instance.m_EventStageID)
                    {
                        if (aParent[i].gameObject.activeSelf == false)
                            aParent[i].gameObject.SetActive(true);
                    }
                }
                else if (aParent[i].name == "Complete")
                {
                    if (cnt < JCNetworkManager.Instance.m_EventStageID)
                    {
                        if (aParent[i].gameObject.activeSelf == false)
                            aParent[i].gameObject.SetActive(true);
                    }
                }
                else if (aParent[i].name == "IndemnityLabel")
                {
                    // Cleared rows hide the level label. The current and later rows show the level
                    // text keyed by the 1-based row number, e.g. cnt 0 uses
                    // "EventStageUI_StageLevel_1".
                    if (cnt < JCNetworkManager.Instance.m_EventStageID)
                    {
                        if (aParent[i].gameObject.activeSelf == true)
                            aParent[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        UILabel pLabel = aParent[i].GetComponent("UILabel") as UILabel;
                        if (pLabel != null)
                            pLabel.text = DataManager.Instance().GetGameText("EventStageUI_StageLevel_" + (cnt + 1).ToString());
                    }
                }

                if (iIdx == -1)
                    continue;

                // If no item data matches the drop slot's item, the icon is set up with zeros and
                // no tip is added.
                ItemBase backItem = DataManager.Instance().GetItemData(data.m_DropList[iIdx].m_ItemTID);
                if (backItem == null)
                {
                    SetIconUI(0, aParent[i].gameObject, 0, 0, 0, 0);
                    continue;
                }

                SetIconUI(backItem, aParent[i].gameObject, 0, 0, 0, data.m_DropList[iIdx].m_MaxCount);

                SetTip(aParent[i].gameObject, backItem.pItemName, backItem.pItemDescription);
            }
            cnt++;
        }

        m_pRewardPanel.Refresh();

        // From progress 3 upward, ReEndposition runs after the refresh. At lower progress the
        // position set by Refresh is kept.
        if (JCNetworkManager.Instance.m_EventStageID >= 3)
            m_pRewardPanel.ReEndposition();
    }

    /// <summary>
    /// UI callback that finds EquipMaxLabel under the given UI's parent. It shows, in red, the
    /// equipped item count over a limit read from the current level's experience data. The label is
    /// left untouched when no data exists for the level.
    /// </summary>
    public void OnMaxEquip(UIBase pUI, int iSel)
    {
        GameObject pParentObj = pUI.GetParentUI();

        UILabel[] aLabel = pParentObj.GetComponentsInChildren<UILabel>(true);

        for (int i = 0; i < aLabel.Length; i++)
        {
            if (aLabel[i].name == "EquipMaxLabel")
            {
                UserExpData pExpData = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
                if (pExpData != null)
                {
                    SetColor(aLabel[i], Color.red);
                    aLabel[i].text = JCNetworkManager.Instance.GetEquipItemCount().ToString() + "/" + pExpData.Benefit[18];
                    aLabel[i].gameObject.SetActive(true);
                }
            }
        }    
    }

    /// <summary>
    /// Popup answer: on OK it closes any open FormationUI and opens InvenUI, with OnInvenUI as the
    /// open callback; on cancel it does nothing.
    /// </summary>
    public void ReqMaxEquip(bool bOk)
    {
        if (bOk)
        {
            if (UIManager.Instance().GetUI("FormationUI") != null)
                UIManager.Instance().RemoveUI("FormationUI");

            UIManager.Instance().AddUI("InvenUI", OnInvenUI);
        }
    }
    /// <summary>
    /// Hides this screen, shows the top menu again and switches the inventory to its equip menu.
    /// </summary>
    public void OnInvenUI(UIBase pUI, int iSel)
    {
        SetActive(false);

        AllBGUI pBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pBGUI != null)
            pBGUI.SetActiveTopMenu(true);

        InvenUI pInvenUI = pUI as InvenUI;
        if (pInvenUI != null)
            pInvenUI.GoEquipMenu();
    }
    /// <summary>
    /// Each guard returns quietly: an open tip, waiting for the server, an open completion UI, a
    /// start already sent, or a close countdown in progress.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (IsTip())
            return;

        if (m_bServerWait)
            return;

        if (UIManager.Instance().GetUI("StageInstanceCompleteUI") != null)
            return;

        if (m_bReadyStage == true)
            return;

        if (m_iCloseCount > 0)
            return;

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "StartButton")
        {
            // Start checks in order. An empty party gives an OK popup, and missing stage info does
            // nothing. A partly filled party gives an OK/Cancel popup handled by
            // PopupNeedMoreUnit. With every step cleared, a message is shown; otherwise the game
            // starts.
            if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Stage))
                UIManager.Instance().OpenPopup(null, null
                    , DataManager.Instance().GetGameText("NeedOneParty")
                    , ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            else
            {
                StageInfo pInstance = DataManager.Instance().GetEventStageInfo(JCNetworkManager.Instance.GetSelStage());
                if (pInstance == null)
                    return;

                if (JCNetworkManager.Instance.IsEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Stage))
                    UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null
                            , DataManager.Instance().GetGameText("notenoughparty")
                            , ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
                else
                {
                    if (JCNetworkManager.Instance.m_EventStageID >= MAX_STEP)
                    {
                        UIManager.Instance().OpenPopup(null, null
                            , DataManager.Instance().GetGameText("EErrorType_EventDungeonAllSuccess")
                            , ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                        return;
                    }

                    StartGame();
                }
            }   // else
        }
        else if (gs.name == "HeroButton")
        {
            // If character info is open, its combine and location screens are removed and it is
            // hidden before the hero UI is created with this screen as owner.
            CharacterInfoUI pInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
            if (pInfo != null)
            {
                CombineUI pCom = UIManager.Instance().GetUI("CombineUI") as CombineUI;
                if (pCom != null)
                    UIManager.Instance().RemoveUI("CombineUI");

                LocationUI pLoc = UIManager.Instance().GetUI("LocationUI") as LocationUI;
                if (pLoc != null)
                    UIManager.Instance().RemoveUI("LocationUI");

                pInfo.SetActive(false);
            }

            LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
            pScene.CreateUI(HSceneUI.HEROUI, 0, this, 0);
        }
        else
        {
            // Any other button name goes to the mode-start helper.
            m_pModeStart.OnClick(gs);
        }
    }

    /// <summary>
    /// Confirmation from the partial-party popup. Cancel does nothing; OK repeats the
    /// all-steps-cleared check before starting.
    /// </summary>
    public void PopupNeedMoreUnit(bool bOK)
    {
        if (bOK == false)
            return;

        if (JCNetworkManager.Instance.m_EventStageID >= MAX_STEP)
        {
            UIManager.Instance().OpenPopup(null, null
                , DataManager.Instance().GetGameText("EErrorType_EventDungeonAllSuccess")
                , ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            return;
        }

        StartGame();
    }

    /// <summary>
    /// Updates the mode-start helper first. CloseUI sets the countdown to 2, so the first tick
    /// lowers it to 1 and the second reaches 0. At 0, ReleaseUI runs and false is returned, which
    /// skips the rest, including base.Update.
    /// </summary>
    public override bool Update()
    {
        m_pModeStart.Update();

        if (m_iCloseCount > 0)
        {
            m_iCloseCount--;
            if (m_iCloseCount == 0)
            {
                ReleaseUI();
                return false;
            }
        }

        //Formation ui가 있는지 체크해서 있을 때 버튼 비활성화
        //없을 떈 다시 활성화
        if (UIManager.Instance().GetUI("FormationUI") != null)
        {
            SetEnabled(m_pButtonHero, false, true);
        }
        else
        {
            SetEnabled(m_pButtonHero, true, true);
        }

        // Each frame, the remaining time is placed into the localized template. If the template
        // text is empty, the plain time string is used instead.
        if (m_ResetTimeLabel != null)
        {
            string msg = DataManager.Instance().GetGameText("EventStageEndTime");
            if (!string.IsNullOrEmpty(msg))
            {
                m_ResetTimeLabel.text = string.Format(msg, DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_EventStageLeaveTime));
            }
            else
            {
                m_ResetTimeLabel.text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_EventStageLeaveTime);
            }
        }

        base.Update();
        return true;
    }

    /// <summary>
    /// Pending slot changes are sent first with no callback. The ready flag then blocks further
    /// clicks until OnEnterStage clears it on error.
    /// </summary>
    public void StartGame()
    {
        if (m_pModeStart != null && m_pModeStart.m_bChangeUnit == true)
            m_pModeStart.SendChangeSlot(null);

        m_bReadyStage = true;
        JCNetworkManager.Instance.SendEventDungeonStartReq(new JCCallbackFunc(OnEnterStage));
    }

    public override void Release()
    {
        base.Release();
    }

    /// <summary>
    /// Removes FormationUI first, then this screen itself by its UI name.
    /// </summary>
    public void ReleaseUI()
    {
        if (UIManager.Instance().GetUI("FormationUI") != null)
            UIManager.Instance().RemoveUI("FormationUI");

        UIManager.Instance().RemoveUI("EventStartUI");
    }   // ReleaseUI

    /// <summary>
    /// A second call during the countdown changes nothing. Unless a stage start was sent, it
    /// restores the screen this was opened from: the character info group and top menu if character
    /// info exists, otherwise the lobby and top menu. It returns true in every case.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_iCloseCount > 0)
            return true;

        m_iCloseCount = 2;

        if (m_bReadyStage == false)
        {
            CharacterInfoUI pInfoUI = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
            if (pInfoUI != null)
            {
                AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
                if (pAllBG != null)
                    pAllBG.SetActiveTopMenu(true);

                pInfoUI.SetActive(true);
                pInfoUI.RefreshNowChInfo(true);

                CombineUI pCUI = UIManager.Instance().GetUI("CombineUI") as CombineUI;
                if (pCUI != null)
                {
                    pCUI.SetActive(true);
                    pCUI.RefreshNowItem();
                }
                LocationUI pLocUI = UIManager.Instance().GetUI("LocationUI") as LocationUI;
                if (pLocUI != null)
                    pLocUI.SetActive(true);
            }
            else
            {
                LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
                if (pLobby != null)
                    pLobby.SetActive(true);

                AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
                if (pAllBG != null)
                    pAllBG.SetActiveTopMenu(true);
            }
        }

        return true;
    }

    public void OnChangeSlot(short sError)
    {
    }

    /// <summary>
    /// A nonzero error clears the ready flag so Start can be pressed again. On success it sets the
    /// play type, removes the hero UI and changes to the game scene.
    /// </summary>
    public void OnEnterStage(short sError)
    {
        if (sError != 0)
        {
            m_bReadyStage = false;
            return;
        }

        JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Stage;

        LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
        if (pScene != null)
            pScene.RemoveHeroUI();

        SceneManager pMgr = SceneManager.Instance();
        if (pMgr != null)
        {
            SceneManager.Instance().ChangeScene(SceneType.EScene_Game);
        }
    }

    public bool ChangeUnitSlot(int iUID)
    {
        // Passes the unit to the mode-start helper with the second argument set to true and
        // returns its result.
        return m_pModeStart.ChangeUnitSlot(iUID, true);
    }

    /// <summary>
    /// Showing the screen hides the top menu, resets the slot type, refreshes the hero badge and
    /// rebuilds the rewards. Hiding it empties the reward rows, which are rebuilt the next time it
    /// is shown.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);

        if (bActive == true)
        {
            AllBGUI pBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (pBGUI != null)
                pBGUI.SetActiveTopMenu(false);

            m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Stage, false);

            if (m_pButtonHero != null)
            {
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
            }

            if (m_pRewardPanel != null)
            {
                RefreshReward();
            }
        }
        else
        {
            if (m_pRewardPanel != null)
            {
                m_pRewardPanel.ResetUICount(0, true);
            }
        }
    }   // Active

    /// <summary>
    /// Hides the top menu and finds the hero button again. This loop has no break, so the last
    /// HeroButton found is kept. Then the panels are refreshed.
    /// </summary>
    public void Refresh()
    {
        StageInfo pData = DataManager.Instance().GetEventStageInfo(JCNetworkManager.Instance.GetSelStage());
        AllBGUI pBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pBGUI != null)
            pBGUI.SetActiveTopMenu(false);

        UIButton[] aButton = m_pParent.GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < aButton.Length; i++)
        {
            if (aButton[i].name == "HeroButton")
                m_pButtonHero = aButton[i];
        }

        RefreshUIPanels();
    }   // Refresh

    /// <summary>
    /// Shows a single-OK message whose callback closes this screen.
    /// </summary>
    public void PopuiInitEventStartUI()
    {
        UIManager.Instance().OpenPopup(PopupCallBack_PopuiInitEventStartUI, null
                , DataManager.Instance().GetGameText("Christmas_Stage_Message")
                , ePopupType.ePopup_Basic, ePopupButtonType.eOK);
    }

    public void PopupCallBack_PopuiInitEventStartUI(bool bOk)
    {
        CloseUI();
    }
}
