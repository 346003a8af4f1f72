/*
 * Builds a popup telling the player they lack a currency or ticket, and offers a way to buy it.
 * SetPaymentInfo maps the pay type id to a game text key. For ticket-like ids it also swaps the
 * plain text for a ticket panel that shows the item icon and that text. OkButtonClick reads the
 * same m_iPayType: gold, cash, energy, compass and mine call purchase methods on the ALLBG UI.
 * Every ticket id instead opens the package shop, and once that UI exists it hides a list of other
 * screens and this popup before loading the ticket panel.
 */
using UnityEngine;

public class EnoughMoneyPoupUI : PopupUI
{
    /// <summary>
    /// These pay type ids are compared against m_iPayType. TID_KEY_1 to TID_KEY_4 share one text
    /// and one shop path in both methods.
    /// </summary>
    const int TID_GOLD = 2004;
    const int TID_CASH = 2005;
    const int TID_ENERGY = 2011;
    const int TID_COMPASS = 2012;
    const int TID_MINE = 3799;
    const int TID_SHOP_REFRESH_TICKET = 20160;
    const int TID_RAID_RETIME_TICKET = 20161;
    const int TID_RAID_ENTRY_TICKET = 20162;
    const int TID_GUILD_CREATE_TICKET = 20163;
    const int TID_GUILD_RENAME_TICKET = 20164;
    const int TID_MAGIC_BIND_REMOVE_TICKET = 20165;
    const int TID_BOSS_STAGE_ENTRY_TICKET = 20166;
    const int TID_ARENA_RETIME_TICKET = 20167;
    const int TID_ARENA_ENTRY_TICKET = 20168;
    const int TID_PICKAX_TICKET = 20169;
    const int TID_WAR_OF_HONOR_TICKET = 20170;
    const int TID_COMPASS_TICKET = 20171;
    const int TID_SKILL_POINT_TICKET = 20172;
    const int TID_KEY_1 = 3794;
    const int TID_KEY_2 = 3795;
    const int TID_KEY_3 = 3796;
    const int TID_KEY_4 = 3797;
    const int TID_OWNERSHIP_TICKET = 3446;
    const int TID_TIME_SCROLL = 2000;

