using System;
using UnityEngine;
using System.Collections.Generic;

public class LoginUI : UIBase
{
    protected bool m_bLoginWait;
      protected bool m_bLoginSuccess;
      protected UIInput m_pNickAdress;
      protected GameObject m_pStartObj;
      protected GameObject m_pPCObj;
      protected GameObject m_pMobileObj;
      protected GameObject m_pTwitterObj;
      protected UIButton m_pButtonGuest;
      protected UILabel m_pServerLabel;
      protected UILabel m_pStatusLabel;
      protected UILabel m_pTempCacheLabel;
      protected string m_pIDStr;
      protected float m_fLoginTime;
      protected bool m_bFirst;
      protected float m_fWaitLoginReqTime;
      protected bool m_bGetServerInfo;
      protected bool m_bTileEffectSound;
      
      private string m_strID = string.Empty;
      
      protected bool m_bMobileSetting = true;
      
      public LoginUI() {
          
      }

      public override void Create()
      {
          int i = 0;

          base.Create();

          if (m_pParent == null)
          {
              return;
          }

          UIInput[] pUIInput = m_pParent.GetComponentsInChildren<UIInput>(true);
          if (pUIInput == null)
          {
              return;
          }

          for (i = 0; i < pUIInput.Length; i++)
          {
              if (pUIInput[i] == null)
              {
                  continue;
              }

              if (pUIInput[i].name == "NickInput")
              {
                  m_pNickAdress = pUIInput[i];
                  m_pNickAdress.text = JCNetworkManager.Instance.GetAccountID();
              }
          }

          UILabel[] pUILabel = m_pParent.GetComponentsInChildren<UILabel>(true);

          for (i = 0; i < pUILabel.Length; i++)
          {
              if (pUILabel[i].name == "StatusLabel")
              {
                  m_pStatusLabel = pUILabel[i];
              }
              else if (pUILabel[i].name == "ServerLabel")
              {
                  m_pServerLabel = pUILabel[i];
              }
              else if (pUILabel[i].name == "CacheLabel")
              {
                  m_pTempCacheLabel = pUILabel[i];
              }
          }

          SetDefLogInServer();

          UIDragPanelContents[] pDragContents = m_pParent.GetComponentsInChildren<UIDragPanelContents>(true);
          if (pDragContents == null)
          {
              return;
          }

          m_fLoginTime = 0;
          m_bFirst = false;

          Transform[] results = m_pParent.GetComponentsInChildren<Transform>(true);
          for (i = 0; i < results.Length; i++)
          {
              if (results[i].name == "LoginPanel")
              {
                  if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                  {
                    if(m_bMobileSetting) {
                        results[i].gameObject.SetActive(false);

                        continue;
                    }
                  }

                  results[i].gameObject.SetActive(true);
                  m_pPCObj = results[i].gameObject;

              }
              else if (results[i].name == "SignInPanel")
              {
                  if (Application.platform == RuntimePlatform.Android && m_bMobileSetting)
                  {
                      if (DataManager.Instance().IsAccountInfo() == true)
                      {
                          results[i].gameObject.SetActive(false);
                      }
                      else
                      {
                          results[i].gameObject.SetActive(true);
                      }

                      m_pMobileObj = results[i].gameObject;
                  }
                  else
                  {
                      results[i].gameObject.SetActive(false);
                  }
              }
	            else if(results[i].name == "iOSSignInPanel")
	            {
	                if(Application.platform == RuntimePlatform.IPhonePlayer && m_bMobileSetting)
	                {
	                    if(DataManager.Instance().IsAccountInfo() == true)
	                    {
	                        results[i].gameObject.SetActive(false);
	                    }
	                    else
	                    {
	                        results[i].gameObject.SetActive(true);
	                    }
	                    
	                    m_pMobileObj = results[i].gameObject;
	                }
	                else
	                {
	                    results[i].gameObject.SetActive(false);
	                }
	            }
              else if (results[i].name == "StartPanel")
              {
                  m_pStartObj = results[i].gameObject;
                  m_pStartObj.gameObject.SetActive(false);
              }
              else if (results[i].name == "GuestButton")
              {
                  results[i].gameObject.SetActive(true);
              }
              else if (results[i].name == "SignOutButton")
              {
              }
              else if (results[i].name == "TwitterClosePanel")
              {
                  m_pTwitterObj = results[i].gameObject;
                  results[i].gameObject.SetActive(false);
              }
              else if (results[i].name == "NoticeButton")
              {
                  results[i].gameObject.SetActive(true);
              }
              
          }

          if (SoundManager.Instance().IsPlayBgm() == false)
          {
              SoundManager.Instance().PlayBGM("TITLE_JPN");
          }

          if (DataManager.bLoadAssetBundle == true)
          {
              ModelManager.Instance().LoadModelInfo();
          }

          AttendUI.m_bShowAttend = false;

          if (LoginScene.m_bLogout)
          {
            JCNetworkManager.Instance.SendCertifyReq(new JCCallbackFunc(OnServerList));
          }

#if UNITY_ANDROID || UNITY_IPHONE
          if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
          {
              HideLoginButton();
              SNS.Google();
              SNS.Facebook();
              SNS.Twitter();
              SNS.GameCenter();
          }
#endif
      }
      
