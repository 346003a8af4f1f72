// 팝업

using System.Collections;
using UnityEngine;

public class PopupUI : UIBase
{
    /// <summary>
    /// Text table indexed by the popup type's integer value; SetPopupType copies the entry for the
    /// chosen type into the body label. Only the ePopup_EnoughMoney slot is filled in Create, so
    /// the other slots hold null.
    /// </summary>
    protected string[] m_PopupTexts = new string[7];
    protected Vector3[] m_PopupScales = new Vector3[7];
    protected PopupCallBack m_pCallFunc; // 결과를 받아볼 함수
    protected UILabel m_PopupTitle;    // 팝업 타이틀
    protected UILabel m_PopupText; // 팝업 텍스트
    protected GameObject m_pObjectTicket;
    /// <summary>
    /// Current popup type. It is set by SetPopupType and decides how SetPaymentInfo, PopupClick,
    /// ClosePopup and Update behave, so SetPopupType must run before those.
    /// </summary>
    protected ePopupType m_eNowType;
    /// <summary>
    /// Either an ECurrencyType value cast to int or one of the numeric ids in the switches below.
    /// The same value picks the message, the icon, the regulation label and the purchase route.
    /// </summary>
    protected int m_iPayType;
    /// <summary>
    /// Price stored by SetPaymentInfo and later passed to UIManager.IsBuyCheck when OK is pressed
    /// on a non-EnoughMoney popup.
    /// </summary>
    protected int m_iPay;
    protected EUserActionType m_ActionType;
    protected int m_EtcValue1;
    protected JCCallbackFunc m_pNetCall;
    protected int m_ActionIndex;

    GameObject m_pEnergyOnClickGameObject;
    /// <summary>
    /// When true, ClosePopup leaves the popup in place. The result callback still fires, so a
    /// caller can react to OK or cancel while the popup stays open.
    /// </summary>
    public bool m_bNotClose;

    /// <summary>
    /// Stays false while the server-shutdown notice is loading. PopupClick ignores every click
    /// until it is true, and Update shows download progress only while it is false.
    /// </summary>
    bool m_ReadbShutdownMessageComplete;
    /// <summary>
    /// The request currently in flight for the notice text. _GetNotice replaces it on each retry so
    /// Update always reports the progress of the latest attempt.
    /// </summary>
    WWW pNoticeWWW = null;

    public ePopupType GetPopupType()
    {
        return m_eNowType;
    }

    /// <summary>
    /// Runs after the base class has built the UI. It caches the labels and ticket panel by
    /// searching the child hierarchy by object name, including inactive objects. If several objects
    /// share a name, the last one found wins.
    /// </summary>
    public override void Create()
    {
        base.Create();

        // With no root object there is nothing to search, so the label and ticket fields stay null
        // and later calls that use them must cope with that.
        if (m_pParent == null)
            return;

        // The EnoughMoney text starts empty because SetPaymentInfo supplies the real message once
        // the missing currency is known.
        m_PopupTexts[(int)(ePopupType.ePopup_EnoughMoney)] = string.Empty;
        m_PopupScales[(int)(ePopupType.ePopup_EnoughMoney)] = new Vector3(640, 360); // Ticket

        UIButton[] pAryButtons = m_pParent.GetComponentsInChildren<UIButton>();

        int i = 0;
        // The true argument includes inactive children, so objects hidden in the prefab, such as
        // the ticket panel, are still found.
        Transform[] pAryAllGo = m_pParent.GetComponentsInChildren<Transform>(true);

        for (i = 0; i < pAryAllGo.Length; ++i)
        {
            // Any RegulationLabel starts hidden; SetPopupType and SetPaymentInfo turn it back on
            // only for payment popups.
            if (pAryAllGo[i].name == "Text")              
                m_PopupText = pAryAllGo[i].GetComponent<UILabel>();            
            else if (pAryAllGo[i].name == "TitleLabel")          
                m_PopupTitle = pAryAllGo[i].GetComponent<UILabel>();          
            else if (pAryAllGo[i].name == "ItemPurchase")          
                m_pObjectTicket = pAryAllGo[i].gameObject;           
            else if (pAryAllGo[i].name == "RegulationLabel")          
                pAryAllGo[i].gameObject.SetActive(false);       
        }
    }

    /// <summary>
    /// A null or empty title hides the title label instead of showing a blank bar. Does nothing if
    /// Create found no TitleLabel.
    /// </summary>
    public void SetTitle(string strText)
    {
        if (m_PopupTitle == null)
            return;

        if (!string.IsNullOrEmpty(strText))
        {
            SetActive(m_PopupTitle, true);
            m_PopupTitle.text = strText;
        }
        else
        {
            SetActive(m_PopupTitle, false);
        }
    }

    /// <summary>
    /// Silently ignored when Create found no object named Text.
    /// </summary>
    public void SetText(string strText)
    {
        if (m_PopupText == null)
            return;

        m_PopupText.text = strText;
    }

