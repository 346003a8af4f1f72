/*
 * Coupon entry popup. Create hooks the CouponInput field so a submitted non-empty string is
 * stored. The OK button checks the stored code for empty, too long and emoji content, showing an
 * error popup for the first failure or sending the coupon request otherwise. On success the UI
 * hides and shows a confirmation popup, and closing that popup closes this UI. Release makes
 * MenuPopupUI active again.
 */
using UnityEngine;

public class CouponUI : UIBase

{

    /// <summary>
    /// Holds the last non-empty text submitted from the input; the OK handler validates and sends
    /// this value.
    /// </summary>
    private string m_pCouponSerial = string.Empty;    // 쿠폰번호



    public CouponUI()

    {

    }



    public override void Create()

    {

        UIInput[] pInput = m_pParent.GetComponentsInChildren<UIInput>(true);

        for (int i = 0; i < pInput.Length; ++i)

        {

            if (pInput[i].name == "CouponInput")

            {

                pInput[i].onSubmit = onSubmit_CouponInput;

                // The field accepts 16 characters, and the OK handler separately rejects codes of
                // 17 or more.
                pInput[i].maxChars = 16;

            }

        }



        base.Create();

    }



    void onSubmit_CouponInput(string inputString)

    {

        // An empty submit is ignored, so the previously stored code stays.
        if (string.IsNullOrEmpty(inputString) == true)

            return;



        m_pCouponSerial = inputString;

    }



    public override void Release()

    {

        MenuPopupUI ui = UIManager.Instance().GetUI(typeof(MenuPopupUI).ToString()) as MenuPopupUI;

        if (ui != null)

            ui.SetActive(true);



        base.Release();

    }



    public override void OnClick(GameObject gs)

    {

        switch(gs.name)

        {

        case "PopupOKButton":

            {

                // Checks run in order (empty, length, emoji); the first one that fails shows its
                // message and no request is sent.
                if (string.IsNullOrEmpty(m_pCouponSerial) == true)

                {

                    UIManager.Instance().OpenPopup(

                        null,

                        null, DataManager.Instance().GetGameText("EErrorType_CouponNullOrEmpty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);

                }

                else if (m_pCouponSerial.Length >= 17)

                {

                    UIManager.Instance().OpenPopup(

                        null,

                        null, DataManager.Instance().GetGameText("EErrorType_CouponInvaildLength"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);

                }

                else if(DataManager.Instance().IsInEmojiString(m_pCouponSerial, true) == true)

                {

                    UIManager.Instance().OpenPopup(

                        null,

                        null, DataManager.Instance().GetGameText("EErrorType_CouponInvaildCode"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);

                }

                else

                {

                    // The server's answer arrives in JCCallbackFunc_SendUseCouponReq.
                    JCNetworkManager.Instance.SendUseCouponReq(JCCallbackFunc_SendUseCouponReq, m_pCouponSerial);

                }

            }

            break;

        case "PopupCancelButton":

            {

                CloseUI();

            }

            break;

        }



        base.OnClick(gs);

    }



    public override bool CloseUI()

    {

        // Removes itself from UIManager under the name ToString returns before the base close.
        UIManager.Instance().RemoveUI(this.ToString());

        return base.CloseUI();

    }



    //	Callback

    private void JCCallbackFunc_SendUseCouponReq(short sError)

    {

        // A nonzero error code returns without changing this UI.
        if (sError != 0)

            return;



        this.SetActive(false);

        // The confirmation callback closes the UI whatever button result it receives.
        UIManager.Instance().OpenPopup(new PopupCallBack(PopupCallBack_UseCoupon),

            null, DataManager.Instance().GetGameText("Popup_CouponRegistration"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);

    }



    void PopupCallBack_UseCoupon(bool bOk)

    {

        CloseUI();

    }

}
