/*
 * Fills the dungeon battle result screen. Create hides the reward button template and keeps its
 * UIGrid. SetWinResult picks the victory effects or the defeat panel, sets the user's EXP bar and
 * info labels, merges the random and fixed rewards from JCNetworkManager into one list of id and
 * count, and builds the reward scroll list from that list. Update scrolls the rewards and advances
 * an alpha counter only after a win. Any of the exit buttons calls CloseUI, which moves to the
 * lobby and sets the lobby's replay stage type.
 */
using UnityEngine;

//******************************************************************************************
public class DungeonResultUI : ResultUI
{
    public static float fUnitOffset = 138.0f;
    public static float fRewardOffset = 112.0f;

    public int iWinStarCount = 3;
    public int m_iSel;	///< ¼±ÅÃÇÑ ½½·Ô¹øÈ£.
	public bool m_bGetReward;

    public GameObject m_WinPanel;
    public GameObject m_DefeatPanel;
    public GameObject m_FxCamera;

    public UISprite[] m_ExpSprite;
    public int[] m_iUPLevel;
    public float[] m_fBeginExp;
    public float[] m_fLastExp;
    public float m_UEXPBarSizeX;
    public float m_UEXPBarSizeY;
    public float m_EXPBarSizeX;
    public float m_EXPBarSizeY;
    public float m_HPBarSizeX;
    public float m_HPBarSizeY;
    protected bool m_bScaleEnd;

    public int iEffectCount;
    public int iVictoryCount;

    public UI2DEffect m_pStartEffect1;
    public UI2DEffect m_pStartEffect2;

    public int m_iMaxSlotCount;