    public override void SetPaymentInfo(int iPayType, int iPayment)
    {
        // The base call runs first. The switch below then reads the m_iPayType field, not the
        // iPayType argument.
        base.SetPaymentInfo(iPayType, iPayment);

        // An id with no case leaves this empty, so SetText still runs with an empty string and no
        // ticket panel is shown.
        string sText = string.Empty;
        switch(m_iPayType)
        {
            // The five currency ids set only the text: they keep the plain text label and never
            // call SetTicketInfo.
            case TID_GOLD:
                sText = DataManager.Instance().GetGameText("PopupUI_LackGoldGoBuyPage");
                break;
            case TID_CASH:
                sText = DataManager.Instance().GetGameText("PopupUI_LackCashGoBuyPage");
                break;
            case TID_ENERGY:
                sText = DataManager.Instance().GetGameText("PopupUI_LackEnergyGoBuyPage");
                break;
            case TID_COMPASS:
                sText = DataManager.Instance().GetGameText("PopupUI_LackCompassGoBuyPage");
                break;
            case TID_MINE:
                sText = DataManager.Instance().GetGameText("PopupUI_LackMineGoBuyPage");
                break;
            // From here on, each case also calls SetTicketInfo. That hides the plain text and
            // shows the ticket panel with this id's icon and the same text.
            case TID_SHOP_REFRESH_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackShopRefreshGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_RAID_RETIME_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackRaidRetimeGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_RAID_ENTRY_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackRaidEntryGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_GUILD_CREATE_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackGuildCreateGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_GUILD_RENAME_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackGuildRenameGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_MAGIC_BIND_REMOVE_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackMagicBindRemoveGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_BOSS_STAGE_ENTRY_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackBossStageEntryGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_ARENA_RETIME_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackArenaReTimeGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_ARENA_ENTRY_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackArenaEntryGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            // The pickax, honor and compass tickets take their keys from the PurchaseUI text group
            // instead of PopupUI.
            case TID_PICKAX_TICKET:
                sText = DataManager.Instance().GetGameText("PurchaseUI_LackPickaxTicketGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_WAR_OF_HONOR_TICKET:
                sText = DataManager.Instance().GetGameText("PurchaseUI_LackWarOfHonorTicketGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
        case TID_COMPASS_TICKET:
            sText = DataManager.Instance().GetGameText("PurchaseUI_LackCompassTicketGoBuyPage");
            SetTicketInfo(m_iPayType, sText);
            break;
        case TID_SKILL_POINT_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackSkillPointGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            // The four key ids fall through to one shared text. SetTicketInfo still gets the exact
            // id, so each key shows its own icon.
            case TID_KEY_1:
            case TID_KEY_2:
            case TID_KEY_3:
            case TID_KEY_4:
                sText = DataManager.Instance().GetGameText("PopupUI_LackKeyGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_OWNERSHIP_TICKET:
                sText = DataManager.Instance().GetGameText("PopupUI_LackOwnerShipGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
            case TID_TIME_SCROLL:
                sText = DataManager.Instance().GetGameText("PopupUI_LackTimeScrollGoBuyPage");
                SetTicketInfo(m_iPayType, sText);
                break;
        }

        // Runs for every id, ticket ones included, after any ticket panel has been set up.
        SetText(sText);
    }

    public override bool OkButtonClick()
    {
        // If the ALLBG UI is not registered, no case runs and the click still returns true.
        AllBGUI pAllBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        if (pAllBGUI != null)
        {
            // Routes on the same id as SetPaymentInfo, so for a given popup the text shown and the
            // action taken match.
            switch (m_iPayType)
            {
                case TID_GOLD:
                    {
                        pAllBGUI.PurchaseGold();
                        break;
                    }
                case TID_CASH:
                    {
                        pAllBGUI.PurchaseCash();
                        break;
                    }
                // Energy and compass both go to PurchaseEnergy; there is no separate compass
                // purchase.
                case TID_ENERGY:
                case TID_COMPASS:
                    {
                        pAllBGUI.PurchaseEnergy();
                        break;
                    }
                case TID_MINE:
                    {
                        pAllBGUI.PurchaseMine();
                        break;
                    }
                // TID_TIME_SCROLL has a ticket panel in SetPaymentInfo and, like the tickets,
                // opens the package shop.
                case TID_SHOP_REFRESH_TICKET:
                case TID_RAID_RETIME_TICKET:
                case TID_RAID_ENTRY_TICKET:
                case TID_GUILD_CREATE_TICKET:
                case TID_GUILD_RENAME_TICKET:
                case TID_MAGIC_BIND_REMOVE_TICKET:
                case TID_BOSS_STAGE_ENTRY_TICKET:
                case TID_ARENA_RETIME_TICKET:
                case TID_ARENA_ENTRY_TICKET:
                case TID_PICKAX_TICKET:
                case TID_WAR_OF_HONOR_TICKET:
                case TID_COMPASS_TICKET:
                case TID_SKILL_POINT_TICKET:
                case TID_KEY_1:
            case TID_KEY_2:
            case TID_KEY_3:
            case TID_KEY_4:
            case TID_OWNERSHIP_TICKET:
            case TID_TIME_SCROLL:
            {
                        // The delegate receives the created package shop as pUI and captures this
                        // popup. So m_iPayType is read when the delegate runs, not when the button
                        // is pressed.
                        UIManager.Instance().AddUI("PackageShopUI", delegate(UIBase pUI, int iSel)
                        {
                            // Each screen below is looked up by name and hidden only if it is
                            // open, so any subset of them may be open when the shop appears.
                            ShopUI pShopUI = (ShopUI)UIManager.Instance().GetUI("ShopUI");
                            if (pShopUI != null)
                            {
                                pShopUI.SetActive(false);
                            }
                            ArenaShopUI pArenaShopUI = (ArenaShopUI)UIManager.Instance().GetUI("ArenaShopUI");
                            if (pArenaShopUI != null)
                            {
                                pArenaShopUI.SetActive(false);
                            }
                            ArenaUI pArenaUI = (ArenaUI)UIManager.Instance().GetUI("ArenaUI");
                            if (pArenaUI != null)
                            {
                                pArenaUI.SetActive(false);
                            }
                            RaidStartUI pRaidStartUI = (RaidStartUI)UIManager.Instance().GetUI("RaidStartUI");
                            if (pRaidStartUI != null)
                            {
                                pRaidStartUI.SetActive(false);
                            }
                            GuildNameChangeUI pGuildNameChangeUI = (GuildNameChangeUI)UIManager.Instance().GetUI("GuildNameChangeUI");
                            if (pGuildNameChangeUI != null)
                            {
                                pGuildNameChangeUI.SetActive(false);
                            }
                            GuildUI pGuildUI = (GuildUI)UIManager.Instance().GetUI("GuildUI");
                            if (pGuildUI != null)
                            {
                                pGuildUI.SetActive(false);
                            }
                            EquipEnhanceMagicUI pEquipEnhanceMagicUI = (EquipEnhanceMagicUI)UIManager.Instance().GetUI("EquipEnhanceMagicUI");
                            if (pEquipEnhanceMagicUI != null)
                            {
                                pEquipEnhanceMagicUI.SetActive(false);
                            }
                            CombineArenaLobbyUI pCombineArenaLobbyUI = (CombineArenaLobbyUI)UIManager.Instance().GetUI("CombineArenaLobbyUI");
                            if (pCombineArenaLobbyUI != null)
                            {
                                pCombineArenaLobbyUI.SetActive(false);
                            }
                            CombineArenaStartUI pCombineArenaStartUI = (CombineArenaStartUI)UIManager.Instance().GetUI("CombineArenaStartUI");
                            if (pCombineArenaStartUI != null)
                            {
                                pCombineArenaStartUI.SetActive(false);
                            }
                            MapStartUI pMapStartUI = (MapStartUI)UIManager.Instance().GetUI("MapStartUI");
                            if (pMapStartUI != null)
                            {
                                pMapStartUI.SetActive(false);
                            }
                            StageInstanceCompleteUI pStageInstanceCompleteUI = (StageInstanceCompleteUI)UIManager.Instance().GetUI("StageInstanceCompleteUI");
                            if (pStageInstanceCompleteUI != null)
                            {
                                pStageInstanceCompleteUI.SetActive(false);
                            }
                            FriendSelUI pFriendSelUI = (FriendSelUI)UIManager.Instance().GetUI("FriendSelUI");
                            if (pFriendSelUI != null)
                            {
                                pFriendSelUI.SetActive(false);
                            }
                            ExploreUI pExploreUI = (ExploreUI)UIManager.Instance().GetUI("ExploreUI");
                            if (pExploreUI != null)
                            {
                                pExploreUI.SetActive(false);
                            }
                            CharacterInfoUI pCharacterInfoUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
                            if (pCharacterInfoUI != null)
                            {
                                pCharacterInfoUI.SetActive(false);
                            }
                            RaidShopUI pRaidShopUI = (RaidShopUI)UIManager.Instance().GetUI("RaidShopUI");
                            if (pRaidShopUI != null)
                            {
                                pRaidShopUI.SetActive(false);
                            }
                            RaidUI pRaidUI = (RaidUI)UIManager.Instance().GetUI("RaidUI");
                            if (pRaidUI != null)
                            {
                                pRaidUI.SetActive(false);
                            }
                            MapSelUI pMapSelUI = (MapSelUI)UIManager.Instance().GetUI("MapSelUI");
                            if (pMapSelUI != null)
                            {
                                pMapSelUI.SetActive(false);
                            }
                            ItemUI pItemUI = (ItemUI)UIManager.Instance().GetUI("ItemUI");
                            if (pItemUI != null)
                            {
                                pItemUI.SetActive(false);
                            }
                            GotchaSelectUI pGotchaSelectUI = (GotchaSelectUI)UIManager.Instance().GetUI("GotchaSelectUI");
                            if (pGotchaSelectUI != null)
                            {
                                pGotchaSelectUI.SetActive(false);
                            }
                            GotchaUI pGotchaUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
                            if (pGotchaUI != null)
                            {
                                pGotchaUI.SetActive(false);
                            }
                            
                            // This popup hides itself inside the delegate, so it stays open until
                            // the package shop UI exists.
                            SetActive(false);

                            // Fetches the package shop's billing data for this ticket id and opens
                            // the ticket product panel with it. Every ticket id, including the
                            // four keys and the time scroll, lands on the same ticket product
                            // type.
                            BillingInfo pData = PackageShopUI.GetPackageShopData(m_iPayType, EPackageProductType.EPackageProductType_Ticket);
                            ((PackageShopUI)pUI).SetPanel(EPackageProductType.EPackageProductType_Ticket, pData);
                        }, 0);

                        break;
                    }
            }
        }
        // Returns true on every path, including unknown ids and a missing ALLBG UI.
        return true;
    }

    /// <summary>
    /// Fills the ticket panel by walking all transforms under m_pObjectTicket, inactive ones
    /// included. It sets the icon on each object named ItemIcon and the text on each
    /// ItemPurchaseLabel, then shows the panel.
    /// </summary>
    void SetTicketInfo(int iTID, string sText)
    {
        // Hiding the plain text label keeps it from showing alongside the panel's own label.
        m_PopupText.gameObject.SetActive(false);

        Transform[] pList = m_pObjectTicket.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pList.Length; i++)
        {
            if (pList[i].name == "ItemIcon")
            {
                // The ticket id itself goes to SetIconUI, so the icon follows the id chosen in
                // SetPaymentInfo.
                SetIconUI(iTID, pList[i].gameObject, 0, 0, 0, 0, 1, null, 1.0f, false);
            }
            else if (pList[i].name == "ItemPurchaseLabel")
            {
                pList[i].GetComponent<UILabel>().text = sText;
            }
        }
        m_pObjectTicket.SetActive(true);
    }

    protected override string GetClassName() { return "EnoughMoneyPoupUI"; }
}