    /// <summary>
    /// Stores the pay type and price, then fills the popup according to the current type. For
    /// EnoughMoney it picks a "go buy" message; for Payment it shows the price box, the currency
    /// sprite and the price. Call it after SetPopupType, since both branches test m_eNowType.
    /// </summary>
    public virtual void SetPaymentInfo(int iPayType, int iPayment)
    {
        m_iPay = iPayment;
        m_iPayType = iPayType;

        // Only the EnoughMoney popup gets a message chosen from the pay type. A pay type with no
        // matching case leaves the text empty.
        if (m_eNowType == ePopupType.ePopup_EnoughMoney)
        {
            string sPopupText = string.Empty;

            switch (m_iPayType)
            {
            case (int)(ECurrencyType.eGold):                // 골드 부족
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackGoldGoBuyPage");
                break;

            case (int)(ECurrencyType.eCash):                // 캐쉬 부족
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackCashGoBuyPage");
                break;

            case (int)(ECurrencyType.eEnergy):              // 에너지 부족
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackEnergyGoBuyPage");
                break;

            case (int)(ECurrencyType.eCompass):                    // 나침반 부족
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackCompassGoBuyPage");
                break;

            case (int)(ECurrencyType.eJOINT_POSSESSION):           // 광물 부족
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackMineGoBuyPage");
                break;

            // Every case from here on also calls SetTicketInfo, which hides the plain text label
            // and shows the ticket panel with the item's icon and this message. The five currency
            // cases above keep the plain text label instead.
            case 20160:     // 상점 갱신 티켓 부족
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackShopRefreshGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20161:     // 레이드 보스 재도전 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackRaidRetimeGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20162:     // 레이드 보스 진입 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackRaidEntryGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20163:     // 길드 생성 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackGuildCreateGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20164:     // 길드 이름 변경 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackGuildRenameGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20165:     // 마법석 귀속제거 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackMagicBindRemoveGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20166:     // 네임드 Stage 재도전 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackBossStageEntryGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20167:     // 투기장 재도전 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackArenaReTimeGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;

            case 20168:     // 투기장 입장 티켓
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackArenaEntryGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            case 20169:     // 곡괭이 
                sPopupText = DataManager.Instance().GetGameText("PurchaseUI_LackPickaxTicketGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            case 20170:     // 명예 보급품 
                sPopupText = DataManager.Instance().GetGameText("PurchaseUI_LackWarOfHonorTicketGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            case 20171:     // 복합던전 
                sPopupText = DataManager.Instance().GetGameText("PurchaseUI_LackCompassTicketGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            // The skill point currency is an enum value, but it still uses the ticket panel like
            // the numeric ids around it.
            case (int)(ECurrencyType.ePOWERUP_POINT)://스킬 포인트
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackSkillPointGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            // These four ids share one message, and each one passes its own id to SetTicketInfo,
            // so each shows its own icon.
            case 3794:
            case 3795:
            case 3796:
            case 3797:
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackKeyGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            case 3446://소유권 증명서
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackOwnerShipGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            case 2000:
                sPopupText = DataManager.Instance().GetGameText("PopupUI_LackTimeScrollGoBuyPage");
                SetTicketInfo(m_iPayType, sPopupText);
                break;
            }
            // The text is written even for ticket cases, where SetTicketInfo has already hidden
            // this label. The text then sits on the hidden label without being seen.
            SetText(sPopupText);
        }
        // Everything below builds the price display and applies only to ePopup_Payment; an
        // EnoughMoney popup returns here.
        if (m_eNowType != ePopupType.ePopup_Payment)
            return;

        int i = 0;
        // The price box may be inactive in the prefab, so the search includes inactive children
        // and then turns it on.
        Transform[] pAryAllChildGo = m_pParent.GetComponentsInChildren<Transform>(true);
        for (i = 0; i < pAryAllChildGo.Length; ++i)
        {
            if (pAryAllChildGo[i].name == "PriceBox")
                pAryAllChildGo[i].gameObject.SetActive(true);
        }

        // Every sprite named PaymentImg gets the currency icon for the pay type. MakePixelPerfect
        // then resizes it to the sprite's native size, since icons can differ in size.
        UISprite[] pAryTex = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (i = 0; i < pAryTex.Length; ++i)
        {
            if (pAryTex[i].name == "PaymentImg")
            {
                SetPaySprite(pAryTex[i], iPayType);
                // The sprite is flagged pixel-perfect and also resized right away, so it has the
                // right size before the next redraw.
                pAryTex[i].bMakePixelPerfect = true;
                pAryTex[i].MakePixelPerfect();
            }
        }

        // Writes the price as a plain integer, for example 300 becomes "300", with no thousands
        // separators. The loop stops at the first PriceLabel it finds.
        UILabel[] pAryText = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (i = 0; i < pAryText.Length; ++i)
        {
            if (pAryText[i].name == "PriceLabel")
            {
                pAryText[i].text = iPayment.ToString();
                break;
            }
            else if (pAryText[i].name == "RegulationLabel")
            {
                // Whether the regulation notice appears depends only on the pay type; see
                // CheckShowRegulationLabel.
                if (CheckShowRegulationLabel(m_iPayType))
                    SetActive(pAryText[i].gameObject, true);
                else
                    SetActive(pAryText[i].gameObject, false);
            }
        }
    }
    /// <summary>
    /// Static so other screens can make the same check without a popup. It returns true for the
    /// listed numeric ids and for the two cash currency types, and false for everything else, gold
    /// and energy included.
    /// </summary>
    public static bool CheckShowRegulationLabel(int iPayType)
    {
        switch (iPayType)
        {
        case 20160:
        case 20161:
        case 20162:
        case 20163:
        case 20164:
        case 20165:
        case 20166:

        case 20168:
        case 20169:
        case 20170:
        case 20171:
        case 20172:
        case 3794:
        case 3795:
        case 3796:
        case 3797:
        case (int)(ECurrencyType.eCash):
        case (int)(ECurrencyType.eCASH_OWN):
        case 3446:
            return true;
        default:
            return false;
        }
    }

    /// <summary>
    /// Swaps the plain text body for the ticket panel. It dereferences m_PopupText and
    /// m_pObjectTicket without a null check, so Create must have found the Text and ItemPurchase
    /// objects first.
    /// </summary>
    void SetTicketInfo(int iTID, string sText)
    {
        // The ticket panel carries its own message label, so the ordinary body text is hidden to
        // avoid showing two messages.
        m_PopupText.gameObject.SetActive(false);

        Transform[] AllTransform = m_pObjectTicket.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < AllTransform.Length; ++i)
        {
            if (AllTransform[i].name == "ItemIcon")
            {
                // The id goes straight to SetIconUI, which draws that item's icon into the
                // ItemIcon object.
                SetIconUI(iTID, AllTransform[i].gameObject);
            }

            if (AllTransform[i].name == "ItemPurchaseLabel")
            {
                AllTransform[i].GetComponent<UILabel>().text = sText;
            }
        }

        // The panel is turned on only after its icon and label are filled, so it never appears
        // with stale content.
        m_pObjectTicket.SetActive(true);
    }

    public override void Release()
    {
        base.Release();
    }

    /// <summary>
    /// Closing by the back or close path counts as a refusal: the callback gets false before the
    /// popup is removed. It returns true to report that the close was handled.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_pCallFunc != null)
            m_pCallFunc(false);

        ClosePopup();

        return true;
    }

    /// <summary>
    /// Entry point for clicks from the UI system. All routing by button name happens in PopupClick.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;

        PopupClick(gs);
    }

