/*
 * Collects a new guild name, checks it, and pays for and requests guild creation, confirming once
 * the server has answered three chained requests. Create fills the labels and price from the
 * CreateGuild user action price and hooks name submission to validation. The OK button validates
 * the name, checks the purchase and sends the create request with the banner from SetBanner. The
 * create, my-guild and member-list replies then run one after another, each continuing only on
 * error code 0. The last sets flags that Update reads to show the confirmation, switch the guild
 * UI to the master panel and remove the popup.
 */
using UnityEngine;

public class GuildCreatePopupUI : UIBase
{
    protected UIInput m_pGuildNameButton;

    /// <summary>
    /// Set by close requests and by the final server reply. Update consumes it to remove the popup
    /// and then resets it.
    /// </summary>
    protected bool m_bClose;

    /// <summary>
    /// Set only by the member-list reply. Update turns it into the creation popup once, then clears
    /// it.
    /// </summary>
    protected bool m_bGuildMake;

    /// <summary>
    /// One more than the index given to SetBanner. It is sent as the banner value of the create
    /// request.
    /// </summary>
    protected int m_nSelectBanner;

    private PriceData m_pPrice;

    public override void Create()
    {
        // Without a parent the method returns before base.Create runs, so nothing here is
        // initialized.
        if (m_pParent == null)
        {
            return;
        }
        m_pPrice = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_CreateGuild, 0);
        Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if (componentsInChildren[i].name == "GuildNameButton")
            {
                m_pGuildNameButton = componentsInChildren[i].GetComponent<UIInput>();
                // Submitting in the input field only validates and shows any warning. It never
                // sends a create request.
                m_pGuildNameButton.onSubmit = new UIInput.OnSubmit(OnSubmitGuildName);
            }
            else if (componentsInChildren[i].name == "InfoLabel")
            {
                componentsInChildren[i].GetComponent<UILabel>().text = DataManager.Instance().GetGameText("GuildUI_NameInfo");
            }
            else if (componentsInChildren[i].name == "Caution")
            {
                componentsInChildren[i].gameObject.SetActive(false);
            }
            else if (componentsInChildren[i].name == "TitleLabel")
            {
                componentsInChildren[i].GetComponent<UILabel>().text = DataManager.Instance().GetGameText("GuildUI_PopupDoGuildName");
            }
            else if (componentsInChildren[i].name == "PriceLabel")
            {
                componentsInChildren[i].GetComponent<UILabel>().text = m_pPrice.GetAmount().ToString();
            }
            else if (componentsInChildren[i].name == "PaymentImg")
            {
                UIBase.SetPaySprite(componentsInChildren[i].GetComponent<UISprite>(), m_pPrice.GetType());
            }
        }
        base.Create();
    }

    public void SetBanner(int nSelectBanner)
    {
        // Example: a selection index of 0 is stored as 1 and later sent as (short)1.
        m_nSelectBanner = nSelectBanner + 1;
    }

    public void OnSubmitGuildName(string inputString)
    {
        PopUpGuilNameError(inputString);
    }

    /// <summary>
    /// Returns true when it has shown a warning and false when the name passes. The checks run in
    /// this order: empty, longer than 14 characters, then special characters or emoji via
    /// DataManager. Only the first failing check opens a popup. Example: a 15-character name gets
    /// the length warning with 14 filled in.
    /// </summary>
    protected bool PopUpGuilNameError(string inputString)
    {
        if (inputString.Length < 1)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetWarringText("GuildUI_NoInputGuildName"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            return true;
        }
        if (inputString.Length > 14)
        {
            string warringText = DataManager.Instance().GetWarringText("GuildUI_GuildNameLengthOver");
            // Uses a built-in format string with a {0} slot for the limit when the table text is
            // missing.
            if (string.IsNullOrEmpty(warringText))
            {
                warringText = "길드명은 {0}자를 넘을 수 없습니다.";
            }
            UIManager.Instance().OpenPopup(null, null, string.Format(warringText, 14), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            return true;
        }
        if (DataManager.Instance().CheckingSpecialText(inputString) || DataManager.Instance().IsInEmojiString(inputString, true))
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetWarringText("EErrorType_GuildNameError"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            return true;
        }
        return false;
    }

    public override bool Update()
    {
        // The name shown in the popup is read back from the input field, not from the server
        // reply.
        if (m_bGuildMake)
        {
            string gameText = DataManager.Instance().GetGameText("GuildUI_PopupMake");
            if (string.IsNullOrEmpty(gameText))
            {
                gameText = "\"{0}\"길드가 생성되었습니다.";
            }
            UIManager.Instance().OpenPopup(PopupCallBack_GuildCreateButton, null, string.Format(gameText, m_pGuildNameButton.text), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            // GuildUI may not be open. In that case only the popup is shown.
            if (GuildUI.Instance() != null)
            {
                GuildUI.Instance().SetGuild(EGuildUIPanel.E_GuildMasterPanel);
            }
            m_bGuildMake = false;
        }
        // The member-list reply sets both flags, so the creation popup opens and the popup removes
        // itself in the same Update. Returning false then skips base.Update.
        if (m_bClose)
        {
            UIManager.Instance().RemoveUI("GuildCreatePopupUI");
            m_bClose = false;
            return false;
        }
        return base.Update();
    }

    public override bool CloseUI()
    {
        // Deferred close: the actual removal happens in the next Update.
        m_bClose = true;
        return base.CloseUI();
    }

    public override void OnClick(GameObject gs)
    {
        switch (gs.name)
        {
            case "PopupOKButton":
                // Creation proceeds only when validation showed no warning and IsBuyCheck approves
                // the price. Otherwise nothing is sent.
                if (!PopUpGuilNameError(m_pGuildNameButton.text))
                {
                    PriceData userActionPrice = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_CreateGuild, 0);
                    if (UIManager.Instance().IsBuyCheck(EUserActionType.EUserActionType_CreateGuild, 0))
                    {
                        // Sends the guild name, two empty strings, the banner as a short and 0.
                        // The reply arrives in JCCallbackFunc_GuildCreateButton.
                        JCNetworkManager.Instance.SendCreateGuildReq(m_pGuildNameButton.text, string.Empty, string.Empty, (short)m_nSelectBanner, 0, JCCallbackFunc_GuildCreateButton);
                    }
                }
                break;
            case "PopupCancelButton":
            case "CloseButton":
                // Cancel and close only set the flag, so removal waits for Update.
                m_bClose = true;
                break;
        }
        base.OnClick(gs);
    }

    public void PopupCallBack_GuildCreateButton(bool bOK)
    {
    }

    public void JCRecvFunc_GuildMemberAllAck(short sError)
    {
        if (sError == 0)
        {
            m_bGuildMake = true;
            m_bClose = true;
        }
    }

    public void JCCallbackFunc_SendGetMyGuildReq(short sError)
    {
        if (sError == 0)
        {
            JCNetworkManager.Instance.SendGuildMemberAllReq(m_pGuildNameButton.text, JCRecvFunc_GuildMemberAllAck);
        }
    }

    /// <summary>
    /// First step of the chain: on success it fetches the player's own guild. That reply goes to
    /// JCCallbackFunc_SendGetMyGuildReq, which requests the member list by guild name. A nonzero
    /// error at any step stops the chain with no message, and the popup stays open.
    /// </summary>
    public void JCCallbackFunc_GuildCreateButton(short sError)
    {
        if (sError == 0)
        {
            JCNetworkManager.Instance.SendGetMyGuildReq(JCCallbackFunc_SendGetMyGuildReq);
        }
    }
}
