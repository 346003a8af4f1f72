/*
 * Runs a two-slot free reward panel. The ENERGY slot is a daily reward limited by a receive count
 * and a cooldown, and the STAY_CONNECTED slot unlocks rewards from accumulated connection time.
 * Create finds widgets by name under m_pParent and fills per-slot arrays indexed by INDEX, then
 * calls Refresh. Each frame, Update rewrites the countdown labels and calls Refresh once the
 * panel's fade finishes and again whenever a slot becomes claimable. Accept clicks send requests
 * through JCNetworkManager, whose callbacks refresh the panel and the lobby indicator.
 * SetRecvReward and SetRecvRewardTwo show the acceptance window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every array field has GetSIze() entries and is indexed by an INDEX value, so entry i of each
/// array belongs to the same slot.
/// </summary>
public class RewardNoMonthUI : UIBase
{
    UILabel[] m_TitleLabel;              //리워드 타이틀(ex.1일 1회 적립보상)
    UILabel[] m_TimeRemainingLabel;      //다음 보상까지 남은 시간
	UILabel[] m_RemainingRewardLabel;     //남은 보상 횟수
    GameObject[] m_RewardIcon1;             //보상 1 아이콘
    GameObject[] m_RewardIcon2;             //보상 2 아이콘
    UI2DEffect[] m_pItemEffect1;            //보상 1 아이콘 이펙트
    UI2DEffect[] m_pItemEffect2;            //보상 2 아이콘 이펙트
    UIButton[] m_RecvButton;              //무료 보상 획득 버튼
    /// <summary>
    /// Holds the claimability Update saw on its last frame, so Refresh runs once per change to
    /// claimable instead of every frame.
    /// </summary>
    bool[]      m_PossibleState;          //가능상태를 저장해둔다.

    /// <summary>
    /// Found as "AcceptObj" in Create and hidden there; SetRecvReward and SetRecvRewardTwo show it,
    /// and the AcceptCloseButton click hides it.
    /// </summary>
    public GameObject m_pRewardDataUI;       // 보상 획득UI

    /// <summary>
    /// ENERGY and STAY_CONNECTED are array slots 0 and 1; MAX equals 2, the same count GetSIze
    /// returns.
    /// </summary>
    private enum INDEX
    {
        ENERGY,
	    STAY_CONNECTED,
        MAX
    }

    public override void Create()
    {
        base.Create();
        // The arrays are allocated before the transform search because InitUI writes into them by
        // slot index.
        m_TimeRemainingLabel = new UILabel[GetSIze()];
        m_RemainingRewardLabel = new UILabel[GetSIze()];
        m_TitleLabel = new UILabel[GetSIze()];
        m_RewardIcon1 = new GameObject[GetSIze()];
        m_RewardIcon2 = new GameObject[GetSIze()];
        m_RecvButton = new UIButton[GetSIze()];
        m_PossibleState = new bool[GetSIze()];
        m_pItemEffect1 = new UI2DEffect[GetSIze()];
        m_pItemEffect2 = new UI2DEffect[GetSIze()];
        // A null effect entry means no effect has been spawned; SetItemIconEffect and
        // RemoveItemIconEffect both test for it.
        for (int i = 0; i < GetSIze(); i++)
        {
            m_PossibleState[i] = false;

            m_pItemEffect1[i] = null;
            m_pItemEffect2[i] = null;
        }


        // Passing true includes inactive children, so hidden widgets are found too. If two objects
        // share a matched name, the later one in the returned order overwrites the earlier.
        Transform[] RewardIconsUIs = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < RewardIconsUIs.Length; i++)
        {
            if (RewardIconsUIs[i].name == "EnergyReward")
            {
                InitUI(RewardIconsUIs[i], (int)INDEX.ENERGY);
            }
            else if (RewardIconsUIs[i].name == "connectionreward")
            {
                InitUI(RewardIconsUIs[i], (int)INDEX.STAY_CONNECTED);
            }
            else if (RewardIconsUIs[i].name == "AcceptObj")			            // 획득창
            {
                m_pRewardDataUI = RewardIconsUIs[i].gameObject;
                m_pRewardDataUI.gameObject.SetActive(false);
            }
        }

        // The first UIFade with a "RewardPanel" child becomes the panel's fade. If none is found,
        // m_pFade stays null and Update treats the fade as done on its first frame.
        UIFade[] Fades = m_pParent.GetComponentsInChildren<UIFade>(true);
        if (Fades != null && Fades.Length > 0)
        {
            for (int i = 0; i < Fades.Length; i++)
            {
                if (Fades[i].transform.Find("RewardPanel") != null)
                {
                    m_pFade = Fades[i];
                    m_bFadeComplete = false;
                    break;
                }
            }
        }

        // m_bFadeComplete is still false here, so this Refresh fills the texts and buttons but
        // spawns no effects; Update calls Refresh again once the fade completes.
        Refresh();
    }

    /// <summary>
    /// Searches one slot's subtree and stores its widgets at Index. Either numbered label variant
    /// maps to the same field. A widget not found keeps its previous value, null after Create.
    /// </summary>
    void InitUI(Transform Obj, int Index)
    {
        //남은 시간 표기
        UILabel[] Labels = Obj.GetComponentsInChildren<UILabel>(true);
        for (int j = 0; j < Labels.Length; j++)
        {
            if (Labels[j].name == "ConnectionTimeLabel")
            {
                m_TimeRemainingLabel[Index] = Labels[j];
            }
            else if (Labels[j].name == "DailyRewardInfoLabel1" || 
                     Labels[j].name == "DailyRewardInfoLabel2")
            {
                m_RemainingRewardLabel[Index] = Labels[j];
            }
            else if (Labels[j].name == "DailyRewardLabel1" || 
                     Labels[j].name == "DailyRewardLabel2")
            {
                m_TitleLabel[Index] = Labels[j];
            }
        }

        //보상 아이템 아이콘
        Transform[] IconsUIs = Obj.GetComponentsInChildren<Transform>(true);
        for (int j = 0; j < IconsUIs.Length; j++)
        {
            if (IconsUIs[j].name == "ItemIcon")
            {
                m_RewardIcon1[Index] = IconsUIs[j].gameObject;
            }
            else if (IconsUIs[j].name == "ItemIcon2")
            {
                m_RewardIcon2[Index] = IconsUIs[j].gameObject;
            }
        }

        //보상 받기 버튼
        UIButton[] BtnUIs = Obj.GetComponentsInChildren<UIButton>(true);
        for (int j = 0; j < BtnUIs.Length; j++)
        {
            if (BtnUIs[j].name == "AcceptButton")
            {
                m_RecvButton[Index] = BtnUIs[j];
            }
        }
    }

    /// <summary>
    /// Dispatches by object name first; any other object is compared with each slot's accept
    /// button, and only the first match is handled.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
        {
            return;
        }

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "AcceptCloseButton")  
        {
            if (m_pRewardDataUI != null)
            {
                m_pRewardDataUI.gameObject.SetActive(false);               
            }

        }

        else
        {
            for (int i = 0; i < GetSIze(); i++)
            {
                if (gs == m_RecvButton[i].gameObject)
                {
                    ClickRecvButton(i);
                    break;
                }
            }
        }
    }

    //각 보상의 아이템을 서버로 요청
    void ClickRecvButton( int Index )
    {
       
        // Energy is requested only while the server-side receive count is below the table limit.
        // The connection request carries GetConnectionIndex()+1; with two claimed entries it sends
        // 3.
        switch (Index)
        {
        case (int)INDEX.ENERGY:
            {
                // Daily reward row 0 is the energy reward here and in every other energy branch.
                DailyReward DailyReward = DataManager.Instance().GetDailyReward(0);

                if (JCNetworkManager.Instance.m_DailyReward[DailyReward.iID].m_RecvCount <
                    DailyReward.iRecvPossibleCount)
                {
                    JCNetworkManager.Instance.SendDailyRewardReceiveReq(EDailyRewardType.EDailyRewardType_Energy, true, OnEnergyRewardGet);

                }
            }
            break;
        case (int)INDEX.STAY_CONNECTED:
            {
                JCNetworkManager.Instance.SendDailyConnectionRewardReq(OnDailyConnectionRewardGet, true, GetConnectionIndex()+1);
            }
            break;
        }
    }

    /// <summary>
    /// The lobby is told to recheck its icons before the panel is removed. The effects are made
    /// through UIManager.Create2DEffect, so they are destroyed explicitly, and the ref calls clear
    /// each array entry.
    /// </summary>
    public override bool CloseUI()
    {
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI != null)  // 무료 보상 획득이 다 가능하면 보상 ui가 떠있는게 이상하기 때문에.
        {
			pLobbyUI.CheckNewIcon();
        }
        UIManager.Instance().RemoveUI("RewardNoMonthUI");

        for (int i = 0; i < GetSIze(); i++)
        {
            RemoveItemIconEffect(ref m_pItemEffect1[i]);
            RemoveItemIconEffect(ref m_pItemEffect2[i]);
        }

        return true;
    }

    public int GetSIze()
    {
        return 2;
    }

    /// <summary>
    /// Starts false and is set true once the fade is done; Update then stops polling the fade.
    /// </summary>
    protected bool m_bFadeComplete = false ;           //fade 완료했는지 확인용,최초 1회만 갱신하기 때문에
    UIFade m_pFade = null;

    /// <summary>
    /// The first block polls the fade and calls Refresh on the frame it completes. The loop then
    /// updates each slot's countdown and detects slots that just became claimable.
    /// </summary>
    public override bool Update()
    {
        if (m_bFadeComplete == false)
        {
            m_bFadeComplete = true;
            if (m_pFade != null && m_pFade.IsCompleted() == false)
            {
                m_bFadeComplete = false;
            }

            if (m_bFadeComplete == true)
            {
                Refresh();
            }
        }


        for (int i = 0; i < GetSIze(); i++)
        {
            //보상 버튼 중 개수가 0인 상태에서는 남은 시간 표기를 하지 않는다.
            if ((GetRecvCountMax(i) - GetRecvCount(i)) == 0)
            {
                // With no receives left, GetTimeText(0) is shown instead of a running countdown.
                m_TimeRemainingLabel[i].text = DataManager.Instance().GetTimeText(0);
            }
            else
            {
                m_TimeRemainingLabel[i].text = DataManager.Instance().GetTimeText(GetTime(i));
            }


            //보상 버튼이 가능한 상태인데 비가능하다면 갱신을 해준다.
            if (RecvPossibleState(i) == true &&
                m_PossibleState[i] == false)
            {
                Refresh();
                m_PossibleState[i] = true;
            }

            //보상 버튼이 비가능상태인데 가능상태라면 순환 완료 되었을때.
            if (RecvPossibleState(i) == false)
            {
                m_PossibleState[i] = false;
            }
        }

        return true;
    }

    /// <summary>
    /// Rebuilds every slot's texts, icons, tips, icon effects and button state from the current
    /// counts and times.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < GetSIze(); i++)
        {
            // The text is fetched once per slot, not once per Refresh.
            string str = DataManager.Instance().GetGameText("Reward_Count");
            if (string.IsNullOrEmpty(str))
            {
                str = "Reward_Count";
            }

            // Format arguments are {0} remaining, {1} received and {2} maximum; with max 5 and 2
            // received they are 3, 2, 5. The fallback key has no placeholders, so it appears
            // unchanged.
            m_RemainingRewardLabel[i].text = string.Format(str, GetRecvCountMax(i) - GetRecvCount(i), GetRecvCount(i), GetRecvCountMax(i));
            //보상 횟수에 대한 텍스트
            m_TitleLabel[i].text = GetTitleText(i);

            //보상을  다 받았으면 아이콘까지 꺼준다. 하지만 아이템 아이콘을 지우지 않고 껐다켰다만 처리.
            if ((GetRecvCountMax(i) - GetRecvCount(i)) == 0)
            {
                SetActive(m_RewardIcon1[i], false);
                SetActive(m_RewardIcon2[i], false);
            }
            else
            {
                SetActive(m_RewardIcon1[i], true);
                SetActive(m_RewardIcon2[i], true);
                //보상 아이템 아이콘
                SetIconUI(GetItemID(i, 0), m_RewardIcon1[i], 0, 0, 0, GetItemCount(i, 0), 1, null, 1.0f);
                SetIconUI(GetItemID(i, 1), m_RewardIcon2[i], 0, 0, 0, GetItemCount(i, 1), 1, null, 1.0f);


                //보상 아이템에 대한 팁 텍스트
                ItemBase rewardtype = DataManager.Instance().GetItemData(GetItemID(i, 0));
                if (rewardtype != null )
                {
                    // The tip is attached to the icon's parent object, not the icon itself.
                    SetTip(m_RewardIcon1[i].transform.parent.gameObject, rewardtype.GetItemColorName(), rewardtype.pItemDescription);
                }

				ItemBase rewardcount = DataManager.Instance().GetItemData (GetItemID (i, 1));
				if (rewardcount != null)
                {
					SetTip(m_RewardIcon2[i].transform.parent.gameObject, rewardcount.GetItemColorName(), rewardcount.pItemDescription);
                }
			}

            // SetItemIconEffect returns early when an effect already exists, so calling this every
            // Refresh does not stack effects.
            if (RecvPossibleState(i) == true)
            {
                SetItemIconEffect(m_RewardIcon1[i], ref m_pItemEffect1[i]);
                SetItemIconEffect(m_RewardIcon2[i], ref m_pItemEffect2[i]);
            }
            else
            {
                RemoveItemIconEffect(ref m_pItemEffect1[i]);
                RemoveItemIconEffect(ref m_pItemEffect2[i]);
            }

            //버튼 비/가능 상태 버튼 스프라이트 적용.
            bool bPossistate = RecvPossibleState(i);
            // The button is enabled or disabled to match claimability; UpdateColor is called only
            // when it is enabled.
            m_RecvButton[i].EnableButton(bPossistate);
            if (bPossistate == true)
            {
                m_RecvButton[i].UpdateColor(true , true);
            }
        }
    }
    /// <summary>
    /// Takes the field by ref so the caller's array entry is cleared. A null entry returns at once,
    /// so repeated calls are harmless.
    /// </summary>
    void RemoveItemIconEffect(ref UI2DEffect pEffect)
    {
        if (pEffect == null)
        {
            return;
        }

        UIManager.Instance().Destroy2DEffect(pEffect);
        pEffect = null;
    }

    /// <summary>
    /// Spawns nothing while the fade runs, when the icon is missing, or when an effect already
    /// exists. The icon position relative to "RewardPanel" is shifted by 640 and 360, converted
    /// with Get2DEffectPosX/Y and added to the parent's local position, then the effect is scaled
    /// to 0.9.
    /// </summary>
    void SetItemIconEffect(GameObject IconUI, ref UI2DEffect pEffect)
    {
        // 스테이지가 시작하거나 (알림, 랭크) UI(신기능 메뉴들) 올라와 있는상태에 이펙트가 나타나기 때문에 처리
        if(m_bFadeComplete == false)
        {
            return;
        }
        if (IconUI == null)
        {
            return;
        }
        if (pEffect != null)
        {
            return;
        }

        pEffect = UIManager.Instance().Create2DEffect("FxTimeRewardActive", true);
        if (pEffect != null)
        {
            Vector3 IconPoss = GetUIPos(IconUI, "RewardPanel");
            UIManager.Instance().SetUI2DEffectPos(pEffect, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)IconPoss.x - 640), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)IconPoss.y - 360), m_pParent.transform.localPosition.z));
            Vector3 scale = new Vector3(0.9f, 0.9f, 0.9f);
            UIManager.Instance().SetUI2DEffectScale(pEffect , scale);
        }
    }


    /// <summary>
    /// A slot is claimable only if receives remain and GetTime reports 0. With max 5 and 5 received
    /// it is false whatever the time.
    /// </summary>
    bool RecvPossibleState(int  Index)
    {
        //보상을 받은 보상 개수가 모두 없을때
        if ( (GetRecvCountMax(Index) - GetRecvCount(Index)) == 0 )
        {
            return false;
        }

        //보상 받을 시간이 남았을때
        if ( GetTime(Index) > 0 )
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// ItemIndex 0 or 1 picks the first or second reward. The connection slot reads the row with ID
    /// GetConnectionIndex()+1 and returns 0 when that row is missing, for example after the last
    /// one is claimed.
    /// </summary>
    int GetItemID(int UIIndex, int ItemIndex)
    {
        switch (UIIndex)
        {
        case (int)INDEX.ENERGY:
            {
                DailyReward daily = DataManager.Instance().GetDailyReward(0);
                return daily.iRewardType[ItemIndex];
            }
        case (int)INDEX.STAY_CONNECTED:
            {
                int idx = GetConnectionIndex() + 1;
                ConnectionReward connectreward = DataManager.Instance().GetConnectionReward( idx );            
                if (connectreward == null)
                {
                    return 0;
                }

                return connectreward.iRewardItems[ItemIndex];
            }
        }

        return 0;
    }

    /// <summary>
    /// Mirrors GetItemID but reads the count arrays, with the same row selection and the same 0 for
    /// a missing connection row.
    /// </summary>
    int GetItemCount(int UIIndex, int ItemIndex)
    {
        switch (UIIndex)
        {
        case (int)INDEX.ENERGY:
            {
                DailyReward daily = DataManager.Instance().GetDailyReward(0);
                return daily.iRewardCount[ItemIndex];
            }
        case (int)INDEX.STAY_CONNECTED:
            {
                int idx = GetConnectionIndex() + 1;
                ConnectionReward connectreward = DataManager.Instance().GetConnectionReward( idx );
                if (connectreward == null)
                {
                    return 0;
                }

                return connectreward.iRewardItemCounts[ItemIndex];
            }
        }

        return 0; 
    }

    /// <summary>
    /// Titles come from game text keys; an index outside INDEX gets an empty string.
    /// </summary>
    string GetTitleText(int Index)
    {
        switch (Index)
        {
        case (int)INDEX.ENERGY:
            return DataManager.Instance().GetGameText("TimeRewardInfo");
        case (int)INDEX.STAY_CONNECTED:
            return DataManager.Instance().GetGameText("connection_Title");
        }

        return string.Empty;
    }

    /// <summary>
    /// Energy reads the server's receive count for the daily reward's ID; the connection slot
    /// counts claimed entries through GetConnectionIndex.
    /// </summary>
    int GetRecvCount(int Index)
    {
        int Count = 0;
        switch (Index)
        {
        case (int)INDEX.ENERGY:
            {
                DailyReward daily = DataManager.Instance().GetDailyReward(0);
                Count = JCNetworkManager.Instance.m_DailyReward[daily.iID].m_RecvCount;
            }
            break;
        case (int)INDEX.STAY_CONNECTED:
            {
                Count = GetConnectionIndex();
            }
            break;
        }
        return Count;
    }

    /// <summary>
    /// Energy uses the table's iRecvPossibleCount, or 0 when row 0 is missing; the connection
    /// slot's maximum is fixed at 6.
    /// </summary>
    int GetRecvCountMax(int Index)
    {
        int MaxCount = 0;
        switch (Index)
        {
        case (int)INDEX.ENERGY:
            {
                DailyReward daily = DataManager.Instance().GetDailyReward(0);
                if (daily != null)
                {
                    MaxCount = daily.iRecvPossibleCount;
                }

            }
            break;
        case (int)INDEX.STAY_CONNECTED:
            {
                MaxCount = 6;
            }
            break;
        }
        return MaxCount;
    }

    /// <summary>
    /// Energy uses the remaining time since its last receive time. For the connection slot, total
    /// time is the stored connection time plus the ticks elapsed since it was fetched.
    /// </summary>
    long GetTime(int Index)
    {
        long RemainTime = 0;
        switch (Index)
        {
        case (int)INDEX.ENERGY:
            {
                DailyReward daily = DataManager.Instance().GetDailyReward(0);
                RemainTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_DailyReward[daily.iID].m_RecvTime);
            }
            break;
        case (int)INDEX.STAY_CONNECTED:
            {
                Dictionary<int, ConnectionReward> pDic = DataManager.Instance().GetConnectionRewardDic();
                if (pDic == null)
                {
                    return 0;
                }


                long ConnectTimeSec = JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime;
                // Example: stored 100 plus 50 elapsed gives 150. If reward 1 needs 60 and its flag
                // bit is set and reward 2 needs 300, the loop returns 300 - 150 = 150.
                long SubTotalSec = JCNetworkManager.Instance.m_iDailyConnectionTime + (JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime);
                // Rewards are walked in the dictionary's enumeration order. A passed but unclaimed
                // reward ends the walk with 0, a claimed one is skipped, and the first unreached
                // one gives the time left.
                foreach (ConnectionReward rewd in pDic.Values)
                {
                    int index = rewd.iID - 1;
                    if (index < 0)
                    {
                        continue;
                    }

                    if (SubTotalSec > rewd.iReqTime)
                    {
                        // The claim flag for a reward is bit iID of m_DailyConnectionFlag, so
                        // reward 1 tests the value 2.
                        if ((JCNetworkManager.Instance.m_DailyConnectionFlag & (1 << rewd.iID)) == 0)
                        {
                            RemainTime = 0;
                            break;
                        }
                     
                    }
                    else
                    {
                        RemainTime = rewd.iReqTime - (JCNetworkManager.Instance.m_iDailyConnectionTime + (JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime));
                        break;
                    }
                }


            }
            break;
        }

        // If every reward is passed and claimed, RemainTime stays 0; the clamp also keeps the
        // result non-negative.
        return System.Math.Max(RemainTime, 0);
    }

    /// <summary>
    /// Counts entries from the start of the enumeration whose required time has passed and whose
    /// flag bit is set. It stops at the first passed-but-unclaimed or not-yet-reached entry, so
    /// with rewards 1 and 2 claimed and 3 passed but unclaimed it returns 2.
    /// </summary>
    public int GetConnectionIndex()
    {
        Dictionary<int, ConnectionReward> pDic = DataManager.Instance().GetConnectionRewardDic();
        if (pDic == null)
        {
            return 0;
        }

        long SubTotalSec = JCNetworkManager.Instance.m_iDailyConnectionTime + (JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime);
        bool IsFinish = false;
        int Cnt = 0;

        foreach ( ConnectionReward rewd in pDic.Values )
        {
            int index = rewd.iID - 1;
            if (index < 0)
            {
                continue;
            }

            if (SubTotalSec > rewd.iReqTime)
            {
                if ((JCNetworkManager.Instance.m_DailyConnectionFlag & (1 << rewd.iID)) == 0)
                {
                    break;
                }
                else
                {
                    ++Cnt;
                }
            }
            else
            {
                break;
            }
        }

        return Cnt;
    }


    /// <summary>
    /// Success is judged by m_bRewardResult, not sError. On failure a popup is shown and the panel
    /// is not refreshed.
    /// </summary>
    public void OnDailyConnectionRewardGet(short sError)
    {
        if (JCNetworkManager.Instance.m_bRewardResult == false)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetWarringText("EErrorType_ReceiveFailed"), ePopupType.ePopup_Basic);
            return;
        }

        OnRecvReward(sError);
    }
    /// <summary>
    /// Refreshes the panel, then sets lobby indicator 3 on while any slot is still claimable and
    /// off otherwise.
    /// </summary>
    public void OnRecvReward(short sError)
    {
        Refresh();
        LobbyUI pLobbyUI = (UIManager.Instance().GetUI("LobbyUI") as LobbyUI);
        if (pLobbyUI != null)
        {
            if (IsPosibleAllReward() == true)
            {
                pLobbyUI.CheckNewUI(3, true);
            }
            else
            {
                pLobbyUI.CheckNewUI(3, false);
            }
        }
    }

	/// <summary>
	/// Returns true as soon as any one slot is claimable, and false only when none is.
	/// </summary>
	public bool IsPosibleAllReward()
	{
		int i			= 0;

		for (i = 0; i < GetSIze(); i++ )
		{
			if( RecvPossibleState( i ) == true )
			{
				return true;
			}
		}

		return false;
	}

    /// <summary>
    /// Same flow as the connection callback: m_bRewardResult decides between the failure popup and
    /// OnRecvReward.
    /// </summary>
    public void OnEnergyRewardGet( short sError )
    {
        if (JCNetworkManager.Instance.m_bRewardResult == false)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetWarringText("EErrorType_ReceiveFailed"), ePopupType.ePopup_Basic);
            return;
        }

        OnRecvReward(sError);
    }

	/// <summary>
	/// Shows the acceptance window with a single reward in "Item1" and hides "Item2". An unknown
	/// item ID hides "Item1", but the sound still plays and the window still opens.
	/// </summary>
	public void SetRecvReward( int iReward, int iCount )
	{
		if (m_pRewardDataUI == null)
		{
			return;
		}

		SoundManager.Instance ().PlayEffect ("RECEIVE_ITEM");
		m_pRewardDataUI.gameObject.SetActive( true );

		Transform[] Effects = m_pRewardDataUI.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < Effects.Length; ++i)
		{
			if (Effects[i].name == "Item1")
			{
				ItemBase GetReward = DataManager.Instance().GetItemData( iReward );
				if ( GetReward != null )
				{
					Effects[i].gameObject.SetActive( true );
					SetIconUI( GetReward, Effects[i].gameObject, 0, 0, 0, iCount, 1, null, 1.0f, false, 16.0f);
				}
				else
				{
					Effects[i].gameObject.SetActive( false );
				}
			}
			else if (Effects[i].name == "Item2")
			{
				Effects[i].gameObject.SetActive( false );
			}
		}
	}


	/// <summary>
	/// Hides "Item1" and shows "Item2". Inside "Item2", "ItemButton1" gets the first reward and
	/// "ItemButton2" the second; any other child is left untouched.
	/// </summary>
	public void SetRecvRewardTwo( int iReward, int iCount, int iReward2, int iCount2 )
	{
		if (m_pRewardDataUI == null)
		{
			return;
		}

		SoundManager.Instance().PlayEffect("RECEIVE_ITEM");
		m_pRewardDataUI.gameObject.SetActive( true );

		int ItemReward = 0;
		int ItemCount = 0;
		Transform[] Effects = m_pRewardDataUI.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < Effects.Length; ++i)
		{
			if (Effects[i].name == "Item1")
			{
				Effects[i].gameObject.SetActive( false );
			}
			else if (Effects[i].name == "Item2")
			{
				Effects[i].gameObject.SetActive( true );

				Transform[] ItemUI = Effects[i].gameObject.GetComponentsInChildren<Transform>(true);

				for ( int j = 0; j < ItemUI.Length; j++ )
				{
					if ( ItemUI[j].name == "ItemButton1" )
					{
						ItemReward = iReward;
						ItemCount  = iCount;
					}
					else if ( ItemUI[j].name == "ItemButton2" )
					{
						ItemReward = iReward2;
						ItemCount  = iCount2;
					}
					else
					{
						// The reset keeps non-button children from reusing the values of the
						// previous button in the loop.
						ItemReward = 0;
						ItemCount  = 0;
					}

					// A reward ID of 0 leaves that button as it was, neither shown nor hidden.
					if( ItemReward != 0 )
					{
						ItemBase GetReward = DataManager.Instance().GetItemData(ItemReward);
						if ( GetReward != null )
						{
							ItemUI[j].gameObject.SetActive(true);
							SetIconUI(GetReward, ItemUI[j].gameObject, 0, 0, 0, ItemCount, 1, null, 1.0f, false, 16.0f);
						}
						else
						{
							ItemUI[j].gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}
}
