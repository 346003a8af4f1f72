/*
 * Shows the world arena result screen. Create fills the score, rank and reward widgets, decides
 * whether the friend-request button may be used and builds one server flag. SetWinResult then
 * picks the win or loss reward, shows the matching effect or defeat sprite, and creates the
 * player's leader model. Update drives that model's animation and the flag texture each frame.
 * Closing returns to the lobby, marks the world arena as the replay stage and frees the flag.
 */
using UnityEngine;

public class CombineArenaResultUI : ResultUI {
    public UI2DEffect m_pStartEffect1;
    public UI2DEffect m_pStartEffect2;

    /// <summary>
    /// Score change from the last battle, shown next to the current score with ▲ for zero or more
    /// and ▼ for negative. Being static, it must hold the change before Create runs.
    /// </summary>
    public static int m_ChageScore;

    protected GameUnit m_pUnit;
    /// <summary>
    /// Animation the leader plays on this screen. It is set to victory on a win before the unit is
    /// built.
    /// </summary>
    protected eAniType m_eType;
    protected CharacterData m_pClientData = new CharacterData();

    protected GameUnit m_pServerFlag      = null;
    protected bool m_bChangeServerFlag    = false;

    protected GameObject  m_RewardIcon = null;
    protected UILabel     m_RewardCount = null;
    protected UIButton    m_pButtonRequest = null;

