/*
 * Runs a shop screen for one of several shop types: it lists six purchasable items, counts down to
 * the server's next refresh, shows a shopkeeper model, and returns to the screen it came from when
 * closed. Create binds the named child widgets, and RefreshShop must then be called to pick the
 * shop type, spawn the model and fill the six slots from JCNetworkManager's shop data for that
 * type. Purchases go from a slot click through ShopItemUI to SendBuy, and the server answer in
 * OnBuyItem opens a reward or summon popup and redraws the shop. CloseUI starts a five-update
 * countdown during which input is blocked, and Update then removes the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using UnityEngine.Analytics;


public class ShopUI : UIBase
{
    /// <summary>
    /// Used as an index into JCNetworkManager.Instance.m_ShopData throughout, so its int value must
    /// be a valid index there; it is set only by RefreshShop.
    /// </summary>
    protected EShopType m_eNowShopType;
    protected UIButton m_pButtonRefresh;

    protected UILabel m_pRemainTimeLabel;

    protected UIBase m_pBeforeUI;
    /// <summary>
    /// Slot j holds the button named "ItemButton" + (j + 1), found in Create; RefreshShop and
    /// OnClick dereference all six slots, so every one of those buttons must exist.
    /// </summary>
    protected UIButton[] m_pBuyButton = new UIButton[6];

    protected GameUnit m_pUnit;
    protected CharacterData m_pClientData;

    /// <summary>
    /// Character ids to hand to SummonCharacterUI, kept with the parallel flag array below; both
    /// are rebuilt on each successful purchase and stay null when nothing qualifies.
    /// </summary>
    int[] m_nSummonCharaterIdx = null;
    bool[] m_bSummonCharaterInfo = null;

    /// <summary>
    /// Zero while the screen is open; CloseUI sets it to 5, and each Update counts it down until
    /// the screen is removed, with clicks and repeat closes ignored meanwhile.
    /// </summary>
    protected int m_iCloseCount;

    /// <summary>
    /// Set in OnShopItemUI when a slot's detail popup opens, and read by OnBuyItem for the
    /// analytics event and the reward comparison.
    /// </summary>
    DB_SHOP_ITEM_DATA m_pSelectItem;
    protected SpeechBoxUI m_pSpeechBoxUI;

    UnitListPanel m_pUnitPanel = new UnitListPanel();
    /// <summary>
    /// Set by SetCharInfoMode; when the close countdown ends, Update clears it and reopens the
    /// character screen for m_iCharInfoTID.
    /// </summary>
    bool m_bCharInfoMode;
    int m_iCharInfoTID;

    int m_nBuyItemIdx = 0;

    public List<UnitSortInfo> m_pListUnitInfo = new List<UnitSortInfo>();

    public ShopUI()
    {
    }

    /// <summary>
    /// Returns right after base.Create when there is no parent object, leaving every widget field
    /// null.
    /// </summary>
    public override void Create()
    {
        base.Create();

        if (m_pParent == null)
            return;

        m_pUnitPanel.Create(this, false, false, true, -1, null, 4);

        // Copies the panel's sorted unit infos into the public list and skips null entries, so the
        // list can hold fewer entries than the panel's count.
        int iCount = m_pUnitPanel.GetNowSortUnitCount();
        for (int i = 0; i < iCount; ++i)
        {
            UnitSortInfo info = m_pUnitPanel.GetUnitSortInfo(i);
            if (info == null)
                continue;
            m_pListUnitInfo.Add(info);
        }

        UIButton[] btnTemp = m_pParent.GetComponentsInChildren<UIButton>();

        // Checks each button under the parent against all six slot names and the refresh name; if
        // two buttons share a name, the later one found wins.
        for (int i = 0; i < btnTemp.Length; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                if (("ItemButton" + (j + 1)) == btnTemp[i].name)
                {
                    m_pBuyButton[j] = btnTemp[i];
                }
            }

            if (btnTemp[i].name == "RefreshButton")
            {
                m_pButtonRefresh = btnTemp[i];
            }
        }

        UILabel[] ttTemp = m_pParent.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < ttTemp.Length; ++i)
        {
            if (ttTemp[i].name == "RefreshLabel")
            {
                m_pRemainTimeLabel = ttTemp[i];
            }
        }

        m_pSpeechBoxUI = new SpeechBoxUI(m_pParent);
        // If the player holds any of the items IsGoldBar checks, the refresh button is disabled
        // and the selection popup opens over the shop.
        if (IsGoldBar())
        {
            SetRefreshButton(false);

            // 황금society gold bar 가 있으면 오픈한다.
            UIManager.Instance().AddUI("ShopSelPopupUI", null);

        }

    }

    public override bool Update()
    {
        // A negative remaining time means the refresh moment has passed. The wait flag makes the
        // enter request go out once, until OnEnterShop clears it.
        long nowTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_ShopData[(int)m_eNowShopType].m_RefreshTime);
        if (nowTime < 0 && m_bWaitServer == false)
        {
            // 샵 리프레쉬 요청.
            JCNetworkManager.Instance.SendShopEnterReq(new JCCallbackFunc(OnEnterShop), m_eNowShopType);
            m_bWaitServer = true;
        }

        string str = DataManager.Instance().GetGameText("ShopUI_RemainTime");
        // Falls back to a built-in prefix when the text table has no entry for the key.
        if (string.IsNullOrEmpty(str))
        {
            str = "남은시간: ";
        }
        m_pRemainTimeLabel.text = str + DataManager.Instance().GetRemainTimeString((JCNetworkManager.Instance.m_ShopData[(int)m_eNowShopType].m_RefreshTime));

        // The model is created inactive in RefreshShop; once SetActiveCount turns it active, it
        // plays its appearance animation once and greets through the speech box.
        if (m_pUnit != null)
        {
            if (m_pUnit.GetActive() == false)
            {
                m_pUnit.SetActiveCount();
                if (m_pUnit.GetActive() == true)
                {
                    m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Appearance, false, false, 0.2f);

                    m_pUnit.SetActive(true);
                    m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_INN);

                }


            }

            // Whenever no animation is playing (for example after a skill animation from a tap or
            // a purchase ends), it loops back to the idle pose.
            if (m_pUnit.GetDraw().GetOwnwerModel() != null && m_pUnit.GetDraw().IsPlayAnimation() == false)
            {
                m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.5f);
            }

            m_pUnit.Update();
        }

        // Trace: CloseUI sets 5, the next four updates leave 4, 3, 2, 1, and the fifth reaches 0,
        // removes the screen and returns false.
        if (m_iCloseCount > 0)
        {
            m_iCloseCount--;
            if (m_iCloseCount <= 0)
            {
                // The count is set to 5 again before the screen is removed, which keeps the clicks
                // and CloseUI guards active.
                m_iCloseCount = 5;
                // Each shop type is registered with UIManager under its own name; the lobby shop
                // and any other type fall through to "ShopUI".
                if (m_eNowShopType == EShopType.EShopType_Conquest)
                {
                    UIManager.Instance().RemoveUI("ConquestShopUI");
                }
                else if (m_eNowShopType == EShopType.EShopType_Arena)
                {
                    UIManager.Instance().RemoveUI("ArenaShopUI");
                }
                else if (m_eNowShopType == EShopType.EShopType_Raid)
                {
                    UIManager.Instance().RemoveUI("RaidShopUI");
                }
                else if (m_eNowShopType == EShopType.EShopType_Guild)
                {
                    UIManager.Instance().RemoveUI("GuildShopUI");
                }
                else
                {
                    UIManager.Instance().RemoveUI("ShopUI");
                }            

                if (m_pUnit != null)
                {
                    m_pUnit.Release();
                    m_pUnit = null;
                }

                // 입력 제한 푼다.
                UIManager.Instance().SetUIInteractiveEnable(true);

                if (m_bCharInfoMode == true)
                {
                    m_bCharInfoMode = false;

                    LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
                    if (lobbyScene != null)
                    {
                        lobbyScene.CreateUI(HSceneUI.CHARSELUI, m_iCharInfoTID, lobbyScene.m_pBackUI, 4);
                    }
                }

                // Returns false here instead of running base.Update for this frame.
                return false;
            }
        }

        m_pSpeechBoxUI.Updata();

        return base.Update();
    }

    /// <summary>
    /// Called when the enter request sent from Update completes. It clears the wait flag, closes
    /// any open item detail popup, and redraws the slots from the updated shop data without
    /// checking sError.
    /// </summary>
    public void OnEnterShop(short sError)
    {
        m_bWaitServer = false;

        ShopItemUI shopUI = UIManager.Instance().GetUI("ShopItemUI") as ShopItemUI;
        if (shopUI != null)
        {
            UIManager.Instance().RemoveUI("ShopItemUI");
        }

        RefreshShop(m_eNowShopType, m_pBeforeUI);
    }


    public override void Release()
    {
        m_pSpeechBoxUI.Release();
        base.Release();
    }

    /// <summary>
    /// Only a tap on "TouchUI" matters, and only when a model exists. A skill animation starts only
    /// from the looping idle pose, but the click speech plays on every such tap.
    /// </summary>
    public override void OnPress(GameObject gs)
    {
        if (gs.name == "TouchUI")
        {
            if (m_pUnit != null && m_pUnit.GetDraw() != null)
            {
                if (m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_AttackIdle)
                {
                    // Range(0, 100) returns 0 to 99, so 50 even values pick Skill1 and 50 odd
                    // values pick Skill2, an even split.
                    if (UnityEngine.Random.Range(0, 100) % 2 == 0)
                    {
                        m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill1, true, false, 0.2f);
                    }
                    else
                    {
                        m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill2, true, false, 0.2f);
                    }
                }

                m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_CLICK);
            }
        }
    }

    /// <summary>
    /// Does not remove the screen itself. It starts the countdown that Update finishes, and a
    /// second call during the countdown returns at once.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_iCloseCount > 0)
        {
            return true;
        }
        m_iCloseCount = 5;

        // 입력 제한 건다.
        UIManager.Instance().SetUIInteractiveEnable(false);

        // The screen that opened the shop is shown again, and so is the hub screen registered for
        // the current shop type, if it exists.
        if (m_pBeforeUI != null)
        {
            m_pBeforeUI.SetActive(true);
        }

        // 정복 돌아가기
        if (EShopType.EShopType_Conquest == m_eNowShopType)
        {
            NewconquestUI conquest = (NewconquestUI)UIManager.Instance().GetUI("ConquestUI");
            if (conquest != null)
                conquest.SetActive(true);
        }

        // pvp 돌아가기
        if (EShopType.EShopType_Arena == m_eNowShopType)
        {
            UIBase conquest = UIManager.Instance().GetUI("ArenaUI");
            if (conquest != null)
                conquest.SetActive(true);
        }

        // 레이드 돌아가기
        if (EShopType.EShopType_Raid == m_eNowShopType)
        {
            UIBase conquest = UIManager.Instance().GetUI("RaidUI");
            if (conquest != null)
                conquest.SetActive(true);
        }

        // 길드 돌아가기
        if (EShopType.EShopType_Guild == m_eNowShopType)
        {
            UIBase conquest = UIManager.Instance().GetUI("GuildUI");
            if (conquest != null)
                conquest.SetActive(true);
        }

        // 일반 상점 돌아가기
        if (EShopType.EShopType_Lobby == m_eNowShopType)
        {
            LobbyUI lobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            if (lobby != null)
                lobby.SetActive(true);
        }
        return true;
    }

    /// <summary>
    /// Ignores clicks while a server reply is pending, while a tip is showing, or while the close
    /// countdown runs.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;

        if (m_bWaitServer)
            return;

        if (IsTip())
            return;

        if (m_iCloseCount > 0)
        {
            return;
        }

        if (gs.name == "CloseButton")
        {
            // 황금society gold bar 가 있으면 오픈 팝업도 닫는다..
            ShopSelPopupUI ui = UIManager.Instance().GetUI("ShopSelPopupUI") as ShopSelPopupUI;
            if (ui != null)
            {
                ui.CloseUI();
            }
            CloseUI();
            return;
        }
        else if (gs.name == "RefreshButton")
        {
            // Each shop type opens the buy popup with its own refresh action, and OnRefresh runs
            // as the callback. A type not listed here does nothing.
            switch (m_eNowShopType)
            {
                case EShopType.EShopType_Lobby:
                    UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_ShopLobbyRefresh, 0,
                        (int)m_eNowShopType, null, null, new JCCallbackFunc(OnRefresh));
                    break;

                case EShopType.EShopType_Arena:
                    UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_ShopArenaRefresh, 0,
                        (int)m_eNowShopType, null, null, new JCCallbackFunc(OnRefresh));
                    break;

                case EShopType.EShopType_Raid:
                    UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_ShopRaidRefresh, 0,
                        (int)m_eNowShopType, null, null, new JCCallbackFunc(OnRefresh));
                    break;

                case EShopType.EShopType_Conquest:
                    UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_ShopConquestRefresh, 0,
                        (int)m_eNowShopType, null, null, new JCCallbackFunc(OnRefresh));
                    break;

                case EShopType.EShopType_Guild:
                    UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_ShopGuildRefresh, 0,
                        (int)m_eNowShopType, null, null, new JCCallbackFunc(OnRefresh));
                    break;
            }
        }

        {
            int i = 0;
            // 샵 아이템 구매
            for (i = 0; i < 6; ++i)
            {
                // The matched slot index i is passed to AddUI and comes back as iSel in
                // OnShopItemUI, which uses it to pick the item.
                if (m_pBuyButton[i].gameObject == gs)
                {
                    if (JCNetworkManager.Instance.m_ShopData[(int)m_eNowShopType].m_ItemData[i].m_BuyFlag == 1)  //1 : 구매완료, 0 : 구매전
                    {
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("AlreadyBuyItem"));
                    }
                    else
                    {
                        UIManager.Instance().AddUI("ShopItemUI", OnShopItemUI, i);
                    }

                }
            }
        }
    }

    #region ui callback

    /// <summary>
    /// Fills the purchase popup with the refresh price for the current shop type. It returns early
    /// for an unlisted type, and when the price's type or amount is zero or less it leaves the
    /// popup as it is.
    /// </summary>
    void OnRefreshUI(UIBase pUI, int iSel)
    {
        if (pUI == null)
            return;

        PurchaseUI ui = pUI as PurchaseUI;
        if (ui == null)
            return;

        PriceData sPriceData = null;
        switch (m_eNowShopType)
        {
            case EShopType.EShopType_Lobby:
                sPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ShopLobbyRefresh);
                break;

            case EShopType.EShopType_Arena:
                sPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ShopArenaRefresh);
                break;

            case EShopType.EShopType_Raid:
                sPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ShopRaidRefresh);
                break;

            case EShopType.EShopType_Conquest:
                sPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ShopConquestRefresh);
                break;

            case EShopType.EShopType_Guild:
                sPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ShopGuildRefresh);
                break;

            default:
                return;
        }

        if (sPriceData.m_Type <= 0 || sPriceData.m_Amount <= 0)
            return;

        ui.SetRefreshInfo(sPriceData.m_Amount, sPriceData.m_Type);
    }

    /// <summary>
    /// iSel is the slot index given to AddUI in OnClick. Remembering the item here lets OnBuyItem
    /// log and compare it after the server answers.
    /// </summary>
    void OnShopItemUI(UIBase pUI, int iSel)
    {
        if (pUI == null)
            return;

        ShopItemUI ui = pUI as ShopItemUI;
        if (ui == null)
            return;

        m_pSelectItem = JCNetworkManager.Instance.m_ShopData[(int)m_eNowShopType].m_ItemData[iSel];
        ui.SetShopItemInfo(iSel, JCNetworkManager.Instance.m_ShopData[(int)m_eNowShopType].m_ItemData[iSel], this);
    }

    #endregion

    public override void OnActivate(GameObject gs)
    {

    }


    /// <summary>
    /// The index is stored before the request is sent; the server's answer comes back through
    /// OnBuyItem.
    /// </summary>
    public void SendBuy(int iIndex)
    {
        m_nBuyItemIdx = iIndex;

        JCNetworkManager.Instance.SendShopBuyReq(new JCCallbackFunc(OnBuyItem), m_eNowShopType, iIndex);
    }


    /// <summary>
    /// Closes the summon popup again if OnBuyItem has not prepared both id arrays.
    /// </summary>
    public void UICallback_SummonCharacterUI(UIBase pUi, int nBuyItemIdx)
    {
        SummonCharacterUI ui = pUi as SummonCharacterUI;
        if (ui == null)
        {
            return;
        }

        if (m_nSummonCharaterIdx == null || m_bSummonCharaterInfo == null)
        {
            UIManager.Instance().RemoveUI("SummonCharacterUI");
            return;
        }

        ui.UnitIDSetting(m_nSummonCharaterIdx, m_bSummonCharaterInfo);
    }

    public void UICallback_AcceptAllUI(UIBase pUi, int nSel)
    {
        // This is a direct cast, so a UI of another type throws instead of becoming null; the null
        // check only covers a null pUI.
        AcceptAllUI ui = (AcceptAllUI)pUi;
        if (ui == null)
            return;

        string strTitleText = DataManager.Instance().GetGameText("RandomBox_Title");
        // Lists every item the server returned for the last purchase, with its TID and count.
        ui.SetRewardAllCount(JCNetworkManager.Instance.m_ShopBuyItemData.Length, strTitleText);

        RewardInfo rewardInfoTemp;
        for (int i = 0; i < JCNetworkManager.Instance.m_ShopBuyItemData.Length; ++i)
        {
            rewardInfoTemp = new RewardInfo();
            rewardInfoTemp.m_TID = JCNetworkManager.Instance.m_ShopBuyItemData[i].m_ItemTID;
            rewardInfoTemp.m_Count = JCNetworkManager.Instance.m_ShopBuyItemData[i].m_ItemCount;
            
            ui.AddItem(rewardInfoTemp, false);
        }
    }

    /// <summary>
    /// Does nothing on a non-zero error, so the slot and model stay as they were. On success it
    /// clears the summon data before rebuilding it, so an old list cannot be shown again.
    /// </summary>
    public void OnBuyItem(short sError)
    {
        if (sError != 0)
        {
            return;
        }

        // 구매 성공 데이터
        m_nSummonCharaterIdx = null;
        m_bSummonCharaterInfo = null;
        if (JCNetworkManager.Instance.m_ShopBuyItemData != null)
        {
            // Shop 아이템 구매 로그
            // : 로그 내용 ( ShopName: 상점명(ex. Conquest, EShopType.EShopType_Lobby) , BuyUser_COUNT_ShopName: 누적 구매 횟수 )
            Dictionary<string, object> LogDic = new Dictionary<string, object>();
            // The per-shop count key is the shop type name appended to "BuyUserCount", always sent
            // with value 1.
            LogDic.Add("ShopName", this.m_eNowShopType.ToString());
            LogDic.Add("BuyUserCount" + this.m_eNowShopType.ToString(), 1);
            LogDic.Add("af_price", m_pSelectItem.m_PaymentAmount);
            LogDic.Add("af_quantity", m_pSelectItem.m_ItemCount);
            LogDic.Add("ItemID", m_pSelectItem.m_ItemTID.ToString());
            LogDic.Add("PaymentTID", m_pSelectItem.m_PaymentTID.ToString());
            Analytics.CustomEvent("ShopBuyItem", LogDic);

            // && binds tighter than ||, so the reward list opens when more than one item came
            // back, or when exactly one came back but its TID differs from the selected item.
            // Example: three results → AcceptAllUI; one result with the selected TID → summon
            // check.
            if (JCNetworkManager.Instance.m_ShopBuyItemData.Length > 1 ||
                JCNetworkManager.Instance.m_ShopBuyItemData.Length > 0 && JCNetworkManager.Instance.m_ShopBuyItemData[0].m_ItemTID != m_pSelectItem.m_ItemTID)
            {
                UIManager.Instance().AddUI("AcceptAllUI", UICallback_AcceptAllUI, 0);
            }
            else
            {

                // At most 10 characters are collected; any further results are skipped by the
                // break below.
                int iMaxCount = 10;
                int[] nIdx = new int[iMaxCount];            // cid
                bool[] nSelfChangeSupport = new bool[iMaxCount];     // 셀프승급 지원 여부

                int nResultCount = 0;

                ITEM_BASE_DATA pItemRow;
                CharacterData pRowCharacter = null;
                UpRareCharacterRequirement pUpRareRequirement = null;
                for (int i = 0; i < JCNetworkManager.Instance.m_ShopBuyItemData.Length; ++i)
                {
                    if (nResultCount >= iMaxCount)
                        break;

                    pItemRow = JCNetworkManager.Instance.m_ShopBuyItemData[i];

                    pRowCharacter = DataManager.Instance().GetItemData(pItemRow.m_ItemTID) as CharacterData;
                    if (pRowCharacter != null)
                    {
                        pUpRareRequirement = DataManager.Instance().GetCharacterUpRareRequirement(pRowCharacter.iTear);
                        if (pUpRareRequirement != null)
                        {
                            // 요구조각 수집시 소환 UI 출력
                            if (pItemRow.m_ItemCount >= 999)
                            {
                                nIdx[nResultCount] = pRowCharacter.iID;
                                nSelfChangeSupport[nResultCount] = false;

                                ++nResultCount;
                            }
                            else if (pItemRow.m_ItemCount == pUpRareRequirement.m_ChangeCount)
                            {
                                nIdx[nResultCount] = pRowCharacter.iID;
                                nSelfChangeSupport[nResultCount] = true;

                                ++nResultCount;
                            }
                        }
                    }
                }

                // The arrays are trimmed to the number found, so a result list with no qualifying
                // character opens no summon popup.
                if (nResultCount > 0)
                {
                    m_nSummonCharaterIdx = new int[nResultCount];
                    m_bSummonCharaterInfo = new bool[nResultCount];

                    for (int i = 0; i < nResultCount; ++i)
                    {
                        m_nSummonCharaterIdx[i] = nIdx[i];
                        m_bSummonCharaterInfo[i] = nSelfChangeSupport[i];
                    }
                    UIManager.Instance().AddUI("SummonCharacterUI", UICallback_SummonCharacterUI, 0);
                }
            }
        }

        // The item detail popup is closed whether or not a reward or summon popup was opened.
        ShopItemUI shopUI = UIManager.Instance().GetUI("ShopItemUI") as ShopItemUI;
        if (shopUI != null)
        {
            UIManager.Instance().RemoveUI("ShopItemUI");
        }

        SoundManager.Instance().PlayEffect("ItemBuy");

        // Even values from 0 to 99 pick Skill3 and odd values pick Skill4, an even split, as in
        // OnPress.
        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
        {
            m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill3, true, false, 0.5f);
        }
        else
        {
            m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill4, true, false, 0.5f);
        }

        // Redraws the six slots so the bought item now shows as sold out.
        RefreshShop(m_eNowShopType, m_pBeforeUI);

        m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_BUY);
    }

    public void SendRefresh()
    {
        // 샵 리프레쉬 요청.
        JCNetworkManager.Instance.SendShopRefreshReq(new JCCallbackFunc(OnRefresh), m_eNowShopType);
    }
    /// <summary>
    /// Closes the purchase popup and redraws the shop, whatever sError holds.
    /// </summary>
    public void OnRefresh(short sError)
    {
        PurchaseUI ui = UIManager.Instance().GetUI("PurchaseUI") as PurchaseUI;
        if (ui != null)
        {
            UIManager.Instance().RemoveUI("PurchaseUI");
        }

        RefreshShop(m_eNowShopType, m_pBeforeUI);
    }


    public bool IsLoadCheckModel()
    {
        if (AssetManager.Instance().IsLoadComplete() == true && ModelManager.Instance().IsLoadComplete() == true)
        {
            return true;
        }

        return false;
    }

    public void  RefreshShop()
    {
        RefreshShop(m_eNowShopType, m_pBeforeUI);
    }

    /// <summary>
    /// Spawns the shopkeeper only while m_pUnit is null, so a shop type change on an open screen
    /// keeps the first model. If no ModelInfo is found, m_pUnit stays null and the next call tries
    /// again.
    /// </summary>
    public void RefreshShop(EShopType eShopType, UIBase pBaseUI)
    {
        if (m_pUnit == null)
        {
            // 유닛 데이터에 관한 부분
            Vector3 vPos = new Vector3();
            // Each shop type picks its own character data and world position; the lobby shop and
            // any other type share the default model.
            if (eShopType == EShopType.EShopType_Conquest)
            {
                m_pClientData = DataManager.Instance().GetCharacterData(DataManager.CONQUESTSHOPUNITMODEL);
                vPos = new Vector3(-4994.742f, -5003.315f, -4986.494f);
            }
            else if (eShopType == EShopType.EShopType_Arena)
            {
                m_pClientData = DataManager.Instance().GetCharacterData(DataManager.ARENASHOPUNITMODEL);
                vPos = new Vector3(-4994.855f, -5004.22f, -4986.034f);
            }
            else if (eShopType == EShopType.EShopType_Raid)
            {
                m_pClientData = DataManager.Instance().GetCharacterData(DataManager.RAIDSHOPUNITMODEL);
                vPos = new Vector3(-4994.855f, -5004.22f, -4986.034f);
            }
            else if (eShopType == EShopType.EShopType_Guild)
            {
                m_pClientData = DataManager.Instance().GetCharacterData(DataManager.GUILDSHOPUNITMODEL);
                vPos = new Vector3(-4994.89f, -5004.08f, -4986.124f);
            }
            else
            {
                m_pClientData = DataManager.Instance().GetCharacterData(DataManager.SHOPUNITMODEL);
                vPos = new Vector3(-4994.855f, -5004.22f, -4986.034f);
            }

            // 유닛 로드에 관한 부분
            ModelInfo pModelInfo = ModelManager.Instance().GetModel(m_pClientData.pResoureceFileName);
            if (pModelInfo != null)
            {
                m_pUnit = new GameUnit();
                m_pUnit.Create();

                int iDisplayID = m_pClientData.iDisplayID;
                // Display ids below 1 are raised to 1; for example, 0 becomes 1 before the model
                // data is prepared.
                if (iDisplayID < 1)
                {
                    iDisplayID = 1;
                }

                pModelInfo.PrepareLoadAniData(false);
                pModelInfo.PrepareLoadData(iDisplayID);
                pModelInfo.PrepareDataDefAni(iDisplayID);

                m_pUnit.CreateModelDrawData(m_pClientData.iID, 1f);
                m_pUnit.SetPosition(vPos.x, vPos.y, vPos.z);
                m_pUnit.SetRotation(180);
                // Created inactive so that Update plays the appearance animation once
                // SetActiveCount activates it.
                m_pUnit.SetActive(false);
            }
        }

        // The previous screen and shop type are stored only after the model branch, so the model
        // choice above uses the eShopType argument, not the stored field.
        m_pBeforeUI = pBaseUI;
        m_eNowShopType = eShopType;

        for (int i = 0; i < 6; ++i)
        {
            SetShopInfo(m_pBuyButton[i], JCNetworkManager.Instance.m_ShopData[(int)m_eNowShopType].m_ItemData[i]);
        }


        // Unlike Update's prefix text, this key is used as a format string with the remaining
        // time; Update overwrites the label on its next run.
        string str = DataManager.Instance().GetGameText("ShopRemainTime");
        if (str != null)
        {
            m_pRemainTimeLabel.text = string.Format(str, DataManager.Instance().GetRemainTime((JCNetworkManager.Instance.m_ShopData[(int)m_eNowShopType].m_RefreshTime)));
        }

        if (m_pBeforeUI != null)
        {
            m_pBeforeUI.SetActive(false);
        }

        // 코인 Box , 코인 Label 갱신
        Transform[] coinBox = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < coinBox.Length; ++i)
        {
            if (coinBox[i].name == "CoinBox")
            {
                if (eShopType != EShopType.EShopType_Lobby)
                {
                    coinBox[i].gameObject.SetActive(true);
                }
                else
                {
                    coinBox[i].gameObject.SetActive(false);
                }
            }
        }
            
        UILabel[] coinLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < coinLabel.Length; ++i)
        {
            if (coinLabel[i].name == "CoinLabel")
            {
                // The lobby shop has no branch here, so its coin label keeps whatever text it
                // already had.
                if (eShopType == EShopType.EShopType_Arena)
                {
                    coinLabel[i].text = JCNetworkManager.Instance.m_ArenaPoint.ToString();
                }
                else if (eShopType == EShopType.EShopType_Conquest)
                {
                    coinLabel[i].text = JCNetworkManager.Instance.m_ConquestPoint.ToString();
                }
                else if (eShopType == EShopType.EShopType_Raid)
                {
                    coinLabel[i].text = JCNetworkManager.Instance.m_RaidPoint.ToString();
                }
                else if (eShopType == EShopType.EShopType_Guild)
                {
                    coinLabel[i].text = JCNetworkManager.Instance.m_GuildPoint.ToString();
                }
            }
        }

        // Coin Sprite 갱신
        UISprite[] coinSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < coinSprite.Length; ++i)
        {
            if (coinSprite[i].name == "CoinImg")
            {
                if (eShopType == EShopType.EShopType_Arena)
                {
                    coinSprite[i].spriteName = "ArenaCoin";
                }
                else if (eShopType == EShopType.EShopType_Conquest)
                {
                    coinSprite[i].spriteName = "ConquestCoin";
                }
                else if (eShopType == EShopType.EShopType_Raid)
                {
                    coinSprite[i].spriteName = "RaidCoin";
                }
                else if (eShopType == EShopType.EShopType_Guild)
                {
                    coinSprite[i].spriteName = "GuildCoin";
                }
                // Pixel-perfect sizing runs for every "CoinImg" sprite, even the lobby one whose
                // sprite name is not changed.
                coinSprite[i].bMakePixelPerfect = true;
                coinSprite[i].MakePixelPerfect();
            }
        }
            
    }

    /// <summary>
    /// Draws one slot. The tooltip uses upgrade requirement data when the item has it, and the
    /// item's name and description otherwise. Icon, price, name, payment sprite and sold-out state
    /// are then set from the shop entry.
    /// </summary>
    public void SetShopInfo(UIButton pButton, DB_SHOP_ITEM_DATA shopItem)
    {
        int i = 0;

        UITextureInfo tu = null;

        ItemBase sItemBaseData = DataManager.Instance().GetItemData(shopItem.m_ItemTID);

        // 툴팁표시에 전직섬 승급 조각 툴팁이 표시되도록 수정
        ItemUpgradeRequirementData pItemUpgradeData = DataManager.Instance().GetItemUpgradeRequirementData(shopItem.m_ItemTID);
        if (sItemBaseData != null)
        {
            tu = UIManager.Instance().GetUITex(sItemBaseData.GetIconFileName(false, true));
            if (pItemUpgradeData != null)
            {
                SetTip(pButton.gameObject, pItemUpgradeData);
            }
            else
            {
                SetTip(pButton.gameObject, sItemBaseData.GetItemColorName(), sItemBaseData.pItemDescription);
            }
        }

        UILabel[] lbTemp = pButton.GetComponentsInChildren<UILabel>(true);
        // SetIconUI is called even when no item data was found for the TID; in that case the name
        // label is left unchanged.
        SetIconUI(sItemBaseData, pButton.gameObject, 0, 0, 0, shopItem.m_ItemCount);

        for (i = 0; i < lbTemp.Length; ++i)
        {
            if (lbTemp[i].name == "PriceLabel")
            {
                lbTemp[i].text = shopItem.m_PaymentAmount.ToString();
            }
            else if (lbTemp[i].name == "NameLabel" && sItemBaseData != null)
            {
                lbTemp[i].text = sItemBaseData.GetItemColorName();
            }
        }

        UISprite[] spTemp = pButton.GetComponentsInChildren<UISprite>(true);
        for (i = 0; i < spTemp.Length; ++i)
        {
            if (spTemp[i].name == "PaymentImg")
            {
                // Each listed payment TID selects a fixed sprite name. An id not listed keeps the
                // sprite the slot already had, but it is still resized pixel-perfect.
                if (shopItem.m_PaymentTID == 2004)
                {
                    spTemp[i].spriteName = "GoldIcon";
                }
                else if (shopItem.m_PaymentTID == 2005)
                {
                    spTemp[i].spriteName = "GemIcon";
                }
                else if (shopItem.m_PaymentTID == 2009)
                {
                    spTemp[i].spriteName = "ConquestIcon";
                }
                else if (shopItem.m_PaymentTID == 2007)
                {
                    spTemp[i].spriteName = "ArenaIcon";
                }
                else if (shopItem.m_PaymentTID == 2008)
                {
                    spTemp[i].spriteName = "RaidIcon";
                }
                else if (shopItem.m_PaymentTID == 3394)
                {
                    spTemp[i].spriteName = "GuildPointIcon";
                }

                spTemp[i].bMakePixelPerfect = true;
                spTemp[i].MakePixelPerfect();
            }
        }

        Transform[] tTemp = pButton.GetComponentsInChildren<Transform>(true);
        for (i = 0; i < tTemp.Length; ++i)
        {
            if (tTemp[i].name == "SoldOut")
            {
                // m_BuyFlag 1 marks a bought slot: the sold-out mark is shown and the payment
                // widget hidden; any other value does the reverse.
                if (shopItem.m_BuyFlag == 1)
                    tTemp[i].gameObject.SetActive(true);
                else
                    tTemp[i].gameObject.SetActive(false);
            }
            else if (tTemp[i].name == "Payment")
            {
                if (shopItem.m_BuyFlag == 1)
                    tTemp[i].gameObject.SetActive(false);
                else
                    tTemp[i].gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Only records the request; the character screen opens from Update after the close countdown
    /// ends.
    /// </summary>
    public void SetCharInfoMode(int iTID)
    {
        m_bCharInfoMode = true;
        m_iCharInfoTID = iTID;
    }

    /// <summary>
    /// True if the player holds a positive count of any one of the three listed item ids.
    /// </summary>
    public bool IsGoldBar()
    {
        if (JCNetworkManager.Instance.GetItemCount(20175) > 0)
            return true;
        if (JCNetworkManager.Instance.GetItemCount(20176) > 0)
            return true;
        if (JCNetworkManager.Instance.GetItemCount(20177) > 0)
            return true;    
    
        return false;
    }

    public void SetRefreshButton(bool bEnabled)
    {
        SetEnabled(m_pButtonRefresh, bEnabled);
    }

    /// <summary>
    /// Redraws with the stored shop type and previous screen, the same as the RefreshShop overload
    /// without arguments.
    /// </summary>
    public void RefreshItemInfo()
    {
        RefreshShop();
    }
}