    /// <summary>
    /// These 50 slots match the 50 entries read from each server reward array, and an id of 0 marks
    /// an empty slot.
    /// </summary>
    private int[] iRewardID = new int[50];
    private int[] iRewardCount = new int[50];
    //----------------------------------------------------------------------------------------------------
    private bool IsRewardItem()
    {
        // Returns true if any merged slot holds a nonzero id. It is only meaningful after
        // SetWinResult has filled the arrays.
        for(int i=0;i<50 ; i++ )
        {
            if (iRewardID[i] != 0)
                return true;
        }
        return false;
    }
    public override void Create()
    {
        base.Create();
        // Only the first button named RewardButton1 is hidden, and its parent grid is kept so the
        // list can be repositioned later.
        UIButton[] arrObj = m_pParent.GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < arrObj.Length;++i )
        {
            if( arrObj[i].name == "RewardButton1" )
            {
                SetActive(arrObj[i], false);
                m_pGridScroll = arrObj[i].transform.parent.GetComponent<UIGrid>();
                break;
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public override void SetWinResult(EBattleResultType eResult, int iScore)
    {
        base.SetWinResult(eResult, iScore);
      
        m_iScore = iScore;

        if (eResult == EBattleResultType.EBattleResultType_Win)
        {

            // Both victory effects go to the parent's local position, offset by Get2DEffectPosX(0)
            // and Get2DEffectPosY(-162).
            m_pStartEffect1 = UIManager.Instance().Create2DEffect("FxModeVictoryA", false);		// ÆøÁÖ´Â ÀÌÆåÆ® ( Å¸¿ì´Â ÀÌÆåÆ® )
            if (m_pStartEffect1 != null)
            {
                UIManager.Instance().SetUI2DEffectPos(m_pStartEffect1, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0),
                                                                                    m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-162), 1.0f));
            }

            m_pStartEffect2 = UIManager.Instance().Create2DEffect("FxModeVictoryB", true);
            if (m_pStartEffect2 != null)
            {
                UIManager.Instance().SetUI2DEffectPos(m_pStartEffect2, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0),
                                                                                    m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-162), 1.0f));
            }
        }
        else
        {
            // For any result other than a win, MenuButton and Victory are hidden and Defeat is
            // shown.
            Transform[] arrObj0 = m_pParent.GetComponentsInChildren<Transform>(true);

            for (int i = 0; i < arrObj0.Length; ++i)
            {
                if (arrObj0[i].name == "MenuButton")
                {
                    SetActive(arrObj0[i].gameObject, false);
                }
                else if (arrObj0[i].name == "Victory")
                {
                    SetActive(arrObj0[i].gameObject, false);
                }
                else if (arrObj0[i].name == "Defeat")
                {
                    SetActive(arrObj0[i].gameObject, true);
                }
            }
        }

        // The game scene supplies the stage type and the pre-battle snapshots of EXP, level and
        // play time.
        GameScene pGameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
        EPlaySlotType eType = pGameScene.GetNowStageType();

        m_iMaxSlotCount = JCNetworkManager.Instance.GetSlotCount(eType);

        // Each array has one extra entry whose index m_iMaxSlotCount holds the user's own bar, so
        // 3 slots give length 4 with the user at index 3.
        m_ExpSprite = new UISprite[m_iMaxSlotCount + 1];
        m_iUPLevel = new int[m_iMaxSlotCount + 1];
        m_fBeginExp = new float[m_iMaxSlotCount + 1];
        m_fLastExp = new float[m_iMaxSlotCount + 1];

        UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
        if (pSprite == null)
            return;

        for (int i = 0; i < pSprite.Length; ++i)
        {
            if (pSprite[i].name == "UserExpSprite")
            {
                m_ExpSprite[m_iMaxSlotCount] = pSprite[i];
                m_fLastExp[m_iMaxSlotCount] = JCNetworkManager.Instance.GetEXPPercent();
                m_fBeginExp[m_iMaxSlotCount] = pGameScene.GetBeforeUserExpPercent();
                // The level-up count is the current level minus the level before battle.
                m_iUPLevel[m_iMaxSlotCount] = JCNetworkManager.Instance.GetLV() - pGameScene.GetBeforeUserLV();

                m_UEXPBarSizeX = pSprite[i].transform.localScale.x;
                m_UEXPBarSizeY = pSprite[i].transform.localScale.y;

                // When EXP was gained, the bar is first set to the pre-battle percent and then
                // given levels gained plus the final percent. Starting at 0.8 with one level up
                // and ending at 0.3, the target is 1.3.
                if (pGameScene.GetResultExp() > 0)
                {
                    SetProgress(true, m_ExpSprite[m_iMaxSlotCount], m_fBeginExp[m_iMaxSlotCount], false, 0.05f);
                    SetProgress(true, m_ExpSprite[m_iMaxSlotCount], m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount], true, 0.05f);
                }
                else
                {
                    // With no EXP gained, the bar is set directly to the current percent.
                    SetProgress(true, m_ExpSprite[m_iMaxSlotCount], JCNetworkManager.Instance.GetEXPPercent(), false, 0.05f);
                }
            }
        }

        UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
        if (pLabel == null)
            return;

        for (int i = 0; i < pLabel.Length; ++i)
        {
            if (pLabel[i].name == "UerLabel")
            {
                pLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + JCNetworkManager.Instance.GetLV() + " " + JCNetworkManager.Instance.GetNickName();
            }
            else if (pLabel[i].name == "PalyTimeLabel")
            {
                // Play time is truncated to whole seconds and shown as mm:ss. For example, 125.7
                // becomes 125, which is 2 min 5 sec and shows as "02:05". Minutes are not capped,
                // so 100 or more shows three digits.
                int iPlayTime = (int)pGameScene.GetPlayTime();
                int iMin = iPlayTime / 60;
                int iSec = iPlayTime % 60;

                if (iMin >= 10)
                    pLabel[i].text = iMin.ToString() + ":";
                else
                    pLabel[i].text = "0" + iMin + ":";

                if (iSec >= 10)
                    pLabel[i].text += iSec.ToString();
                else
                    pLabel[i].text += "0" + iSec.ToString();
            }
            else if (pLabel[i].name == "RnakLabel")
            {
                pLabel[i].text = JCNetworkManager.Instance.GetLV().ToString();
            }
            else if (pLabel[i].name == "UserExpLabel")
            {
                pLabel[i].text = JCNetworkManager.Instance.GetNowLevelExp() + "/" + JCNetworkManager.Instance.GetNextLevelExp();
            }
            else if (pLabel[i].name == "GainExpLabel")
            {
                pLabel[i].text = pGameScene.GetResultExp().ToString();
            }
        }

        Transform[] arrObj = m_pParent.GetComponentsInChildren<Transform>(true);
        GameObject pRewardObj = null;
        if (arrObj != null)
        {
            for (int i = 0; i < arrObj.Length; ++i)
            {
                // MenuButton was already handled above for a loss.
                if (arrObj[i].name == "MenuButton")
                    continue;

                if (arrObj[i].name == "Victory")
                {
                    m_WinPanel = arrObj[i].gameObject;
                    // Victory is shown only on a win and Defeat only on a loss, so any other
                    // result hides both.
                    if (m_eResult == EBattleResultType.EBattleResultType_Win)
                        m_WinPanel.SetActive(true);
                    else
                        m_WinPanel.SetActive(false);
                }
                else if (arrObj[i].name == "Defeat")
                {
                    m_DefeatPanel = arrObj[i].gameObject;
                    if (m_eResult == EBattleResultType.EBattleResultType_Lose)
                        m_DefeatPanel.SetActive(true);
                    else
                        m_DefeatPanel.SetActive(false);
                }
                else if (arrObj[i].name == "RewardButton1")
                {
                    pRewardObj = arrObj[i].gameObject;
                }
                else if (arrObj[i].name == "FxCamera")
                {
                    if (m_eResult == EBattleResultType.EBattleResultType_Win)
                        arrObj[i].gameObject.SetActive(true);
                    else
                        arrObj[i].gameObject.SetActive(false);
                }
            }
        }

        // No includeInactive flag is passed, so only active buttons are checked.
        UIButton[] arrButton = m_pParent.GetComponentsInChildren<UIButton>();
        for (int i = 0; i < arrButton.Length; ++i)
        {
            if (arrButton[i].name == "NextButton" && m_eResult == EBattleResultType.EBattleResultType_Lose)
            {
                arrButton[i].gameObject.SetActive(false);
            }
        }

        // iRewardKind counts the distinct ids so far. A repeated id adds to its existing slot, so
        // random id 10 x2 plus fixed id 10 x3 gives one slot with a count of 5.
        int iRewardKind = 0;
        for (int i = 0; i < 50; ++i)
        {
            if (JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID == 0)
                continue;

            int iSame = IsSameItem(iRewardID, JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID, iRewardKind);
            if (iSame != -1)
            {
                iRewardCount[iSame] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
            }
            else
            {
                iRewardID[iRewardKind] = JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID;
                iRewardCount[iRewardKind] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
                ++iRewardKind;
            }
        }

        // Fixed rewards are merged after the random ones, so ids seen first in the random list
        // keep their earlier slots.
        for (int i = 0; i < 50; ++i)
        {
            if (JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID == 0)
                continue;

            int iSame = IsSameItem(iRewardID, JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID, iRewardKind);
            if (iSame != -1)
            {
                iRewardCount[iSame] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
            }
            else
            {
                iRewardID[iRewardKind] = JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID;
                iRewardCount[iRewardKind] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
                ++iRewardKind;
            }
        }

        // pRewardObj is the RewardButton1 object found above and stays null if none exists.
        SetScrollList(iRewardID, iRewardCount, m_pScrollList, UIManager.Instance().m_pReplayInfo.iSelItem, pRewardObj);

        // The grid is repositioned after the list is built so the new entries are laid out.
        if (m_pGridScroll != null)
            m_pGridScroll.Reposition();

        for (int i = 0; i < m_pScrollList.Count; ++i)
        {
            ResultUI.ScrollData pScrollData = m_pScrollList[i];
            UISprite[] pItemSprite = pScrollData.pObject.GetComponentsInChildren<UISprite>(true);
            for (int j = 0; j < pItemSprite.Length; ++j)
            {
                // The RewardGold sprite is shown only for reward id 2301 and hidden for every
                // other id.
                if (pItemSprite[j].name == "RewardGold")
                {
                    if (pScrollData.iReward == 2301)
                        pItemSprite[j].gameObject.SetActive(true);
                    else
                        pItemSprite[j].gameObject.SetActive(false);
                }
            }
        }

        // This is true when both server arrays held only zero ids.
        if (!IsRewardItem())
        {
            UILabel[] pNoneLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
            for (int i = 0; i < pNoneLabel.Length; ++i)
            {
                if (pNoneLabel[i].name == "NoneRewardLabel")
                {
                    SetActive(pNoneLabel[i], true);
                    break;
                }
            }
        }

        RefreshReward();
    }

    /// <summary>
    /// Searches only the first iCount entries and returns the matching index, or -1 for no match or
    /// a null array.
    /// </summary>
    public int IsSameItem(int[] iRewardID, int iID, int iCount)
    {
        if (iRewardID == null)
            return -1;

        int i = 0;
        for (i = 0; i < iCount;++i )
        {
            if (iRewardID[i] == iID)
                return i;
        }
        return -1;
    }
	
	/// <summary>
	/// Every active child label gets the "Item" game text followed by the id.
	/// </summary>
	public void SetButtonText(GameObject pObj, int iIteID)
	{
		if (pObj == null)
			return;

		UILabel[] pLabel = pObj.GetComponentsInChildren<UILabel>();

		if (pLabel == null)
			return;

		for (int i = 0; i < pLabel.Length; ++i)
		{
			if (pLabel[i] == null)
				continue;

			pLabel[i].text = DataManager.Instance().GetGameText("Item") + iIteID;
		}
	}

    //----------------------------------------------------------------------------------------------------
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;

        // All three buttons close the screen in the same way, without telling them apart.
        if (gs.name == "NextButton" || gs.name == "QuitButton" || gs.name == "ReplayButton")
        {
            CloseUI();
        }

    }

    public override bool Update()
    {
        base.Update();

        if(m_eResult == EBattleResultType.EBattleResultType_Win )
        {
            // The alpha counter rises by 16 about every 0.033 seconds, which is roughly 30 steps a
            // second.
            UpdateScrollX(m_pScrollList, m_pGridScroll, 6, 15);

            if (Time.time - m_fItemAlphaTimer > 0.033f)
			{
				m_iItemAlphaCount += 16;
				m_fItemAlphaTimer = Time.time;
			}
        }

		return true;
    }


    // ´Ý±â
    public override bool CloseUI()
    {
        // The scene changes first, and then the lobby scene is looked up to receive the replay
        // type.
        SceneManager pSceneManager = SceneManager.Instance();
        if (pSceneManager != null)
        {
            pSceneManager.ChangeScene(SceneType.EScene_Lobby);    
        }

        LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
        if(pScene != null)
        {
            // Dungeon types map to the first dungeon slot type and daily dungeon types to the
            // first daily slot type, while other types leave the value unchanged.
            if(DataManager.Instance().IsDungeonType(m_ePlaySlotType))
            {
                pScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Dungeon1;
            }
            else if(DataManager.Instance().IsDailyDungeonType(m_ePlaySlotType))
            {
                pScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_DailyDungeon1;
            }
        }
        return true;
    }
}

//******************************************************************************************