    /// <summary>
    /// Sends a click to its action by the clicked object's name. The server-shutdown popup has its
    /// own fixed handling. Cancel and Close report false through CloseUI, and OK closes the popup,
    /// runs the purchase or confirmation step, and reports the result.
    /// </summary>
    void PopupClick(GameObject gs)
    {
        if (gs == null)
            return;

        // The server-shutdown popup never closes normally: cancel quits the app and OK opens the
        // notice screen while this popup stays up.
        if (m_eNowType == ePopupType.EPopup_ServerShutdown)
        {
            // Clicks are ignored until _GetNotice has delivered the message, so the player cannot
            // act on the "Loading" text.
            if (m_ReadbShutdownMessageComplete == false)
                return;

            if (gs.name == "PopupCancelButton")
            {
                Application.Quit();
            }

            else if (gs.name == "PopupOKButton")
            {
                // NoticeUI is created asynchronously; the lambda runs once it exists and tells it
                // which page to load.
                UIManager.Instance().AddUI("NoticeUI",
                    (pUI, iSel) =>
                    {
                        NoticeUI pNoticeUI = (NoticeUI)pUI;

                        pNoticeUI.ShowNotice(Define.NOTICE_URL);
                    });
            }
            // Returns so the shutdown popup never reaches the generic OK and Cancel handling
            // below, which would call ClosePopup and quit the app.
            return;
        }

        else if (gs.name == "PopupCancelButton")
        {
            // Cancel and Close behave the same: callback with false, then close.
            CloseUI();
        }
        else if (gs.name == "PopupCloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "PopupOKButton")
        {
            // Never set to false in this method, so the callback below always fires on OK.
            bool bClose = true;

            // The popup is removed first, so anything opened next, such as the package shop, is
            // not stacked under a popup that is still open.
            ClosePopup();
                
            // Stays true for the EnoughMoney route; there a purchase screen opens and the OK
            // itself counts as success.
            bool bResult = true;

            // An EnoughMoney OK sends the player to a place to buy the missing item; any other
            // popup type runs the affordability check and the subclass's OK handling.
            if (m_eNowType == ePopupType.ePopup_EnoughMoney)
            {
                // The purchase shortcuts live on the ALLBG screen. If it is not open, nothing is
                // bought, but the callback still gets true.
                AllBGUI AllBG = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
                if (AllBG != null)
                {          
                    // The five currency types each call their own ALLBG purchase method. The
                    // numeric ids below all open the package shop. Any other pay type does nothing
                    // here.
                    switch (m_iPayType)
                    {
                    case (int)(ECurrencyType.eGold):                // 골드 부족
                        AllBG.PurchaseGold();
                        break;

                    case (int)(ECurrencyType.eCash):                // 캐쉬 부족
                        AllBG.PurchaseCash();
                        break;

                    case (int)(ECurrencyType.eEnergy):              // 에너지 부족
                        AllBG.PurchaseEnergy();
                        break;
                    case (int)(ECurrencyType.eCompass):            //나침반 부족
                        AllBG.PurchaseEnergy();
                        break;
                    case (int)(ECurrencyType.eJOINT_POSSESSION):        // 광물 부족
                        AllBG.PurchaseMine();
                        break;
                    case 20160:            // 상점 갱신 티켓 부족
                    case 20161:            // 레이드 보스 재도전 티켓
                    case 20162:            // 레이드 보스 진입 티켓
                    case 20163:            // 길드 생성 티켓
                    case 20164:            // 길드 이름 변경 티켓
                    case 20165:            // 마법석 귀속제거 티켓
                    case 20166:            // 네임드 Stage 재도전 티켓
                    case 20167:
                    case 20168:            // 투기장 입장 티켓
                    case 20169:            // 곡괭이 
                    case 20170:            // 명예 보급품 
                    case 20171:            // 복합던전 Orevia 
                    case 20172:            // 스킬 포인트  
                    case 3794:
                    case 3795:
                    case 3796:
                    case 3797:        
                    case 3446:        
                        // The shop opens asynchronously. Once it exists, the lambda hides every
                        // listed screen that is currently open, then this popup, so the shop shows
                        // on top. Each lookup is null-checked because any of them may be closed.
                        UIManager.Instance().AddUI("PackageShopUI",
                            (pUI, iSel) =>
                            {
                                // Each GetUI result is cast to its concrete class and compiles a
                                // null check. A screen registered under one of these names with
                                // another class would throw an InvalidCastException.
                                ShopUI pShopUI = (ShopUI)UIManager.Instance().GetUI("ShopUI");
                                if (pShopUI != null)
                                    pShopUI.SetActive(false);

                                ArenaShopUI pArenaShopUI = (ArenaShopUI)UIManager.Instance().GetUI("ArenaShopUI");
                                if (pArenaShopUI != null)
                                    pArenaShopUI.SetActive(false);

                                ArenaUI pArenaUI = (ArenaUI)UIManager.Instance().GetUI("ArenaUI");
                                if (pArenaUI != null)
                                    pArenaUI.SetActive(false);

                                RaidStartUI pRaidStartUI = (RaidStartUI)UIManager.Instance().GetUI("RaidStartUI");
                                if (pRaidStartUI != null)
                                    pRaidStartUI.SetActive(false);

                                GuildNameChangeUI pGuildNameChangeUI = (GuildNameChangeUI)UIManager.Instance().GetUI("GuildNameChangeUI");
                                if (pGuildNameChangeUI != null)
                                    pGuildNameChangeUI.SetActive(false);

                                GuildUI pGuildUI = (GuildUI)UIManager.Instance().GetUI("GuildUI");
                                if (pGuildUI != null)
                                    pGuildUI.SetActive(false);

                                EquipEnhanceMagicUI pEquipEnhanceMagicUI = (EquipEnhanceMagicUI)UIManager.Instance().GetUI("EquipEnhanceMagicUI");
                                if (pEquipEnhanceMagicUI != null)
                                    pEquipEnhanceMagicUI.SetActive(false);

                                CombineArenaLobbyUI pCombineArenaLobbyUI = (CombineArenaLobbyUI)UIManager.Instance().GetUI("CombineArenaLobbyUI");
                                if (pCombineArenaLobbyUI != null)
                                    pCombineArenaLobbyUI.SetActive(false);

                                CombineArenaStartUI pCombineArenaStartUI = (CombineArenaStartUI)UIManager.Instance().GetUI("CombineArenaStartUI");
                                if (pCombineArenaStartUI != null)
                                    pCombineArenaStartUI.SetActive(false);

                                MapStartUI pMapStartUI = (MapStartUI)UIManager.Instance().GetUI("MapStartUI");
                                if (pMapStartUI != null)
                                    pMapStartUI.SetActive(false);
                                    
                                StageInstanceCompleteUI pStageInstanceCompleteUI = (StageInstanceCompleteUI)UIManager.Instance().GetUI("StageInstanceCompleteUI");
                                if (pStageInstanceCompleteUI != null)
                                    pStageInstanceCompleteUI.SetActive(false);

                                FriendSelUI pFriendSelUI = (FriendSelUI)UIManager.Instance().GetUI("FriendSelUI");
                                if (pFriendSelUI != null)
                                    pFriendSelUI.SetActive(false);

                                ExploreUI pExploreUI = (ExploreUI)UIManager.Instance().GetUI("ExploreUI");
                                if (pExploreUI != null)
                                    pExploreUI.SetActive(false);

                                CharacterInfoUI pCharacterInfoUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
                                if (pCharacterInfoUI != null)
                                    pCharacterInfoUI.SetActive(false);

                                RaidShopUI pRaidShopUI = (RaidShopUI)UIManager.Instance().GetUI("RaidShopUI");
                                if (pRaidShopUI != null)
                                    pRaidShopUI.SetActive(false);

                                RaidUI pRaidUI = (RaidUI)UIManager.Instance().GetUI("RaidUI");
                                if (pRaidUI != null)
                                    pRaidUI.SetActive(false);

                                MapSelUI pMapSelUI = (MapSelUI)UIManager.Instance().GetUI("MapSelUI");
                                if (pMapSelUI != null)
                                    pMapSelUI.SetActive(false);

                                ItemUI pItemUI = (ItemUI)UIManager.Instance().GetUI("ItemUI");
                                if (pItemUI != null)
                                    pItemUI.SetActive(false);

                                GotchaSelectUI pGotchaSelectUI = (GotchaSelectUI)UIManager.Instance().GetUI("GotchaSelectUI");
                                if (pGotchaSelectUI != null)
                                    pGotchaSelectUI.SetActive(false);

                                GotchaUI pGotchaUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
                                if (pGotchaUI != null)
                                    pGotchaUI.SetActive(false);

                                // The popup may already have been removed by ClosePopup before
                                // this runs; hiding it here covers the case where m_bNotClose kept
                                // it open.
                                this.SetActive(false);

                                // m_iPayType is read when the lambda runs, not when OK was
                                // pressed, and selects the ticket product whose billing info the
                                // shop panel should show.
                                BillingInfo stBillingInfo = PackageShopUI.GetPackageShopData(m_iPayType, EPackageProductType.EPackageProductType_Ticket);

                                PackageShopUI pPackageShopUI = (PackageShopUI)pUI;
                                pPackageShopUI.SetPanel(EPackageProductType.EPackageProductType_Ticket, stBillingInfo);
                            });
                        break;
                    }
                }
            }
            else
            {
                // IsBuyCheck decides whether the player can afford m_iPay of m_iPayType. If not,
                // the subclass action is skipped and the callback receives false.
                if (UIManager.Instance().IsBuyCheck(m_iPayType, m_iPay, true) == false)
                {
                    bResult = false;
                }
                else
                {
                    // Derived popups override OkButtonClick to do their real work, and its return
                    // value becomes the callback result.
                    bResult = OkButtonClick();
                }
            }

            // The callback runs after the popup has already been closed, so a callback that opens
            // another popup will not find this one still open.
            if (bClose == true && m_pCallFunc != null)
                m_pCallFunc(bResult);
        }
    }

    /// <summary>
    /// Base behaviour reports success with no action; subclasses override it to run the confirmed
    /// action and return whether it succeeded.
    /// </summary>
    public virtual bool OkButtonClick()
    {
        return true;
    }

    /// <summary>
    /// Per-frame hook. Only the shutdown popup uses it, to show download progress until the notice
    /// arrives. Always returns true.
    /// </summary>
    public override bool Update()
    {
        if (m_eNowType == ePopupType.EPopup_ServerShutdown)
        {
            if (m_ReadbShutdownMessageComplete == false)
            {
                if (pNoticeWWW != null)
                {
                    SetText(string.Format("Notice Loading...({0}%)", (int)(pNoticeWWW.progress * 100)));
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Sets the popup type, loads that type's default text and arranges the buttons: eNONE hides
    /// both button groups, eOK shows OneButton only, and eOKCancel shows TwoButtons only. PayType
    /// only matters for the Buy relabel below.
    /// </summary>
    public void SetPopupType(ePopupType eType, ePopupButtonType eButtonType = ePopupButtonType.eOKCancel, int PayType = 0)
    {
        // Out-of-range types are ignored entirely, leaving the previous type and layout in place,
        // so the m_PopupTexts index below is never negative or past EPopup_End.
        if (eType < 0 || (int)eType >= (int)ePopupType.EPopup_End)
            return;

        m_eNowType = eType;

        // Replaces any earlier body text, so call SetText after SetPopupType, not before.
        if (m_PopupText != null)
            m_PopupText.text = m_PopupTexts[(int)eType];

        Transform[] pTransforms = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        int i = 0;
        // One pass over every child, inactive ones included, handles both button groups and the
        // regulation label, whatever order they come in.
        for (i = 0; i < pTransforms.Length; ++i)
        {
            // OneButton appears only for eOK; eNONE and eOKCancel both hide it.
            if (pTransforms[i].name == "OneButton")
            {
                if (eButtonType == ePopupButtonType.eNONE)
                {
                    pTransforms[i].gameObject.SetActive(false);
                }
                else if (eButtonType == ePopupButtonType.eOKCancel)
                {
                    pTransforms[i].gameObject.SetActive(false);
                }
                else if (eButtonType == ePopupButtonType.eOK)
                {
                    pTransforms[i].gameObject.SetActive(true);
                }
            }
            else if (pTransforms[i].name == "TwoButtons")
            {
                // TwoButtons appears only for eOKCancel. Only in that case are its labels
                // adjusted, for EquipFull popups and for pay type 20162.
                if (eButtonType == ePopupButtonType.eNONE)
                {
                    pTransforms[i].gameObject.SetActive(false);
                }
                else if (eButtonType == ePopupButtonType.eOKCancel)
                {
                    // Buttons are searched with inactive ones included, because the group was
                    // possibly hidden until the line above.
                    pTransforms[i].gameObject.SetActive(true);
                    UIButton[] pButtons = pTransforms[i].gameObject.GetComponentsInChildren<UIButton>(true);

                    for (int j = 0; j < pButtons.Length; ++j)
                    {
                        if (pButtons[j].name == "PopupCancelButton")
                        {
                            UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                            for (int h = 0; h < pLabelText.Length; ++h)
                            {
                                if (pLabelText[h].name == "Label")
                                {
                                    // Only EquipFull changes the cancel label; other types keep
                                    // whatever text the prefab or an earlier call left there.
                                    if (eType == ePopupType.ePopup_EquipFull)
                                        pLabelText[h].text = DataManager.Instance().GetGameText("Confirm");
                                }
                            }
                        }
                        else if (pButtons[j].name == "PopupOKButton")
                        {
                            UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                            for (int h = 0; h < pLabelText.Length; ++h)
                            {
                                if (pLabelText[h].name == "Label")
                                {
                                    if (eType == ePopupType.ePopup_EquipFull)
                                    {
                                        pLabelText[h].text = DataManager.Instance().GetGameText("Equipment");

                                    }

                                    // Checked separately from the EquipFull test, so when both
                                    // hold, the OK label ends up as "Buy".
                                    if (PayType == 20162)
                                    {
                                        pLabelText[h].text = DataManager.Instance().GetGameText("Buy");
                                    }
                                }
                            }
                        }
                    }
                }
                else if (eButtonType == ePopupButtonType.eOK)
                {
                    pTransforms[i].gameObject.SetActive(false);
                }
            }

            //임시로 Regulation 처리
            else if (pTransforms[i].name == "RegulationLabel")
            {
                // m_eNowType was just set, so this shows the regulation label only for payment
                // popups. SetPaymentInfo may later hide it again depending on the pay type.
                if (GetPopupType() == ePopupType.ePopup_Payment)
                {
                    pTransforms[i].gameObject.SetActive(true);
                }
                else
                {
                    pTransforms[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Changes the OK and Cancel captions for the guest purchase prompt. The layout is not changed,
    /// so call it after SetPopupType has shown the buttons.
    /// </summary>
    public void SetGuestLeadPurchase()
    {
        UIButton[] pButtons = m_pParent.gameObject.gameObject.GetComponentsInChildren<UIButton>(true);

        for (int j = 0; j < pButtons.Length; ++j)
        {
            if (pButtons[j].name == "PopupOKButton")
            {
                // GetComponentInChildren without the includeInactive flag finds only active
                // labels, so a button whose label is hidden keeps its old caption.
                UILabel pLabel = pButtons[j].GetComponentInChildren<UILabel>();

                if (pLabel != null)
                {
                    pLabel.text = DataManager.Instance().GetGameText("Payment_button");
                }
            }

            else if (pButtons[j].name == "PopupCancelButton")
            {
                UILabel pLabel = pButtons[j].GetComponentInChildren<UILabel>();

                if (pLabel != null)
                {
                    pLabel.text = DataManager.Instance().GetGameText("Memberchange_button");
                }
            }
        }
    }

    /// <summary>
    /// Forces the two-button layout and relabels it for the guest friend prompt. The OK label also
    /// gets a fixed scale of 18, unlike the other relabel methods apart from SetGuestLeadTimeLine.
    /// </summary>
    public void SetGuestLeadFriend()
    {
        Transform[] pTransforms = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        int i = 0;
        for (i = 0; i < pTransforms.Length; ++i)
        {
            if (pTransforms[i].name == "TwoButtons")
            {
                pTransforms[i].gameObject.SetActive(true);
                UIButton[] pButtons = pTransforms[i].gameObject.GetComponentsInChildren<UIButton>(true);

                for (int j = 0; j < pButtons.Length; ++j)
                {
                    if (pButtons[j].name == "PopupCancelButton")
                    {
                        UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                        for (int h = 0; h < pLabelText.Length; ++h)
                        {
                            if (pLabelText[h].name == "Label")
                            {
                                pLabelText[h].text = DataManager.Instance().GetGameText("Friend");
                            }
                        }
                    }
                    else if (pButtons[j].name == "PopupOKButton")
                    {
                        UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                        for (int h = 0; h < pLabelText.Length; ++h)
                        {
                            if (pLabelText[h].name == "Label")
                            {
                                pLabelText[h].text = DataManager.Instance().GetGameText("Login_line");
                                // The scale is set directly in local units and overrides any size
                                // the prefab gave this label.
                                pLabelText[h].transform.localScale = new Vector3(18, 18, 1);
                            }
                        }
                    }
                }
            }
            else if (pTransforms[i].name == "OneButton")
            {
                pTransforms[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same layout and OK caption and scale as SetGuestLeadFriend; only the cancel caption text
    /// differs.
    /// </summary>
    public void SetGuestLeadTimeLine()
    {
        Transform[] pTransforms = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        int i = 0;
        for (i = 0; i < pTransforms.Length; ++i)
        {
            if (pTransforms[i].name == "TwoButtons")
            {
                pTransforms[i].gameObject.SetActive(true);
                UIButton[] pButtons = pTransforms[i].gameObject.GetComponentsInChildren<UIButton>(true);

                for (int j = 0; j < pButtons.Length; ++j)
                {
                    if (pButtons[j].name == "PopupCancelButton")
                    {
                        UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                        for (int h = 0; h < pLabelText.Length; ++h)
                        {
                            if (pLabelText[h].name == "Label")
                            {
                                pLabelText[h].text = DataManager.Instance().GetGameText("Cancel");
                            }
                        }
                    }
                    else if (pButtons[j].name == "PopupOKButton")
                    {
                        UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                        for (int h = 0; h < pLabelText.Length; ++h)
                        {
                            if (pLabelText[h].name == "Label")
                            {
                                pLabelText[h].text = DataManager.Instance().GetGameText("Login_line");
                                pLabelText[h].transform.localScale = new Vector3(18, 18, 1);
                            }
                        }
                    }
                }
            }
            else if (pTransforms[i].name == "OneButton")
            {
                pTransforms[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only renames the cancel button of the two-button group; it does not show or hide any group,
    /// so the caller's SetPopupType must already have chosen eOKCancel.
    /// </summary>
    public void SetFilePatch()
    {
        Transform[] pTransforms = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        int i = 0;
        for (i = 0; i < pTransforms.Length; ++i)
        {
            if (pTransforms[i].name == "TwoButtons")
            {
                UIButton[] pButtons = pTransforms[i].gameObject.GetComponentsInChildren<UIButton>(true);

                for (int j = 0; j < pButtons.Length; ++j)
                {
                    if (pButtons[j].name == "PopupCancelButton")
                    {
                        UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                        for (int h = 0; h < pLabelText.Length; ++h)
                        {
                            if (pLabelText[h].name == "Label")
                            {
                                string Text = DataManager.Instance().GetGameText("App_Quit");

                                // When no game text exists for the key, the raw key itself is
                                // shown, so the button never ends up blank.
                                if (string.IsNullOrEmpty(Text) == true)
                                {
                                    pLabelText[h].text = "App_Quit";
                                }
                                else
                                {
                                    pLabelText[h].text = DataManager.Instance().GetGameText("App_Quit");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the callback for this popup's outcome: false on cancel or close, and on OK either true
    /// or the result of the affordability check and OkButtonClick. A later call replaces the
    /// earlier callback.
    /// </summary>
    public void SetFunction(PopupCallBack pCall)
    {
        m_pCallFunc = pCall;
    }

    /// <summary>
    /// Removes the popup through UIManager under the name from GetClassName. It quits the app
    /// instead for the server-shutdown type, and does nothing when m_bNotClose is set.
    /// </summary>
    public void ClosePopup()
    {
        // The shutdown popup is checked before m_bNotClose, so any attempt to close it quits the
        // application.
        if (m_eNowType == ePopupType.EPopup_ServerShutdown)
        {
            Application.Quit();
            return;
        }

        // The popup stays registered and visible; the caller must close it later by clearing this
        // flag.
        if (m_bNotClose == true)
            return;

        UIManager.Instance().RemoveUI(GetClassName());
    }

    /// <summary>
    /// UIManager registers and removes the popup under this fixed name, and subclasses can override
    /// it to be removed under their own name.
    /// </summary>
    protected override string GetClassName()
    {
        return "PopupUI";
    }

    /// <summary>
    /// Shows the popup's root again; it does not change its type, text or buttons.
    /// </summary>
    public void OpenPopup()
    {
        m_pParent.SetActive(true);
    }

    public void SetActionType( EUserActionType ActionType )
    {
        m_ActionType = ActionType;
    }
    public void SetEtcValue1(int Value)
    {
        m_EtcValue1 = Value;
    }
    public void SetNetCall( JCCallbackFunc pNetCall )
    {
        m_pNetCall = pNetCall;
    }
    public void SetActionIndex(int Value)
    {
        m_ActionIndex = Value;
    }

    /// <summary>
    /// Sets up the server-shutdown popup: it locks clicks, shows App_Quit and Notice buttons, and
    /// starts loading the shutdown message. It expects SetPopupType to have set
    /// EPopup_ServerShutdown, because the click lock and progress display check that type.
    /// </summary>
    public void SettingShutdownMessage()
    {
        // Reset first, so clicks are blocked from this moment until the download callback below
        // sets it back.
        m_ReadbShutdownMessageComplete = false;
        Transform[] pTransforms = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        int i = 0;
        for (i = 0; i < pTransforms.Length; ++i)
        {
            if (pTransforms[i].name == "TwoButtons")
            {
                pTransforms[i].gameObject.SetActive(true);
                UIButton[] pButtons = pTransforms[i].gameObject.GetComponentsInChildren<UIButton>(true);

                for (int j = 0; j < pButtons.Length; ++j)
                {
                    if (pButtons[j].name == "PopupCancelButton")
                    {
                        UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                        for (int h = 0; h < pLabelText.Length; ++h)
                        {
                            if (pLabelText[h].name == "Label")
                            {
                                pLabelText[h].text = DataManager.Instance().GetGameText("App_Quit");
                            }
                        }
                    }
                    else if (pButtons[j].name == "PopupOKButton")
                    {
                        UILabel[] pLabelText = pButtons[j].GetComponentsInChildren<UILabel>(true);

                        for (int h = 0; h < pLabelText.Length; ++h)
                        {
                            if (pLabelText[h].name == "Label")
                            {
                                pLabelText[h].text = DataManager.Instance().GetGameText("Notice");
                            }
                        }
                    }
                }
            }
            else if (pTransforms[i].name == "OneButton")
            {
                pTransforms[i].gameObject.SetActive(false);
            }
        }

        // The coroutine runs on DataManager, so it needs no coroutine host on this popup itself.
        // An empty or unusable download falls back to the built-in shutdown text.
        DataManager.Instance().StartCoroutine(_GetNotice("error_servercheck", (pText) =>
        {
            if (string.IsNullOrEmpty(pText))
            {
                SetText(DataManager.Instance().GetGameText("EErrorType_ServerShutdown"));
            }
            else
            {
                SetText(pText);
            }
            // The flag is set only after the text is in place, so the first accepted click always
            // sees the final message.
            m_ReadbShutdownMessageComplete = true;
        }));
    }

    /// <summary>
    /// Receives the downloaded notice text, or an empty string when no usable text was found.
    /// </summary>
    public delegate void ShutdownMessageCallBack(string pText);

    // Folder of the notice files; the host points it at its file server.
    public static string m_strNoticeURL = "http://download.example/Wonder5Masters/Dev/";

    /// <summary>
    /// Builds the notice file URL from the folder, the file name and a language suffix. bEnglish
    /// always gives "_en.txt". bSettingLanguage uses the current language as is. Otherwise only
    /// "ko" and "ja" keep their own suffix and every other language falls back to English.
    /// </summary>
    protected string GetNoticeURL(string sFileName, bool bSettingLanguage, bool bEnglish)
    {
        string sBasicURL = m_strNoticeURL;

        // Example for "error_servercheck": with bEnglish true the result ends in
        // "error_servercheck_en.txt", whatever the language setting.
        if (bEnglish == true)
        {
            return sBasicURL + sFileName + "_en.txt";
        }

        // The language code is used as is: with language "fr" the file is
        // "error_servercheck_fr.txt", even if the server has no such file.
        if (bSettingLanguage == true)
            return sBasicURL + sFileName + "_" + DataManager.Instance().m_Language + ".txt";
        
        // Example: language "fr" with both flags false goes to the default case and gets
        // "error_servercheck_en.txt", while "ja" gets "error_servercheck_ja.txt".
        switch (DataManager.Instance().m_Language)
        {
            case "ko":
            {
                return sBasicURL + sFileName + "_" + DataManager.Instance().m_Language + ".txt";
            }
            case "ja":
            {
                return sBasicURL + sFileName + "_" + DataManager.Instance().m_Language + ".txt";
            }
            default:
            {
                return sBasicURL + sFileName + "_en.txt";
            }
        }
    }

    /// <summary>
    /// Downloads the notice text with up to three attempts, from most to least specific: the
    /// current language, then the supported-language rule, then English. It passes the text or an
    /// empty string to the callback and finally disposes of the last request.
    /// </summary>
    protected IEnumerator _GetNotice(string sFileName, ShutdownMessageCallBack pCallback)
    {

        int iFrame = 0;

        // Waits ten frames before starting, so the request begins after the popup has been built
        // and shown.
        while(iFrame < 10)
        {
            iFrame++;
            yield return null;
        }

        // Realtime wait, so the delay still passes when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.1f);

        string pOutText = string.Empty;

        string sURL = GetNoticeURL(sFileName, true, false);
        WWW www = new WWW(sURL);

        // Published so Update can show this request's progress while the coroutine waits on it.
        pNoticeWWW = www;
        yield return www;

        // Only a failed request moves on to the next attempt. For ko and ja the second URL is the
        // same as the first, so the same file is simply requested again.
        if (string.IsNullOrEmpty(www.error) == false)
        {
            sURL = GetNoticeURL(sFileName, false, false);
            www = new WWW(sURL);

            pNoticeWWW = www;
            yield return www;
        }

        // This last attempt always asks for the English file, whatever the language.
        if (string.IsNullOrEmpty(www.error) == false)
        {
            sURL = GetNoticeURL(sFileName, false , true);
            www = new WWW(sURL);

            pNoticeWWW = www;
            yield return www;
        }

        // A downloaded file containing "//" anywhere is treated as no notice, and the empty string
        // is passed on so the caller shows the built-in shutdown text instead. An empty download
        // is treated the same way.
        if (www.isDone == true && string.IsNullOrEmpty(www.error))
        {
            if (string.IsNullOrEmpty(www.text) == false)
            {
                if(www.text.IndexOf("//") >= 0)
                {
                    pCallback(pOutText);
                }
                else
                {
                    pCallback(www.text);
                }
            }
            else
            {
                pCallback(pOutText);
            }
        }
        else if(string.IsNullOrEmpty(www.error) == false)
        {
            pCallback(pOutText);
        }
            

        // Releases the final request. Earlier failed requests are replaced without being disposed
        // of here.
        www.Dispose();
    }
}
