/*
 * Runs the lobby: a row of slot characters plus one extra unit, a camera the player drags
 * sideways, taps on scene objects, and the chain of windows reopened after a battle according to
 * m_iReplayStageType. CreateSceneUI queues ALLBG, LobbyUI and a mode start window. IsLoadSceneUI
 * is polled until that window is up or a time limit passes. SceneStart then finds the cameras and
 * light and decides whether LobbyUI is shown. Update animates the units, handles press, drag and
 * release, and places name plates over the characters. m_pUis caches HeroUI and CharacterInfoUI
 * for CreateUI and the UI callbacks, while SetActive and RefreshSlotUnits rebuild or release the
 * units.
 */
using UnityEngine;
using System.Collections.Generic;


public class LobbyScene : SceneBase
{
    // Scene Character
    protected GameUnit[]            m_pSlotUnits;
    /// <summary>
    /// Number of filled stage slots plus one for the extra unit; ReleaseSlotUnits sets it back to
    /// 0, which also stops the Update loops over units.
    /// </summary>
    private int                     m_iSlotCount;

    // Camera
    public float                    m_fCameraX = 0.0f;
    /// <summary>
    /// Local x of the sky camera, read once in SceneStart.
    /// </summary>
    public float                    m_fSkyCameraX;
    /// <summary>
    /// Local x of the lobby camera, read once in SceneStart.
    /// </summary>
    public float                    m_fLobbyCameraX;
    public Camera                m_pMainCamera;
    public Camera                m_pSkyCamera;
    public Camera                m_pLobbyCamera;
    public Light                 m_pLight;

    /// <summary>
    /// Drag limits for m_fCameraX; MoveCamera clamps to these inclusive bounds.
    /// </summary>
    public static float             MINCAMERAX = -7.1f;
    public static float             MAXCAMERAX = 9.83f;
    // Input

    protected bool                  m_bClick;                      // mouse down on and moving trigger
    /// <summary>
    /// Mouse position from the previous drag frame, so each frame moves the camera only by the new
    /// movement since then.
    /// </summary>
    protected Vector3               m_BeginClickPos;
    /// <summary>
    /// Mouse position at the press, kept fixed so the total horizontal drag can be measured to
    /// cancel a tap.
    /// </summary>
    protected Vector3               m_FirstClickPos;
    /// <summary>
    /// Selects which mode window CreateSceneUI, OnLobbyUI and IsLoadSceneUI work with; SceneStart
    /// sets it back to Stage.
    /// </summary>
    public EPlaySlotType            m_iReplayStageType = EPlaySlotType.EPlaySlotType_Stage;
    // Base Model
    protected GameObject            m_pCurMap;
    /// <summary>
    /// Slot 0 caches the HeroUI and slot 1 the CharacterInfoUI; RemoveHeroUI nulls both so CreateUI
    /// adds fresh windows.
    /// </summary>
    protected UIBase[]              m_pUis = new UIBase[2];
    /// <summary>
    /// Window handed to HeroUI.SetBackUI, stored by CreateUI for the HEROUI case.
    /// </summary>
    public UIBase                   m_pBackUI = null;
    // UI Pass time
    protected float                 m_fSceneChangeCheckTime = 0.0f;
    // Create Default Prefab Buffer
    protected string                m_pStageCheckUI = string.Empty;

    /// <summary>
    /// Set once a drag from a pressed scene object passes 2% of the screen width, so the release no
    /// longer opens that object's UI.
    /// </summary>
    protected bool                  m_bObjUIClickOver = false;

    /// <summary>
    /// True once the guild flag texture has been applied to the extra unit; while false Update
    /// retries loading it every frame.
    /// </summary>
    protected bool                  m_bChangeGuildFlag = false;
    /// <summary>
    /// Guild mark whose flag texture was last requested, used to spot a mark change.
    /// </summary>
    protected int                   m_iLoadGuildFlagIdx = 0;
    /// <summary>
    /// Index of the scene object pressed, as returned by LobbyUI.CheckUIObjPush; the code treats 38
    /// as no object pressed.
    /// </summary>
    protected int                   m_iClickedObjID = 38;
    /// <summary>
    /// Time limit in seconds for IsLoadSceneUI before it gives up waiting and reports ready.
    /// </summary>
    protected float                 m_fPassSceneUITime = 10.0f;

    public SeasonMapType m_eSelSeasonType;


    public LobbyScene()
    {
    }

    public List<string> m_DestroyUIs = new List<string>();

    public override void Create()
    {
        // Marks this scene as the lobby for code that checks the current scene type.
        m_eNowScene = SceneType.EScene_Lobby;
    }

    public GameObject GetCurMap()
    {
        return m_pCurMap;
    }

