/*
 * Runs a Unity popup where the player pays to recharge or reset a game resource (energy, gold,
 * arena and raid entries, skill points, boss stage attempts, explore, mine and world arena points)
 * or to refresh a shop list. A caller picks the purchase kind through RefreshPurchase, or through
 * SetRefreshInfo for a shop refresh. SettingPurchaseRefresh maps that kind to a user action, looks
 * up its price and texts, and RefreshPurchase then shows one panel and fills labels, buttons and
 * the currency icon by searching the parent object's children by name. OnClick checks funds on the
 * OK button and sends the matching network request, and the On... callbacks handle the server
 * result, refresh or close the popup and notify other UIs. Update animates the gold recharge
 * result label once OnBuyItem gives it text.
 */
using UnityEngine;


public class PurchaseUI : UIBase
{
    /// <summary>
    /// Purchase kind last passed to RefreshPurchase; Refresh replays it, and OnClick and the server
    /// callbacks branch on it.
    /// </summary>
    PurchaseUIType m_ePurchaseType;
    /// <summary>
    /// Mode set by SettingPurchaseRefresh: E_REFRESH for a shop list refresh and E_CHAGE for every
    /// other recognized kind. E_INIT remains only until the first successful setup; in that mode
    /// the price box stays hidden and the OK label is left unchanged.
    /// </summary>
    BOSSATTACKType m_eBossAttackType = BOSSATTACKType.E_INIT;
    /// <summary>
    /// Currency type and final amount cached by RefreshPurchase from m_price, so OnClick can
    /// compare them with the player's balance without another price lookup.
    /// </summary>
    protected int m_PayType;
    protected int m_Payment;
    /// <summary>
    /// Picks the OneButton group (true) or the TwoButtons group (false) at the end of
    /// RefreshPurchase; while true, OnClick treats OK like Cancel and only closes.
    /// </summary>
    protected bool m_bOneButton = false;
    protected int m_nPurchaseGemUI_AddPage;
    /// <summary>
    /// Raid context for the raid kinds: RAIDPOINT setup closes the popup when it is null, and the
    /// raid requests in OnClick read the raid id from it.
    /// </summary>
    protected JCRaid m_pRaid = null;
    /// <summary>
    /// Price (currency type and amount) of the current purchase. SetRefreshInfo fills it directly
    /// for shop refreshes; for all other kinds SettingPurchaseRefresh replaces it from the price
    /// table.
    /// </summary>
    PriceData m_price = new PriceData();
    /// <summary>
    /// Result label for gold recharge feedback, captured on the first refresh that finds a label
    /// named ResultLabel and kept afterwards. Its scale at capture is the base for the pulse in
    /// Update.
    /// </summary>
    protected UILabel m_pGoldResult_ResultLabel=null;
    protected Vector3 m_pGoldResult_ResultLabel_Size;
    /// <summary>
    /// Phase of the result label animation in Update: 0 pulses and fades in, 1 holds, 2 fades out.
    /// The time field counts seconds within phases 0 and 1.
    /// </summary>
    protected int m_iGoldResultLabelState = 0;
    protected float m_fGoldResultLabelTime=0.0f;
    /// <summary>
    /// Base setup runs first. The raid reference is cleared only when the UI has a parent object,
    /// so a new popup has no raid until SetRaidData is called.
    /// </summary>
    public override void Create()
    {
        base.Create();

        if (m_pParent == null)
            return;

        m_pRaid = null;
    }
    /// <summary>
    /// Closes by asking the UI manager to remove the UI registered as "PurchaseUI", and always
    /// reports success.
    /// </summary>
    public override bool CloseUI()
    {
        UIManager.Instance().RemoveUI("PurchaseUI");
        return true;
    }
    /// <summary>
    /// Reruns the whole setup for the current kind, so recharge counts and prices are fetched
    /// again; success callbacks use this to show the next price.
    /// </summary>
    public void Refresh()
    {
        RefreshPurchase(m_ePurchaseType);
    }

