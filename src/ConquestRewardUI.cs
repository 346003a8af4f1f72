/*
 * Shows the rewards for clearing a conquest floor and then hands off to any follow-up popups.
 * Create finds the opened and closed panels and writes the floor label. If the network manager
 * already holds reward data, it calls ItemSetting, which merges the entries by item ID and lays
 * out one button per reward. Update switches to the opened panel and moves each button from a
 * shared start point to its grid slot, one after another. Once that is done, it opens a level-up
 * popup or one character-summon popup per queued character. CloseUI removes the UI, notifies
 * NewconquestUI and clears the shared reward list.
 */
using UnityEngine;

public class ConquestRewardUI : UIBase
{
    /// <summary>
    /// Capacity of every per-reward array below; ItemSetting stores each distinct reward at an
    /// index below m_iTotalNumber.
    /// </summary>
    private static int REWARD_MAX = 20;
    private readonly float m_fDefaultX = 0;
    /// <summary>
    /// Y of the first row of reward end positions; later rows move down by m_fLineY.
    /// </summary>
    private readonly float m_fDefaultY = -240f;
    private readonly float m_fLineY = 180f;
    bool    m_bBoss = false;
    int     m_iTotalNumber = 0;
    /// <summary>
    /// Parallel per-slot arrays: slot k holds one distinct reward ID, its display name, type code
    /// and summed count.
    /// </summary>
    int[]   m_iRewardID = new int[REWARD_MAX];
    string[] m_iRewardName = new string[REWARD_MAX];
    int[]   m_iRewardType = new int[REWARD_MAX];
    int[]   m_iRewardNumber = new int[REWARD_MAX];
    GameObject m_pObjectOpen = null;
    GameObject m_pObjectClose = null;
    UILabel m_pLabelReward = null;

    UIButton[] m_pButtonReward = new UIButton[REWARD_MAX];
    UITextureInfo[] m_pTexInfo = new UITextureInfo[REWARD_MAX];
    /// <summary>
    /// Per-slot flight state: whether the button has started moving, and the Time.time at which it
    /// started.
    /// </summary>
    bool[] m_bRewardMoveMode = new bool[REWARD_MAX];
    float[] m_fRewardMoveTimer = new float[REWARD_MAX];
    /// <summary>
    /// Shared (x, y) start point of every flight; end points are packed as x,y pairs, so slot i
    /// uses indices i*2 and i*2+1.
    /// </summary>
    float[] m_fRewardStartXY = new float[2];
    float[] m_fRewardEndXY = new float[REWARD_MAX * 2];

    /// <summary>
    /// m_OpenMode is set once the opened panel is shown. m_bCompleteMode is set when the last
    /// button lands or there are no rewards, and it gates QuitButton and the follow-up popups.
    /// </summary>
    bool m_OpenMode = false;
    bool m_bCompleteMode = false;
    float m_fTimerOpen = 0.0f;

    /// <summary>
    /// Set while a summon popup from this UI is pending; SummonCharacterUI_Callback clears it so
    /// the next queued character can be shown.
    /// </summary>
    bool m_bCallSummonCharacter = false;
    /// <summary>
    /// While true, OnClick ignores every click.
    /// </summary>
    bool m_bServerWait = false;

    ITEM_BASE_DATA[] m_pRewardList = null;

    public override void OnRelease(GameObject gs)
    {
        base.OnRelease(gs);
    }

