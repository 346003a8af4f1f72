/*
 * Lets a guest player link the account to Facebook, Game Center, Google or Twitter. Each provider
 * button runs the same chain. First comes the provider login with its popup. On success the login
 * type is switched to that provider and an account synchronize request is sent. A zero error code
 * shows a confirmation built from the Memberchange_Text template and closes the popup, while a
 * nonzero code puts the login type back to guest. A failed provider login only shows the guest
 * synchronize error text and leaves the popup open.
 */
using System;
using UnityEngine;

public class GuestPopupUI : UIBase
{
    public override void Create()
    {
        base.Create();
        if (!(m_pParent == null))
        {
        }
    }

    public override bool Update()
    {
        return base.Update();
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Unmatched names fall through, and base.OnClick runs
    /// after every case, including after CloseButton has closed the popup.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        switch (gs.name)
        {
            case "FacebookButton":
                // bLoginPopup: true is passed to the provider login. The callback can run later,
                // after this method has already returned and base.OnClick has run.
                SNS.Facebook().Login(bLoginPopup: true, delegate (bool bSuccess)
                {
                    if (bSuccess)
                    {
                        // The login type changes before the synchronize request is sent, so it
                        // already names the provider while the request is pending. The nonzero
                        // sError branch below restores guest.
                        SNS.SetLoginType(EServiceType.EServiceType_Facebook);
                        JCNetworkManager.Instance.SendAccountSynchronizeReq(delegate (short sError)
                        {
                            Debug.Log("EE");
                            // Only 0 counts as success. Any other code leaves the popup open and
                            // opens no message from this callback.
                            if (sError == 0)
                            {
                                string gameText = DataManager.Instance().GetGameText("Memberchange_Text");
                                string excuteText = string.Empty;
                                // If the template is missing or empty, excuteText stays empty and
                                // the confirmation popup opens with no text. Example: a template
                                // of "Linked to {0}" gives "Linked to Facebook".
                                if (!string.IsNullOrEmpty(gameText))
                                {
                                    excuteText = string.Format(gameText, "Facebook");
                                }
                                UIManager.Instance().OpenPopup(null, null, excuteText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                                CloseUI();
                            }
                            else
                            {
                                // Undoes the earlier SetLoginType, so a rejected synchronize does
                                // not leave the client on the provider login type.
                                SNS.SetLoginType(EServiceType.EServiceType_Guest);
                            }
                        });
                    }
                    else
                    {
                        // A false bSuccess skips the server request entirely and changes no login
                        // type. Only this error text is shown.
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_AccountSynchronizeGuest"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                    }
                });
                break;
            case "GamecenterButton":
                // Same chain as the Facebook case. Only the provider, the login type and the name
                // "Game Center" put into the message differ.
                SNS.GameCenter().Login(bLoginPopup: true, delegate (bool bSuccess)
                {
                    if (bSuccess)
                    {
                        SNS.SetLoginType(EServiceType.EServiceType_iOSGameCenter);
                        JCNetworkManager.Instance.SendAccountSynchronizeReq(delegate (short sError)
                        {
                            if (sError == 0)
                            {
                                string gameText = DataManager.Instance().GetGameText("Memberchange_Text");
                                string excuteText = string.Empty;
                                if (!string.IsNullOrEmpty(gameText))
                                {
                                    excuteText = string.Format(gameText, "Game Center");
                                }
                                UIManager.Instance().OpenPopup(null, null, excuteText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                                CloseUI();
                            }
                            else
                            {
                                SNS.SetLoginType(EServiceType.EServiceType_Guest);
                            }
                        });
                    }
                    else
                    {
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_AccountSynchronizeGuest"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                    }
                });
                break;
            case "GoogleButton":
                // Same chain as the Facebook case, with the Google provider, login type and
                // display name.
                SNS.Google().Login(bLoginPopup: true, delegate (bool bSuccess)
                {
                    if (bSuccess)
                    {
                        SNS.SetLoginType(EServiceType.EServiceType_Google);
                        JCNetworkManager.Instance.SendAccountSynchronizeReq(delegate (short sError)
                        {
                            if (sError == 0)
                            {
                                string gameText = DataManager.Instance().GetGameText("Memberchange_Text");
                                string excuteText = string.Empty;
                                if (!string.IsNullOrEmpty(gameText))
                                {
                                    excuteText = string.Format(gameText, "Google");
                                }
                                UIManager.Instance().OpenPopup(null, null, excuteText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                                CloseUI();
                            }
                            else
                            {
                                SNS.SetLoginType(EServiceType.EServiceType_Guest);
                            }
                        });
                    }
                    else
                    {
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_AccountSynchronizeGuest"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                    }
                });
                break;
            case "TwitterButton":
                // Same chain as the Facebook case, with the Twitter provider, login type and
                // display name.
                SNS.Twitter().Login(bLoginPopup: true, delegate (bool bSuccess)
                {
                    if (bSuccess)
                    {
                        SNS.SetLoginType(EServiceType.EServiceType_Twitter);
                        JCNetworkManager.Instance.SendAccountSynchronizeReq(delegate (short sError)
                        {
                            if (sError == 0)
                            {
                                string gameText = DataManager.Instance().GetGameText("Memberchange_Text");
                                string excuteText = string.Empty;
                                if (!string.IsNullOrEmpty(gameText))
                                {
                                    excuteText = string.Format(gameText, "Twitter");
                                }
                                UIManager.Instance().OpenPopup(null, null, excuteText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                                CloseUI();
                            }
                            else
                            {
                                SNS.SetLoginType(EServiceType.EServiceType_Guest);
                            }
                        });
                    }
                    else
                    {
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_AccountSynchronizeGuest"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                    }
                });
                break;
            case "CloseButton":
                CloseUI();
                break;
        }
        base.OnClick(gs);
    }

    /// <summary>
    /// Removes this UI from UIManager under the name returned by ToString(), then lets the base
    /// class finish closing. Both a successful synchronize and CloseButton end here.
    /// </summary>
    public override bool CloseUI()
    {
        UIManager.Instance().RemoveUI(ToString());
        return base.CloseUI();
    }
}
