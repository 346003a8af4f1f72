
/// <summary>
/// Confirms a paid action. SetPaymentInfo relabels the OK button for some action types. After the
/// base handling, OkButtonClick either sends the network request matching m_ActionType or starts a
/// store payment. Recharge, reset and shop refresh types go to JCNetworkManager with m_pNetCall.
/// Game point and energy purchases go through PayManager with the PurchaseGemUI result callback.
/// </summary>
public class PaymentPopupUI : PopupUI
{
    public override void SetPaymentInfo(int iPayType, int iPayment)
    {
        base.SetPaymentInfo(iPayType, iPayment); 

        // Only labels named Label whose parent is PopupOKButton are changed, and only for the four
        // action types below. Other types keep the button's existing text.
        UILabel[] pList = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pList.Length; i++)
        {
            switch (pList[i].name)
            {
                case "Label":
                    {
                        switch (pList[i].transform.parent.name)
                        {
                            case "PopupOKButton":
                                {
                                    switch (m_ActionType)
                                    {
                                        case GameDefine.EUserActionType.EUserActionType_ArenaPointRecharge:
                                        case GameDefine.EUserActionType.EUserActionType_RaidCountReset:
                                        case GameDefine.EUserActionType.EUserActionType_RechargeExplorePoint:
                                        case GameDefine.EUserActionType.EUserActionType_MineRecharge:
                                            {
                                                pList[i].text = DataManager.Instance().GetGameText("PurchaseUI_BuyButtonName");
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
        // Action types with no case here get only the base handling.
        base.OkButtonClick();

        switch (m_ActionType)
        {
            case GameDefine.EUserActionType.EUserActionType_ArenaPointRecharge:
                {
                    JCNetworkManager.Instance.SendArenaPointRechargeReq(m_pNetCall);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_SkillPointRecharge:
                {
                    JCNetworkManager.Instance.SendSkillPointRechargeReq(m_pNetCall);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_StageBossCountReset:
                {
                    JCNetworkManager.Instance.SendStageResetReq(m_pNetCall);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_RaidTimeReset:
                {
                    // m_EtcValue1 carries an extra value into the request; the shop refresh case
                    // below casts it to the shop type instead.
                    JCNetworkManager.Instance.SendRaidTimeResetReq(m_pNetCall, m_EtcValue1);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_RaidCountReset:
                {
                    JCNetworkManager.Instance.SendRaidRechargeReq(m_pNetCall, m_EtcValue1);
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_ShopLobbyRefresh:
            case GameDefine.EUserActionType.EUserActionType_ShopArenaRefresh:
            case GameDefine.EUserActionType.EUserActionType_ShopRaidRefresh:
            case GameDefine.EUserActionType.EUserActionType_ShopConquestRefresh:
            case GameDefine.EUserActionType.EUserActionType_ShopGuildRefresh:
                {
                    // If IsBuyCheck fails for this action, no refresh request is sent.
                    if (UIManager.Instance().IsBuyCheck(m_ActionType, 0))
                    {
                        JCNetworkManager.Instance.SendShopRefreshReq(m_pNetCall, (GameDefine.EShopType)m_EtcValue1);
                    }
                    break;
                }
            case GameDefine.EUserActionType.EUserActionType_BuyGamePoint:
            case GameDefine.EUserActionType.EUserActionType_BuyEnergy:
                {
                    // m_ActionIndex picks one entry from the billing list for this action type.
                    BillingInfo pData = DataManager.Instance().GetBillingInfo(m_ActionType)[m_ActionIndex];
                    // A max of 0 means no daily limit. With 3 bought and a max of 3 the limit
                    // popup opens; with a max of 0 the purchase always goes on.
                    if (pData.m_pLimitData.m_iDayBuyCount >= pData.m_pLimitData.m_iMaxBuyCount && pData.m_pLimitData.m_iMaxBuyCount != 0)
                    {
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_EventItemMax"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                        // Returns early, so no payment starts once the limit popup is shown.
                        return true;
                    }

                    // Payment starts only when PurchaseGemUI is open, because its method receives
                    // the result; otherwise the click does nothing more.
                    PurchaseGemUI pUI = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
                    if(pUI != null)
                    {
                        PayManager.Intance().Pay(pData, pUI.PurchaseGemUI_PayResultCallBack);
                    }
                    break;
                }
        }

        return true;
    }

    protected override string GetClassName() { return "PaymentPopupUI"; }
}