    public override void Create()
    {
        base.Create();
        if(m_pParent == null)
            return;

        // When NewconquestUI is open, the FxCamera object is switched on further down.
        bool bLastComplete = false;

        if (UIManager.Instance().GetUI("NewconquestUI") != null)
            bLastComplete = true;

        m_bBoss = false;

        // Collects the opened panel and, depending on m_bBoss, either the boss or the normal
        // closed panel, searching inactive children too.
        Transform[] aPopupTarget = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < aPopupTarget.Length; i++)
        {
            if (aPopupTarget[i].name == "OpenedPanel")
            {
                m_pObjectOpen = aPopupTarget[i].gameObject;
            }

            if (m_bBoss)
            {
                if (aPopupTarget[i].name == "BossClosedPanel")
                {
                    m_pObjectClose = aPopupTarget[i].gameObject;
                }
            }
            else
            {
                if (aPopupTarget[i].name == "ClosedPanel")
                {
                    m_pObjectClose = aPopupTarget[i].gameObject;
                }
            }
        }
        SetActive(m_pObjectOpen, false);
        SetActive(m_pObjectClose, true);

        UILabel[] aLabelList = m_pParent.GetComponentsInChildren<UILabel>(true);
        for(int i = 0;i < aLabelList.Length; i++)
        {
            if(aLabelList[i].name == "LayerLabel")
            {
                // The floor label shows the conquest TID followed by "F Clear!".
                aLabelList[i].text = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID + "F Clear!";
            }
            else if (aLabelList[i].name == "RewardLabel")
            {
                m_pLabelReward = aLabelList[i];
                // The reward label stays hidden; only the boss branch of ItemSetting shows it.
                SetActive(m_pLabelReward, false);
            }
        }

