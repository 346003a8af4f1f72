
/// <summary>
/// Fills a purchase popup with the icon, amount and button text for a recharge action, then sends
/// the matching recharge request when OK is pressed. SetPaymentInfo picks the ticket icon from the
/// iPayType argument, picks the coin icon and amount from m_ActionType, and prints iPayment as the
/// price. OkButtonClick runs the base handling, then calls the JCNetworkManager request for the
/// action type with m_pNetCall.
/// </summary>
public class PurchasePopupUI : PopupUI
{
    /// <summary>
    /// Only these three ticket ids change the GemSprite icon; any other id leaves the prefab sprite
    /// in place.
    /// </summary>
    const int TID_PICKAX_TICKET = 20169;
    const int TID_WAR_OF_HONOR_TICKET = 20170;
    const int TID_COMPASS_TICKET = 20171;

    public override void SetPaymentInfo(int iPayType, int iPayment)
    {
        base.SetPaymentInfo(iPayType, iPayment);

        // Every sprite under m_pParent is checked, inactive ones included, so all sprites with a
        // matching name get the same icon.
        UISprite[] pList = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pList.Length; i++)
        {
            switch (pList[i].name)
            {
                case "GemSprite":
                    {
                        // Keyed on the iPayType argument, while the coin sprite below is keyed on
                        // the action type, so the two icons can come from different sources.
                        switch (iPayType)
                        {
                            case TID_COMPASS_TICKET:
                                {
                                    pList[i].spriteName = "TicketIcon_ExplorePurchase";
                                    break;
                                }
                            case TID_PICKAX_TICKET:
                                {
                                    pList[i].spriteName = "TicketIcon_GoldDungeonCharge";
                                    break;
                                }
                            case TID_WAR_OF_HONOR_TICKET:
                                {
                                    pList[i].spriteName = "TicketIcon_CombinearenaAdd";
                                    break;
                                }
                        }
                        break;
                    }
                case "ExploreCoinSprite":
                    {
                        // Explore point, mine and world arena recharges each get their own coin
                        // icon; other action types keep the default.
                        switch (m_ActionType)
                        {
                            case GameDefine.EUserActionType.EUserActionType_RechargeExplorePoint:
                                {
                                    pList[i].spriteName = "ExploreCoinIcon";
                                    break;
                                }
                            case GameDefine.EUserActionType.EUserActionType_MineRecharge:
                                {
                                    pList[i].spriteName = "GoldDungeonIcon";
                                    break;
                                }
                            case GameDefine.EUserActionType.EUserActionType_WorldArenaCoinRecharge:
                                {
                                    pList[i].spriteName = "HonorArenaIcon";
                                    break;
                                }
                        }
                        break;
                    }
            }
        }

        UILabel[] pLabelList = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pLabelList.Length; i++)
        {
            switch (pLabelList[i].name)
            {
                case "PlayCoinLabel":
                    {
                        // The amount shown is a fixed literal per action type, not read from data:
                        // 30, 1 or 5. Other types keep the label's text.
                        switch (m_ActionType)
                        {
                            case GameDefine.EUserActionType.EUserActionType_RechargeExplorePoint:
                                {
                                    pLabelList[i].text = 30.ToString();
                                    break;
                                }
                            case GameDefine.EUserActionType.EUserActionType_MineRecharge:
                                {
                                    pLabelList[i].text = 1.ToString();
                                    break;
                                }
                            case GameDefine.EUserActionType.EUserActionType_WorldArenaCoinRecharge:
                                {
                                    pLabelList[i].text = 5.ToString();
                                    break;
                                }
                        }
                        break;
                    }
                // Shows the payment as plain integer text; for example, an iPayment of 50 gives
                // "50".
                case "GemLabel": { pLabelList[i].text = iPayment.ToString(); break; }
                case "Label":
                    {
                        switch (pLabelList[i].transform.parent.name)
                        {
                            case "PopupOKButton":
                                {
                                    // Unlike the icon and amount, the world arena recharge does
                                    // not change the OK button text.
                                    switch (m_ActionType)
                                    {
                                        case GameDefine.EUserActionType.EUserActionType_RechargeExplorePoint:
                                        case GameDefine.EUserActionType.EUserActionType_MineRecharge:
                                            {
                                                pLabelList[i].text = DataManager.Instance().GetGameText("PurchaseUI_BuyButtonName");
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
            }
        }
    }
    
    public override bool OkButtonClick()
    {
        base.OkButtonClick();

        // SkillPointRecharge sends its request here, although SetPaymentInfo sets no icon or
        // amount for it.
        switch (m_ActionType)
        {
            case GameDefine.EUserActionType.EUserActionType_RechargeExplorePoint:
                {
                    JCNetworkManager.Instance.SendRechargeExplorePointReq(m_pNetCall);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_MineRecharge:
                {
                    JCNetworkManager.Instance.SendMineRechargeReq(m_pNetCall);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_SkillPointRecharge:
                {
                    JCNetworkManager.Instance.SendSkillPointRechargeReq(m_pNetCall);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_WorldArenaCoinRecharge:
                {
                    JCNetworkManager.Instance.SendWorldArenaRechargeReq(m_pNetCall);
                    break;
                }
        }

        // Returns true for any action type; types without a case send nothing.
        return true;
    }

    protected override string GetClassName() { return "PurchasePopupUI"; }
}