    /// <summary>
    /// True when the tutorial is showing. It keeps the request button disabled every frame and
    /// blocks its click.
    /// </summary>
    protected bool m_bTutorial = false;
    #region Ready
    public override void Create() {
        base.Create();

        UILabel[] pTitle = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pTitle.Length; ++i) {
            if (pTitle[i].name == "RankingLabel") {
                string strRankingLabel = string.Empty;

                // "#,#" adds thousands separators, so score 1234 with change 25 gives
                // "1,234[88f513](▲25)". The same format prints 0 as empty text.
                if (m_ChageScore >= 0)
                {
                    strRankingLabel = string.Format("{0:#,#}[88f513](▲{1:#,#})", 
                            JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Score,
                            m_ChageScore);
                }
                else
                {
                    strRankingLabel = string.Format("{0:#,#}[88f513](▼{1:#,#})",
                            JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Score,
                            m_ChageScore);
                }                    
                
                pTitle[i].text = strRankingLabel;
            }
            else if (pTitle[i].name == "RcordLabel")
            {
                // Rank 0 means unranked and shows "-".
                if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Rank > 0)
                {
                    pTitle[i].text = JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Rank.ToString();
                }
                else
                {
                    pTitle[i].text = "-";
                }
            }
            else if (pTitle[i].name == "CountLabel") {
                // Kept so SetWinResult can write the reward amount later.
                m_RewardCount = pTitle[i];
            }
        }

        UIButton[] pButton = m_pParent.GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < pButton.Length; ++i)
        {
            if (pButton[i].name == "RequestButton")
            {
                m_pButtonRequest = pButton[i];

                // The player's own server code as a number, compared with the opponent's world
                // code. It has to parse as an int.
                int WorldCode = int.Parse(DataManager.Instance().GetMyInfo().strServerCode);

                // A friend request is only possible for an opponent from the same server who is
                // neither the player nor already a friend. Any other case, including no opponent,
                // disables the button.
                if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser != null &&
                    JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_WorldCode == WorldCode)
                {
                    JCFriend pServerFriend;

                    // The tutorial takes precedence and disables the button even for a valid
                    // opponent.
                    if (TutorialManager.IsVisible() ||
                        JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_NickName.CompareTo(JCNetworkManager.Instance.GetNickName()) == 0 ||
                        JCNetworkManager.Instance.m_FriendManager.GetFriend(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_NickName, out pServerFriend) == EFriendState.EFriendState_Complete)
                    {
                        SetEnabled(pButton[i], false, true);

                        if (TutorialManager.IsVisible())
                        {
                            m_bTutorial = true; 
                        }
                    }
                }
                else
                {
                    SetEnabled(pButton[i], false, true);

                    if (TutorialManager.IsVisible())
                    {
                        m_bTutorial = true;
                    }
                }
            }
        }


        Transform[] pChild = m_pParent.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < pChild.Length; ++i)
        {
            if (pChild[i].name == "ItemIcon")
            {
                m_RewardIcon = pChild[i].gameObject;
            }
        }
        // The flag is built here; its texture is applied later by UpdateGuildFlag.
        CreateGuildFlag();
    }
    #endregion

    #region Result
    public override void SetWinResult(EBattleResultType eResult, int iScore) {
        base.SetWinResult(eResult, iScore);

        PriceData WinData = new PriceData();
        PriceData LoseData = new PriceData();

        // Reward entries are keyed by iScore: 1 is the loss reward and 2 the win reward, each
        // taking its first price entry. With duplicate entries the last one wins.
        for (int i = 0; i < DataManager.Instance().m_WorldArenaWinLoseRewardList.Count; ++i)
        {
            if (DataManager.Instance().m_WorldArenaWinLoseRewardList[i].iScore == 1)
            {
                LoseData = DataManager.Instance().m_WorldArenaWinLoseRewardList[i].pPrice[0];
            }
            else if (DataManager.Instance().m_WorldArenaWinLoseRewardList[i].iScore == 2)
            {
                WinData = DataManager.Instance().m_WorldArenaWinLoseRewardList[i].pPrice[0];
            }
        }        

        if (eResult == EBattleResultType.EBattleResultType_Win)
        {
            Transform[] trChild = m_pParent.GetComponentsInChildren<Transform>(true);

            for (int i = 0; i < trChild.Length; ++i)
            {
                if (trChild[i].name == "FxCamera")
                {
                    trChild[i].gameObject.SetActive(true);
                }
            }
            // Must be set before SetWorldArenaUnit below, since the unit plays m_eType when it is
            // created.
            m_eType = eAniType.eAni_Victory;

            if (m_RewardIcon != null)
            {
                SetItemUI(m_RewardIcon, WinData.GetType1(), 0, true);
            }

            if (m_RewardCount != null)
            {
                m_RewardCount.text = WinData.GetAmount1().ToString();
            }
        }
        else
        {
            // Any other result counts as a loss. The defeat sprite is shown, the loss reward is
            // used, and m_eType keeps its previous value.
            UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);

            for (int i = 0; i < pSprite.Length; ++i)
            {
                if (pSprite[i].name == "DefeatSprite")
                {
                    SetActive(pSprite[i], true);
                }
            }

            if (m_RewardIcon != null)
            {
                SetItemUI(m_RewardIcon, LoseData.GetType1(), 0, true);
            }

            if (m_RewardCount != null)
            {
                m_RewardCount.text = LoseData.GetAmount1().ToString();
            }
        }

        // Builds the player's leader from the leader slot; only the first call creates the unit.
        SetWorldArenaUnit();

        
        UIManager.SetLetterBox();
    }
    #endregion

    public override void OnClick(GameObject gs) {
        if ( gs.name == "QuitButton") {
            CloseUI();
        }
        else if (gs.name == "RequestButton")
        {
            // Ignored during the tutorial. Otherwise it opens the friend popup and, once the popup
            // exists, fills it with the opponent's leader TID and nickname.
            if (m_bTutorial == false)
            {
                if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser != null)
                {
                    UIManager.Instance().AddUI("FriendAddPopupUI",
                        delegate(UIBase pUI, int iSel)
                        {
                            FriendAddPopupUI pFriendAddPopupUI = pUI as FriendAddPopupUI;
                            if (pFriendAddPopupUI != null)
                            {
                                pFriendAddPopupUI.SetInfo(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_LeaderSlot.m_TID, JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_NickName);
                            }
                        }, 0);
                }
            }
        }
    }

    public override bool Update() {
        base.Update();
        
        UpdateGuildFlag();        

        if (m_pUnit != null && m_pUnit.GetDraw() != null && m_pUnit.GetDraw().GetOwnwerModel() != null)
        {
            // Same pattern as the versus screen: while inactive, the unit restarts m_eType
            // whenever it stops and counts toward activation, then loops idle once active.
            if (m_pUnit.GetActive() == false)
            {
                if (m_pUnit.GetDraw().IsPlayAnimation() == false)
                {
                    m_pUnit.GetDraw().PlayAnimAction(m_eType, true, false, 0.2f);
                }
                else
                {
                    m_pUnit.SetActiveCount();
                }
            }
            else
            {
                if (m_pUnit.GetDraw().IsPlayAnimation() == false)
                {
                    m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 0.3f);
                }
            }

            m_pUnit.Update();
        }

        // Re-disabled every frame so nothing else can enable the button during the tutorial.
        if (m_bTutorial == true)
        {
            if (m_pButtonRequest != null)
            {
                SetEnabled(m_pButtonRequest, false, true);
            }
        }

        // Always true, ignoring the base result.
        return true;
    }    

    public void OnWorldArena(short sError) {
        // A non-zero error code leaves the screen open.
        if (sError != 0)
            return;

        CloseUI();
    }

    public void SetWorldArenaUnit() {
        SetWorldArenaUnit(JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0));        
    }

    public void SetWorldArenaUnit(JCItemCharacter pMyUnit) {
        int iCostumeTID = 0;

        // pMyUnit must not be null, because its TID selects the character data.
        m_pClientData = DataManager.Instance().GetCharacterData(pMyUnit.m_TID);
        iCostumeTID = pMyUnit.m_CostumeTID;

        if (m_pClientData == null) {
            return;
        }
        ModelInfo pModel = ModelManager.Instance().GetModel(m_pClientData.pResoureceFileName);
        // Created only when the model is loaded and no unit exists yet. It is centred at x 0 and
        // placed slightly lower than on the versus screen.
        if (pModel != null && m_pUnit == null) {
            m_pUnit = new GameUnit();
            m_pUnit.Create();
            m_pUnit.CreateModelDrawData(m_pClientData.iID, 1.0f);
            m_pUnit.SetPosition(0.0f, 38.0f, 0.0f);
            m_pUnit.SetRotation(180);
            m_pUnit.GetDraw().PlayAnimAction(m_eType, true, false, 0.2f);
            m_pUnit.GetDraw().SetActive(false);
            m_pUnit.SetActive(false);
        }
    }

    public override bool CloseUI() {
        SceneManager pSceneManager = SceneManager.Instance();
        if (pSceneManager != null) {
            // The scene changes first, so the lobby scene can then be fetched and told to replay
            // the world arena.
            pSceneManager.ChangeScene(SceneType.EScene_Lobby);
        }

        LobbyScene pLobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
        if (pLobbyScene != null) {
            pLobbyScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_WorldArena;
        }
        m_pServerFlag.Release();
        m_pServerFlag = null;

        return true;
    }   

    //==================================================================
    // 깃발 만들기
    //==================================================================     
    public void CreateGuildFlag()
    {
        // Starts unapplied, so UpdateGuildFlag sets the texture on its next run.
        m_bChangeServerFlag = false;

        // 내 길드 서버 깃발 만들기
        m_pServerFlag = new GameUnit();
        m_pServerFlag.Create();
        m_pServerFlag.CreateModelDrawData(1985, 1.0f);
        m_pServerFlag.SetPosition(-0.73f, 38.4f, 3.0f);
        m_pServerFlag.GetDraw().SetScaleAuto(1.0f);
        m_pServerFlag.SetActive(true);
        m_pServerFlag.SetRotation(180);
    }

    //==================================================================
    // 깃발 텍스쳐 바꾸기
    //==================================================================     
    public void UpdateGuildFlag()
    {
        int iIconIdx = 0;

        if (m_pServerFlag == null)
            return;

        // 플래그 업데이트 시켜주고...
        m_pServerFlag.Update();

        // 적용이 안되어있다면
        if (m_bChangeServerFlag == false)
        {
            // Same lookup as the versus screen's own flag: fallback index 1, the server info index
            // when found, and a retry every frame until ChangeObjTexture succeeds.
            iIconIdx = 1;

            if (DataManager.Instance().GetMyInfo() != null && string.IsNullOrEmpty(DataManager.Instance().GetMyInfo().strServerCode) == false)
            {
                ConnectServerInfo pInfo = DataManager.Instance().FindServerByCode(DataManager.Instance().GetMyInfo().strServerCode.ToString());

                if (pInfo != null)
                {
                    iIconIdx = pInfo.iIconIdx;
                }
                else
                {
                    iIconIdx = 1;
                }
            }

            if (iIconIdx != 0)
            {
                UITextureInfo pInfo = UIManager.Instance().GetUITex(string.Format("serverdbanner/flag_{0:0000}", iIconIdx));

                if (pInfo != null && pInfo.GetTex() != null)
                {
                    m_bChangeServerFlag = m_pServerFlag.GetDraw().ChangeObjTexture("NPC0992_Arena_Flag_Staff", pInfo.GetTex());

                    if (m_bChangeServerFlag == true)
                    {
                        m_pServerFlag.SetActive(true);
                        m_pServerFlag.GetDraw().EnableShadow(false);
                        m_pServerFlag.GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, true, 0.2f);
                    }
                }
            }
        }
    }
}