      public void SDKInitialize()
      {
          if(m_bMobileSetting == false)
              return;
          
#if UNITY_ANDROID || UNITY_IPHONE
          if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
              return;
          
          LoginScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Login) as LoginScene;
          if(pScene == null || pScene.m_bCreateFirst == false || DataManager.Instance().IsAccountInfo() == false)
          {
              ShowLoginButton();
              return;
          }
          
          int nGameId = DataManager.Instance().m_GameId;
          int nPlatformId = DataManager.Instance().m_PlatformId;
          if(DataManager.Instance().GetAccountInfo().strLoginType == "Google")
          {
              SNS.SetLoginType(EServiceType.EServiceType_Google);
              SNS.Google().Login(false, new OnSNSLogin(OnGoogleLogin));
          }
          else if(DataManager.Instance().GetAccountInfo().strLoginType == "Facebook")
          {
              SNS.SetLoginType(EServiceType.EServiceType_Facebook);
              SNS.Facebook().Login(false, new OnSNSLogin(OnFacebookLogin));
          }
          else if(DataManager.Instance().GetAccountInfo().strLoginType == "Twitter")
          {
              SNS.SetLoginType(EServiceType.EServiceType_Twitter);
              SNS.Twitter().Login(false, new OnSNSLogin(OnTwitterLogin));
          }
          else if (DataManager.Instance().GetAccountInfo().strLoginType == "GameCenter")
          {
              SNS.SetLoginType(EServiceType.EServiceType_iOSGameCenter);
              SNS.GameCenter().Login(false, new OnSNSLogin(OnGameCenterLogin));
          }
          else if(DataManager.Instance().GetAccountInfo().strLoginType == "Guest")
          {
              SNS.SetLoginType(EServiceType.EServiceType_Guest);
              SetStartUI(string.Empty);
          }
          