    public void SetRaidData(JCRaid pRaid)
    {
        m_pRaid = pRaid;
    }
    /// <summary>
    /// Entry point for a shop refresh. The price must be stored before RefreshPurchase runs,
    /// because the SHOPREFRESH branch of SettingPurchaseRefresh returns without a price lookup and
    /// keeps this one.
    /// </summary>
    public void SetRefreshInfo(int iPay, int iPayType)
    {
        m_price.m_Type = iPayType;
        m_price.m_Amount = iPay;
        RefreshPurchase(PurchaseUIType.SHOPREFRESH);
    }
    /// <summary>
    /// Resolves a purchase kind into its price, mode and title and info texts. It returns false for
    /// kinds missing from the table, and for RAIDPOINT without a raid after closing the popup;
    /// either case makes RefreshPurchase stop before touching any widget. The now and next data
    /// stay null and the percent stays 0 on every path, so callers get the full table price.
    /// </summary>
    public bool SettingPurchaseRefresh(PurchaseUIType eType, out PurchaseUI_OutData pNowOutData, out PurchaseUI_OutData pNextOutData, out int iCount, out int iPer, out string strText, out string strInfo)
    {
        pNowOutData = null;
        pNextOutData = null;
        strText = string.Empty;
        strInfo = string.Empty;
        iCount = 0;
        iPer = 0;

        // Flat table of pairs: entry 2i is a purchase kind and entry 2i+1 is the user action whose
        // price applies. VSDELAYRESET and VSPOINT share the arena recharge action, and SHOPREFRESH
        // maps to None because its price comes from SetRefreshInfo.
        int[] charge = new int[]
        {
            (int)PurchaseUIType.RAIDDELAYRESET,(int)EUserActionType.EUserActionType_DelayReset,
            (int)PurchaseUIType.VSDELAYRESET,(int)EUserActionType.EUserActionType_ArenaPointRecharge,
            (int)PurchaseUIType.RAIDPOINT,(int)EUserActionType.EUserActionType_RaidRecharge,
            (int)PurchaseUIType.VSPOINT,(int)EUserActionType.EUserActionType_ArenaPointRecharge,
            (int)PurchaseUIType.SKILLREFRESH,(int)EUserActionType.EUserActionType_SkillpointRecharge,
            (int)PurchaseUIType.BOSSATTACK,(int)EUserActionType.EUserActionType_BossChallenge,
            (int)PurchaseUIType.GAMEPOINT,(int)EUserActionType.EUserActionType_GamePointRecharge,
            (int)PurchaseUIType.ENERGY,(int)EUserActionType.EUserActionType_EnergyRecharge,
            (int)PurchaseUIType.EXPLOREPOINT,(int)EUserActionType.EUserActionType_RechargeExplorePoint,
            (int)PurchaseUIType.SHOPREFRESH,(int)EUserActionType.EUserActionType_None,
            (int)PurchaseUIType.MINEPOINT,(int)EUserActionType.EUserActionType_MineRecharge,
            (int)PurchaseUIType.WORLDARENAPOINT,(int)EUserActionType.EUserActionType_WorldArenaRecharge,
        };

        bool bCharge = false;
        EUserActionType eCharge = EUserActionType.EUserActionType_None;

        // Linear scan over the pairs in which the first match wins. For example, GAMEPOINT is pair
        // 6, so eCharge becomes the game point recharge action.
        for (int i = 0; i < charge.Length / 2; i++)
        {
            if (charge[i * 2] == (int)eType)
            {
                eCharge = (EUserActionType)charge[(i * 2) + 1];
                bCharge = true;
                break;
            }
        }

        // Unknown kinds leave with only the cleared outputs; m_price and the mode keep their
        // previous values.
        if (bCharge == false)
            return false;

        // A shop refresh ends here with an empty title and the refresh info text, and m_price
        // stays as SetRefreshInfo set it.
        if (eType == PurchaseUIType.SHOPREFRESH)
        {
            strText = string.Empty;
            strInfo = DataManager.Instance().GetGameText("PurchaseUI_ItemLish_Reflush");
            m_eBossAttackType = BOSSATTACKType.E_REFRESH;
            return true;
        }

        // Checked before the count switch, because the RAIDPOINT case reads the raid's recharge
        // count.
        if (eType == PurchaseUIType.RAIDPOINT && m_pRaid == null)
        {
            CloseUI();
            return false;
        }
        // Gathers how many times the player has already recharged this resource, which is passed
        // with the action to the price lookup. Delay resets, arena kinds and mine points use a
        // count of 0.
        switch (eType)
        {
            case PurchaseUIType.RAIDDELAYRESET:
                break;
            case PurchaseUIType.RAIDPOINT:
                iCount = m_pRaid.m_RaidRechargeCount;
                break;
            case PurchaseUIType.VSDELAYRESET:

                break;
            case PurchaseUIType.VSPOINT:

                break;
            case PurchaseUIType.SKILLREFRESH:
                iCount = JCNetworkManager.Instance.GetSkillPointRechargeCount();
                break;
            case PurchaseUIType.BOSSATTACK:
                // Counts resets of the currently selected stage, looked up through that stage's
                // info entry.
                StageInfo pStageInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
                iCount = JCNetworkManager.Instance.GetBossStageResetCount(pStageInfo.m_Index);
                break;
            case PurchaseUIType.GAMEPOINT:
                // The stored game point recharge count is multiplied by four before the price
                // lookup; for example, a count of 2 looks up the price for 8.
                iCount = JCNetworkManager.Instance.m_GamePointRechargeCount * 4;
                break;
            case PurchaseUIType.ENERGY:
                iCount = JCNetworkManager.Instance.m_EnergyRechargeCount;
                break;
            case PurchaseUIType.EXPLOREPOINT:
                // When explore or world arena data is missing, the count falls back to 0.
                if ( JCNetworkManager.Instance.m_pExploreMyData != null )
                {
                    iCount = JCNetworkManager.Instance.m_pExploreMyData.m_ExplorePointRechargeCount;
                }
                else
                {
                    iCount = 0;
                }
                break;
            case PurchaseUIType.MINEPOINT:
                iCount = 0;
                break;
            case PurchaseUIType.WORLDARENAPOINT:
                if( JCNetworkManager.Instance.m_pWorldArenaInfo != null )
                {
                    iCount = JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoinRechargeCount;
                }
                else
                {
                    iCount = 0;
                }
                break;
        }

        // Replaces the stored price with the table price for this action and count.
        m_price = DataManager.Instance().GetUserActionPrice(eCharge, iCount);

        // Every recognized kind other than SHOPREFRESH ends in charge mode.
        m_eBossAttackType = BOSSATTACKType.E_CHAGE;
        #region 제목. 설명 받기.
        string strTemp = string.Empty;
        // Title and info texts come from the game text table by key. RAIDPOINT, VSPOINT and
        // VSDELAYRESET share one title key, and both arena kinds share one info key.
        switch (eType)
        {
            case PurchaseUIType.RAIDDELAYRESET:
                strText = DataManager.Instance().GetGameText("PurchaseUI_DelayTimeInit");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_RaidDelayInit");
                break;
            case PurchaseUIType.VSDELAYRESET:
                strText = DataManager.Instance().GetGameText("PurchaseUI_EnterBuy");//"입장권충전";
                strInfo = DataManager.Instance().GetGameText("PopupUI_ArenaCoolTime");                
                break;
            case PurchaseUIType.RAIDPOINT:
                strText = DataManager.Instance().GetGameText("PurchaseUI_EnterBuy");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_RaidEntryBuy");
                break;
            case PurchaseUIType.VSPOINT:
                strText = DataManager.Instance().GetGameText("PurchaseUI_EnterBuy");//"입장권충전";
                strInfo = DataManager.Instance().GetGameText("PopupUI_ArenaCoolTime");
                break;
            case PurchaseUIType.SKILLREFRESH:
                strText = DataManager.Instance().GetGameText("PurchaseUI_SkillPointChage");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_SkillPointMaxChage");
                break;
            case PurchaseUIType.BOSSATTACK:
                strText = DataManager.Instance().GetGameText("PurchaseUI_TicketBuy");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_BossStageEntryBuy");
                break;
            case PurchaseUIType.GAMEPOINT:          
                strText = DataManager.Instance().GetGameText("PurchaseUI_GamePointChage");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_CashUseGamePoint");
                break;
            case PurchaseUIType.ENERGY:
                strText = DataManager.Instance().GetGameText("PurchaseUI_EnergyChage");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_CashPointUseEnergyChage");
                break;
            case PurchaseUIType.EXPLOREPOINT:
                strText = DataManager.Instance().GetGameText("PurchaseUI_CompassChage");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_CashPointUseCompassChage");
                break;
            case PurchaseUIType.MINEPOINT:
                strText = DataManager.Instance().GetGameText("PurchaseUI_pickaxChage");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_CashPointUsepickaxChage");
                break;
            case PurchaseUIType.WORLDARENAPOINT:
                strText = DataManager.Instance().GetGameText("PurchaseUI_WarofhonorpointChage");
                strInfo = DataManager.Instance().GetGameText("PurchaseUI_CashUseWarofhonorpoint");
                break;
        }
        #endregion
        return true;
    }

