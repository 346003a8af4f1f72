/*
 * Shows the arena result screen. Create fills the rank label and the rank-change label.
 * SetWinResult switches on either the win camera effect or the defeat sprite, then builds a model
 * of the leader unit. Update drives that model's animations each frame. Quitting goes back to the
 * lobby, and so does a successful visit request to the opponent; both paths mark the lobby's
 * replay stage type as arena.
 */
using UnityEngine;


public class ArenaResultUI : ResultUI
{
    public UI2DEffect m_pStartEffect1;
    public UI2DEffect m_pStartEffect2;
    protected GameUnit m_pUnit;
    /// <summary>
    /// Animation the model plays before it becomes active. Only a win assigns it (victory), so on a
    /// loss it keeps whatever value it already held.
    /// </summary>
    protected eAniType m_eType;
    /// <summary>
    /// Table data for the leader, looked up again on each SetArenaUnit call; it is left null if the
    /// lookup fails.
    /// </summary>
    protected CharacterData m_pClientData = new CharacterData();
    /// <summary>
    /// Static; the arena end answer stores the rank reached here. Zero means no battle has ended
    /// yet, and the current rank is then stored here.
    /// </summary>
    public static int m_iChangeRank = 0;

    public ArenaResultUI()
    {
        
    }

    public override void Create()
    {
        base.Create();


        UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);

        // Stays 0 on the first result, so the change label then shows "-".
        int rankChange = 0;
        if (m_iChangeRank == 0)
        {
            m_iChangeRank = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaRank;
        }
        else
        {
            // The end answer stores the rank reached; m_MyData still holds the rank before the
            // battle. Example: 42 before, 4 reached gives 38, shown as "▲38"; a drop shows "▼".
            rankChange = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaRank - m_iChangeRank;
        }

        for (int i = 0; i < pLabels.Length; i++)
        {
            if (pLabels[i].name == "RcordLabel")
            {

                // The game text is a format string whose first placeholder takes the rank; if the
                // text is missing, the label keeps its old text.
                string strtemp = DataManager.Instance().GetGameText("Ranking");
                if (strtemp != null)
                {
                    strtemp = string.Format(strtemp, m_iChangeRank);
                    pLabels[i].text = strtemp;
                }
            }
            else if (pLabels[i].name == "RankingLabel")
            {
                if (rankChange == 0)
                {
                    pLabels[i].text = "-";
                }
                else if (rankChange > 0)
                {
                    // Gains are prefixed with an NGUI colour tag. Losses are shown as a positive
                    // number after "▼", e.g. rankChange -3 gives "▼3".
                    pLabels[i].text = "[88f513]▲" + rankChange;
                }
                else
                {
                    pLabels[i].text = "▼" + (-rankChange);
                }         
            }
        }
    }
    public override void SetWinResult(EBattleResultType eResult, int iScore)
    {
        base.SetWinResult(eResult, iScore);

        if (eResult == EBattleResultType.EBattleResultType_Win)
        {
            // Searches inactive children as well, so the "FxCamera" object is found and switched
            // on even though it starts hidden.
            Transform[] Child = m_pParent.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < Child.Length; i++)
            {
                if (Child[i].name == "FxCamera")
                {
                    Child[i].gameObject.SetActive(true);
                }
            }
            m_eType = eAniType.eAni_Victory;
        }
        else
        {
            UISprite[] Sprite = m_pParent.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < Sprite.Length; i++)
            {
                if (Sprite[i].name == "DefeatSprite")
                {
                    SetActive(Sprite[i], true);
                }
            }
        }

        // Runs for wins and losses alike, after m_eType has been chosen, because the new model
        // starts with that animation.
        SetArenaUnit();
    }

    public override void OnClick(GameObject gs)
    {
        if (gs.name == "QuitButton")
        {
            CloseUI();
        }
        else if (gs.name == "VisitButton")
        {
            string strNickname = JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_NickName;
            JCNetworkManager.Instance.SendUserVisiteReq(strNickname, new JCCallbackFunc(OnFriendVisit));
        }
    }

    public override bool Update()
    {
        base.Update();


        // Does nothing until SetArenaUnit has created the unit and its draw model exists.
        if (m_pUnit != null && m_pUnit.GetDraw() != null && m_pUnit.GetDraw().GetOwnwerModel() != null)
        {
            // While the unit is inactive, the result animation is restarted whenever it stops, and
            // SetActiveCount is called on each frame it is playing. Once the unit is active, the
            // idle animation is restarted whenever nothing plays.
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
        return true;
    }
    public void OnArena(short sError)
    {
        // On any network error the screen stays open.
        if (sError != (short)eJC_NetError.eJC_InvalidPacket_Success)
            return;

        CloseUI();
    }
    public void SetArenaUnit()
    {
        SetArenaUnit(JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0));
    }

    public void SetArenaUnit(JCItemCharacter pMyUnit)
    {
        // Holds the costume TID of the unit but is not passed to the model.
        int iTID = 0;

     

        m_pClientData = DataManager.Instance().GetCharacterData(pMyUnit.m_TID);
        iTID = pMyUnit.m_CostumeTID;

        if (m_pClientData == null)
            return;

        ModelInfo pModel = ModelManager.Instance().GetModel(m_pClientData.pResoureceFileName);
        // The model info only gates creation; the unit is built from the character ID.
        if (pModel != null)
        {
            // 유닛 생성
            if (m_pUnit == null)
            {
                m_pUnit = new GameUnit();
                m_pUnit.Create();
                m_pUnit.CreateModelDrawData(m_pClientData.iID, 1.0f);
                m_pUnit.SetPosition(0, 38, 0);
                m_pUnit.SetRotation(180);
                m_pUnit.GetDraw().PlayAnimAction(m_eType, true, false, 0.2f);
                // Both the draw and the unit start inactive; Update then plays the result
                // animation until the unit reports active.
                m_pUnit.GetDraw().SetActive(false);
                m_pUnit.SetActive(false);
            }
        }
    }

    public override bool CloseUI()
    {

        SceneManager pScene = SceneManager.Instance();
        // The scene change is requested first, then the lobby scene object is told to reopen the
        // arena stage.
        if (pScene != null)
            pScene.ChangeScene(SceneType.EScene_Lobby);

        LobbyScene pLobby = (pScene.GetScene(SceneType.EScene_Lobby) as LobbyScene);
        if (pLobby != null)
            pLobby.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Arena;

        return true;
    }
 
    public void OnFriendVisit(short sError)
    {
        if (sError != (short)eJC_NetError.eJC_InvalidPacket_Success)
            return;

        // Set before the scene change so the lobby can see that the opponent's profile should
        // open.
        UIManager.Instance().m_pReplayInfo.bArenaVisitPlayer = true;

        SceneManager pScene = SceneManager.Instance();
        if (pScene != null)
            pScene.ChangeScene(SceneType.EScene_Lobby);

        LobbyScene pLobby = (pScene.GetScene(SceneType.EScene_Lobby) as LobbyScene);
        if (pLobby != null)
            pLobby.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Arena;
    }

    public void OnFriendUI(UIBase pUI, int iSel)
    {

    }
}