          LocalPush.UnsetAll();
#endif
      }
      
      private void GameAgreementUIView()
      {
          if(DataManager.Instance().m_bGameAgreement == false)
          {
              UIManager.Instance().AddUI("GameAgreementUI", null);
          }
          else
              SDKInitialize();
      }

    public void LanuageUIView()
    {
        SDKInitialize();
    }


    public override void Release()
      {
          base.Release();
      }

      public void CallBakReconnectUI(UIBase pUi, int nSel)
      {
          ServerReconnectUI pUI = pUi as ServerReconnectUI;
          if (pUI == null)
          {
              return;
          }

          pUI.SetCurNetworkManager(true);
      }

      public override void OnClick(GameObject gs)
      {
          if (m_bLoginWait == true)
          {
              return;
          }

          if (m_fWaitLoginReqTime > 0)
          {
              return;
          }

          if (gs.name == "PopupCancelButton")
          {
              Application.Quit();
              return;
          }
          
          if (JCNetworkSocket.CheckForInternetConnection() == false)
          {
              return;
          }

          if (gs.name == "NoticeButton")
          {
              UIManager.Instance().AddUI("NoticeUI", (UIBase pUI, int iSel) =>
              {
                  ((NoticeUI)pUI).ShowNotice(Define.NOTICE_URL);
              });
          }
          else if (gs.name == "GoogleButton" || gs.name == "FacebookButton" || gs.name == "TwitterButton" 
              || gs.name == "GamecenterButton" || gs.name == "GuestButton" || gs.name == "LoginButton")
          {
              if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
              {
                  if(m_bMobileSetting)
                  {
                      DataManager.Instance().ResetAccountInfo();                
                      HideLoginButton();
                      
                      if (gs.name == "GoogleButton")
                      {
                          SNS.SetLoginType(EServiceType.EServiceType_Google);
                          SNS.Google().Login(true, new OnSNSLogin(OnGoogleLogin));
                      }
                      else if (gs.name == "FacebookButton")
                      {
                          if (DataManager.Instance().m_bIsServerTally == false)
                          {
                              SNS.SetLoginType(EServiceType.EServiceType_Facebook);
                              SNS.Facebook().Login(true, new OnSNSLogin(OnFacebookLogin));
                          }
                          else
                          {
                              SNS.SetLoginType(EServiceType.EServiceType_Facebook);
                              SNS.Facebook().Login(true, new OnSNSLogin(OnFacebookLogin));
                          }
                      }
                      else if (gs.name == "TwitterButton")
                      {
                          SNS.SetLoginType(EServiceType.EServiceType_Twitter);
                          SNS.Twitter().Login(true, new OnSNSLogin(OnTwitterLogin));
                      }
                      else if (gs.name == "GamecenterButton")
                      {
                          SNS.SetLoginType(EServiceType.EServiceType_iOSGameCenter);
                          SNS.GameCenter().Login(true, new OnSNSLogin(OnGameCenterLogin));
                      }
                      else if (gs.name == "GuestButton")
                      {
                          UIManager.Instance().OpenPopup(delegate (bool bOk)
                          {
                              if (bOk == true)
                              {
                                  SNS.SetLoginType(EServiceType.EServiceType_Guest);
                                  SetStartUI(string.Empty);
                              }
                              else
                              {
                                  HideStartButton();
                                  ShowLoginButton();
                              }
                          }, null, DataManager.Instance().GetGameText("PopupUI_Guest_Login"));
                      }
                      
                      return;
                  }
              }
              
              if (m_pNickAdress != null && string.IsNullOrEmpty(m_pNickAdress.text) == false)
              {
                  SetStartUI(m_pNickAdress.text);
              }
          }
          else if (gs.name == "SignOutButton")
          {
              UIManager.Instance().OpenPopup(LogOutFunc, null, DataManager.Instance().GetGameText("ReqLogOut"));
          }
          else if (gs.name == "ServerButton")
          {
              UIManager.Instance().AddUI("ServerSelUI", OnServerSelUI);
          }
          else if (gs.name == "StartButton")
          {
              LoginReq();
          }
      }

    public void LogOutFunc(bool bOk)
    {
        if (!bOk)
            return;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (SNS.GetLoginType() == EServiceType.EServiceType_Google &&
                SNS.Google().IsLogin() == true)
            {
                SNS.Google().Logout(new OnSNSLogout(OnGoogleLogout));
            }
            else if (SNS.GetLoginType() == EServiceType.EServiceType_Facebook &&
                SNS.Facebook().IsLogin() == true)
            {
                SNS.Facebook().Logout(new OnSNSLogout(OnFacebookLogout));
                SNS.Google().Logout(null);
            }
            else if (SNS.GetLoginType() == EServiceType.EServiceType_Twitter &&
                SNS.Twitter().IsLogin() == true)
            {
                SNS.Twitter().Logout(new OnSNSLogout(OnTwitterLogout));
                SNS.Google().Logout(null);
            }
            else if (SNS.GetLoginType() == EServiceType.EServiceType_iOSGameCenter &&
                SNS.GameCenter().IsLogin() == true)
            {
                SNS.GameCenter().Logout(new OnSNSLogout(OnGameCenterLogout));
            }
            else if (SNS.GetLoginType() == EServiceType.EServiceType_Guest)
            {
                SNS.Google().Logout(null);

                DataManager.Instance().DeleteAccountInfo();
                LoginScene.m_bChangeServer = false;
                LoginScene.m_bLogout = true;
                UIManager.Instance().ChangeCIScene();
            }
        }
        else
        {
            DataManager.Instance().DeleteAccountInfo();
            LoginScene.m_bChangeServer = false;
            LoginScene.m_bLogout = true;
            UIManager.Instance().ChangeCIScene();
            DataManager.Instance().ResetMyConnectID();
        }
    }

    public void SetStartUI(string strID )
    {
    		Dictionary<string, string> eventValues = new Dictionary<string, string>();
		    eventValues.Add("af_success", "1");
		    AppsFlyer.trackRichEvent("af_login", eventValues);
        
        m_bFirst = true;
        LoginScene.m_bLogout = false;

        m_pIDStr = strID;

        if (m_pPCObj != null)
        {
            m_pPCObj.SetActive(false);
        }

        if (m_pMobileObj != null)
        {
            HideLoginButton();
        }

        if (m_pTempCacheLabel != null)
        {
            m_pTempCacheLabel.text = DataManager.Instance().MakeTempPreLoadTexts();
        }

        if (m_bGetServerInfo == false)
        {
            JCLoginNetworkManager.Instance.SetGetServerInfo(true);

            if (DataManager.Instance().IsAccountInfo() == true)
            {
                MonoBehaviour.print(string.Format("DataManager.Instance().GetAccountInfo() {0}, {1}"
                        , DataManager.Instance().GetAccountInfo().strUserID
                        , DataManager.Instance().GetAccountInfo().strLoginType));

                if (string.IsNullOrEmpty(JCLoginNetworkManager.Instance.GetAccountToken()))
                {
                    JCLoginNetworkManager.Instance.SetAccountToken(DataManager.Instance().GetAccountInfo().strUserID);
                }

                JCLoginNetworkManager.Instance.SendCertifyReq(new JCCallbackFunc(OnRecvServerStatus));
            }
            else
            {
                JCLoginNetworkManager.Instance.SendPlayerLoginInfoReq(new JCCallbackFunc(OnPlayerLoginInfoFirst));
            }
        }
        else
        {
            JCLoginNetworkManager.Instance.SendPlayerLoginInfoReq(new JCCallbackFunc(OnPlayerLoginInfoFirst));
        }
    }

    public void OnRecvServerStatus(short sError)
    {
        if (m_pStartObj != null)
        {
            ShowStartButton();
        }

        JCLoginNetworkManager.Instance.SetGetServerInfo(false);

        if (sError != (short)NET_ERROR_CODE.NO_ERROR)
        {
            return;
        }

        m_bGetServerInfo = true;

        if (m_pStartObj != null)
        {
            ShowStartButton();
        }

        DataManager.Instance().SetServerInfo(JCLoginNetworkManager.Instance.GetResponseString());
        SetDefLogInServer();

        if (DataManager.Instance().m_bAgreementClosedServerSel == true)
        {
            UIManager.Instance().AddUI("ServerSelUI", OnServerSelUI);
            DataManager.Instance().m_bAgreementClosedServerSel = false;
        }

        m_bWaitServer = false;
    }

    public void ShowLoginButton()
    {
        if (m_pMobileObj != null)
        {
            m_pMobileObj.SetActive(true);
        }

        if (m_pPCObj != null)
        {
            m_pPCObj.SetActive(true);
        }

        HideStartButton();
    }

    public void HideLoginButton()
    {
        if (m_pMobileObj != null)
        {
            m_pMobileObj.SetActive(false);
        }

        if (m_pPCObj != null)
        {
            m_pPCObj.SetActive(false);
        }
    }

    public void ShowStartButton()
    {
        m_pStartObj.SetActive(true);
        HideLoginButton();
    }

    public void HideStartButton()
    {
        m_pStartObj.SetActive(false);
    }

    public void ShowTwitterButton()
    {
        m_pTwitterObj.SetActive(true);
    }

    public void HideTwitterButton()
    {
        m_pTwitterObj.SetActive(false);
    }

    public void LoginReq()
    {
        m_bLoginWait = true;
        m_bLoginSuccess = false;

        JCNetworkManager.Instance.SetAccountToken(DataManager.Instance().GetAccountInfo().strUserID);
        JCNetworkManager.Instance.SendPlayerLoginReq();
    }

    public void OnLogin(short Error)
    {
        if (Error == (short)NET_ERROR_CODE.NO_ERROR)
        {
            m_bLoginWait = true;
            m_bLoginSuccess = true;

            PayManager.Intance().UnityIAPManagerInit();

            AppsFlyer.setCustomerUserID(JCNetworkManager.Instance.GetAccountID());
            UnityEngine.Analytics.Analytics.SetUserId(JCNetworkManager.Instance.GetAccountID());

            string geo = PlugInNegative.getInstance().GetLocaleCountry();

            Dictionary<string, object> customEvent = new Dictionary<string, object>();
            customEvent.Add("LoginUserTotal", 1);
            customEvent.Add("LoginPlatform", Application.platform.ToString());
            customEvent.Add("LoginType", SNS.GetLoginType().ToString());
            customEvent.Add("AccountID", JCNetworkManager.Instance.GetAccountID());
            customEvent.Add("LocalCountry", geo);
            UnityEngine.Analytics.Analytics.CustomEvent("LoginUser", customEvent);
        }
        else
        {
            DataManager.Instance().DeleteAccountInfo();
            DataManager.Log("LoginUI.OnLogin() " + Error);

            m_bLoginWait = false;
            m_bLoginSuccess = false;

            HideStartButton();
            ShowLoginButton();
        }
    }

    public void OnPlayerLoginInfoFirst(short sError)
    {
        if (sError == (short)NET_ERROR_CODE.NO_ERROR)
        {
            JCLoginNetworkManager.Instance.SendCertifyReq(new JCCallbackFunc(OnRecvServerStatus));
            DataManager.Log("LoginUI.OnPlayerLoginInfoFirst() Ok");
        }
        else
        {
            DataManager.Log("LoginUI.OnPlayerLoginInfoFirst() " + sError);
            DataManager.Instance().DeleteAccountInfo();

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (SNS.GetLoginType() == EServiceType.EServiceType_Google &&
                    SNS.Google().IsLogin() == true)
                {
                    SNS.Google().Logout(null);
                }
                else if (SNS.GetLoginType() == EServiceType.EServiceType_Facebook &&
                    SNS.Facebook().IsLogin() == true)
                {
                    SNS.Facebook().Logout(null);

                }
                else if (SNS.GetLoginType() == EServiceType.EServiceType_Twitter &&
                    SNS.Twitter().IsLogin() == true)
                {
                    SNS.Twitter().Logout(null);
                }
            }

            JCNetworkManager.Instance.Terminate();
            ShowLoginButton();
            m_bWaitServer = false;
        }
    }

    public void OnServerList(short Error)
    {
        if (Error != (short)NET_ERROR_CODE.NO_ERROR)
        {
            return;
        }
        if (JCLoginNetworkManager.Instance != null)
            DataManager.Instance().ReadServerConfig(JCLoginNetworkManager.Instance.GetResponseString());
    }


    public override bool Update()
    {
        if (m_bFirst == false)
        {
            m_fLoginTime += Time.unscaledDeltaTime;
            if (m_fLoginTime > 4.0f || LoginScene.m_bLogout == true)
            {
                string geo = PlugInNegative.getInstance().GetLocaleCountry();
                if(geo == "kr" || geo == "ko")
                {
                    GameAgreementUIView();
                }
                else
                {
                    LanuageUIView();
                }
                m_bFirst = true;
                LoginScene.m_bLogout = false;
            }
        }

        if (m_fWaitLoginReqTime > 0.0f)
        {
            m_fWaitLoginReqTime -= Time.deltaTime;
        }

        if (m_bTileEffectSound == false)
        {
            SoundManager.Instance().PlayEffect("TITLEANI02", false);
            m_bTileEffectSound = true;
        }
        
        return true;
    }

    public void SendLoginByMobile()
    {
        if (m_fWaitLoginReqTime > 0)
        {
            return;
        }

        m_fWaitLoginReqTime = 0;

        LoginReq();
    }

    public bool IsLoginSucces()
    {
        if (m_bLoginWait == true && m_bLoginSuccess == true)
        {
            return true;
        }

        return false;
    }

    public void SetDefLogInServer()
    {
        ConnectServerInfo pMyChannalInfo = DataManager.Instance().GetMyInfo();
        if (pMyChannalInfo != null && string.IsNullOrEmpty(pMyChannalInfo.strServerCode) == false)
        {
            if(m_pNickAdress != null)
                m_pNickAdress.text = pMyChannalInfo.strName;
        }

        ConnectServerInfo pConnectServerInfo = null;

        if (pMyChannalInfo != null && string.IsNullOrEmpty(pMyChannalInfo.strServerCode) == false)
        {
            pConnectServerInfo = DataManager.Instance().FindServerByCode(pMyChannalInfo.strServerCode);
        }

        if (pConnectServerInfo == null)
        {
            pConnectServerInfo = DataManager.Instance().GetDefSelectServer();
        }
        else if (pConnectServerInfo.strServerCharLV == "0")
        {
            string strGEO = PlugInNegative.getInstance().GetLocaleCountry().ToLower();
            strGEO = DataManager.Instance().GetServerCountryCode(strGEO);
            if (DataManager.Instance().IsPlayingServer(strGEO, pConnectServerInfo.strGroup) == false)
            {
                pConnectServerInfo = DataManager.Instance().GetDefSelectServer();
            }
        }

        if (pConnectServerInfo != null)
        {
            JCNetworkManager.Instance.SelectServer(pConnectServerInfo);
            ChangeServerLabel();
        }
    }

    public void ChangeServerLabel()
    {
        if (m_pServerLabel == null)
        {
            return;
        }

        ConnectServerInfo pMyChannalInfo = DataManager.Instance().GetMyInfo();
        if (pMyChannalInfo == null || string.IsNullOrEmpty(pMyChannalInfo.strServerCode) == true)
        {
            return;
        }

        ConnectServerInfo pConnectServerInfo = DataManager.Instance().FindServerByCode(pMyChannalInfo.strServerCode);
        if (pConnectServerInfo == null || string.IsNullOrEmpty(pConnectServerInfo.strServerCode) == true)
        {
            return;
        }

        if (m_pServerLabel != null)
        {
            m_pServerLabel.text = pConnectServerInfo.strName;
        }

        if (m_pStatusLabel != null)
        {
            if (string.IsNullOrEmpty(pConnectServerInfo.strServerStat) == true || pConnectServerInfo.strServerStat == "3")
            {
                m_pStatusLabel.text = DataManager.Instance().GetGameText("SERVER_ChooseUI_State_2");
                m_pStatusLabel.color = new Color(136f / 255f, 245f / 255f, 19f / 255f);
            }

            if (pConnectServerInfo.strServerStat == "2")
            {
                m_pStatusLabel.text = DataManager.Instance().GetGameText("SERVER_ChooseUI_State_1");
                m_pStatusLabel.color = new Color(1f, 189f / 255f, 41f / 255f);
            }

            if (pConnectServerInfo.strServerStat == "1")
            {
                m_pStatusLabel.text = DataManager.Instance().GetGameText("SERVER_ChooseUI_State_0");
                m_pStatusLabel.color = new Color(248 / 255f, 53 / 255f, 53 / 255f);
            }
        }
    }

    public void OnServerSelUI(UIBase pUI, int iSel)
    {
        if (pUI == null)
        {
            return;
        }

        ServerSelUI pServerSelUI = pUI as ServerSelUI;
        if (pServerSelUI != null)
        {
            pServerSelUI.InitUI();
        }
    }

    void OnGoogleLogin(bool bSuccess)
    {
        if (bSuccess == true)
        {
            SetStartUI(string.Empty);
        }
        else
        {
            ShowLoginButton();
        }

    }

    void OnFacebookLogin(bool bSuccess)
    {
        if (bSuccess == true)
        {
            SetStartUI(string.Empty);
        }
        else
        {
            ShowLoginButton();
        }

    }

    void OnTwitterLogin(bool bSuccess)
    {
        if (bSuccess == true)
        {
            SetStartUI(string.Empty);
        }
        else
        {
            ShowLoginButton();
        }
    }

    void OnGameCenterLogin(bool bSuccess)
    {
        if (bSuccess == true)
        {
            SetStartUI(string.Empty);
        }
        else
        {
            ShowLoginButton();
        }
    }

    void OnGoogleLogout(bool bSuccess)
    {
        DataManager.Instance().DeleteAccountInfo();
        LoginScene.m_bChangeServer = false;
        LoginScene.m_bLogout = true;
        UIManager.Instance().ChangeCIScene();
    }

    void OnFacebookLogout(bool bSuccess)
    {
        DataManager.Instance().DeleteAccountInfo();
        LoginScene.m_bChangeServer = false;
        LoginScene.m_bLogout = true;
        UIManager.Instance().ChangeCIScene();
    }

    void OnTwitterLogout(bool bSuccess)
    {
        DataManager.Instance().DeleteAccountInfo();
        LoginScene.m_bChangeServer = false;
        LoginScene.m_bLogout = true;
        UIManager.Instance().ChangeCIScene();
    }

    void OnGameCenterLogout(bool bSuccess)
    {
        DataManager.Instance().DeleteAccountInfo();
        LoginScene.m_bChangeServer = false;
        LoginScene.m_bLogout = true;
        UIManager.Instance().ChangeCIScene();
    }
}