    /// <summary>
    /// Shows one of seven known panels under the parent, searching inactive children too: the child
    /// whose name equals pPanelName is activated and the other six are deactivated, while children
    /// with other names are left alone. It returns the matching transform, or null when the name is
    /// not among the seven, in which case all seven are hidden.
    /// </summary>
    public Transform OpenPanel(string pPanelName)
    {
        Transform[] Test = m_pParent.GetComponentsInChildren<Transform>(true);
        Transform pFindTransform = null;
        for (int i = 0; i < Test.Length; i++)
        {
            switch (Test[i].name)
            {                
                case "PlayCoin":
                case "ExploreCoin":
                case "Gold":
                case "Purchase":
                case "Purchase2":
                case "GoldDungeonCoin":
                case "HonorArenaCoin":
                    if (Test[i].name == pPanelName)
                    {
                        Test[i].gameObject.SetActive(true);
                        pFindTransform = Test[i];
                    }
                    else
                    {
                        Test[i].gameObject.SetActive(false);
                    }
                    break;
            }
        }

        return pFindTransform;
    }
    /// <summary>
    /// Main setup: resolves data through SettingPurchaseRefresh, computes the payment, picks a
    /// panel, then walks the parent's children to fill labels, icons and button groups. For raid
    /// kinds it must run after SetRaidData, and for shop refreshes after m_price has been set.
    /// </summary>
    public void RefreshPurchase(PurchaseUIType eType)
    {
        int iCount;
        int iPer;
        string strText = string.Empty;
        string strInfo = string.Empty;
        PurchaseUI_OutData p_Now = null;
        PurchaseUI_OutData p_Next = null;

        m_bOneButton = false;
        m_ePurchaseType = eType;

        // On false the widgets keep whatever the previous refresh showed; for RAIDPOINT without a
        // raid the popup is already closing.
        if (SettingPurchaseRefresh(eType, out p_Now, out p_Next, out iCount, out iPer, out strText, out strInfo) == false)
            return;

        m_PayType = m_price.m_Type;
        // The payment is the price less a discount of iPer, rounded down to a multiple of 10 and
        // read in ten-thousandths. Example: amount 200 with iPer 1557 uses 1550, giving 200 -
        // 200*1550/10000 = 169. With iPer 0, as SettingPurchaseRefresh returns, the payment equals
        // the amount.
        m_Payment = (int)(m_price.m_Amount - (m_price.m_Amount * ((iPer / 10) * 10) / 10000.0f));

        Transform[] Test = m_pParent.GetComponentsInChildren<Transform>(true);
        Transform pFoundTransform = null;
        #region PlayPanel Activate Setting
        // Five charge kinds have their own coin panel, and the remaining charge kinds use
        // Purchase2. A shop refresh lands in the innermost branch, where a null p_Next also
        // selects Purchase2.
        if (m_eBossAttackType == BOSSATTACKType.E_CHAGE && m_ePurchaseType == PurchaseUIType.ENERGY)
        {
            pFoundTransform = this.OpenPanel("PlayCoin");
        }
        else if (m_eBossAttackType == BOSSATTACKType.E_CHAGE && m_ePurchaseType == PurchaseUIType.WORLDARENAPOINT)
        {
            pFoundTransform = this.OpenPanel("HonorArenaCoin");
        }
        else if (m_eBossAttackType == BOSSATTACKType.E_CHAGE && m_ePurchaseType == PurchaseUIType.MINEPOINT)
        {
            pFoundTransform = this.OpenPanel("GoldDungeonCoin");
        }
        else if (m_eBossAttackType == BOSSATTACKType.E_CHAGE && m_ePurchaseType == PurchaseUIType.EXPLOREPOINT)
        {
            pFoundTransform = OpenPanel("ExploreCoin");
        }
        else if (m_eBossAttackType == BOSSATTACKType.E_CHAGE && m_ePurchaseType == PurchaseUIType.GAMEPOINT)
        {
            pFoundTransform = OpenPanel("Gold");
        }
        else
        {
            if (m_eBossAttackType == BOSSATTACKType.E_CHAGE && (m_ePurchaseType == PurchaseUIType.SKILLREFRESH || m_ePurchaseType == PurchaseUIType.BOSSATTACK || m_ePurchaseType == PurchaseUIType.VSPOINT || m_ePurchaseType == PurchaseUIType.RAIDPOINT || m_ePurchaseType == PurchaseUIType.RAIDDELAYRESET || m_ePurchaseType == PurchaseUIType.VSDELAYRESET))
            {
                pFoundTransform = this.OpenPanel("Purchase2");
            }
            else
            {
                if (p_Next == null)
                {
                    pFoundTransform = this.OpenPanel("Purchase2");
                }
                else if (m_eBossAttackType == BOSSATTACKType.E_INIT)
                {
                    pFoundTransform = this.OpenPanel("Purchase2");
                }
            }
        }
        // Every refresh puts the result label animation back to phase 0; the timer is not reset
        // here.
        m_iGoldResultLabelState = 0;
        #endregion
        // Second scan, again including inactive children, taken after the panel switch. Container
        // names are matched first, and any other transform is then tried as a label.
        Transform[] Test2 = m_pParent.GetComponentsInChildren<Transform>(true);
        Transform pPurchaseChance = null;
        Transform pPurchasePrice = null;

        for (int i = 0; i < Test2.Length; i++)
        {
            #region Test2
            switch (Test2[i].name)
            {
                // The price box is hidden only in E_INIT mode, which a successful setup has
                // already replaced.
                case "PriceBox":
                    {
                        if (m_eBossAttackType == BOSSATTACKType.E_INIT)
                        {
                            Test2[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            Test2[i].gameObject.SetActive(true);
                        }
                    }
                    break;

                // Remembers the two-button group for the final toggle and relabels its OK button:
                // the confirm text for skill refresh, boss attack, shop refresh and world arena
                // point, and the buy text for the rest. The continue keeps the container from
                // being handled as a label below.
                case "TwoButtons":
                    {
                        pPurchaseChance = Test2[i];
                        UILabel[] pUI = Test2[i].GetComponentsInChildren<UILabel>(true);
                        for (int idx = 0; idx < pUI.Length; ++idx)
                        {
                            if (pUI[idx].transform.parent.name == "OKButton")
                            {
                                if (pUI[idx].name == "Label")
                                {
                                    if (m_eBossAttackType != BOSSATTACKType.E_INIT)
                                    {
                                        switch (m_ePurchaseType)
                                        {
                                            case PurchaseUIType.SKILLREFRESH:
                                            case PurchaseUIType.BOSSATTACK:
                                            case PurchaseUIType.SHOPREFRESH:
                                            case PurchaseUIType.WORLDARENAPOINT:
                                                pUI[idx].text = DataManager.Instance().GetGameText("PurchaseUI_OKButtonName");//"확인";
                                                break;
                                            default: 
                                                pUI[idx].text = DataManager.Instance().GetGameText("PurchaseUI_BuyButtonName");
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    continue;

                // Remembers the one-button group for the final toggle and always gives its OK
                // button the confirm text.
                case "OneButton":
                    {
                        UILabel[] pUI = Test2[i].GetComponentsInChildren<UILabel>(true);
                        for (int idx = 0; idx < pUI.Length; ++idx)
                        {
                            if (pUI[idx].transform.parent.name == "OKButton")
                            {
                                if (pUI[idx].name == "Label")
                                    pUI[idx].text = DataManager.Instance().GetGameText("PurchaseUI_OKButtonName");
                            }
                        }
                        pPurchasePrice = Test2[i];
                    }
                    continue;
            }
            #endregion

            // Objects with a sprite are skipped, so only label objects continue; the benefit and
            // next VIP labels are left as they are.
            UISprite img = Test2[i].GetComponent<UISprite>();
            if (img != null)
                continue;

            UILabel text = Test2[i].GetComponent<UILabel>();

            if (text == null)
                continue;

            if (text.name == "BenefitLabel")
                continue;
			
			if( text.name == "NextVIPLabel" )
				continue;

            // The coin panel amount label gets a fixed number per kind: 100 for ENERGY, 1 for
            // MINEPOINT, 30 for EXPLOREPOINT and 5 for WORLDARENAPOINT. Other kinds leave it
            // unchanged.
            if (text.name == "PlayCoinLabel")
            {
                if (m_ePurchaseType == PurchaseUIType.ENERGY)
                {
                    text.text = 100.ToString();
                }
                else if ( m_ePurchaseType == PurchaseUIType.MINEPOINT  )
                {
                    text.text = 1.ToString();//"광산티켓 구매";
                }
                else if ( m_ePurchaseType == PurchaseUIType.EXPLOREPOINT  )
                {
                    text.text = 30.ToString();//"나침반 구매";
                }
                else if (m_ePurchaseType == PurchaseUIType.WORLDARENAPOINT)
                {
                    text.text = 5.ToString();
                }
            }
            else if (text.name == "GoldLabel")
            {
                // For a gold recharge, each tier label shows 30000 times the multiplier of the
                // gold recharge entry at indexes 0 to 3, and a missing or null entry leaves its
                // label as is. Example: a multiplier of 3 in entry 1 shows 90000 on GoldLucky.
                if (m_ePurchaseType == PurchaseUIType.GAMEPOINT && text.transform.parent != null)
                {
                    switch (text.transform.parent.name)
                    {
                        case "GoldNomal":
                            if (DataManager.Instance().m_lstGoldRechageData.Count > 0 && DataManager.Instance().m_lstGoldRechageData[0] != null)
                                text.text = string.Format("{0}", (30000 * DataManager.Instance().m_lstGoldRechageData[0].m_iMulti));
                            break;
                        case "GoldLucky":
                            if (DataManager.Instance().m_lstGoldRechageData.Count > 1 && DataManager.Instance().m_lstGoldRechageData[1] != null)
                                text.text = string.Format("{0}", (30000 * DataManager.Instance().m_lstGoldRechageData[1].m_iMulti));
                            break;
                        case "GoldBigLucky":
                            if (DataManager.Instance().m_lstGoldRechageData.Count > 2 && DataManager.Instance().m_lstGoldRechageData[2] != null)
                                text.text = string.Format("{0}", (30000 * DataManager.Instance().m_lstGoldRechageData[2].m_iMulti));
                            break;
                        case "GoldHugeLucky":
                            if (DataManager.Instance().m_lstGoldRechageData.Count > 3 && DataManager.Instance().m_lstGoldRechageData[3] != null)
                                text.text = string.Format("{0}", (30000 * DataManager.Instance().m_lstGoldRechageData[3].m_iMulti));
                            break;
                    }
                }
            }
            else if (text.name == "GemLabel")
            {
                // Both the gem and price labels show the computed payment, not the raw table
                // amount.
                text.text = string.Empty + m_Payment;
            }
            else if (text.name == "PriceLabel")
            {
                text.text = string.Empty + m_Payment;
            }
            else if (text.name == "InfoLabel")
            {
                text.text = strInfo;
            }
            else if (text.name == "TitleLabel")
            {
                text.text = strText;
            }
            else if (text.name == "ResultLabel" && m_pGoldResult_ResultLabel == null)
            {
                this.m_pGoldResult_ResultLabel = text;
                this.m_pGoldResult_ResultLabel_Size = this.m_pGoldResult_ResultLabel.transform.localScale;
                this.m_pGoldResult_ResultLabel.text = string.Empty;
                this.m_pGoldResult_ResultLabel.alpha = 0.0f;
            }
        }
        #region purchase icon
        // Sets every PaymentImg or GemSprite to the icon for the price's currency type. A type not
        // in the chain keeps the current sprite name, and each matched sprite is then resized to
        // its pixel size.
        UISprite[] Test3 = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < Test3.Length; i++)
        {
            if (Test3[i].name == "PaymentImg" || Test3[i].name == "GemSprite")
            {
                if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_GOLD_TICKET)
                {
                    Test3[i].spriteName = "GoldIcon";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET)
                {
                    Test3[i].spriteName = "GemIcon";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_CONQUEST_TICKET)
                {
                    Test3[i].spriteName = "ConquestIcon";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_ARENA_TICKET)
                {
                    Test3[i].spriteName = "ArenaIcon";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_RAID_TICKET)
                {
                    Test3[i].spriteName = "RaidIcon";
                    
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_GUILD_POINT)
                {
                    Test3[i].spriteName = "icon_guild";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_RENEW_RENEW_RESET)
                {
                    Test3[i].spriteName = "TicketIcon_ShopListRenew";//"새로고침권 "
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_RENEW_RAID_RESET)
                {
                    Test3[i].spriteName = "RaidTimeRenew";//"공략타임새로고침권 "
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_RAID_ADD_ENTER_TIME)
                {
                    Test3[i].spriteName = "TicketIcon_RaidAdd";//"공략충전권"
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_G_CREATING)
                {
                    Test3[i].spriteName = "Scroll_GuildCreat";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_G_CHANGE_NAME)
                {
                    Test3[i].spriteName = "Scroll_GuildNameChange";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_STAT_RESET)
                {
                    Test3[i].spriteName = "TicketIcon_MagicCarveCancle";//"마각각인취소 ";               
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_STAGE_RESEt)
                {
                    Test3[i].spriteName = "TicketIcon_BossStageAdd";//"보스스테이지추가"; 
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_ARENA_RESET)
                {
                    Test3[i].spriteName = "TicketIcon_ArenaAdd";//"아레나충전권 ";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_MINE_RESET)
                {
                    Test3[i].spriteName = "TicketIcon_GoldDungeonCharge";//"황금던전충전권 ";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_CONSUME_PVP_POINT_WORLDARENA)
                {
                    Test3[i].spriteName = "TicketIcon_CombinearenaAdd";//"합격시험장충전권";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_EXPLORE_STAMINA_RECHARGE)
                {
                    Test3[i].spriteName = "TicketIcon_ExplorePurchase";//"나침반 구매권 ";
                }
                else if (m_price.m_Type == (int)ITEMCATEGORY.ITEM_RESET_RENEW_SKILL_POINT_ADD)
                {
                    Test3[i].spriteName = "TicketIcon_SkillPointCharge";//"스킬포인트충전권";
                }
                Test3[i].bMakePixelPerfect = true;
                Test3[i].MakePixelPerfect();
            }
        }
        #endregion
        // Shows exactly one of the two button groups found by name in the scan above.
        if (m_bOneButton)
        {
            pPurchasePrice.gameObject.SetActive(true);
            pPurchaseChance.gameObject.SetActive(false);
        }
        else
        {
            pPurchasePrice.gameObject.SetActive(false);
            pPurchaseChance.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Animates the gold recharge result while the captured label has text. Phase 0 lasts 0.12 s:
    /// scale is base plus base/1.5 times sin(pi*t/0.12), peaking near 1.67 times base at 0.06 s and
    /// returning to base at 0.12 s, while alpha reaches 1 after about 0.07 s. Phase 1 holds for 1.1
    /// s, and phase 2 fades out over about 0.1 s and then clears the text. Always returns true.
    /// </summary>
    public override bool Update()
    {
        if (m_pGoldResult_ResultLabel != null && !string.IsNullOrEmpty(m_pGoldResult_ResultLabel.text))
        {
            switch (m_iGoldResultLabelState)
            {
                case 0:
                    m_pGoldResult_ResultLabel.transform.localScale = new Vector3(this.m_pGoldResult_ResultLabel_Size.x + (m_pGoldResult_ResultLabel_Size.x / 1.5f) * Mathf.Sin(Mathf.PI * this.m_fGoldResultLabelTime / 0.12f), this.m_pGoldResult_ResultLabel_Size.y + (m_pGoldResult_ResultLabel_Size.y / 1.5f) * Mathf.Sin(Mathf.PI * this.m_fGoldResultLabelTime / 0.12f), 1);
                    m_fGoldResultLabelTime += Time.deltaTime;
                    m_pGoldResult_ResultLabel.alpha += Time.deltaTime / 0.07f;
                    if( m_pGoldResult_ResultLabel.alpha >= 1.0f )
                    {
                        m_pGoldResult_ResultLabel.alpha = 1.0f;
                    }
                    if (m_fGoldResultLabelTime >= 0.12f)
                    {
                        // Snaps back to the exact base scale, because the last frame of phase 0
                        // can overshoot 0.12 s.
                        m_pGoldResult_ResultLabel.transform.localScale = this.m_pGoldResult_ResultLabel_Size;
                        m_fGoldResultLabelTime = 0.0f;
                        m_iGoldResultLabelState++;
                    }
                    break;
                case 1:
                    m_fGoldResultLabelTime += Time.deltaTime;
                    if (m_fGoldResultLabelTime >= 1.1f)
                    {
                        m_fGoldResultLabelTime = 0.0f;
                        m_iGoldResultLabelState++;
                    }
                    break;
                case 2:
                    m_pGoldResult_ResultLabel.alpha -= Time.deltaTime / 0.1f;
                    if (m_pGoldResult_ResultLabel.alpha <= 0.0f)
                    {
                        m_fGoldResultLabelTime = 0.0f;
                        m_iGoldResultLabelState = 0;
                        // Clearing the text stops the animation until new text arrives, and phase
                        // 0 is ready for the next result.
                        m_pGoldResult_ResultLabel.text = null;
                    }
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Close, Cancel and, in one-button mode, OK only close the popup. In two-button mode OK acts
    /// by mode: E_REFRESH checks the balance and asks an open shop to refresh, E_INIT does nothing,
    /// and E_CHAGE checks funds where it can before sending the kind's recharge request with the
    /// callback that handles its result. Clicks on any other object are ignored.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;
        if (gs.name == "PopupCloseButton" || gs.name == "CancelButton" || gs.name == "OKButton")
        {
            if (!m_bOneButton && gs.name == "OKButton")
            {
                switch (m_eBossAttackType)
                {
                    case BOSSATTACKType.E_REFRESH:
                        // A gem or gold shortage opens the not-enough-money popup for that
                        // currency and leaves this popup open; other currency types skip the
                        // client-side check.
                        if (m_PayType == (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET)
                        {
                            if (GameMoney.Instance().CashPoint < m_Payment)
                            {
                                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET, 0, string.Empty); //"젬이 부족합니다.\n충전하시겠습니까?",   
                                return;
                            }
                        }
                        else if (m_PayType == (int)ITEMCATEGORY.ITEM_GOLD_TICKET)
                        {
                            if (GameMoney.Instance().GamePoint < m_Payment)
                            {
                                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_GOLD_TICKET, 0, string.Empty);
                                return;
                            }
                        }
                        {
                            // Finds the first open shop UI in a fixed order: general, arena, raid,
                            // conquest, then guild. The assignments compile only because each of
                            // those types converts to ShopUI. If no shop is open, nothing is sent.
                            ShopUI pChallengeShop = UIManager.Instance().GetUI("ShopUI") as ShopUI;
                            if (pChallengeShop == null)
                                pChallengeShop = UIManager.Instance().GetUI("ArenaShopUI") as ArenaShopUI;
                            if (pChallengeShop == null)
                                pChallengeShop = UIManager.Instance().GetUI("RaidShopUI") as RaidShopUI;
                            if (pChallengeShop == null)
                                pChallengeShop = UIManager.Instance().GetUI("ConquestShopUI") as ConquestShopUI;
                            if (pChallengeShop == null)
                                pChallengeShop = UIManager.Instance().GetUI("GuildShopUI") as GuildShopUI;

                            if (pChallengeShop != null)
                            {
                                pChallengeShop.SendRefresh();
                            }
                        }

                        break;
                    case BOSSATTACKType.E_INIT:
                        {

                        }
                        break;
                    case BOSSATTACKType.E_CHAGE:
                        {
                            // Only gem prices are checked locally here. The break leaves the whole
                            // mode switch, so no request is sent; other failures come back through
                            // the callbacks' error codes.
                            if (m_PayType == (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET)
                            {
                                if (m_Payment > GameMoney.Instance().CashPoint)
                                {
                                    UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET, 0, string.Empty); //"젬이 부족합니다.\n충전하시겠습니까?",   
                                    break;
                                }
                            }                                                      

                            switch (m_ePurchaseType)
                            {
                                case PurchaseUIType.GAMEPOINT:
                                    JCNetworkManager.Instance.SendGamePointRechargeReq(new JCCallbackFunc(OnBuyItem));
                                    break;
                                case PurchaseUIType.ENERGY:
                                    JCNetworkManager.Instance.SendEnergyRechargeReq(new JCCallbackFunc(OnBuyItem));
                                    break;
                                // Mine recharge compares the player's mine reset item count with a
                                // fresh table price for count 0, not with m_Payment. On a shortage
                                // the popup closes before the money popup opens.
                                case PurchaseUIType.MINEPOINT:
                                    {
                                        PriceData pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_MineRecharge, 0);
                                        if (JCNetworkManager.Instance.GetItemCount((int)ITEMCATEGORY.ITEM_MINE_RESET) < pPriceData.m_Amount)
                                        {
                                            CloseUI();
                                            UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, pPriceData.m_Type, 0, string.Empty);
                                        }
                                        else
                                        {
                                            JCNetworkManager.Instance.SendMineRechargeReq( new JCCallbackFunc(OnBuyItem));
                                        }                                        
                                    }
                                    break;
                                // Skill point, stage reset and arena requests each have their own
                                // callback. Both arena kinds send the same request and differ only
                                // in the callback.
                                case PurchaseUIType.SKILLREFRESH:
                                    JCNetworkManager.Instance.SendSkillPointRechargeReq( new JCCallbackFunc(OnBuySkillPoint));
                                    break;
                                case PurchaseUIType.BOSSATTACK:
                                    JCNetworkManager.Instance.SendStageResetReq(new JCCallbackFunc(OnStageReset));
                                    break;
                                case PurchaseUIType.VSDELAYRESET:
                                    JCNetworkManager.Instance.SendArenaPointRechargeReq( new JCCallbackFunc(OnRefreshTime));
                                    break;
                                case PurchaseUIType.VSPOINT:
                                    JCNetworkManager.Instance.SendArenaPointRechargeReq(new JCCallbackFunc(OnRefreshCount));
                                    break;
                                // Both raid requests pass the raid id held by m_pRaid.
                                case PurchaseUIType.RAIDDELAYRESET:
                                    JCNetworkManager.Instance.SendRaidTimeResetReq(new JCCallbackFunc(OnRefreshTime), m_pRaid.pData.m_RaidTID);
                                    break;
                                case PurchaseUIType.RAIDPOINT:
                                    JCNetworkManager.Instance.SendRaidRechargeReq(new JCCallbackFunc(OnRefreshCount), m_pRaid.pData.m_RaidTID);
                                    break;
                                case PurchaseUIType.EXPLOREPOINT:
                                {
                                    // Explore and world arena recharges compare their own item
                                    // counts with the computed payment before sending.
                                    if( JCNetworkManager.Instance.GetItemCount( (int)ITEMCATEGORY.ITEM_EXPLORE_STAMINA_RECHARGE ) < m_Payment )
                                    {
                                        CloseUI();
                                        UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_EXPLORE_STAMINA_RECHARGE, 0, string.Empty);
                                    }
                                    else
                                    {
                                        JCNetworkManager.Instance.SendRechargeExplorePointReq(new JCCallbackFunc(OnBuyItem));
                                    }
                                }
                                    break;
                                case PurchaseUIType.WORLDARENAPOINT:
                                    {
                                        if (JCNetworkManager.Instance.GetItemCount((int)ITEMCATEGORY.ITEM_CONSUME_PVP_POINT_WORLDARENA) < m_Payment)
                                        {
                                            CloseUI();
                                            UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_CONSUME_PVP_POINT_WORLDARENA, 0, string.Empty);
                                        }
                                        else
                                        {
                                            JCNetworkManager.Instance.SendWorldArenaRechargeReq(new JCCallbackFunc(OnBuyItem));
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            else
            {
                // Reached for the close and cancel buttons, and for OK in one-button mode.
                CloseUI();
            }
        }
    }

    /// <summary>
    /// Callback for gold, energy, mine, explore and world arena recharges. Error 201 shows the gem
    /// shortage popup and closes; any other error returns silently. On success the popup stays open
    /// and refreshes so the next price shows.
    /// </summary>
    public void OnBuyItem(short sError)
    {
        if (sError != (short)ENetResult.Success)
        {
            if( sError == 201 )
            {
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET, 0, string.Empty); //"젬이 부족합니다.\n충전하시겠습니까?",  
                CloseUI();
            }
            return;
        }
        UI2DEffect pEffect = null;
        if (pEffect != null)
        {
            UIManager.Instance().SetUI2DEffectPos(pEffect, new Vector3(m_pParent.transform.localPosition.x, m_pParent.transform.localPosition.y, m_pParent.transform.localPosition.z));
        }
        // For a gold recharge the result text comes from the entry whose multiplier equals the
        // server's latest recharge multiple. Its key is a fixed prefix plus that entry's id, and
        // the last matching entry wins. With no match the text stays null, and Update shows
        // nothing.
        if (m_ePurchaseType == PurchaseUIType.GAMEPOINT)
        {
            pEffect = UIManager.Instance().Create2DEffect("FxPurchase_1", false);
            if (pEffect != null)
            {
                UIManager.Instance().SetUI2DEffectPos(pEffect, new Vector3(m_pParent.transform.localPosition.x, m_pParent.transform.localPosition.y, m_pParent.transform.localPosition.z));
            }
            string strResult = null;
            for (int i = 0; i < DataManager.Instance().m_lstGoldRechageData.Count; i++)
            {
                if (DataManager.Instance().m_lstGoldRechageData[i].m_iMulti != JCNetworkManager.Instance.m_GamePointRechargeMultiple)
                    continue;
                strResult = DataManager.Instance().GetGameText("PurchaseUI_CashUseGamePoint_Result" + DataManager.Instance().m_lstGoldRechageData[i].m_iID);
            }
            // Setting text and zeroing the phase and timer start the animation in Update from the
            // beginning.
            if (this.m_pGoldResult_ResultLabel != null)
            {
                this.m_pGoldResult_ResultLabel.text = strResult;
                this.m_iGoldResultLabelState = 0;
                this.m_fGoldResultLabelTime = 0.0f;
            }
        }
        else
        {
            pEffect = UIManager.Instance().Create2DEffect("FxPurchase", false);
            if (pEffect != null)
            {
                UIManager.Instance().SetUI2DEffectPos(pEffect, new Vector3(m_pParent.transform.localPosition.x, m_pParent.transform.localPosition.y, m_pParent.transform.localPosition.z));
            }
        }

        SoundManager.Instance().PlayEffect("purchase", false);
        // Refresh reads the recharge counts again, so the price shown is the next one.
        Refresh();

        // Lobby icons are rechecked only when the lobby exists and is active.
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI != null && pLobbyUI.GetActive() == true)
        {
            pLobbyUI.CheckNewIcon();
        }
    }
    /// <summary>
    /// Callback for skill point recharge: error 201 closes and shows the gem shortage popup, other
    /// errors return silently, and success refreshes, closes and rechecks lobby icons.
    /// </summary>
    public void OnBuySkillPoint(short sError)
    {
        if (sError != (short)ENetResult.Success)
        {
            if (sError == 201)
            {
                CloseUI();
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET, 0, string.Empty); //"젬이 부족합니다.\n충전하시겠습니까?",   
            }
            return;
        }
        Refresh();
        CloseUI();

        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI != null && pLobbyUI.GetActive() == true)
        {
            pLobbyUI.CheckNewIcon();
        }
    }
    /// <summary>
    /// Callback for the boss stage reset. On success it refreshes, tells an open map start UI to
    /// redraw its boss chances, closes, and shows a purchase complete popup.
    /// </summary>
    public void OnStageReset(short sError)
    {
        if (sError != (short)ENetResult.Success)
        {
            if (sError == 201)
            {
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET, 0, string.Empty); //"젬이 부족합니다.\n충전하시겠습니까?",   
                CloseUI();
            }
            return;
        }

        this.Refresh();
        MapStartUI pMapStartUI = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
        if (pMapStartUI != null)
        {
            pMapStartUI.RefreshBossChance();
        }

        CloseUI();

        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("PurchaseUI_BuyComplete"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0 ,string.Empty); //"구매완료.",   

    }
    /// <summary>
    /// Callback for raid and arena delay resets. For a raid it starts the raid right away, and if
    /// that start call returns false the popup stays open; the arena case only closes.
    /// </summary>
    public void OnRefreshTime(short sError)
    {
        if (sError != (short)ENetResult.Success)
        {
            if (sError == 201) // 젬이 부족합니다.
            {
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET, 0, string.Empty); //"젬이 부족합니다.\n충전하시겠습니까?",   
                CloseUI();
            }
            return;
        }

        if (m_ePurchaseType == PurchaseUIType.RAIDDELAYRESET)
        {
            RaidStartUI pRaidStartUI = (RaidStartUI)UIManager.Instance().GetUI("RaidStartUI");
            if (pRaidStartUI.SendStartRaid() == false)
                return;
        }

        CloseUI();
    }
    /// <summary>
    /// Callback for entry recharges, following OnRefreshTime: raid entries start the raid, and
    /// arena entries only close the popup.
    /// </summary>
    public void OnRefreshCount(short sError)
    {
        if (sError != (short)ENetResult.Success)
        {
            if (sError == 201) // 젬이 부족합니다.
            {
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ITEMCATEGORY.ITEM_DIAMOND_TICKET, 0, string.Empty); //"젬이 부족합니다.\n충전하시겠습니까?",   
                CloseUI();
            }
            return;
        }
        if (m_ePurchaseType == PurchaseUIType.RAIDPOINT)
        {
            RaidStartUI pRaidStartUI = (RaidStartUI)UIManager.Instance().GetUI("RaidStartUI");
            if (pRaidStartUI.SendStartRaid() == false)
                return;
        }

        CloseUI();
    }

    /// <summary>
    /// Walks every label under the given popup's parent UI, including inactive ones, looking for
    /// labels placed directly under PopupOKButton.
    /// </summary>
    public void UICallback_Err_VipShortage(UIBase pUi, int nSel)
    {
        UILabel[] ul = pUi.GetParentUI().GetComponentsInChildren<UILabel>(true);

        for (int idx = 0; idx < ul.Length; ++idx)
        {
            if (ul[idx].transform.parent.name == "PopupOKButton")
            {
            }
        }
    }
}
