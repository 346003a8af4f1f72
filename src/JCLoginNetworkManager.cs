/*
 * Manages the login-server socket as a single shared instance built on JCNetworkSocket. On
 * creation it may replace the default endpoint from a local config file, and it registers handlers
 * for the patch, certify and player-login replies. Update drives automatic reconnects and ticks
 * the socket each frame. The account ID from the player-login reply becomes the token that the
 * certify request sends. Patch and certify replies arrive in chunks, are gathered into
 * m_ResponseBuffer and are read back through GetResponseString. OnWait, OnResult and OnClose turn
 * socket events into UI locking, popups and reconnect prompts.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class JCLoginNetworkManager : JCNetworkSocket
{
	/// <summary>
	/// Default login endpoint. The constructor may replace it with values from IPConfig.txt.
	/// </summary>
	public static string m_ServerIP = "config.gameserver.example";

	public static int m_ServerPort = 22784;

	/// <summary>
	/// Keeps the first reconnect-class error name until ClearErrorMsg empties it.
	/// </summary>
	private string m_ErrorMessage = string.Empty;

	/// <summary>
	/// Built when the type is first used. Terminate sets it to null, and ReCreateLoginNetwork
	/// builds a new one.
	/// </summary>
	private static JCLoginNetworkManager m_Instance = new JCLoginNetworkManager();

	private string m_AccountToken = string.Empty;

	/// <summary>
	/// Number of waits still open. UI input stays disabled while it is above zero.
	/// </summary>
	private int m_InputLockCount;

	/// <summary>
	/// Gathers the chunked patch or certify reply. Null means no reply has started yet.
	/// </summary>
	public byte[] m_ResponseBuffer;

	/// <summary>
	/// When true, connections go to a random server from DataManager instead of m_ServerIP and
	/// m_ServerPort.
	/// </summary>
	protected bool m_bGetServerInfo;

	public static JCLoginNetworkManager Instance
	{
		get
		{
			return JCLoginNetworkManager.m_Instance;
		}
	}

	private JCLoginNetworkManager()
	{
        // Runs before any connect, so a configured endpoint is in place before Update first tries.
        OtherConnetIPLoad();

        UnityEngine.Debug.LogWarning(Time.realtimeSinceStartup + "]LoginNetwork - Initialize");
		// Each registration sends an incoming ack of that packet type to the matching Recv method.
		base.Register(new JPPacketPatchAck(), new JCParserFunc(this.RecvPatchAck));
		base.Register(new JPPacketCertifyAck(), new JCParserFunc(this.RecvCertifyAck));
		base.Register(new JPPacketPlayerLoginInfoAck(), new JCParserFunc(this.RecvPlayerLoginInfoAck));
	}
    /// <summary>
    /// Replaces the default endpoint from IPConfig.txt in the persistent data folder. The first
    /// line must contain a fixed marker, the second is the host and the third is the port. Lines
    /// after the third are ignored.
    /// </summary>
    private void OtherConnetIPLoad()
    {
        try
        {
            string fileName = Path.Combine(Application.persistentDataPath, "IPConfig.txt");

            DataManager.Log("JCLoginNetworkManager IPConfig.txt : " + fileName);
            if (!File.Exists(fileName))
            {
                return;
            }

            string svrIP = string.Empty;
            int svrPort = 0;

            string[] strAry = File.ReadAllLines(fileName);

            // An empty file keeps the defaults.
            if (strAry == null || strAry.Length <= 0)
            {
                return;
            }

            for(int nLoop =0; nLoop < strAry.Length; nLoop++)
            {
                // A missing marker on the first line makes the whole file be ignored.
                if (nLoop == 0 && !strAry[nLoop].Contains("w5mr_jpn"))
                {
                    return;
                }

                switch(nLoop)
                {
                    case 0:
                        {
                            if (!strAry[nLoop].Contains("w5mr_jpn"))
                            {
                                return;
                            }
                            break;
                        }
                    case 1:
                        {
                            svrIP = strAry[nLoop];
                            break;
                        }
                    case 2:
                        {
                            // A port that does not parse leaves svrPort at 0, and that blocks the
                            // override below.
                            int.TryParse(strAry[nLoop], out svrPort);
                            break;
                        }
                }
            }

            // Both values must be usable, so a file with a host but a port line like "abc" keeps
            // the default endpoint.
            if (!string.IsNullOrEmpty(svrIP) && svrPort != 0)
            {
                m_ServerIP = svrIP;
                m_ServerPort = svrPort;

                DataManager.Log(string.Format("JCLoginNetworkManager OtherConnetIPLoad : {0}, {1}", m_ServerIP, m_ServerPort));
            }
        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// Called every frame. While auto-retry attempts remain and the base class allows a new try, it
    /// connects. Tick runs whether or not a connect was tried.
    /// </summary>
    public void Update() {
        if (this.m_iTryingConnectCount < JCNetworkSocket.m_iAutoTryingCount && base.CheckTryConnect())
        {
            // Before server info is switched on, it uses the fixed or configured endpoint. An
            // empty m_ServerIP skips the attempt.
            if (!this.m_bGetServerInfo)
            {
                if (!string.IsNullOrEmpty(JCLoginNetworkManager.m_ServerIP))
                {
                    base.Connect(JCLoginNetworkManager.m_ServerIP, JCLoginNetworkManager.m_ServerPort);

                    DataManager.Log("## JCLoginNetworkManager.Update()" + JCLoginNetworkManager.m_ServerIP + ", " + JCLoginNetworkManager.m_ServerPort);
                }
            }
            else
            {
                string ip = string.Empty;
                string port = string.Empty;
                // After SetGetServerInfo(true), each attempt picks a random server from
                // DataManager. A port that does not parse only logs and skips the connect.
                DataManager.Instance().GetRandomServerInfo(out ip, out port);

                int tport = 0;

                if (int.TryParse(port, out tport))
                {
                    base.Connect(ip, tport);
                    DataManager.Log("## JCLoginNetworkManager.Update() " + ip + ", " + tport);
                }
                else
                {
                    DataManager.Log("## JCLoginNetworkManager.Update() Err NonIP");
                }
            }
        }
		base.Tick();
	}

	public void SetAccountToken(string token)
	{
		this.m_AccountToken = token;
	}

	public string GetAccountToken()
	{
		return this.m_AccountToken;
	}

	/// <summary>
	/// Only builds a new instance when Terminate has cleared the old one, so calling it twice is
	/// harmless.
	/// </summary>
	public static void ReCreateLoginNetwork()
	{
		if (JCLoginNetworkManager.m_Instance == null)
		{
			JCLoginNetworkManager.m_Instance = new JCLoginNetworkManager();
		}
	}

	public void Terminate()
	{
		UnityEngine.Debug.LogWarning(Time.realtimeSinceStartup + "]LoginNetwork - Terminate");
		base.Close();
		// Instance returns null from here until ReCreateLoginNetwork runs.
		JCLoginNetworkManager.m_Instance = null;
	}

	public override void OnConnect()
	{
		// Marks the login as successful before the base connect handling runs.
		this.m_bIsLoginSuccess = true;
		base.OnConnect();
	}

	public override void OnClose()
	{
		// Clears any leftover input locks, so a closed socket never leaves the UI frozen.
		this.m_InputLockCount = 0;
		UIManager.Instance().SetUIInteractiveEnable(true, true);
		// The server-shutdown popup appears only when every auto-retry attempt is used up and the
		// internet is reachable.
		if (this.m_iTryingConnectCount >= JCNetworkSocket.m_iAutoTryingCount && JCNetworkSocket.CheckForInternetConnection())
		{
			UIManager.Instance().OpenPopupServerShutdown();
		}
		base.OnClose();
	}

	/// <summary>
	/// Callback for the ServerReconnectUI opened by OnResult. Any other window type is ignored.
	/// </summary>
	public void CallBakReconnectUI(UIBase pUi, int nSel)
	{
		ServerReconnectUI temp = pUi as ServerReconnectUI;
		if (temp == null)
		{
			return;
		}
		temp.SetCurNetworkManager(true);
	}

	public string GetErrorMessage()
	{
		return this.m_ErrorMessage;
	}

	public void ClearErrorMsg()
	{
		this.m_ErrorMessage = string.Empty;
	}

	/// <summary>
	/// Keeps a count of open waits. For example, two waits starting lock the UI and raise the count
	/// to 2. One ending lowers it to 1 and keeps the lock. The second ending reaches 0 and unlocks.
	/// </summary>
	public override void OnWait(bool Flag)
	{
		if (Flag)
		{
			// Waits that start on a closed socket are not counted. The <= 0 check below still
			// unlocks if the count goes below zero.
			if (base.GetSocketState() != ESocketState.Close)
			{
				this.m_InputLockCount++;
				UIManager.Instance().SetUIInteractiveEnable(false, true);
			}
		}
		else
		{
			this.m_InputLockCount--;
			if (this.m_InputLockCount <= 0)
			{
				UIManager.Instance().SetUIInteractiveEnable(true, true);
			}
		}
		base.OnWait(Flag);
	}

	/// <summary>
	/// Maps server result codes to UI reactions. 0 does nothing. 20, 23, 24 and 25 record the error
	/// and open the reconnect window. 21 asks for an app update. 22 shows server shutdown. 816 is
	/// ignored, and every other code shows a basic popup.
	/// </summary>
	public override void OnResult(short Error)
	{
		switch (Error)
		{
		    case 0:
			    break;
		    case 20:
            case 23:
            case 24:
            case 25:
		    {
			    // Only the first error name is kept, so a later error does not overwrite it.
			    if (string.IsNullOrEmpty(this.m_ErrorMessage))
			    {
				    this.m_ErrorMessage = ((EErrorType)Error).ToString();
			    }
			    UIManager.Instance().AddUI("ServerReconnectUI", new UICallback(this.CallBakReconnectUI), 0);
			    break;
		    }
		    default:
		    {
			    if (Error == 816)
			    {
				    break;
			    }
			    // Releases every input lock before the popup, so the OK button can be pressed.
			    this.m_InputLockCount = 0;
			    UIManager.Instance().SetUIInteractiveEnable(true, true);
			    string errorEnum = ((EErrorType)Error).ToString();
			    // The enum name is used as a text key. If no game text exists, the raw name is
			    // shown instead.
			    string errorMsg = DataManager.Instance().GetGameText(errorEnum);
			    if (string.IsNullOrEmpty(errorMsg))
			    {
				    errorMsg = errorEnum;
			    }
			    UIManager.Instance().OpenPopup(null, null, errorMsg, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
			    break;
		    }
		    case 21:
                UIManager.Instance().OpenPopup(JCNetworkSocket.AppUpdateFunc, JCNetworkSocket.AppUpdatePopupUISetting, DataManager.Instance().GetGameText("AppUpdate_Req"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel,
                    0, 0, string.Empty);
                // Returns without calling base.OnResult, unlike every other case.
                return;
            case 22:
			    UIManager.Instance().OpenPopupServerShutdown();
			    break;
		}
		base.OnResult(Error);
	}

	/// <summary>
	/// Handler for the reconnect prompt. OK reconnects with the same endpoint choice as Update, and
	/// anything else quits the application.
	/// </summary>
	public void Reconnect(bool bOK)
	{
		if (bOK)
		{
            if (!this.m_bGetServerInfo)
            {
                if (!string.IsNullOrEmpty(JCLoginNetworkManager.m_ServerIP))
                {
                    base.Connect(JCLoginNetworkManager.m_ServerIP, JCLoginNetworkManager.m_ServerPort);
                    DataManager.Log("## JCLoginNetworkManager.Reconnect()" + JCLoginNetworkManager.m_ServerIP + ", " + JCLoginNetworkManager.m_ServerPort);
                }
            }
            else
            {
                string ip = string.Empty;
                string port = string.Empty;
                DataManager.Instance().GetRandomServerInfo(out ip, out port);
                int iPort = int.Parse(port);
                base.Connect(ip, iPort);
            }
		}
		else
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Quits whatever the button choice was.
	/// </summary>
	public void AppQuit(bool bOK)
	{
		Application.Quit();
	}

	/// <summary>
	/// Decodes the gathered reply as UTF-8 and splits it on NUL characters, dropping empty pieces.
	/// For example, "abc\0\0" gives "abc".
	/// </summary>
	public string GetResponseString()
	{
		if (this.m_ResponseBuffer == null)
		{
			return string.Empty;
		}
		string[] array = Encoding.UTF8.GetString(this.m_ResponseBuffer).Split(new char[1], StringSplitOptions.RemoveEmptyEntries);
		if (array.Length <= 0)
		{
			return string.Empty;
		}
		DataManager.Log("JCLoginNetworkManager.GetResponseString() " + array[0]);
		return array[0];
	}

	public void SendPatchReq(JCCallbackFunc Func)
	{
		string text = "A";
		string text2 = "1.0.0";
		text = "A";
		// The request always sends os "A" with the installed bundle version.
		text2 = PlugInNegative.getInstance().GetBundleVersion();
		// Cleared so the reply's first chunk allocates a new buffer.
		this.m_ResponseBuffer = null;
		JPPacketPatchReq jPPacketPatchReq = new JPPacketPatchReq();
		// Builds the JSON text by hand, for example { "os":"A", "ver":"2.3.1"}.
		jPPacketPatchReq.m_Request = "{ \"os\":\"" + text + "\", \"ver\":\"" + text2 + "\"}";
		MonoBehaviour.print(jPPacketPatchReq.m_Request);
		base.Send(Func, jPPacketPatchReq, false);
	}

	/// <summary>
	/// Gathers one chunk of the patch reply. Failed replies are dropped and leave the buffer as it
	/// was.
	/// </summary>
	public void RecvPatchAck(JPPacket Packet)
	{
		JPPacketPatchAck jPPacketPatchAck = (JPPacketPatchAck)Packet;
		if (jPPacketPatchAck.m_Error != 0)
		{
			return;
		}
		if (this.m_ResponseBuffer == null)
		{
			// The first chunk allocates the full reply size. Later chunks reuse the same buffer.
			this.m_ResponseBuffer = new byte[jPPacketPatchAck.m_TotalSize];
		}
		if (jPPacketPatchAck.m_ResponseSize > 0)
		{
			// Each chunk lands at its own offset. For example, with a total of 300, chunks of 200
			// bytes at 0 and 100 bytes at 200 fill it.
			Buffer.BlockCopy(jPPacketPatchAck.m_Response, 0, this.m_ResponseBuffer, jPPacketPatchAck.m_ResponseOffset, jPPacketPatchAck.m_ResponseSize);
		}
	}

    /// <summary>
    /// Turning this on closes the current socket, so that later connects from Update or Reconnect
    /// go to a random server.
    /// </summary>
    public void SetGetServerInfo(bool bFlag)
    {
        this.m_bGetServerInfo = bFlag;
        if (bFlag)
        {
            this.Close();
        }
    }

	public void SendCertifyReq(JCCallbackFunc Func)
	{
		JPPacketCertifyReq jPPacketCertifyReq = new JPPacketCertifyReq();
		string text = "\"AccountToken\":\"" + this.m_AccountToken + "\"";
		// The login type enum is cast to byte and sent as a quoted number.
		string text2 = "\"serviceType\":\"" + (byte)SNS.GetLoginType() + "\"";
		string text3;
		string country = PlugInNegative.getInstance().GetLocaleCountry();
		string text4 = "\"countryCode\":\"" + country + "\"";
		// Mobile platforms report device type 5, and every other platform reports 0.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			text3 = "\"deviceType\":\"" + 5 + "\"";
		}
		else
		{
			text3 = "\"deviceType\":\"" + 0 + "\"";
		}
		jPPacketCertifyReq.m_Request = string.Concat(new string[]
		{
			"{ ",
			text,
			", ",
			text2,
			", ",
			text3,
			", ",
			text4,
			" }"
		});
		MonoBehaviour.print("JCLoginNetworkManager.SendCertifyReq()");
		base.Send(Func, jPPacketCertifyReq, false);
		// The buffer is cleared after sending, so the certify reply starts a new buffer.
		this.m_ResponseBuffer = null;
	}

	/// <summary>
	/// Same chunk gathering as RecvPatchAck, this time for the certify reply.
	/// </summary>
	public void RecvCertifyAck(JPPacket Packet)
	{
		JPPacketCertifyAck jPPacketCertifyAck = (JPPacketCertifyAck)Packet;
		if (jPPacketCertifyAck.m_Error != 0)
		{
			return;
		}
		if (this.m_ResponseBuffer == null)
		{
			this.m_ResponseBuffer = new byte[jPPacketCertifyAck.m_TotalSize];
		}
		if (jPPacketCertifyAck.m_ResponseSize > 0)
		{
			Buffer.BlockCopy(jPPacketCertifyAck.m_Response, 0, this.m_ResponseBuffer, jPPacketCertifyAck.m_ResponseOffset, jPPacketCertifyAck.m_ResponseSize);
		}
	}

	public void SendPlayerLoginInfoReq(JCCallbackFunc Func)
	{
		JPPacketPlayerLoginInfoReq jPPacketPlayerLoginInfoReq = new JPPacketPlayerLoginInfoReq();
		// Device type is always 5 here, whatever the platform, unlike SendCertifyReq.
		jPPacketPlayerLoginInfoReq.m_DeviceType = 5;
		jPPacketPlayerLoginInfoReq.m_ServiceType = (byte)SNS.GetLoginType();

		// Only the credentials for the active login type are filled. Other login types send the
		// request without any.
		if (SNS.GetLoginType() == EServiceType.EServiceType_Google)
		{
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_AccessToken = SNS.Google().GetAccessToken();
			DataManager.Log( "SendPlayerLoginInfoReq() Google");
		}
		else if (SNS.GetLoginType() == EServiceType.EServiceType_Facebook)
		{
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_AccessToken = SNS.Facebook().GetAccessToken();
			DataManager.Log( "SendPlayerLoginInfoReq() Facebook");
		}
		else if (SNS.GetLoginType() == EServiceType.EServiceType_Twitter)
		{
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_AccessToken = SNS.Twitter().GetAccessToken();
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_AccessTokenSecret = SNS.Twitter().GetAccessTokenSecret();
			DataManager.Log( "SendPlayerLoginInfoReq() Twitter");
		}
		else if (SNS.GetLoginType() == EServiceType.EServiceType_iOSGameCenter)
		{
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_PlayerID = SNS.GameCenter().GetPlayerID();
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_Salt = SNS.GameCenter().GetSalt();
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_Signature = SNS.GameCenter().GetSignature();
			jPPacketPlayerLoginInfoReq.m_LoginInfo.m_TimeStamp = (long)SNS.GameCenter().GetTimeStamp();
			DataManager.Log( "SendPlayerLoginInfoReq() GameCenter - " + jPPacketPlayerLoginInfoReq.m_LoginInfo.m_PlayerID + ", " + jPPacketPlayerLoginInfoReq.m_LoginInfo.m_TimeStamp);
		}
		
		base.Send(Func, jPPacketPlayerLoginInfoReq, true);
	}

	public void RecvPlayerLoginInfoAck(JPPacket Packet)
	{
		JPPacketPlayerLoginInfoAck jPPacketPlayerLoginInfoAck = (JPPacketPlayerLoginInfoAck)Packet;
		if (jPPacketPlayerLoginInfoAck.m_Error != 0)
		{
			return;
		}

        // The account ID becomes the token that SendCertifyReq sends. It is also saved together
        // with the auth code through DataManager.
        SetAccountToken(jPPacketPlayerLoginInfoAck.m_AccountID);
		
		DataManager.Instance().SaveAccountInfo(jPPacketPlayerLoginInfoAck.m_AccountID,jPPacketPlayerLoginInfoAck.m_AuthCode);
		DataManager.Log( "RecvPlayerLoginInfoAck()" );
	}
}