        if (m_bBoss == false && bLastComplete)
        {
            aPopupTarget = m_pParent.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < aPopupTarget.Length; i++)
            {
                if (aPopupTarget[i].name == "FxCamera")
                {
                    SetActive(aPopupTarget[i].gameObject, true);
                    break;
                }
            }
        }

        // Builds the reward buttons now if the network manager already holds rewards; otherwise
        // BoxButton can build them later.
        m_pRewardList = JCNetworkManager.Instance.m_ConquestReward;
        if (m_pRewardList != null)
        {
            ItemSetting();
        }
    }

    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;

        if (m_bServerWait)
            return;

        switch (gs.name)
        {
            case "QuitButton":
                {
                        // Quitting is only allowed after the reward animation has finished.
                        if (m_bCompleteMode == false)
                            break;

                    CloseUI();
                    break;
                }
            case "BoxButton":
                {
                    Transform[] aPopupTarget = m_pParent.GetComponentsInChildren<Transform>(true);
                    for (int i = 0; i < aPopupTarget.Length; i++)
                    {
                        if (aPopupTarget[i].name == "FxCamera")
                        {
                            SetActive(aPopupTarget[i].gameObject, true);
                            break;
                        }
                    }

                    // Re-reads the shared reward list and rebuilds the buttons if it is now
                    // present.
                    m_pRewardList = JCNetworkManager.Instance.m_ConquestReward;
                    if (m_pRewardList != null)
                    {
                        ItemSetting();
                    }

                    break;
                }
        }
    }

    public override bool Update()
    {
        // With no rewards, there is nothing to animate, so the UI counts as complete at once and
        // the follow-up popups can run.
        if(m_iTotalNumber == 0)
        {
            m_bCompleteMode = true;
        }

        if (m_OpenMode)
        {
            if (m_bCompleteMode == false)
            {
                for (int i = 0; i < m_iTotalNumber; i++)
                {
                    // Staggers the start of each flight: slot i starts once i*0.1 seconds have
                    // passed since opening, so slot 3 starts after 0.3 s. Only slots with a
                    // positive ID start.
                    if (m_bRewardMoveMode[i] == false && Time.time - m_fTimerOpen > i * 0.1f && m_iRewardID[i] > 0)
                    {
                        m_bRewardMoveMode[i] = true;
                        m_fRewardMoveTimer[i] = Time.time;
                        SetActive(m_pButtonReward[i], true);
                    }
                }

                for (int i = 0; i < m_iTotalNumber; i++)
                {
                    if (m_bRewardMoveMode[i])
                    {
                        // Progress grows at 300 degrees per second and is clamped at 90, so each
                        // flight lasts 0.3 s.
                        float fMoveDegree = (Time.time - m_fRewardMoveTimer[i]) * 300;
                        if (fMoveDegree > 90.0f)
                            fMoveDegree = 90.0f;

                        // Sine easing from 0 to 1: at 45 degrees fMove is about 0.707, so the
                        // button has covered about 71% of the way to its slot.
                        float fMove = Mathf.Sin(3.1415926535f * fMoveDegree / 180);
                        float fSetX = m_fRewardStartXY[0] + fMove * (m_fRewardEndXY[i * 2 + 0] - m_fRewardStartXY[0]);
                        float fSetY = m_fRewardStartXY[1] + fMove * (m_fRewardEndXY[i * 2 + 1] - m_fRewardStartXY[1]);

                        SetXY(m_pButtonReward[i], fSetX, fSetY);
                        // The scale grows from 0.5 at the start to 1 at 90 degrees; at 45 degrees
                        // it is 0.75.
                        SetZoom(m_pButtonReward[i].gameObject, 0.5f + (fMoveDegree / 90.0f) / 2, 0.5f + (fMoveDegree / 90.0f) / 2, 1f);

                        // The last slot starts last, so its landing marks the whole animation as
                        // complete.
                        if (i == m_iTotalNumber - 1 && fMoveDegree == 90.0f)
                        {
                            m_bCompleteMode = true;
                        }
                    }
                }
            }
        }
        else
        {
            // On the first frame, the normal (non-boss) case opens at once: it starts the stagger
            // clock, swaps the panels, shows FxCamera and tells ConquestUI the box was opened.
            if(m_bBoss == false)
            {
                m_OpenMode = true;
                m_fTimerOpen = Time.time;
                SetActive(m_pObjectOpen, true);
                SetActive(m_pObjectClose, false);

                Transform[] aPopupTarget = m_pParent.GetComponentsInChildren<Transform>(true);
                for (int i = 0; i < aPopupTarget.Length; i++)
                {
                    if (aPopupTarget[i].name == "FxCamera")
                    {
                        SetActive(aPopupTarget[i].gameObject, true);
                        break;
                    }
                }

                ConquestUI pBoardUI = (ConquestUI)UIManager.Instance().GetUI("ConquestUI");
                if (pBoardUI != null)
                {
                    pBoardUI.ConquestOpen();
                }
            }
        }
        // Runs every frame after completion while no tutorial is visible. A pending level-up takes
        // priority; otherwise the first queued conquest character is shown, one popup at a time.
        if (false == TutorialManager.IsVisible() && m_bCompleteMode)
        {
            // 경험치 레벨업 체크
            if (UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV() &&
                DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV()) != null)
            {
                UserLevelUpUI pUserLevel = (UserLevelUpUI)UIManager.Instance().GetUI("UserLevelUpUI");
                if (pUserLevel == null)
                {
                    UIManager.Instance().AddUI("UserLevelUpUI", (UICallback)null, 0);
                }
            } else if(!m_bCallSummonCharacter) // 유닛 획득 처리
            {

                if (JCNetworkManager.Instance.m_NowCharConquestList.Count > 0)
                {
                    CharacterData UnitInfo = DataManager.Instance().GetCharacterData(JCNetworkManager.Instance.m_NowCharConquestList[0]);
                    if (UnitInfo != null)
                    {
                        SummonCharacterUI pCheckUI = (SummonCharacterUI)UIManager.Instance().GetUI("SummonCharacterUI");
                        if (pCheckUI == null)
                        {
                            // Passes the character ID as the popup parameter;
                            // SummonCharacterUI_Callback receives it back as iSel.
                            UIManager.Instance().AddUI("SummonCharacterUI", SummonCharacterUI_Callback, UnitInfo.iID);
                            m_bCallSummonCharacter = true;
                        }
                    }
                }
            }
        } 
        return true;
    }

    public override void Release()
    {
        base.Release();
    }

    public override bool CloseUI()
    {
        // Also clears the shared reward list so a later reward popup cannot reuse these rewards.
        UIManager.Instance().RemoveUI("ConquestRewardUI");

        NewconquestUI pBoardUI = UIManager.Instance().GetUI("NewconquestUI") as NewconquestUI;
        if(pBoardUI != null)
        {
            pBoardUI.OnConquestRewardOpen(false);
        }

        JCNetworkManager.Instance.m_ConquestReward = null;

        return base.CloseUI();
    }

    /// <summary>
    /// Called by the summon popup with the character ID. If the ID has no data, the popup is
    /// removed. Otherwise it shows that unit and drops the head of the conquest character queue,
    /// which is the same index 0 that Update read. It then clears the pending flag so Update can
    /// show the next character.
    /// </summary>
    public void SummonCharacterUI_Callback(UIBase pUI, int iSel)
    {
        SummonCharacterUI pCheckUI = pUI as SummonCharacterUI;
        if (pCheckUI == null)
            return;

        // 캐릭터 획득 팝업
        CharacterData UnitInfo = DataManager.Instance().GetCharacterData(iSel);
        if (UnitInfo == null)
        {
            UIManager.Instance().RemoveUI("SummonCharacterUI");
            return;
        }

        pCheckUI.UnitIDSetting(iSel, false);

        if (UIManager.Instance().GetUI("GotchaResultUI") != null)
            UIManager.Instance().RemoveUI("GotchaResultUI");

        JCNetworkManager.Instance.m_NowCharConquestList.RemoveAt(0);
        m_bCallSummonCharacter = false;
    }

    public void ItemSetting()
    {
        // Resets the count, IDs and counts so that a second call rebuilds from scratch.
        m_iTotalNumber = 0;
        for(int i = 0; i < REWARD_MAX; i ++)
        {
            m_iRewardID[i] = 0;
            m_iRewardNumber[i] = 0;
        }
        // Skips entries with a zero or negative count and sums repeated item IDs into one slot.
        // For example, (101,2), (205,1), (101,3) become slot 0 = 101 x5 and slot 1 = 205 x1, with
        // a total of 2.
        for (int i = 0; i < m_pRewardList.Length; i++)
        {
            if (m_pRewardList[i].m_ItemCount > 0)
            {
                bool bMerge = false;
                for(int k = 0;k < m_iTotalNumber; k++)
                {
                    if(m_iRewardID[k] == m_pRewardList[i].m_ItemTID)
                    {
                        m_iRewardNumber[k] += m_pRewardList[i].m_ItemCount;
                        bMerge = true;
                        break;
                    }
                }
                if (bMerge)
                    continue;

                m_iRewardID[m_iTotalNumber] = m_pRewardList[i].m_ItemTID;
                m_iRewardNumber[m_iTotalNumber] = m_pRewardList[i].m_ItemCount;

                // 장비 아이템
                if (DataManager.Instance().GetItemUpgradeRequirementData(m_iRewardID[m_iTotalNumber]) != null)
                {
                    // The checks run in this order: upgrade-requirement data gives 4, equip data
                    // gives 3, character data gives 1. If none matches, the type keeps its earlier
                    // value.
                    m_iRewardType[m_iTotalNumber] = 4;
                }
                else if (DataManager.Instance().GetItemEquipData(m_iRewardID[m_iTotalNumber]) != null)
                {
                    m_iRewardType[m_iTotalNumber] = 3;
                }
                // 캐릭터 아이템
                else if (DataManager.Instance().GetCharacterData(m_iRewardID[m_iTotalNumber]) != null)
                {
                    m_iRewardType[m_iTotalNumber] = 1;
                }

                m_iTotalNumber++;
            }
        }
        
        UIButton[] aUIButtonList = m_pParent.GetComponentsInChildren<UIButton>(true);
        float fDefaultX = 0;
        float fDefaultY = m_fDefaultY;
        // Up to five rewards are centred on x = 640 with 160 spacing. For 3 rewards: 640 - 2*160/2
        // = 480, giving 480, 640 and 800. With more than five, rows of five start at x = 320.
        if (m_iTotalNumber > 5)
        {
            fDefaultX = 640-320;
        }
        else
        {
            fDefaultX = 640 - (m_iTotalNumber - 1) * 160 / 2;
        }

        for (int i = 0; i < aUIButtonList.Length; i++)
        {
            // The scene's ItemButton1 serves as slot 0 and as the template; the other slots are
            // copies parented under the opened panel.
            if (aUIButtonList[i].name == "ItemButton1")
            {
                m_pButtonReward[0] = aUIButtonList[i];
                m_fRewardEndXY[0] = fDefaultX;
                m_fRewardEndXY[1] = fDefaultY;

                // Hidden until Update starts its flight.
                SetActive(m_pButtonReward[0], false);

                for (int j = 1; j < m_iTotalNumber; j++)
                {
                    m_pButtonReward[j] = CopyButton(aUIButtonList[i], m_pObjectOpen); 
                    m_pButtonReward[j].name = "ItemButton"+(j + 1);
                    // Column j%5 and row j/5. For example, with more than five rewards, j = 7
                    // lands at x = 320 + 2*160 = 640 and y = -240 - 180 = -420.
                    m_fRewardEndXY[j * 2 + 0] = fDefaultX + (j % 5) * 160;
                    m_fRewardEndXY[j * 2 + 1] = fDefaultY - (j / 5) * m_fLineY;
                }
            }
        }

        // Every button starts at (640, -445); Update then moves it toward its end point.
        m_fRewardStartXY[0] = 640f;
        m_fRewardStartXY[1] = -445f;

        for (int i = 0; i < m_iTotalNumber; i++)
        {
            SetXY(m_pButtonReward[i], m_fRewardStartXY[0], m_fRewardStartXY[1]);
            SetZoom(m_pButtonReward[i].gameObject, 1f, 1f, 1f);
        }

        for (int i = 0; i < m_iTotalNumber; i ++)
        {
            // Fills each button's icon and tooltip with the summed count. The plain item name is
            // kept for the boss reward label, while the NameLabel shows the colored name.
            SetIconUI(m_iRewardID[i], m_pButtonReward[i].gameObject, 0, 0, 0, m_iRewardNumber[i]);
            SetIconTip(m_iRewardID[i], m_pButtonReward[i].gameObject, m_iRewardNumber[i]);

            UILabel[] aLabelList = m_pButtonReward[i].gameObject.GetComponentsInChildren<UILabel>(true);
            for (int k = 0; k < aLabelList.Length; k++)
            {
                if (aLabelList[k].name == "NameLabel")
                {
                    ItemBase item_data = DataManager.Instance().GetItemData(m_iRewardID[i]);
                    if (item_data != null)
                    {
                        m_iRewardName[i] = item_data.pItemName;
                        aLabelList[k].text = item_data.GetItemColorName();
                    }
                }
            }
        }

        // In the boss case, the first reward is written to the reward label and the UI opens
        // straight away instead of waiting for Update.
        if (m_bBoss)
        {
            UILabel[] aLabelList = m_pObjectClose.GetComponentsInChildren<UILabel>(true);
            for (int k = 0; k < aLabelList.Length; k++)
            {
                if (aLabelList[k].name == "RewardLabel")
                {
                    aLabelList[k].text = m_iRewardName[0]+"x"+ m_iRewardNumber[0];
                }
            }

            m_OpenMode = true;
            m_fTimerOpen = Time.time;
            SetActive(m_pObjectOpen, true);
            SetActive(m_pObjectClose, false);
            SetActive(m_pLabelReward, true);

            ConquestUI pBoardUI = (ConquestUI)UIManager.Instance().GetUI("ConquestUI");
            if (pBoardUI != null)
            {
                pBoardUI.ConquestOpen();
            }
        }
        else
        {
            // Restarts the stagger clock so that rebuilt buttons fly in from now.
            m_fTimerOpen = Time.time;
        }
    }

}
