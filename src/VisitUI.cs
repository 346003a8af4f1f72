/*
 * Shows another player's profile screen: their name, level, arena rank and grade, guild, party
 * power and up to five party units as animated 3D models, plus one more model in slot 5. Create
 * hides the screens that were open, reads the visited player's data from JCNetworkManager's friend
 * manager, and binds widgets by their GameObject names. It must run SetUserInfo before
 * SetUserProfImg, which reads the leader, and must find the ChInfo overlays before
 * RefreshSlotUnits fills them. Update then animates the units each frame and pins a name and level
 * overlay above each one. CloseUI is refused until a frame finds no models still loading, and
 * Release re-shows the hidden screens and resets the friend manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class VisitUI : UIBase
{
    protected UILabel m_pNameLabel = null;
    protected UILabel m_pLVLabel = null;
    protected UISprite m_pExpImg = null;
    protected UIButton m_pButtonRequest = null;

    protected int m_iSlotCount = 0;
    /// <summary>
    /// Holds m_iSlotCount entries: six after RefreshSlotUnits, none (null and 0) after
    /// ReleaseSlotUnits or when RefreshSlotUnits is skipped in arena-visit replay mode.
    /// </summary>
    protected GameUnit[] m_pSlotUnits = null;
    protected Camera m_pMainCamera = null;
    
    protected bool m_bClickUnit = false;

    protected float m_fMoveRot = 0f;
    protected Vector3 m_BeginClickPos = Vector3.zero;

    protected bool m_bPressUI = false;

    /// <summary>
    /// Overlay objects for slots 0 to 4: entry 0 is the scene's ChInfo1 object and entries 1 to 4
    /// are clones of it made in Create. Slot 5 has no overlay.
    /// </summary>
    protected GameObject[] m_pUnitUIInfos = new GameObject[5];
    /// <summary>
    /// Label and star sprite references for the matching m_pUnitUIInfos entry; an entry stays null
    /// when its overlay object was not found.
    /// </summary>
    protected ChUIUnitInfo[] m_pChUIUnitInfo = new ChUIUnitInfo[5];

    protected string m_sNickName = null;
    protected int m_iRank = 0;
    protected float m_fEXP = 0f;
    /// <summary>
    /// The visited player's full character list; entries flagged with the Stage play slot become
    /// the displayed party, and the Leader flag picks the fallback leader.
    /// </summary>
    protected DB_CHARACTER_DATA[] m_pSlotData = null;
    /// <summary>
    /// Leader whose character data supplies the profile icon in SetUserProfImg.
    /// </summary>
    protected DB_CHARACTER_DATA m_Leader;

    protected float m_fChClassImgW = 0;
    protected float m_fChClassImgH = 0;

    protected UILabel m_pUserRankLabel = null;

    /// <summary>
    /// Becomes true once the guild banner texture has been applied to the last slot's model, which
    /// stops Update from retrying it.
    /// </summary>
    protected bool m_bChangeGuildFlag = false;

    protected GameObject m_pEff_Lobby;

    /// <summary>
    /// Starts true, so CloseUI refuses to close until at least one Update has run; Update
    /// recomputes it every frame.
    /// </summary>
    protected bool m_bLoadWait = true;

    /// <summary>
    /// Set by SetClassName; Release re-shows the chat and lobby screens only when it equals
    /// "ChatPopupUI".
    /// </summary>
    string m_pClassName;

    /// <summary>
    /// Digit sprites under the PowerNum parent, index 0 being the leftmost digit that SetPowerLabel
    /// fills.
    /// </summary>
    protected UISprite[] m_pPowerNumberSprites = new UISprite[6];

    public int m_iWorldCode;

    public override void Create()
    {
        base.Create();

        FriendUI pFriendUI = UIManager.Instance().GetUI("FriendUI") as FriendUI;
        RankingUI pRankingUI = UIManager.Instance().GetUI("RankingUI") as RankingUI;
        RaidStartUI pRaidStartUI = UIManager.Instance().GetUI("RaidStartUI") as RaidStartUI;
        ArenaResultUI pArenaResultUI = UIManager.Instance().GetUI("ArenaResultUI") as ArenaResultUI;

        // Hidden screens are re-shown by Release, which looks each one up again by the same name.
        if(pFriendUI != null || pRankingUI != null || pRaidStartUI != null || pArenaResultUI != null)
        {
            if (pFriendUI != null)
                pFriendUI.SetActive(false);

            if (pRankingUI != null)
                pRankingUI.SetActive(false);

            if (pRaidStartUI != null)
                pRaidStartUI.SetActive(false);

            if (pArenaResultUI != null)
                pArenaResultUI.SetActive(false);
        }

        GuildInfoUI pGuildInfoUI = UIManager.Instance().GetUI("GuildInfoUI") as GuildInfoUI;
        GuildPopupUI pGuildPopupUI = UIManager.Instance().GetUI("GuildPopupUI") as GuildPopupUI;
        if (pGuildInfoUI != null || pGuildPopupUI != null)
        {
            if (pGuildInfoUI != null)
                pGuildInfoUI.SetActive(false);

            if (pGuildPopupUI != null)
                pGuildPopupUI.SetActive(false);
        }

        GuildUI pGuildUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;
        if (pGuildUI != null)
            pGuildUI.SetActive(false);

        ArenaUI pArenaUI = UIManager.Instance().GetUI("ArenaUI") as ArenaUI;
        if (pArenaUI != null)
        {
            // In arena-visit replay mode the arena screen stays visible and RefreshSlotUnits is
            // skipped below, so no unit models are spawned.
            if(!UIManager.Instance().m_pReplayInfo.bArenaVisitPlayer)
                pArenaUI.SetActive(false);

            ArenaRankingUI pArenaRankingUI = UIManager.Instance().GetUI("ArenaRankingUI") as ArenaRankingUI;
            if (pArenaRankingUI != null)
                pArenaRankingUI.SetActive(false);
        }
        
        NewconquestUI pNewconquestUI = UIManager.Instance().GetUI("NewconquestUI") as NewconquestUI;
        if (pNewconquestUI != null)
            pNewconquestUI.SetActive(false);

        // Must run before SetUserProfImg and RefreshSlotUnits, which read m_Leader and m_pSlotData
        // set here.
        SetUserInfo(JCNetworkManager.Instance.m_sVisitNickName, JCNetworkManager.Instance.m_FriendManager.m_VisitLeader, JCNetworkManager.Instance.m_FriendManager.m_VisitUserLevel, JCNetworkManager.Instance.m_FriendManager.m_VisitSlot);

        // Map is turned on and ArenaPower off, including inactive children, since the true
        // argument makes the search include them.
        Transform[] ts = m_pParent.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i].name == "Map")
				SetActive(ts[i].gameObject, true);
			else if (ts[i].name == "ArenaPower")
				SetActive(ts[i].gameObject, false);
        }

        if (!SoundManager.Instance().IsPlayBgm())
        {
            SoundManager.Instance().PlayBGM("LOBBY");
        }

        // If several cameras are named Main_Camera, the last one found is kept; Update uses it to
        // place the unit overlays.
        Camera[] cs = m_pParent.GetComponentsInChildren<Camera>(true);
        if (cs != null)
        {
            for (int i = 0; i < cs.Length; ++i)
            {
                if (cs[i].name == "Main_Camera")
                {
                    m_pMainCamera = cs[i];
                }
            }
        }

        UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
        string pFriendGuildName = JCNetworkManager.Instance.m_FriendManager.m_GuildName;
        bool bIsGuildMember = false;
        // A null or empty guild name counts as not in a guild, which shows UserNoneGuildLabel and
        // hides the three guild labels.
        if (pFriendGuildName != null && pFriendGuildName != string.Empty && pFriendGuildName != string.Empty)
        {
            bIsGuildMember = true;
        }

        for (int i = 0; i < labels.Length; ++i)
        {
            if (labels[i].name == "LevelLabel")
            {
                m_pLVLabel = labels[i];
            }
            else if (labels[i].name == "NameLabel")
            {
                m_pNameLabel = labels[i];
            }
            else if (labels[i].name == "ExpLabel")
            {
                labels[i].gameObject.SetActive(false);
            }
            else if (labels[i].name == "UserArenaRankLabel")
            {
                // The Ranking text is a format string whose {0} receives the arena rank; if the
                // text is missing the label keeps its prefab text.
                string strLabel = DataManager.Instance().GetGameText("Ranking");

                if (strLabel != null)
                {
                    strLabel = string.Format(strLabel, JCNetworkManager.Instance.m_FriendManager.m_ArenaRank.ToString());
                    labels[i].text = strLabel;
                }
            }
            else if (labels[i].name == "UserArenaRecordRankLabel")
            {
                int iGradeIndex = JCNetworkManager.Instance.m_FriendManager.m_AreanaGrade;
                // Grades outside 1 to 9 are treated as 9; for example a grade of 0 or 12 both read
                // the text key "ArenaGrade9".
                if (iGradeIndex <= 0 || iGradeIndex >= 10)
                    iGradeIndex = 9;
                labels[i].text = DataManager.Instance().GetGameText("ArenaGrade") + DataManager.Instance().GetGameText("ArenaGrade" + iGradeIndex);

            }
            else if (labels[i].name == "UserGuildNameLabel")
            {
                labels[i].gameObject.SetActive(bIsGuildMember);
                labels[i].text = JCNetworkManager.Instance.m_FriendManager.m_GuildName;
            }
            else if (labels[i].name == "UserGuildLevelLabel")
            {
                labels[i].gameObject.SetActive(bIsGuildMember);
            }
            else if (labels[i].name == "LevelValueLabel")
            {
                int iGuildLevel = JCNetworkManager.Instance.m_FriendManager.m_GuildLevel;
                labels[i].gameObject.SetActive(bIsGuildMember);
                labels[i].text = iGuildLevel.ToString();
            }
            else if (labels[i].name == "UserNoneGuildLabel")
            {
                labels[i].gameObject.SetActive(!bIsGuildMember);
            }
        }

        UISprite[] pSprites = m_pParent.GetComponentsInChildren<UISprite>(true);
        if (pSprites == null) return;

        for (int i = 0; i < pSprites.Length; ++i)
        {
            if (pSprites[i].name == "ExpImg")
            {
                m_pExpImg = pSprites[i];
            }
            else if (pSprites[i].name == "Number1" && pSprites[i].transform.parent.name == "PowerNum")
            {
                // Number1 to Number6 are accepted only under a parent named PowerNum, so
                // same-named sprites elsewhere in the screen are left alone.
                m_pPowerNumberSprites[0] = pSprites[i];
            }
            else if (pSprites[i].name == "Number2" && pSprites[i].transform.parent.name == "PowerNum")
            {
                m_pPowerNumberSprites[1] = pSprites[i];
            }
            else if (pSprites[i].name == "Number3" && pSprites[i].transform.parent.name == "PowerNum")
            {
                m_pPowerNumberSprites[2] = pSprites[i];
            }
            else if (pSprites[i].name == "Number4" && pSprites[i].transform.parent.name == "PowerNum")
            {
                m_pPowerNumberSprites[3] = pSprites[i];
            }
            else if (pSprites[i].name == "Number5" && pSprites[i].transform.parent.name == "PowerNum")
            {
                m_pPowerNumberSprites[4] = pSprites[i];
            }
            else if (pSprites[i].name == "Number6" && pSprites[i].transform.parent.name == "PowerNum")
            {
                m_pPowerNumberSprites[5] = pSprites[i];
            }
            else if (pSprites[i].name == "GuildMark")
            {
                // The guild mark number is used directly as the sprite name, e.g. mark 14 selects
                // sprite "14".
                pSprites[i].spriteName = JCNetworkManager.Instance.m_FriendManager.m_GuildMark.ToString();
            }
        }

        UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].name == "RequestButton")
            {
                m_pButtonRequest = buttons[i];
                JCFriend pFriend;
                // The invite button is disabled when the visited name equals the player's own
                // nickname, or the friend manager already reports a completed friendship with
                // them.
                if (JCNetworkManager.Instance.m_sVisitNickName.CompareTo(JCNetworkManager.Instance.GetNickName()) == 0 ||
                    JCNetworkManager.Instance.m_FriendManager.GetFriend(JCNetworkManager.Instance.m_sVisitNickName, out pFriend) == EFriendState.EFriendState_Complete)
                {
                    SetDisableInvite();
                }
            }
        }

        // Needs m_Leader, which SetUserInfo set above.
        SetUserProfImg();

        if (m_pNameLabel != null)
        {
            m_pNameLabel.text = JCNetworkManager.Instance.m_sVisitNickName;
        }

        // FindObjectsOfType searches the whole scene, not just this screen, and returns only
        // active objects; if several are named ChInfo1 the last one wins.
        GameObject[] pGameObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        if (pGameObjects != null)
        {
            for (int i = 0; i < pGameObjects.Length; ++i)
            {
                if (pGameObjects[i].name == "ChInfo1")
                {
                    m_pUnitUIInfos[0] = pGameObjects[i];
                }
            }
        }

        if (m_pUnitUIInfos[0] != null)
        {
            for (int i = 1; i < 5; ++i)
            {
                // Clones get names ChInfo2 to ChInfo5 and share ChInfo1's parent. Setting
                // transform.parent keeps the world scale, so localScale is reset to 1 afterwards.
                m_pUnitUIInfos[i] = GameObject.Instantiate(m_pUnitUIInfos[0]) as GameObject;
                if (m_pUnitUIInfos[i] != null)
                {
                    m_pUnitUIInfos[i].name = "ChInfo" + (i + 1);

                    m_pUnitUIInfos[i].transform.parent = m_pUnitUIInfos[0].transform.parent;
                    m_pUnitUIInfos[i].transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }

        int index = 0;
        for (int i = 0; i < 5; ++i)
        {
            if (m_pUnitUIInfos[i] != null)
            {
                m_pChUIUnitInfo[i] = new ChUIUnitInfo();

                // Overlays are searched without the include-inactive flag, so labels or sprites on
                // inactive children are not bound.
                labels = m_pUnitUIInfos[i].GetComponentsInChildren<UILabel>();
                for (index = 0; index < labels.Length; index++)
                {
                    if (labels[index].name == "ChLevelLabel")
                        m_pChUIUnitInfo[i].m_pLVLabel = labels[index];
                    else if (labels[index].name == "ChNameLabel")
                        m_pChUIUnitInfo[i].m_pNameLabel = labels[index];
                }

                pSprites = m_pUnitUIInfos[i].GetComponentsInChildren<UISprite>();
                if (pSprites == null) return;

                for (index = 0; index < pSprites.Length; ++index)
                {
                    if (pSprites[index].name == "ChClassImg")
                    {
                        m_pChUIUnitInfo[i].m_pClassImg = pSprites[index];
                        // Every overlay overwrites these, so they hold the scale of the last
                        // overlay's class image.
                        m_fChClassImgW = m_pChUIUnitInfo[i].m_pClassImg.transform.localScale.x;
                        m_fChClassImgH = m_pChUIUnitInfo[i].m_pClassImg.transform.localScale.y;
                    }
                }
            }
        }

        // With no units, Update's overlay loop hides all five overlays because m_iSlotCount stays
        // 0.
        if (!UIManager.Instance().m_pReplayInfo.bArenaVisitPlayer)
        {
            RefreshSlotUnits();
        }
        
        RefreshPoint();

        AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pAllBG == null)
        {
            pAllBG = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        }
        // Hides the top menu while visiting; Release turns it back on.
        if (pAllBG != null)
        {
            pAllBG.SetChatButtonActive(true);
            pAllBG.SetEnableMail(true);
            pAllBG.SetActiveTopMenu(false);
        }

        // The lobby effect is hidden during the visit and re-activated in Release.
        m_pEff_Lobby = GameObject.Find("eff_lobby");

        if (m_pEff_Lobby != null)
        {
            m_pEff_Lobby.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes Create's hiding of screens and top menu; ArenaUI and ArenaRankingUI are re-shown
    /// whenever they exist, even in replay mode where Create left ArenaUI visible.
    /// </summary>
    public override void Release()
    {
        AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pAllBG != null)
        {
            pAllBG.SetChatButtonActive(true);
            pAllBG.SetEnableMail(true);
            pAllBG.SetActiveTopMenu(true);
        }

        UIBase pFriendUI = UIManager.Instance().GetUI("FriendUI");
        if (pFriendUI != null)
            pFriendUI.SetActive(true);

        pFriendUI = UIManager.Instance().GetUI("ArenaUI");
        if (pFriendUI != null)
            pFriendUI.SetActive(true);

        // When the raid start screen is what returns, the top menu turned on above is switched off
        // again.
        pFriendUI = UIManager.Instance().GetUI("RaidStartUI");
        if (pFriendUI != null)
        {
            if (pAllBG != null)
                pAllBG.SetActiveTopMenu(false);

            pFriendUI.SetActive(true);
        }

        pFriendUI = UIManager.Instance().GetUI("ArenaRankingUI");
        if (pFriendUI != null)
            pFriendUI.SetActive(true);

        ArenaResultUI pArenaResultUI = UIManager.Instance().GetUI("ArenaResultUI") as ArenaResultUI;
        if (pArenaResultUI != null)
        {
            pArenaResultUI.SetActive(true);
            // Asks the arena result screen to rebuild its units, as this screen's models shared
            // the scene while it was hidden.
            pArenaResultUI.SetArenaUnit();
        }

        GuildUI pGuildUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;
        if (pGuildUI != null)
            pGuildUI.SetActive(true);

        GuildPopupUI pGuildPopupUI = UIManager.Instance().GetUI("GuildPopupUI") as GuildPopupUI;
        if (pGuildPopupUI != null)
            pGuildPopupUI.SetActive(true);

        GuildInfoUI pGuildInfoUI = UIManager.Instance().GetUI("GuildInfoUI") as GuildInfoUI;
        if (pGuildInfoUI != null)
            pGuildInfoUI.SetActive(true);

        if (m_pClassName == "ChatPopupUI")
        {
            ChatUI chatUI = UIManager.Instance().GetUI("ChatUI") as ChatUI;
            if (chatUI != null)
                chatUI.SetActive(true);

            LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            lobbyUI.SetActive(true);
        }

        RankingUI pRankUI = UIManager.Instance().GetUI("RankingUI") as RankingUI;
        if (pRankUI != null)
        {
            pRankUI.SetActive(true);

            LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            lobbyUI.SetActive(true);
        }

        if (m_pEff_Lobby)
        {
            m_pEff_Lobby.SetActive(true);
        }

        // Clears the friend manager's visit data, which Create read; a later visit must fill it
        // again before a new VisitUI is created.
        JCNetworkManager.Instance.m_FriendManager.FrinedReset();

        base.Release();
    }

    public void SetDisableInvite()
    {
        SetEnabled(m_pButtonRequest, false, true);
    }

    public void SetClassName(string pClassName)
    {
        m_pClassName = pClassName;
    }

    public override bool Update()
    {
        // Cleared first so that the loop below sets it again only if some unit is still waiting to
        // start.
        m_bLoadWait = false;

        // Each frame, a unit whose model has finished loading but is not yet active is started
        // with the idle animation. m_bLoadWait stays true while any unit, other than a tent still
        // waiting for its banner, is in that state, and CloseUI refuses to close until a frame
        // passes with none left.
        for (int i = 0; i < m_iSlotCount; ++i)
        {
            if (m_pSlotUnits[i] != null)
            {
                if (m_pSlotUnits[i].GetActive() == false  && m_pSlotUnits[i].GetDraw().GetOwnwerModel() != null)
                {
                    m_pSlotUnits[i].SetActiveCount();
                    // Parses as (true == IsPlayAnimation()) == false, which is simply "not playing
                    // an animation".
                    if (true == m_pSlotUnits[i].GetDraw().IsPlayAnimation() == false)
                    {
                        m_pSlotUnits[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, false);
                    }

                    if (i != m_iSlotCount - 1 || m_bChangeGuildFlag)
                        m_bLoadWait = true;
                }

                if (i == m_iSlotCount - 1)
                {
                    // 깃발 텍스쳐 변경
                    if (m_bChangeGuildFlag == false)
                    {
                        int guildMarkNum = 0;
                        if (JCNetworkManager.Instance.m_FriendManager != null && JCNetworkManager.Instance.m_FriendManager.m_GuildMark != 0)
                            guildMarkNum = JCNetworkManager.Instance.m_FriendManager.m_GuildMark;

                        // A guild mark of 0, or a null friend manager, gives the path
                        // "guildbanner/flag_0000"; mark 23 gives "guildbanner/flag_0023".
                        UITextureInfo pTexInfo = UIManager.Instance().GetUITex(string.Format("guildbanner/flag_{0:0000}", guildMarkNum));
                        if (pTexInfo != null && pTexInfo.GetTex() != null)
                        {
                            // ChangeObjTexture's result decides success; on failure the flag stays
                            // false and the swap is retried next frame.
                            m_bChangeGuildFlag = m_pSlotUnits[i].GetDraw().ChangeObjTexture("NPC0997_Guild_Flag", pTexInfo.GetTex());
                            if (m_bChangeGuildFlag)
                            {
                                m_pSlotUnits[i].SetActive(true);
                            }
                        }
                        else
                        {
                            // Without the banner texture the last model is kept hidden, and the
                            // lookup repeats each frame.
                            m_pSlotUnits[i].SetActive(false);
                        }
                    }
                }

                // Slot 0 always loops Idle1. Other slots with no animation type set pick Idle3 on
                // Random.Range(0, 100) values 0 to 19, a 20 percent chance, falling back to Idle1
                // if the model lacks Idle3.
                if (m_pSlotUnits[i].GetDraw().IsPlayAnimation() == false)
                {
                    if (i == 0)
                        m_pSlotUnits[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false);
                    else
                    {
                        eAniType eAni = eAniType.eAni_Idle1;
                        if (m_pSlotUnits[i].GetDraw().GetAnimType() == eAniType.eAni_None)
                        {
                            if (UnityEngine.Random.Range(0, 100) < 20)
                            {
                                eAni = eAniType.eAni_Idle3;
                                if (m_pSlotUnits[i].GetDraw().IsAniPossible(eAni) == false)
                                {
                                    eAni = eAniType.eAni_Idle1;
                                }
                            }
                        }
                        m_pSlotUnits[i].GetDraw().PlayAnimAction(eAni, true, false, 0.3f);
                    }
                }

                m_pSlotUnits[i].Update();
            }
        }

        // Places each overlay over its unit; an overlay is shown only while its unit's draw data
        // is active and animating, which hides it during loading.
        for (int i = 0; i < m_iSlotCount; ++i)
        {
            // m_pUnitUIInfos has five entries, so slot 5 has no overlay: with m_iSlotCount 6, i =
            // 5 meets 5 <= 5 and is skipped.
            if (m_pUnitUIInfos.Length <= i)
                continue;

            if (m_pUnitUIInfos[i] == null)
                continue;

            if (m_pSlotUnits[i] == null || m_pSlotUnits[i].GetDraw() == null || !m_pSlotUnits[i].GetDraw().GetActive() || !m_pSlotUnits[i].GetDraw().IsPlayAnimation())
            {
                m_pUnitUIInfos[i].gameObject.SetActive(false);
            }
            else
            {
                m_pUnitUIInfos[i].gameObject.SetActive(true);
                Transform topTransform = m_pSlotUnits[i].GetDraw().FindAttachBone(BoneType.TopBone);
                Vector3 unitPos = m_pSlotUnits[i].GetPosition();

                if (topTransform != null)
                {
                    // Anchors the overlay 0.8 units above the model's top bone; models without
                    // that bone use the unit's own position.
                    unitPos = new Vector3(topTransform.position.x, (topTransform.position.y) + 0.8f, topTransform.position.z);
                }
                else
                {
                    unitPos = new Vector3(unitPos.x, (unitPos.y), unitPos.z);
                }
                
                // D2DPoint takes the main camera found in Create and gives the overlay's local
                // position.
                m_pUnitUIInfos[i].gameObject.transform.localPosition = D2DPoint(m_pMainCamera, unitPos);
            }
        }

        // Hides overlays past the slot count; when m_iSlotCount is 6 this loop does not run, and
        // when it is 0 it hides all five.
        for (int i = m_iSlotCount; i < 5; ++i)
        {
            if (m_pUnitUIInfos[i] == null)
                continue;

            m_pUnitUIInfos[i].gameObject.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// m_bPressUI is set on press and cleared on release, mouse out and click.
    /// </summary>
    public override void OnPress(GameObject gs)
    {
        m_bPressUI = true;
    }

    public override void OnMouseOut(GameObject gs)
    {
        m_bPressUI = false;
    }

    public override void OnRelease(GameObject gs)
    {
        m_bPressUI = false;
    }

    /// <summary>
    /// Returns false and keeps the screen open while any model is still loading; otherwise it frees
    /// the models before removing itself from UIManager.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_bLoadWait)
            return false;

        ReleaseSlotUnits();
        UIManager.Instance().RemoveUI("VisitUI");

        NewconquestUI pNewconquestUI = (NewconquestUI)UIManager.Instance().GetUI("NewconquestUI");
        if (pNewconquestUI != null)
            pNewconquestUI.SetActive(true);

        // When the combined arena popup is underneath, the top menu, chat button and mail are
        // hidden again for that popup.
        CombineArenaPopupUI pCombineArenaPopupUI = (CombineArenaPopupUI)UIManager.Instance().GetUI("CombineArenaPopupUI");
        if (pCombineArenaPopupUI != null)
        {
            AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (pAllBG != null)
            {
                pAllBG.SetActiveTopMenu(false);
                pAllBG.SetChatButtonActive(false);
                pAllBG.SetEnableMail(false);
            }
        }

        LoadingScene loadingScene = SceneManager.Instance().GetScene(SceneType.EScene_Loading) as LoadingScene;
        if (loadingScene != null)
        {
            // Flags the loading scene so that its next load returns to the previous game scene.
            loadingScene.m_bBeforeGameScene = true;
        }

        return base.CloseUI();
    }

    public override void OnClick(GameObject gs)
    {
        m_bPressUI = false;
        if (gs.name == null)
            return;

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "RequestButton")
        {
            // The callback acts only on Success; on any other result the button stays enabled and
            // no popup opens.
            JCNetworkManager.Instance.SendFriendInviteReq(JCNetworkManager.Instance.m_sVisitNickName,
                (short sError) =>
                {
                    if (sError == (short)ENetResult.Success)
                    {
                        FriendUI pFriendUI = UIManager.Instance().GetUI("FriendUI") as FriendUI;
                        if(pFriendUI != null)
                        {
                            pFriendUI.RemoveRecommendFriend(JCNetworkManager.Instance.m_sVisitNickName);
                        }

                        // gs is captured by the callback, so the button clicked is the one
                        // disabled when the reply arrives.
                        SetEnabled(gs.GetComponent<UIButton>(), false, true);
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("FriendUI_PopupMsg_VisitFriend"));
                    }
                }
           );
        }
        else if (gs.name == "UserPartyBtn")
        {
            // The party screen is created asynchronously; OnVisitPartyInfoUI receives it once
            // UIManager has made it.
            UIManager.Instance().AddUI("VisitPartyInfoUI", OnVisitPartyInfoUI);
        }
    }

    /// <summary>
    /// Hands the new party screen a reference back to this one and hides this screen;
    /// SetActive(true) later re-runs SetUserProfImg.
    /// </summary>
    public void OnVisitPartyInfoUI(UIBase pUI, int iSel)
    {
        VisitPartyInfoUI pVisitPartyInfoUI = pUI as VisitPartyInfoUI;
        if (pVisitPartyInfoUI != null)
        {
            pVisitPartyInfoUI.SetPrvUI(this);
            this.SetActive(false);
        }
    }

    /// <summary>
    /// Casts a ray from the mouse position through the given camera and returns the object of the
    /// first collider hit; returns null for a null camera or no hit.
    /// </summary>
    public GameObject GetHitUnit(Camera pCamera)
    {
        if (pCamera == null)
            return null;

        RaycastHit hit;
        Ray ray = pCamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray.origin, ray.direction * 10f, out hit))
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Stores the name, level and slot list; m_fEXP is not set here.
    /// </summary>
    public void SetUserInfo(string sNickName, DB_CHARACTER_DATA LeaderSlot, int iLevel, DB_CHARACTER_DATA[] pSlotData)
    {
        m_sNickName = sNickName;
        m_iRank = iLevel;
        m_pSlotData = pSlotData;
        // A leader TID of 0 or less means no leader was sent, so the first slot flagged with the
        // Leader play slot is copied in; if none is flagged, m_Leader keeps its previous value.
        if (LeaderSlot.m_TID <= 0)
        {
            for (int i = 0; i < pSlotData.Length; ++i)
            {
                if (pSlotData[i].m_PlaySlot[(int)EPlaySlotType.EPlaySlotType_Leader] != 0)
                {
                    m_Leader.Set(pSlotData[i]);
                    break;
                }
            }
        }
        else
        {
            m_Leader = LeaderSlot;
        }
    }

    /// <summary>
    /// Writes the stored name and level into the header labels and sizes the experience bar.
    /// </summary>
    public void RefreshPoint()
    {
        if (m_pNameLabel != null)
        {
            m_pNameLabel.text = m_sNickName;
        }

        if (m_pLVLabel != null)
        {
            m_pLVLabel.text = DataManager.Instance().GetGameText("Word_LV") + m_iRank;
        }

        if (m_pExpImg != null)
        {
            // The bar is 146 units wide at full experience and 18 high; an m_fEXP of 0.5 gives
            // width 73, and 0 hides the bar.
            if(146.0f * m_fEXP == 0f)
            {
                m_pExpImg.gameObject.SetActive(false);
            }
            else
            {
                m_pExpImg.gameObject.SetActive(true);
                m_pExpImg.transform.localScale = new Vector3(146.0f * m_fEXP, 18.0f, 0f);
            }
        }
    }

    /// <summary>
    /// Rebuilds all six slot models; ChangeUnit needs the array allocated here before it is called.
    /// </summary>
    public void RefreshSlotUnits()
    {
        ReleaseSlotUnits();
        m_iSlotCount = 6;

        m_pSlotUnits = new GameUnit[m_iSlotCount];

        List<int> pIdxList = new List<int>();
        // Party members are the slots flagged with the Stage play slot, taken in array order; the
        // n-th one found goes to model slot n.
        if (m_pSlotData != null)
        {
            for (int i = 0; i < m_pSlotData.Length; i++)
            {
                DB_CHARACTER_DATA pItem = m_pSlotData[i];
                if (pItem.m_PlaySlot[(int)EPlaySlotType.EPlaySlotType_Stage] != 0)
                {
                    pIdxList.Add(i);
                }
            }
        }

        int arrPower = 0;
        for (int i = 0; i < pIdxList.Count; ++i)
        {
            DB_CHARACTER_DATA pData = m_pSlotData[pIdxList[i]];
            ChangeUnit(pData.m_TID, i);

            CharacterData pUnitData = DataManager.Instance().GetCharacterData(pData.m_TID);
            if (pUnitData != null)
            {
                SetSlotUnitInfo(i, pUnitData.pItemName, pData.m_Level, pData.m_Rare);
            }
            // Power is summed over every stage member, including any beyond the slots that get a
            // model or overlay.
            arrPower += DataManager.Instance().CalcPower(pData);
        }

        SetPowerLabel(arrPower);

        // Slot 5 always ends with the model for TID 1995, replacing anything a sixth stage member
        // put there; ChangeUnit ignores indices above 5.
        ChangeUnit(1995, 5);
    }

    /// <summary>
    /// Writes iPower as digit sprites and centres the row around x = 0, hiding the digit sprites
    /// not needed.
    /// </summary>
    void SetPowerLabel(int iPower)
    {
        int i = 0;

        int iDivide = 1;
        int iPowerCount = 1;
        // Counts digits, capped at six, by comparing with 1, 10, 100 and so on. For 4821 the count
        // reaches 4 and the loop stops when 4821 < 10000. A power of 0 still counts one digit.
        for (i = 1; i <= 6; ++i)
        {
            if (iPower >= iDivide)
            {
                iPowerCount = i;
            }
            else
            {
                break;
            }

            iDivide *= 10;
        }

        iDivide /= 10;

        // Fills from the rightmost used sprite leftwards with iPower % 10, so 4821 puts
        // "4","8","2","1" into sprites 0 to 3.
        for (i = iPowerCount - 1; i >= 0; --i)
        {
            m_pPowerNumberSprites[i].gameObject.SetActive(true);
            m_pPowerNumberSprites[i].bMakePixelPerfect = true;
            m_pPowerNumberSprites[i].spriteName = (iPower % 10).ToString();
            m_pPowerNumberSprites[i].transform.localPosition = new Vector3(0, 0, 0);

            m_pPowerNumberSprites[i].MakePixelPerfect();

            iPower = iPower / 10;
        }

        // Lays digits edge to edge using each sprite's localScale.x as its width, then shifts them
        // left by half the span between the first and last centres. Widths 10, 12, 10 give
        // positions 0, 11, 22, a span of 22, and final x values -11, 0, 11.
        if (iPowerCount > 1)
        {
            float fFullWidth = 0f;
            float fPosX = 0f;
            for (i = 0; i < iPowerCount; i++)
            {
                if (i == 0 || i == iPowerCount - 1)
                {
                    fFullWidth += m_pPowerNumberSprites[i].transform.localScale.x * 0.5f;
                }
                else
                {
                    fFullWidth += m_pPowerNumberSprites[i].transform.localScale.x;
                }

                if (i > 0)
                    fPosX += m_pPowerNumberSprites[i].transform.localScale.x * 0.5f;

                m_pPowerNumberSprites[i].transform.localPosition = new Vector3(fPosX, 0, 0);

                fPosX += m_pPowerNumberSprites[i].transform.localScale.x * 0.5f;

            }

            for (i = 0; i < iPowerCount; i++)
            {
                m_pPowerNumberSprites[i].transform.localPosition = new Vector3(m_pPowerNumberSprites[i].transform.localPosition.x - fFullWidth * 0.5f, 0, 0);
            }
        }

        // Hides the leftover digit sprites, e.g. sprites 4 and 5 for a four-digit power.
        for (i = iPowerCount; i < 6; i++)
        {
            m_pPowerNumberSprites[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Releases every slot model and resets the count to 0, so a second call does nothing.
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

    // 인덱스는 0부터 5 유닛순서대로
    public void ChangeUnit(int iTID, int iIndex)
    {
        // Replaces the model in one slot. It returns without a new unit when the TID has no
        // character data, the index is past the array, or no model resource exists. An existing
        // unit in the slot is released before the model lookup, so a failed lookup leaves the slot
        // empty.
        CharacterData pCData = DataManager.Instance().GetCharacterData(iTID);
		if( pCData == null )
		{
			return;
		}

        // Requires m_pSlotUnits to be allocated, which RefreshSlotUnits does before calling this.
        if (m_pSlotUnits.Length <= iIndex)
            return;

        if (m_pSlotUnits[iIndex] != null)
        {
            m_pSlotUnits[iIndex].Release();
            m_pSlotUnits[iIndex] = null;
        }

        ModelInfo item = ModelManager.Instance().GetModel(pCData.pResoureceFileName);
        if(item == null)
            return;

        // Display IDs below 1 are raised to 1 before the model data is prepared.
        int iDisplayID = pCData.iDisplayID;
        if (iDisplayID < 1)
            iDisplayID = 1;

        m_pSlotUnits[iIndex] = new GameUnit();
        m_pSlotUnits[iIndex].Create();
        m_pSlotUnits[iIndex].CreateModelDrawData(iTID);

        if (item != null)
        {
            item.PrepareLoadAniData(true);
            item.PrepareLoadData(iDisplayID);
            item.PrepareDataDefAni(iDisplayID);
        }

        // 출력 위치 조정
        Vector3 vPos = Vector3.zero;
        int iRot = 0;
        // Slots 0 to 4 stand in an arc with rotations from 150 to 210, mirrored around 180 for the
        // middle slot 2; slot 5 stands apart at x 4.21, slightly raised.
        switch (iIndex)
        {
            case 0:
                vPos = new Vector3(-2.27f, 0, -2.71f);
                iRot = 150;
                break;
            case 1:
                vPos = new Vector3(-1.22f, 0, -1.48f);
                iRot = 160;
                break;
            case 2:
                vPos = new Vector3(0.17f, 0, -1.06f);
                iRot = 180;
                break;
            case 3:
                vPos = new Vector3(1.46f, 0, -1.31f);
                iRot = 200;
                break;
            case 4:
                vPos = new Vector3(2.3f, 0, -2.64f);
                iRot = 210;
                break;
            case 5:
                vPos = new Vector3(4.21f, 0.08f, -1f);
                iRot = 180;
                break;
        }
        m_pSlotUnits[iIndex].SetPosition(vPos.x, vPos.y, vPos.z);
        m_pSlotUnits[iIndex].SetRotation(iRot);

        // The draw data starts inactive; Update activates the unit once its model has loaded and
        // only then shows its overlay.
        m_pSlotUnits[iIndex].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, false);
        m_pSlotUnits[iIndex].GetDraw().SetActive(false);
    }

    /// <summary>
    /// Fills the overlay of slots 0 to 4 only; other indices and slots without an overlay are
    /// ignored.
    /// </summary>
    public void SetSlotUnitInfo(int iIndex, string strName, int iLevel, int iGradeLV)
    {
        if (iIndex < 0 || iIndex >= 5)
            return;

        if (m_pUnitUIInfos[iIndex] == null || m_pChUIUnitInfo[iIndex] == null)
            return;

        m_pChUIUnitInfo[iIndex].m_pLVLabel.text = DataManager.Instance().GetGameText("Word_LV") + iLevel;
        m_pChUIUnitInfo[iIndex].m_pNameLabel.text = strName;
        if (m_pChUIUnitInfo[iIndex].m_pClassImg != null)
        {
            // The star sprite name is the grade plus 2, so grade 3 selects "StarSmall5";
            // MakePixelPerfect then resizes it to that sprite.
            iGradeLV += 2;
            m_pChUIUnitInfo[iIndex].m_pClassImg.spriteName = "StarSmall" + iGradeLV;
            m_pChUIUnitInfo[iIndex].m_pClassImg.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Sets every UserProfImg texture to the leader's icon, with the icon ID padded to four digits:
    /// ID 12 gives "unit/icon_0012". A missing texture hides the image; missing character data
    /// leaves it unchanged.
    /// </summary>
    private void SetUserProfImg()
    {
        UITexture[] pTextures = m_pParent.GetComponentsInChildren<UITexture>(true);
        if (pTextures != null)
        {
            for (int i = 0; i < pTextures.Length; ++i)
            {
                if (pTextures[i].name == "UserProfImg")
                {
                    CharacterData pData = DataManager.Instance().GetCharacterData(m_Leader.m_TID);
                    if (pData != null)
                    {
                        UITextureInfo pTexInfo = UIManager.Instance().GetUITex("unit/icon_" + string.Format("{0:0000}", pData.iIconID));

                        if (pTexInfo != null)
                        {
                            pTextures[i].SetCustomTexture(pTexInfo);
                        }
                        else
                        {
                            pTextures[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Re-applies the profile icon each time the screen is shown, such as on return from the party
    /// screen.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);
        if(bActive)
            SetUserProfImg();
    }
}