    public override void Update()
    {
        // ShowAchievement runs every frame once LobbyUI exists, even while it is inactive, because
        // it comes before the active check.
        LobbyUI lobbyUi = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (lobbyUi != null)
            UIManager.Instance().ShowAchievement();

        if (lobbyUi == null)
            return;

        // Check is open & create UI
        if (lobbyUi.GetActive() == false)
            return;

        // Slot Character Update
        for (int i = 0; i < m_iSlotCount; ++i)
        {
            if (m_pSlotUnits[i] != null)
            {
                bool bEvent = false;
                bool bLoop = true;
                // A unit whose model is loaded but which is not yet active gets SetActiveCount,
                // and starts a non-looping Idle1 if nothing is playing.
                if (m_pSlotUnits[i].GetActive() == false && m_pSlotUnits[i].GetDraw().GetOwnwerModel() != null)
                {
                    m_pSlotUnits[i].SetActiveCount();
                    if (m_pSlotUnits[i].GetDraw().IsPlayAnimation() == false)
                        m_pSlotUnits[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, false, 0.2f);
                }

                // The last entry is the extra unit; only it is registered as a tappable object and
                // dressed with the guild flag.
                if (i == ((int)m_iSlotCount - 1))
                {
                    int numObj = 9;

                    // Registers the extra unit's model as the root of open-info entry 9, only
                    // while that entry has no root yet.
                    if (lobbyUi.m_pUiOpenInfos[numObj].m_ObjRoot == null)
                    {
                        if (m_pSlotUnits[i].GetDraw() != null
                            && m_pSlotUnits[i].GetDraw().GetOwnwerModel() != null)
                        {
                            lobbyUi.SetUIOpenRoot(m_pSlotUnits[i].GetDraw().GetOwnwerModel(), 9);
                        }
                    }
                    
                    // A flag already applied is dropped when the player's guild mark is non-zero
                    // and differs from the one loaded, so the block below reloads it; for example
                    // loaded 3 and mark now 5 reloads with mark 5.
                    if (m_bChangeGuildFlag
                        && JCNetworkManager.Instance.m_pMyGuild != null
                        && 0 != JCNetworkManager.Instance.m_pMyGuild.m_GuildMark
                        && m_iLoadGuildFlagIdx != JCNetworkManager.Instance.m_pMyGuild.m_GuildMark)
                    {
                        m_bChangeGuildFlag = false;
                    }

                    // With no guild or a zero mark the index stays 0; the {0:0000} format pads to
                    // four digits, so mark 7 requests "guildbanner/flag_0007". The unit is shown
                    // only when the texture swap succeeds and hidden when the texture is missing;
                    // a failed swap leaves the flag false and is retried next frame.
                    if (false == m_bChangeGuildFlag)
                    {
                        int selectMarkIndex = 0;
                        if (JCNetworkManager.Instance.m_pMyGuild != null
                        && 0 != JCNetworkManager.Instance.m_pMyGuild.m_GuildMark)
                        {
                            selectMarkIndex = JCNetworkManager.Instance.m_pMyGuild.m_GuildMark;
                        }

                        m_iLoadGuildFlagIdx = selectMarkIndex;
                        UITextureInfo pTexInfo = UIManager.Instance().GetUITex(string.Format("guildbanner/flag_{0:0000}", selectMarkIndex));
                        if(pTexInfo != null && pTexInfo.GetTex() != null)
                        {
                            m_bChangeGuildFlag = m_pSlotUnits[i].GetDraw().ChangeObjTexture("NPC0997_Guild_Flag", pTexInfo.GetTex());
                            if (m_bChangeGuildFlag)
                                m_pSlotUnits[i].SetActive(true);
                        }
                        else
                        {
                            m_pSlotUnits[i].SetActive(false);
                        }
                    }
                }

                // bEvent is always false here, so a new clip starts only after the current one has
                // finished.
                if (m_pSlotUnits[i].GetDraw().IsPlayAnimation() == false || bEvent == true)
                {
                    eAniType aniType = eAniType.eAni_Idle1;

                    // For character units that just finished Idle1, Random.Range(0, 100) yields 0
                    // to 99, so values below 20 give a 20 in 100 chance of Idle3 when the model
                    // supports it; everything else, and the extra unit always, plays Idle1.
                    if (i != (m_iSlotCount - 1))
                    {
                        if (m_pSlotUnits[i].GetDraw().GetAnimType() == eAniType.eAni_Idle1)
                        {
                            if (UnityEngine.Random.Range(0, 100) < 20)
                            {
                                aniType = eAniType.eAni_Idle3;
                                if (!m_pSlotUnits[i].GetDraw().IsAniPossible(aniType))
                                {
                                    aniType = eAniType.eAni_Idle1;
                                }
                            }
                        }
                    }
                    else
                    {
                        aniType = eAniType.eAni_Idle1;
                    }

                    // Clips chosen here loop, unlike the non-looping Idle1 used on first show.
                    m_pSlotUnits[i].GetDraw().PlayAnimAction(aniType, bLoop, false, 0.3f);
                }

                // Each unit's own update runs every frame whether or not a new clip was started.
                m_pSlotUnits[i].Update();
            }
        }

        // Check Game View Input
        if (lobbyUi.CheckNoInput(false) == true)
        {
            // Mouse Down
            if (Input.GetKeyDown(KeyCode.Mouse0) == true &&
                UICamera.hoveredObject == null &&
                UIManager.Instance().IsInputPossible() == true && TutorialManager.IsVisible() == false)
            {
                // A press only counts when no NGUI object is under the pointer, input is allowed
                // and no tutorial is shown; both saved positions start at the press point.
                m_BeginClickPos = Input.mousePosition;
                m_FirstClickPos = Input.mousePosition;

                // The main camera ray is tested first against the units; a tapped character unit
                // switches to looping Idle2 unless already playing it, and the extra unit gets no
                // animation. When no unit is hit, the lobby camera and then the sky camera are
                // tried for scene objects.
                GameObject hitUnit = GetHitUnit(m_pMainCamera);
                if (hitUnit != null)
                {
                    // Slot Character Action
                    for (int i = 0; i < m_iSlotCount; ++i)
                    {
                        if (m_pSlotUnits[i] == null)
                            continue;

                        if (m_pSlotUnits[i].GetDraw().GetOwnwerModel() == hitUnit)
                        {
                            if (i != (m_iSlotCount - 1) && m_pSlotUnits[i].GetDraw().GetAnimType() != eAniType.eAni_Idle2)
                            {
                                m_pSlotUnits[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle2, true, false, 0.2f);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    hitUnit = GetHitUnit(m_pLobbyCamera);
                    if (hitUnit == null) {
                        hitUnit = GetHitUnit(m_pSkyCamera);
                    }
                }

                // Any result other than 38 means a tappable object was pressed, so the drag-cancel
                // flag is cleared for this new press.
                m_iClickedObjID = lobbyUi.CheckUIObjPush(hitUnit);
                if (m_iClickedObjID != 38)
                {
                    m_bObjUIClickOver = false;
                }
                // Dragging is enabled even when nothing was hit, so the camera can be dragged from
                // anywhere.
                m_bClick = true;
            }

            // Mouse Moving
            if (m_bClick == true && TutorialManager.IsVisible() == false)
            {
                if (m_iClickedObjID != 38)
                {
                    // Drag tolerance is the horizontal distance from the press as a fraction of
                    // screen width; with a width of 1280, more than 25.6 pixels cancels the tap.
                    if (Mathf.Abs(m_FirstClickPos.x - Input.mousePosition.x) / DataManager.ScreenWidth > 2.0f / 100)
                    {
                        m_bObjUIClickOver = true;
                    }
                }
                // The camera moves by (previous x − current x) × 0.013 / ScreenWidthRate; dragging
                // 100 pixels left at a rate of 1 moves it +1.3. On the press frame both positions
                // are equal, so the move is 0.
                MoveCamera((m_BeginClickPos.x - Input.mousePosition.x) * (0.013f / DataManager.ScreenWidthRate));
                m_BeginClickPos = Input.mousePosition;
            }

            // Mouse Up
            if (Input.GetKeyUp(KeyCode.Mouse0) == true && TutorialManager.IsVisible() == false &&
                UIManager.Instance().IsInputPossible() == true)
            {
                // Release ends dragging whether or not an object was pressed.
                m_bClick = false;

                if (m_iClickedObjID != 38)
                {
                    GameObject nowObj = null;
                    // A tap opens UI only if the drag stayed within tolerance and the release ray,
                    // on the main then lobby camera (not the sky camera), hits the same root that
                    // was pressed.
                    if (m_bObjUIClickOver == false)
                    {
                        nowObj = GetHitUnit(m_pMainCamera);
                        if (nowObj == null)
                        {
                            nowObj = GetHitUnit(m_pLobbyCamera);
                        }
                    }

                    if (nowObj != null && nowObj == lobbyUi.m_pUiOpenInfos[m_iClickedObjID].m_ObjRoot)
                    {
                        SoundManager.Instance().PlayEffect("TOUCH1", false);
                        lobbyUi.OpenUI(m_iClickedObjID);
                    }
                    else if (0 <= m_iClickedObjID && m_iClickedObjID < 38)
                    {
                        // Otherwise a pressed object with an index in 0..37 has its root scale set
                        // back to its stored m_ObjScale.
                        lobbyUi.m_pUiOpenInfos[m_iClickedObjID].m_ObjRoot.transform.localScale = new Vector3(lobbyUi.m_pUiOpenInfos[m_iClickedObjID].m_ObjScale.x, lobbyUi.m_pUiOpenInfos[m_iClickedObjID].m_ObjScale.y, lobbyUi.m_pUiOpenInfos[m_iClickedObjID].m_ObjScale.z);
                    }
                }

                // Cleared to 38 on every release so the next frame's drag check does not look at a
                // stale object.
                m_iClickedObjID = 38;

                m_BeginClickPos = Input.mousePosition;
            }
        }

        // Name plates follow the character units only; the bound m_iSlotCount - 1 leaves out the
        // extra unit.
        for (int i = 0; i < m_iSlotCount - 1; ++i)
        {
            if (lobbyUi.m_pUnitUIInfos[i] == null)
                continue;

            // The plate is hidden whenever its unit is missing or its drawing is inactive.
            if (m_pSlotUnits[i] == null || m_pSlotUnits[i].GetDraw() == null || m_pSlotUnits[i].GetDraw().GetActive() == false)
            {
                lobbyUi.m_pUnitUIInfos[i].gameObject.SetActive(false);
            }
            else
            {
                if (lobbyUi.m_pUnitUIInfos[i].gameObject.activeSelf == false)
                {
                    // m_iActvieCount delays a hidden plate's return: ChangeUnit sets it to 2, the
                    // first frame lowers it to 1 and skips, the second frame lowers it to 0 and
                    // shows the plate. A count already at 0 shows it at once.
                    if (lobbyUi.m_pChUIUnitInfo[i].m_iActvieCount > 0)
                    {
                        lobbyUi.m_pChUIUnitInfo[i].m_iActvieCount--;
                    }

                    if (lobbyUi.m_pChUIUnitInfo[i].m_iActvieCount <= 0)
                    {
                        lobbyUi.m_pUnitUIInfos[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        continue;
                    }
                }

                // The plate anchor is 0.8 above the top bone in world space, or the unit position
                // without that bone; D2DPoint turns it into a UI local position through the main
                // camera.
                Transform topBone = m_pSlotUnits[i].GetDraw().FindAttachBone(BoneType.TopBone);

                Vector3 objPos = m_pSlotUnits[i].GetPosition();
                if (topBone != null)
                    objPos = new Vector3(topBone.position.x, topBone.position.y + 0.8f, topBone.position.z);
                else
                    objPos = new Vector3(objPos.x, objPos.y, objPos.z);

                lobbyUi.m_pUnitUIInfos[i].gameObject.transform.localPosition = lobbyUi.D2DPoint(m_pMainCamera, objPos);
            }
        }

        // Plates from index m_iSlotCount through 4 have no unit and are hidden.
        for (int i = m_iSlotCount; i < 5; ++i)
        {
            if (lobbyUi.m_pUnitUIInfos[i] == null)
                continue;

            lobbyUi.m_pUnitUIInfos[i].gameObject.SetActive(false);
        }

        lobbyUi.UpdatOpenUI();

        lobbyUi.RefreshOpenContent(true);
     }

    /// <summary>
    /// Moves only the main camera's x, then runs the Game2DBG update on the lobby and sky cameras
    /// right away. Example: at 9.0, a move of 1.5 gives 10.5, which is clamped to MAXCAMERAX 9.83.
    /// </summary>
    public void MoveCamera(float fPosX) // Mouse Input
    {
        // Move Camera
        m_fCameraX += fPosX;

        if (MINCAMERAX >= m_fCameraX)
        {
            fPosX += m_fCameraX - MINCAMERAX;
            m_fCameraX = MINCAMERAX;
        }
        else if (MAXCAMERAX <= m_fCameraX)
        {
            m_fCameraX = MAXCAMERAX;
        }

        Vector3 pos = new Vector3(m_fCameraX, m_pMainCamera.transform.localPosition.y, m_pMainCamera.transform.localPosition.z);
        // y and z are kept from the camera's current local position.
        m_pMainCamera.transform.localPosition = pos;

        Game2DBG bg = m_pLobbyCamera.GetComponent<Game2DBG>();
        if (bg != null) bg.Update();

        bg = m_pSkyCamera.GetComponent<Game2DBG>();
        if (bg != null) bg.Update();
    }

    /// <summary>
    /// Reopens the character info of m_pReplayInfo.iSelUnit, then the follow-up window chosen from
    /// the replay info, and records its name for IsLoadSceneUI. Returns false only when the
    /// character data is missing; it returns true even when neither follow-up window is added.
    /// </summary>
    public bool SetBattleAfterHeroUI()
    {
        UIManager manager = UIManager.Instance();
        JCItemCharacter pItemData = JCNetworkManager.Instance.GetCharacterItemTID(manager.m_pReplayInfo.iSelUnit);
        CharacterData pData = DataManager.Instance().GetCharacterData(manager.m_pReplayInfo.iSelUnit);
        if (pData == null)
            return false;

        // The lobby scene is fetched from SceneManager and the UI is opened through that instance.
        LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
        if (lobbyScene != null)
        {
            lobbyScene.CreateUI(HSceneUI.CHARSELUI, manager.m_pReplayInfo.iSelUnit, lobbyScene.m_pBackUI);
        }

        int replayItemID = manager.m_pReplayInfo.iSelItem;
        // An item ID equal to the unit ID leads to LocationUI, with the character's iID passed as
        // its iSel.
        if (manager.m_pReplayInfo.iSelUnit == replayItemID)
        {
            manager.AddUI("LocationUI", OnLocationUI, (int)pData.iID);
            m_pStageCheckUI = "LocationUI";
        }
        else
        {
            // The rank is the owned item's grade minus one, or 0 when the player has no item;
            // grade 3 gives rank 2.
            int itemRank = 0;
            if (pItemData != null)
                itemRank = pItemData.m_Grade - 1;

            // CombineUI reopens only if the recorded three combine selections, at this rank and
            // sub-job, still yield the recorded item.
            int createItem = DataManager.Instance().GetCombineItem(pData.iSubJobType, itemRank, manager.m_pReplayInfo.iSelCombine[0]
                                                                                    , manager.m_pReplayInfo.iSelCombine[1], manager.m_pReplayInfo.iSelCombine[2]);
            if (createItem == UIManager.Instance().m_pReplayInfo.iSelItem)
            { 
                manager.AddUI("CombineUI", OnCombineUI);
                m_pStageCheckUI = "CombineUI";
            }
        }

        return true;
    }

    /// <summary>
    /// Switching the light off raises ambient light to full white, and switching it on sets ambient
    /// slightly below white.
    /// </summary>
    public void ToggleLight()
    {
        if (m_pLight == null)
            return;

        if (m_pLight.gameObject.activeSelf == true)
        {
            m_pLight.gameObject.SetActive(false);
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            m_pLight.gameObject.SetActive(true);
            RenderSettings.ambientLight = new Color(0.941176470588235f, 0.941176470588235f, 0.941176470588235f);
        }
    }

    /// <summary>
    /// Callback for CombineArenaStartUI: the arena lobby window is set active and then inactive in
    /// the same call, so it ends hidden.
    /// </summary>
    private void UICallback_CombineArenaStartUI(UIBase pUi, int iSel)
    {
        CombineArenaLobbyUI uiCombineArenaLobbyUI = UIManager.Instance().GetUI("CombineArenaLobbyUI") as CombineArenaLobbyUI;

        if (uiCombineArenaLobbyUI != null)
        {
            uiCombineArenaLobbyUI.SetActive(true);
            uiCombineArenaLobbyUI.SetActive(false);
        }
    }

    public override void CreateSceneUI()
    {
        // Restarts the timer that IsLoadSceneUI counts against m_fPassSceneUITime.
        m_fSceneChangeCheckTime = 0.0f;

        UIManager manager = UIManager.Instance();
        // Both base windows are always queued; their callbacks hide them until SceneStart decides
        // what to show.
        manager.AddUI("ALLBG", OnAllUI, 0);
        manager.AddUI("LobbyUI", OnLobbyUI, 0);

        // select game mode
        m_pStageCheckUI = string.Empty;
        // select game mode
        if (m_iReplayStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            // World arena replays add the start window; IsLoadSceneUI checks it together with the
            // arena lobby.
            UIManager.Instance().AddUI("CombineArenaStartUI", UICallback_CombineArenaStartUI);
            m_pStageCheckUI = "CombineArenaStartUI";
        }
        else if (EPlaySlotType.EPlaySlotType_Dungeon1 <= m_iReplayStageType && m_iReplayStageType <= EPlaySlotType.EPlaySlotType_Dungeon3 
                && manager != null)
        {
            // The dungeon ranges rely on the enum's declared order from Dungeon1 to Dungeon3; the
            // selected stage number goes to OnDungeonStartUI as the dungeon ID.
            UIManager.Instance().AddUI("DungeonStartUI", OnDungeonStartUI, JCNetworkManager.Instance.GetSelStage());
            m_pStageCheckUI = "DungeonStartUI";
        }
        else if (EPlaySlotType.EPlaySlotType_DailyDungeon1 <= m_iReplayStageType && m_iReplayStageType <= EPlaySlotType.EPlaySlotType_DailyDungeon5
                && manager != null ) 
        {                       

            // Daily dungeons first try to reopen the hero's character and combine windows; only
            // when there is no recorded unit (-1) or that fails does DailyDungeonUI open, with
            // iSel 14.
            bool bNotSetHeroUI = true;
            if(manager.m_pReplayInfo.iSelUnit != -1 && SetBattleAfterHeroUI())
            {
                bNotSetHeroUI = false;
            }

            if(bNotSetHeroUI)
            {
                UIManager.Instance().AddUI("DailyDungeonUI", OnDailyDungeonUI, 14);
            }

        }
        else if(m_iReplayStageType == EPlaySlotType.EPlaySlotType_Stage && JCNetworkManager.Instance.GetSelStage() >= 0
                && manager != null)
        {

            // Stage replays need a selected stage of 0 or more; event stages go straight to
            // EventStartUI.
            if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.EventStage)
            {

                StageInfo pStage = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
                // Stage data missing: MapSelUI opens at the last chapter and the method returns
                // with m_pStageCheckUI empty, so IsLoadSceneUI treats Stage mode as ready at once.
                if (pStage == null)
                {
                    MapSelUI.SetChapterAutoPos(ChapterPos.Last);
                    UIManager.Instance().AddUI("MapSelUI", OnMapSelUI);
                    return;
                }

                bool bNotSetHeroUI = true;

                if (manager.m_pReplayInfo.iSelUnit != -1 && SetBattleAfterHeroUI())
                {
                    bNotSetHeroUI = false;

                    // After the hero windows reopen, a replay also queues MapStartUI, and
                    // IsLoadSceneUI then waits on it.
                    if (manager.m_pReplayInfo.bReplayStage)
                    {
                        UIManager.Instance().AddUI("MapStartUI", OnMapStartUI);
                        m_pStageCheckUI = "MapStartUI";
                    }
                }



                if (bNotSetHeroUI)
                {
                    // Leaving a stage reopens chapter selection without an automatic chapter
                    // position.
                    if (manager.m_pReplayInfo.bExitStage)
                    {
                        MapSelUI.SetChapterAutoPos(ChapterPos.None);
                        UIManager.Instance().AddUI("MapSelUI", OnMapSelUI);
                        m_pStageCheckUI = "MapSelUI";
                    }
                    else
                    {
                        // IntroUI opens only outside mine-map mode, without the bBeStrongButton
                        // flag, and for an unscored stage whose index modulo 120 exceeds 1 and
                        // modulo 10 equals 1. Index 131 passes (11 and 1), while 121 fails (121 %
                        // 120 is 1).
                        if (!JCNetworkManager.Instance.m_bMineMapMode && !UIManager.Instance().m_pReplayInfo.bBeStrongButton &&
                            pStage.m_Index % 120 > 1 && pStage.m_Index % 10 == 1 && JCNetworkManager.Instance.GetStageScore(pStage.m_Index) == 0)
                        {
                            UIManager.Instance().AddUI("IntroUI");
                        }

                        UIManager.Instance().AddUI("MapStartUI", OnMapStartUI);
                        m_pStageCheckUI = "MapStartUI";
                    }
                }
            }
            else
            {
                UIManager.Instance().AddUI("EventStartUI", OnEventStartUI);
                m_pStageCheckUI = "EventStartUI";
            }
        }
        else if (EPlaySlotType.EPlaySlotType_Explore1 <= m_iReplayStageType && m_iReplayStageType <= EPlaySlotType.EPlaySlotType_Explore5)
        {
            // Explore replays reopen the search start window, with the current area as iSel, only
            // for enemy or pirate searches; other searches add nothing here.
            if (JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy ||
                JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
            {
                UIManager.Instance().AddUI("SearchStartUI", Callback_SearchStartUI, JCNetworkManager.Instance.m_pExploreSearchData.m_iNowSearchArea);
            }
        }
    }

    /// <summary>
    /// iSel is the stage number passed from CreateSceneUI and is used as the dungeon ID; the
    /// dungeon list window is hidden once the start window has its info.
    /// </summary>
    public void OnDungeonStartUI(UIBase pUI, int iSel)
    {
        DungeonStartUI dungeonStart = pUI as DungeonStartUI;
        if (dungeonStart == null)
            return;

        DungeonInfo pDungeon = DataManager.Instance().GetDungeonInfo(iSel);
        if (pDungeon == null)
            return;

        dungeonStart.SetInfo(pDungeon, false);

        DungeonUI dungeon = UIManager.Instance().GetUI("DungeonUI") as DungeonUI;
        if (dungeon != null)
        {
            dungeon.SetActive(false);
        }
    }

    /// <summary>
    /// The iSel of 14 passed in is not used here.
    /// </summary>
    public void OnDailyDungeonUI(UIBase pUI, int iSel)
    {
        DailyDungeonUI dungeonUI = pUI as DailyDungeonUI;

        if (dungeonUI != null)
        {
            dungeonUI.InitUI();
        }
    }

    /// <summary>
    /// When bBeStrongButton is set, opens HeroUI with this window as its back window and clears the
    /// flag, so it happens once per replay.
    /// </summary>
    void OnMapStartUI(UIBase pUI, int iSel)
    {
        if (pUI != null && UIManager.Instance().m_pReplayInfo.bBeStrongButton == true)
        {
            LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
            lobbyScene.CreateUI(HSceneUI.HEROUI, 0, pUI);

            UIManager.Instance().m_pReplayInfo.bBeStrongButton = false;
        }
    }

    /// <summary>
    /// Used as the creation callback for MapSelUI, which needs no setup here.
    /// </summary>
    void OnMapSelUI(UIBase pUI, int iSel)
    {
    }

    /// <summary>
    /// Same handling as OnMapStartUI for the event start window: open HeroUI once when
    /// bBeStrongButton is set.
    /// </summary>
    void OnEventStartUI(UIBase pUI, int iSel)
    {
        if (pUI != null && UIManager.Instance().m_pReplayInfo.bBeStrongButton == true)
        {
            LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
            lobbyScene.CreateUI(HSceneUI.HEROUI, 0, pUI);

            UIManager.Instance().m_pReplayInfo.bBeStrongButton = false;
        }
    }

    public void OnAllUI(UIBase pUI, int iSel)
    {
        // The frame is created hidden; SceneStart activates it.
        AllBGUI mainFrame = pUI as AllBGUI;
        if (mainFrame != null)
        {
            mainFrame.SetActive(false);
        }
    }

    /// <summary>
    /// LobbyUI is created hidden, then the lobby's own menu action for the replay mode is invoked,
    /// so the player returns to that mode's window. Stage replays match none of the branches and
    /// trigger nothing here.
    /// </summary>
    public void OnLobbyUI(UIBase pUI, int iSel)
    {
        LobbyUI lobby = pUI as LobbyUI;
        if (lobby == null)
            return;

        lobby.SetActive(false);

        if (m_iReplayStageType == EPlaySlotType.EPlaySlotType_Conquest)
        {
            lobby.OnClickConquestNew();
        }
        else if (m_iReplayStageType == EPlaySlotType.EPlaySlotType_Arena)
        {
            lobby.OnClickArena(null);

            // An arena replay that was visiting another player also reopens VisitUI; IsLoadSceneUI
            // waits for it before hiding ArenaUI.
            if (UIManager.Instance().m_pReplayInfo.bArenaVisitPlayer == true)
            {
                UIManager.Instance().AddUI("VisitUI", OnVisitUI);
            }
        }
        else if (m_iReplayStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            lobby.OnClickWorldArena(null);
        }
        else if (DataManager.Instance().IsDungeonType(m_iReplayStageType) == true)
        {
            lobby.OnClickDungeon(null);
        }
        else if (DataManager.Instance().IsExploreType(m_iReplayStageType) == true)
        {
            lobby.OnClickExploreUI();
        }
        else if (DataManager.Instance().IsRaidType(m_iReplayStageType) == true)
        {
            lobby.OnClickRaid();
        }
        else if (DataManager.Instance().IsGuildWarType(m_iReplayStageType) == true)
        {
            lobby.OnClickGuild();
        }
        else if (m_iReplayStageType == EPlaySlotType.EPlaySlotType_GuildMaze)
        {
            // Guild maze replays request lobby info, add the maze lobby window and open the guild
            // screen; IsLoadSceneUI needs both active.
            JCNetworkManager.Instance.SendGetGuildMazeLobbyInfoReq(null);
            UIManager.Instance().AddUI("GuildMazeLobbyUI");
            lobby.OnClickGuild();
        }
    }

    public void OnVisitUI(UIBase pUI, int iSel)
    {
        // Before the visit window refreshes its units, ModelManager's model counts are zeroed and
        // those models deleted, then Unity's Resources.UnloadUnusedAssets starts asynchronously.
        ModelManager.Instance().SetModelCountZero();
        ModelManager.Instance().DeleteModelCountZero();
        Resources.UnloadUnusedAssets();

        VisitUI visitUI = (VisitUI)pUI;
        visitUI.RefreshSlotUnits();
    }

    /// <summary>
    /// Polled until it returns true, reporting whether the mode window chosen in CreateSceneUI is
    /// up. Until ALLBG and LobbyUI both exist it returns false without advancing the timer.
    /// </summary>
    public override bool IsLoadSceneUI()
    {
        UIManager manager = UIManager.Instance();

        if (manager == null)
            return false;

        UIBase allBg = manager.GetUI("ALLBG");
        LobbyUI lobbyUi = manager.GetUI("LobbyUI") as LobbyUI;

        if (allBg == null || lobbyUi == null)
            return false;

        m_fSceneChangeCheckTime += Time.deltaTime;

        // Once the accumulated time reaches m_fPassSceneUITime (10 seconds by default) it is
        // clamped and loading counts as done; SceneStart then finds the timer at the limit and
        // shows LobbyUI.
        if (m_fSceneChangeCheckTime >= m_fPassSceneUITime)
        {
            m_fSceneChangeCheckTime = m_fPassSceneUITime;
            return true;
        }
        UIBase pSceneUi = null;

        switch (m_iReplayStageType)
        {
            case EPlaySlotType.EPlaySlotType_Arena:
                // Arena is ready when ArenaUI is active, and when visiting a player also VisitUI;
                // in that case ArenaUI is hidden and the visit flag is cleared so the next load
                // does not wait for VisitUI.
                bool bCheckArena = false;
                pSceneUi = UIManager.Instance().GetUI("ArenaUI");
                if (pSceneUi != null && pSceneUi.GetActive())
                {
                    bCheckArena = true;
                }

                if (bCheckArena == true)
                {
                    if (UIManager.Instance().m_pReplayInfo.bArenaVisitPlayer == true)
                    {
                        UIBase visitUI = UIManager.Instance().GetUI("VisitUI");
                        if (visitUI != null && visitUI.GetActive())
                        {
                            
                            pSceneUi.SetActive(false);
                            UIManager.Instance().m_pReplayInfo.bArenaVisitPlayer = false;
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                break;

            case EPlaySlotType.EPlaySlotType_WorldArena:
                CombineArenaLobbyUI pCombineArenaLobby = UIManager.Instance().GetUI("CombineArenaLobbyUI") as CombineArenaLobbyUI;
                // World arena is ready when both the arena lobby and its start window are active;
                // the lobby is then hidden, leaving the start window.
                if (pCombineArenaLobby != null && pCombineArenaLobby.GetActive())
                {
                    CombineArenaStartUI pCombineArenaStart = UIManager.Instance().GetUI("CombineArenaStartUI") as CombineArenaStartUI;
                    if (pCombineArenaStart != null && pCombineArenaStart.GetActive())
                    {
                        pCombineArenaLobby.SetActive(false);
                        return true;
                    }
                }
                break;
            case EPlaySlotType.EPlaySlotType_Dungeon1:
            case EPlaySlotType.EPlaySlotType_Dungeon2:
            case EPlaySlotType.EPlaySlotType_Dungeon3:
                pSceneUi = UIManager.Instance().GetUI("DungeonStartUI");
                if (pSceneUi != null && pSceneUi.GetActive())
                {
                    return true;
                }
                break;
            case EPlaySlotType.EPlaySlotType_DailyDungeon1:
            case EPlaySlotType.EPlaySlotType_DailyDungeon2:
            case EPlaySlotType.EPlaySlotType_DailyDungeon3:
            case EPlaySlotType.EPlaySlotType_DailyDungeon4:
            case EPlaySlotType.EPlaySlotType_DailyDungeon5:
                // Daily dungeons are ready with an active DailyDungeonUI, or when HeroUI and
                // CombineUI both exist after SetBattleAfterHeroUI.
                pSceneUi = UIManager.Instance().GetUI("DailyDungeonUI");
                if (pSceneUi != null && pSceneUi.GetActive())
                {
                    return true;
                }
                else
                {
                    if (UIManager.Instance().GetUI("HeroUI") != null &&
                    UIManager.Instance().GetUI("CombineUI") != null)
                        return true;
                }
                break;

            case EPlaySlotType.EPlaySlotType_Conquest:
                // Conquest replays wait for the raid start, conquest start or conquest main
                // window, depending on the replay flags; a replay flag is cleared once its window
                // is active, so it applies to one load.
                if (JCNetworkManager.Instance.m_ConquestData.m_bReplayRaid == true)
                {
                    pSceneUi = UIManager.Instance().GetUI("ConquestRaidStartUI");
                    if (pSceneUi != null && pSceneUi.GetActive())
                    {
                        JCNetworkManager.Instance.m_ConquestData.m_bReplayRaid = false;

                        return true;
                    }
                }
                else
                {
                    if (JCNetworkManager.Instance.m_ConquestData.m_bReplayConquest == true)
                    {
                        pSceneUi = UIManager.Instance().GetUI("ConquestStartUI");
                        if (pSceneUi != null && pSceneUi.GetActive())
                        {
                            JCNetworkManager.Instance.m_ConquestData.m_bReplayConquest = false;
                            return true;
                        }
                    }
                    else
                    {
                        pSceneUi = UIManager.Instance().GetUI("NewconquestUI");
                        if (pSceneUi != null && pSceneUi.GetActive())
                        {
                            return true;
                        }
                    }
                }

                break;
            case EPlaySlotType.EPlaySlotType_Raid1:
            case EPlaySlotType.EPlaySlotType_Raid2:
            case EPlaySlotType.EPlaySlotType_Raid3:
                // Raid and guild war modes need only their window to exist, not to be active.
                pSceneUi = UIManager.Instance().GetUI("RaidUI");
                if (pSceneUi != null)
                {
                    return true;
                }
                break;
            case EPlaySlotType.EPlaySlotType_Stage:
                // Stage mode waits for the window recorded in m_pStageCheckUI; MapSelUI
                // additionally must report its map as loaded.
                if (string.IsNullOrEmpty(m_pStageCheckUI) == false)
                {
                    pSceneUi = UIManager.Instance().GetUI(m_pStageCheckUI);
                    if (pSceneUi != null)
                    {
                        if (m_pStageCheckUI == "MapSelUI")
                        {
                            MapSelUI mapSelUI = pSceneUi as MapSelUI;
                            if (mapSelUI != null && mapSelUI.IsLoadMap() == false)
                            {
                                return false;
                            }
                        }

                        return true;
                    }
                }
                else
                {
                    return true;
                }
                break;
            case EPlaySlotType.EPlaySlotType_GuildWar1:
            case EPlaySlotType.EPlaySlotType_GuildWar2:
                pSceneUi = UIManager.Instance().GetUI("GuildUI");
                if (pSceneUi != null)
                {
                    return true;
                }
                break;
            case EPlaySlotType.EPlaySlotType_Explore1:
            case EPlaySlotType.EPlaySlotType_Explore2:
            case EPlaySlotType.EPlaySlotType_Explore3:
            case EPlaySlotType.EPlaySlotType_Explore4:
            case EPlaySlotType.EPlaySlotType_Explore5:
                {
                    // Explore is ready with ExploreUI active, and during enemy or pirate searches
                    // only once SearchStartUI is active too.
                    pSceneUi = UIManager.Instance().GetUI("ExploreUI");
                    if (pSceneUi != null && pSceneUi.GetActive())
                    {
                        if (JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy ||
                            JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
                        {
                            pSceneUi = UIManager.Instance().GetUI("SearchStartUI");
                            if (pSceneUi != null && pSceneUi.GetActive())
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                break;
            case EPlaySlotType.EPlaySlotType_GuildMaze:
                {
                    pSceneUi = UIManager.Instance().GetUI("GuildMazeLobbyUI");
                    UIBase pGuildUI = UIManager.Instance().GetUI("GuildUI");

                    // Guild maze is ready when the maze lobby and guild windows are both active;
                    // the guild window is then hidden.
                    if (pSceneUi != null && pSceneUi.GetActive() == true
                        && pGuildUI != null && pGuildUI.GetActive() == true)
                    {
                        pGuildUI.SetActive(false);
                        
                        return true;
                    }
                        
                }
                break;
        }

        // Types with no case here keep returning false until the time limit.
        return false;
    }

    public override void SceneStart()
    {
        // The first Light returned by FindObjectsOfType is kept for ToggleLight.
        Light[] lightObj = UnityEngine.Object.FindObjectsOfType(typeof(Light)) as Light[];
        if (lightObj != null && lightObj.Length > 0 && lightObj[0] != null)
        {
            m_pLight = lightObj[0];
        }

        RenderSettings.ambientLight = new Color(0.96f, 0.96f, 0.96f);

        // The lobby BGM starts only if no BGM is playing, so music kept from before carries on.
        if (SoundManager.Instance().IsPlayBgm() == false)
        {
            SoundManager.Instance().PlayBGM("LOBBY");
        }

        DataManager.Log("Lobby Scene Start");
        LobbyUI lobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;

        AllBGUI mainFrame = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (mainFrame != null)
        {
            mainFrame.SetActive(true);
        }

        JCNetworkManager.Instance.ResetBattleInfo();

        // Create Camera
        Camera[] cameras = UnityEngine.Object.FindObjectsOfType(typeof(Camera)) as Camera[];
        if (cameras != null)
        {
            // Cameras are matched by the MainCamera tag or by exact object name; the drag position
            // is reset to 0 when the main camera is found.
            foreach (Camera cam in cameras)
            {
                if (cam.tag == "MainCamera")
                {
                    m_pMainCamera = cam;
                    m_fCameraX = 0.0f;
                }
                else if (cam.name == "SKY_Camera")
                {
                    m_pSkyCamera = cam;
                    m_fSkyCameraX = m_pSkyCamera.transform.localPosition.x;
                }
                else if (cam.name == "Lobby_Camera")
                {
                    m_pLobbyCamera = cam;
                    m_fLobbyCameraX = m_pLobbyCamera.transform.localPosition.x;
                }
            }
        }

        // Create Lobby Model
        if (m_pCurMap != null)
        {
            m_pCurMap.SetActive(true);
        }


        // Each lookup is null when that window does not exist.
        MapStartUI pFindStartUi = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
        MapSelUI pFindSelUi = UIManager.Instance().GetUI("MapSelUI") as MapSelUI;
        CharacterInfoUI pFindCharInfoUi = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
        ArenaUI pArena = UIManager.Instance().GetUI("ArenaUI") as ArenaUI;
        CombineArenaLobbyUI pCombineArenaLobby = UIManager.Instance().GetUI("CombineArenaLobbyUI") as CombineArenaLobbyUI;
        DungeonUI pDungeonUI = UIManager.Instance().GetUI("DungeonUI") as DungeonUI;
        DungeonStartUI pDungeonStartUI = UIManager.Instance().GetUI("DungeonStartUI") as DungeonStartUI;
        DailyDungeonUI pDailyDungeonUI = UIManager.Instance().GetUI("DailyDungeonUI") as DailyDungeonUI;
        NewconquestUI pConquestUI = UIManager.Instance().GetUI("NewconquestUI") as NewconquestUI;
        NewconquestRaidStartUI pConquestStartUI = UIManager.Instance().GetUI("ConquestRaidStartUI") as NewconquestRaidStartUI;
        RaidUI pRaidUI = UIManager.Instance().GetUI("RaidUI") as RaidUI;
        ExploreUI pExploreUI = UIManager.Instance().GetUI("ExploreUI") as ExploreUI;
        IntroUI pIntroUI = UIManager.Instance().GetUI("IntroUI") as IntroUI;
        EventStartUI pEventUI = UIManager.Instance().GetUI("EventStartUI") as EventStartUI;
        GuildUI pGuildUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;

        // LobbyUI is shown when the load timed out or none of the listed mode windows exist;
        // otherwise it stays hidden behind the mode window.
        if (m_fSceneChangeCheckTime >= m_fPassSceneUITime ||
             (pArena == null && pCombineArenaLobby == null && pDungeonUI == null && pDungeonStartUI == null &&
              pDailyDungeonUI == null && pConquestUI == null && pConquestStartUI == null && pFindStartUi == null && 
              pFindCharInfoUi == null && pRaidUI == null && pFindSelUi == null && pExploreUI == null && pIntroUI == null && pEventUI == null && pGuildUI == null))
        {
            lobby.SetActive(true);
        }
        else
        {
            lobby.SetActive(false);
        }

        if (m_fPassSceneUITime < m_fSceneChangeCheckTime)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText(Protocol.EErrorType.EErrorType_Networkunstable + ""),
                                           ePopupType.ePopup_Basic, ePopupButtonType.eOK);
        }

        // Replay info is reset unless a stage replay is pending, so that data survives for the
        // next battle.
        if (UIManager.Instance().m_pReplayInfo.bReplayStage == false)
            UIManager.Instance().m_pReplayInfo.Init();

        // Later loads default to the Stage flow unless a caller sets another type.
        m_iReplayStageType = EPlaySlotType.EPlaySlotType_Stage;
        // Called after LobbyUI's visibility is decided.
        lobby.SettingOpenUIObj();

        JCNetworkManager.Instance.m_FriendAccountUID = 0;
    }

    public override void SceneEnd(SceneType eChangeScene)
    {
        DataManager.Log("Lobby Scene End");

        // Except when going to login or battle, the "lobby" object is hidden and cached for
        // SetActive and SceneStart to reactivate; units and hero windows are always released.
        if (eChangeScene != SceneType.EScene_Login && eChangeScene != SceneType.EScene_Game)
        {
            GameObject lobby = GameObject.Find("lobby");
            if (lobby != null)
            {
                lobby.SetActive(false);
                m_pCurMap = lobby;
            }
        }

        ReleaseSlotUnits();
        RemoveHeroUI();
    }

    public override void DestroySceneUI()
    {
    }

    /// <summary>
    /// Counts the filled stage slots among the five, adds one for the extra unit, then builds units
    /// packed from index 0. Example: slots 0, 2 and 3 filled gives a count of 4, units at indices 0
    /// to 2, and the extra unit at index 3.
    /// </summary>
    public void RefreshSlotUnits()
    {
        ReleaseSlotUnits();

        m_iSlotCount = 0;
        for (int i = 0; i < 5; ++i)
        {
            JCItemCharacter pData = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, i);
            if (pData == null)
                continue;

            m_iSlotCount++;
        }

        m_iSlotCount++;

        if (m_iSlotCount <= 0)
            return;

        m_pSlotUnits = new GameUnit[m_iSlotCount];

        int newslotcount = 0;
        for (int i = 0; i < 5; ++i)
        {
            JCItemCharacter pData = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, i);
            if (pData == null)
                continue;

            // The packed index, not the original slot number, decides where ChangeUnit places the
            // unit.
            ChangeUnit(newslotcount, pData, DataManager.Instance().GetCharacterData(pData.m_TID));
            newslotcount++;
        }

        // The extra unit has no item data and always uses character data 1995.
        ChangeUnit(newslotcount, null, DataManager.Instance().GetCharacterData(1995));

        RefreshCharacterUInfo();
    }

    /// <summary>
    /// Releases every unit and drops the array; a null array is allowed, and the count drops to 0
    /// so Update's unit loops do nothing.
    /// </summary>
    public void ReleaseSlotUnits()
    {
        for (int i = 0; i < m_iSlotCount; ++i)
        {
            if (m_pSlotUnits == null || m_pSlotUnits[i] == null)
                continue;

            m_pSlotUnits[i].Release();
            m_pSlotUnits[i] = null;
        }
        m_pSlotUnits = null;
        m_iSlotCount = 0;
    }

    public void SetActive(bool bActive)
    {
        // Clearing these makes the guild flag reload on the next update and stops any drag in
        // progress.
        m_bChangeGuildFlag = false;
        m_bClick = false;

        if (bActive == false)
        {
            // When the map is not cached yet, the "lobby" object is found by name, hidden and
            // cached.
            if (m_pCurMap == null)
            {
                GameObject lobby = GameObject.Find("lobby");
                if (lobby != null)
                {
                    lobby.SetActive(false);
                    m_pCurMap = lobby;
                }
            }
            else
            {
                m_pCurMap.SetActive(false);
            }
        }
        else
        {
            if (m_pCurMap != null)
            {
                m_pCurMap.SetActive(true);
            }

            // Reactivation also calls LoadingScene.RemoveUnusedData before the units are rebuilt
            // below.
            LoadingScene.RemoveUnusedData();
        }

        if (m_pMainCamera != null)
            m_pMainCamera.gameObject.SetActive(bActive);

        if (m_pSkyCamera != null)
            m_pSkyCamera.gameObject.SetActive(bActive);

        if (m_pLobbyCamera != null)
            m_pLobbyCamera.gameObject.SetActive(bActive);

        MaterialDungeonselUI pMaterialDungeonselUI = UIManager.Instance().GetUI("MaterialDungeonselUI") as MaterialDungeonselUI;
        if (pMaterialDungeonselUI != null)
            pMaterialDungeonselUI.SetActive(bActive);

        ContinentUI pContinentUI = UIManager.Instance().GetUI("ContinentUI") as ContinentUI;
        if (pContinentUI != null)
            pContinentUI.SetActive(bActive);

        AchievementSelUI pAchiveUI = UIManager.Instance().GetUI("AchievementSelUI") as AchievementSelUI;
        if (pAchiveUI != null)
            pAchiveUI.SetActive(bActive);

        AttendSelUI pAttendUI = UIManager.Instance().GetUI("AttendSelUI") as AttendSelUI;
        if (pAttendUI != null)
            pAttendUI.SetActive(bActive);

        MenuPopupUI pMenuPopupUI = UIManager.Instance().GetUI("MenuPopupUI") as MenuPopupUI;
        if (pMenuPopupUI != null)
            pMenuPopupUI.SetActive(bActive);

        PvpSelUI pPvpUI = UIManager.Instance().GetUI("PvpSelUI") as PvpSelUI;
        if (pPvpUI != null)
            pPvpUI.SetActive(bActive);

        // Units are rebuilt when the lobby is shown and released when it is hidden.
        if (bActive == true)
        {
            RefreshSlotUnits();
        }
        else
        {
            ReleaseSlotUnits();
        }
    }

    /// <summary>
    /// Fills LobbyUI slot info in the same packed slot order as RefreshSlotUnits, skipping slots
    /// that have no item or character data.
    /// </summary>
    public void RefreshCharacterUInfo()
    {
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI == null)
            return;

        int iSetUI = 0;
        for (int i = 0; i < 5; ++i)
        {
            JCItemCharacter pData = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, i);
            if (pData == null)
                continue;

            CharacterData pCData = DataManager.Instance().GetCharacterData(pData.m_TID);
            if (pCData == null)
                continue;

            pLobbyUI.SetSlotUnitInfo(iSetUI, pCData.pItemName, pData.m_Level, pData.m_Rare);

            iSetUI++;
        }
    }

    /// <summary>
    /// m_pSlotUnits must already be allocated with iCount inside it; any old unit at that index is
    /// released first. Missing character data or a missing model leaves the entry null, and then
    /// the positions, flags and plate setup below are skipped too.
    /// </summary>
    public void ChangeUnit(int iCount, JCItemCharacter pData, CharacterData pChDat)
    {
        if (pChDat == null)
            return;

        if (m_pSlotUnits[iCount] != null)
        {
            m_pSlotUnits[iCount].Release();
            m_pSlotUnits[iCount] = null;
        }

        ModelInfo pModel = ModelManager.Instance().GetModel(pChDat.pResoureceFileName);
        if (pModel == null)
            return;

        m_pSlotUnits[iCount] = new GameUnit();
        m_pSlotUnits[iCount].Create();

        // Load Animation
        int iDispCode = pChDat.iDisplayID;
        // Display codes below 1 are raised to 1 before the model data is prepared.
        if (iDispCode < 1)
            iDispCode = 1;

        m_pSlotUnits[iCount].CreateModelDrawData(pChDat.iID, 1.0f);
        pModel.PrepareLoadAniData(true);
        pModel.PrepareLoadData(iDispCode);
        pModel.PrepareDataDefAni(iDispCode);

        // Set Unit Position
        Vector3 vPos = Vector3.zero;
        int iRotate = 0;

        // Indices 0 to 4 form a fan from left to right, turning from 150 to 210 degrees; any other
        // index stays at the origin with rotation 0.
        switch (iCount)
        {
            case 0:
                vPos = new Vector3(-2.27f, 0.0f, -2.71f);
                iRotate = 150;
                break;
            case 1:
                vPos = new Vector3(-1.22f, 0.0f, -1.48f);
                iRotate = 160;
                break;
            case 2:
                vPos = new Vector3(0.17f, 0.0f, -1.06f);
                iRotate = 180;
                break;
            case 3:
                vPos = new Vector3(1.46f, 0.0f, -1.31f);
                iRotate = 200;
                break;
            case 4:
                vPos = new Vector3(2.3f, 0.0f, -2.64f);
                iRotate = 210;
                break;
            default:
                break;
        }

        // The last index always takes the extra unit's spot and a 0.9 scale, overriding the table.
        // With three characters the count is 4, so index 3 goes to (-3.86, 0.25, -2.67).
        if (iCount == (m_iSlotCount - 1))
        {
            vPos = new Vector3(-3.86f, 0.25f, -2.67f);
            iRotate = 180;
            m_pSlotUnits[iCount].GetDraw().SetScaleAuto(0.9f);
        }

        m_pSlotUnits[iCount].SetPosition(vPos.x, vPos.y, vPos.z);
        m_pSlotUnits[iCount].SetRotation(iRotate);

        m_pSlotUnits[iCount].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, false, 0.2f);

        // With the lobby map present, the drawing starts hidden.
        if (m_pCurMap != null)
        {
            m_pSlotUnits[iCount].GetDraw().SetActive(false);
        }

        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        // Only indices below 5 have a name plate; each one is hidden and given the two-frame delay
        // that Update counts down.
        if (pLobbyUI != null && iCount < 5)
        {
            pLobbyUI.m_pUnitUIInfos[iCount].gameObject.SetActive(false);
            pLobbyUI.m_pChUIUnitInfo[iCount].m_iActvieCount = 2;
        }
    }
    /// <summary>
    /// Removes both hero windows and clears the cache, so the next CreateUI adds them anew.
    /// </summary>
    public void RemoveHeroUI()
    {
        UIManager manager = UIManager.Instance();

        if (manager == null)
            return;

        manager.RemoveUI("HeroUI");
        manager.RemoveUI("CharacterInfoUI");

        for(int i = 0 ; i < 2; ++i)
        {
            m_pUis[i] = null;
        }
    }
    protected void CreateHeroUI()
    {
        UIManager manager = UIManager.Instance();

        if (manager == null)
            return;

        if (manager.GetUI("HeroUI") != null)
            return;

    }

    /// <summary>
    /// HEROUI adds HeroUI, or refreshes the cached one with iSel 1, and shows ALLBG's top menu.
    /// CHARSELUI makes sure a hidden HeroUI exists, then adds CharacterInfoUI for character iID or
    /// reuses the cached one. A non-zero iOption wraps the callback, and 4 also jumps to the info
    /// menu; other non-zero values act like 0.
    /// </summary>
    public void CreateUI(HSceneUI eUi, int iID, UIBase pBackUI, int iOption = 0)        
    {
        UIManager manager = UIManager.Instance();

        switch (eUi)
        {
            case HSceneUI.HEROUI: 
                m_pBackUI = pBackUI;
                if (m_pUis[0] == null)
                {
                    manager.AddUI("HeroUI", OnHeroUI);
                }
                else
                {
                    OnHeroUI(m_pUis[0], 1);
                }

                AllBGUI mainFrame = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
                if (mainFrame != null)
                {
                    mainFrame.SetActiveTopMenu(true);
                }
                break;
            case HSceneUI.CHARSELUI:
                if (m_pUis[1] == null)
                {
                    if(manager.GetUI("HeroUI") == null)
                    {
                        manager.AddUI("HeroUI", OnHideHeroUI);
                    }
                    if (iOption == 0)
                        manager.AddUI("CharacterInfoUI", OnCharacterInfoUI, iID);
                    else
                        manager.AddUI("CharacterInfoUI", (delegate(UIBase pUI, int iSel)
                        {
                            OnCharacterInfoUI(pUI, iSel);
                            CharacterInfoUI charInfo = (CharacterInfoUI)pUI;
                            if(charInfo != null)
                            {
                                if (iOption == 4)
                                    charInfo.GoInfoMenu();
                            }

                        }), iID);
                }
                else
                {
                    OnCharacterInfoUI(m_pUis[1], iID);
                }
                break;
        }
    }

    /// <summary>
    /// Caches the HeroUI and makes it visible; iSel 0, as from a fresh add, opens it with -1, and
    /// any other value only refreshes it. LobbyUI is hidden so it does not show underneath.
    /// </summary>
    public void OnHeroUI(UIBase pUI, int iSel)
    {
        HeroUI hero = pUI as HeroUI;
        if (hero == null)
           return;

        m_pUis[0] = hero;

        if (hero != null)
        {
            if(!hero.GetActive())
                hero.SetActive(true);
            
            // Close count is reset each time the window is reopened.
            hero.m_iCloseCount = 0;
            if (iSel == 0)
            {
                hero.OpenHeroUI(-1);
                hero.SetBackUI(m_pBackUI);
            }
            else
            {
                hero.Refresh(false);
                hero.SetBackUI(m_pBackUI);
            }

            LobbyUI lobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            if (lobby != null)
            {
                if (lobby.GetActive() == true)
                {
                    lobby.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Same as OnHeroUI but leaves HeroUI hidden, so CharacterInfoUI can rely on HeroUI existing
    /// without it showing.
    /// </summary>
    public void OnHideHeroUI(UIBase pUI, int iSel)
    {
        HeroUI hero = pUI as HeroUI;
        if (hero == null)
            return;

        m_pUis[0] = hero;

        if (hero != null)
        {
            hero.SetActive(false);
            if (iSel == 0)
            {
                hero.OpenHeroUI(-1);
                hero.SetBackUI(m_pBackUI);
            }
            else
            {
                hero.Refresh(false);
                hero.SetBackUI(m_pBackUI);
            }

            LobbyUI lobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            if (lobby != null)
            {
                if (lobby.GetActive() == true)
                {
                    lobby.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// iSel is the character ID used for both the owned item and the character data; the info
    /// window is cached and shown, and an active HeroUI is closed with a delay instead of at once.
    /// </summary>
    public void OnCharacterInfoUI(UIBase pUI, int iSel)
    {
        // The tutorial block is cleared before the type check, so it is lifted even if pUI is not
        // a CharacterInfoUI.
        TutorialManager.m_bBlock = false;

        CharacterInfoUI info = pUI as CharacterInfoUI;
        if (info == null)
            return;

        m_pUis[1] = info;

        JCItemCharacter pItemData = JCNetworkManager.Instance.GetCharacterItemTID(iSel);
        CharacterData pData = DataManager.Instance().GetCharacterData(iSel);

        if (!info.GetActive())
            info.SetActive(true);

        info.m_iCloseCount = 0;
        
        if(m_pUis[0] != null && m_pUis[0].GetActive())
        {
            HeroUI pUi = m_pUis[0] as HeroUI;
            if(pUi != null)
                pUi.DelayCloseUI();
        }

        UIManager.Instance().SetUIPanelInputEnable(info, true);

        info.ChangeUnit(pItemData, pData);
    }

    public void OnLocationUI(UIBase pUI, int iSel)
    {
        LocationUI locationUI = pUI as LocationUI;
        if (locationUI == null)
            return;

        // iSel is the character iID passed from SetBattleAfterHeroUI; during a stage replay the
        // window goes on to the map.
        locationUI.MakeStagePanel(iSel);

        ReplayInfo pReplayInfo = UIManager.Instance().m_pReplayInfo;
        if (pReplayInfo == null)
            return;

        if (pReplayInfo.bReplayStage)
        {
            locationUI.GoMapUI();
        }
    }

    public void OnCombineUI(UIBase pUI, int iSel)
    {
        CombineUI combineUI = pUI as CombineUI;
        if (combineUI == null)
            return;

        ReplayInfo pReplayInfo = UIManager.Instance().m_pReplayInfo;
        if (pReplayInfo == null)
            return;

        // Reads all selections from the replay info rather than iSel: the unit ID for item and
        // data, combine selection 0 for SetInfo, and selections 1 and 2 for the combine items.
        int iIndex = (int)pReplayInfo.iSelUnit;

        JCItemCharacter pItemData = JCNetworkManager.Instance.GetCharacterItemTID(iIndex);
        CharacterData pData = DataManager.Instance().GetCharacterData(iIndex);

        combineUI.SetInfo(pItemData, pData, pReplayInfo.iSelCombine[0]);
        combineUI.SetCombineItemInfo(pReplayInfo.iSelCombine[1], pReplayInfo.iSelCombine[2]);

        if (pReplayInfo.bReplayStage)
        {
            combineUI.GoMapUI();
        }
    }

    /// <summary>
    /// nSel is the current search area passed from CreateSceneUI; ExploreUI is hidden once the
    /// search start window opens.
    /// </summary>
    public void Callback_SearchStartUI(UIBase pUI, int nSel)
    {
        SearchStartUI uiSearchStat = pUI as SearchStartUI;

        if (uiSearchStat != null)
            uiSearchStat.SetNowArea(nSel);

        ExploreUI uiExplore = UIManager.Instance().GetUI("ExploreUI") as ExploreUI;
        if (uiExplore != null)
            uiExplore.SetActive(false);
    }    
}
