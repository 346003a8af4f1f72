using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Singleton on the "Loop" object: game text, table loading, account and server info, local saves
/// and small helpers. The game tables and their lookups are in DataManager.Tables.cs.
/// </summary>
public partial class DataManager : MonoBehaviour
{
	private static DataManager m_Instance = null;

	// Asset bundles are not built here; every asset loads through Resources.
	public static bool bLoadAssetBundle = false;

	// Shopkeeper models: CharacterData TIDs, beside the other NPC models (1982, 1985, 1995, 1997).
	public const int SHOPUNITMODEL = 1990;
	public const int RAIDSHOPUNITMODEL = 1991;
	public const int GUILDSHOPUNITMODEL = 1992;
	public const int CONQUESTSHOPUNITMODEL = 1993;
	public const int ARENASHOPUNITMODEL = 1994;
	public const int FORGESHOPMODEL = 1996;

	// Patched tables are persistentDataPath + DSFILE_FOLDER + name + DSFILE_EXT.
	public const string DSFILE_FOLDER = "/ds/";
	public const string DSFILE_EXT = ".bytes";
	// Text files (game text, word filter) sit here, patched under the persistent folder or built in
	// under Resources.
	public const string TEXTFILE_FOLDER = "ds_jpn/";
	public const string SOUNDLIST_FILE = "soundlist.json";
	public const string GAMECONFIG_FILE = "ClientConfig";

	// Frame steps: SetFrame(1) is 30 frames a second, SetFrame(2) is 60.
	const int FRAME_STEP = 30;

	public class AccountInfo
	{
		public string strUserID = string.Empty;
		public string strAuthToken = string.Empty;
		public string strLoginType = string.Empty;
	}

	#region Text
	public ELanguageType m_eLanguageType = ELanguageType.ELanguageType_Japan;
	public string m_Language = "ja";

	protected Dictionary<string, string> m_GameTextDic = new Dictionary<string, string>();
	protected List<string> m_lstFilterWord = new List<string>();
	protected bool m_bReadGameText = false;
	protected bool m_bDisregardGameText = false;
	#endregion

	#region Loading
	public int m_iNowReadDSFile = 0;
	public eLoadZipPatchFile m_eLoadZipPatchFile = eLoadZipPatchFile.LoadNeed;
	public int m_iFrame = 1;
	public bool m_bCVDataQuest = false;
	#endregion

	#region Account, servers and config
	protected AccountInfo m_pAccountInfo = new AccountInfo();
	protected ConnectServerInfo m_pMyConnectInfo = new ConnectServerInfo();
	protected List<ConnectServerInfo> m_lstServer = new List<ConnectServerInfo>();
	protected List<string> m_lstLoginServer = new List<string>();

	public bool m_bIsServerTally = false;
	public string m_ServerMarketPath = string.Empty;
	public string m_ServerAppPath = string.Empty;
	public bool m_bAppUpdate = false;
	public bool m_bAgreementClosedServerSel = false;
	public int m_GameId = 0;
	public int m_PlatformId = 0;
	public int m_MarketID = 1;
	public bool m_bGameAgreement = false;
	#endregion

	#region Local saves
	public List<string> m_BlockUserList = new List<string>();
	public bool m_bGuildWarPartySetting = false;

	protected string m_strHaveListAccount = null;
	protected Dictionary<int, int> m_HaveItemDic = new Dictionary<int, int>();
	protected HashSet<int> m_HaveEquipSet = new HashSet<int>();
	protected HashSet<int> m_HaveUnitSet = new HashSet<int>();
	#endregion

	public static DataManager Instance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
		DontDestroyOnLoad(gameObject);

		m_eLanguageType = (ELanguageType)PlayerPrefs.GetInt("Language", (int)ELanguageType.ELanguageType_Japan);
		m_iFrame = PlayerPrefs.GetInt("Frame", 1);
		m_eLoadZipPatchFile = (eLoadZipPatchFile)PlayerPrefs.GetInt("ZipPatchFile", (int)eLoadZipPatchFile.LoadNeed);
		m_bGameAgreement = PlayerPrefs.GetInt("GameAgreement", 0) == 1;
		m_bGuildWarPartySetting = PlayerPrefs.GetInt("GuildWarPartySetting", 0) == 1;

		m_pAccountInfo.strUserID = PlayerPrefs.GetString("AccountID", string.Empty);
		m_pAccountInfo.strAuthToken = PlayerPrefs.GetString("AuthToken", string.Empty);
		m_pAccountInfo.strLoginType = PlayerPrefs.GetString("LoginType", string.Empty);
		m_pMyConnectInfo.strServerCode = PlayerPrefs.GetString("MyServerCode", string.Empty);

		m_BlockUserList.AddRange(SplitSave(PlayerPrefs.GetString("BlockUserList", string.Empty)));
		LoadStageBoosterItem();

		SetLanguageCode();
	}

	#region Static helpers
	public static void Log(object pMessage)
	{
		Debug.Log(pMessage);
	}

	public static void LogError(object pMessage)
	{
		Debug.LogError(pMessage);
	}

	public static void LogWarning(object pMessage)
	{
		Debug.LogWarning(pMessage);
	}

	public static void writeStringToFile(string strText, string strPath)
	{
		File.WriteAllText(strPath, strText);
	}

	public static bool IsStringFromFile(string strPath)
	{
		return File.Exists(strPath);
	}

	/// <summary>
	/// A file under the persistent folder: a plain path with bPath, otherwise a file URL for WWW.
	/// </summary>
	public static string PathForPersistentDataPath(string strFile, bool bPath = false)
	{
		string strFullPath = Application.persistentDataPath + "/" + strFile;
		if (bPath)
			return strFullPath;
		return "file://" + strFullPath;
	}

	// The UI is laid out for 1280x720. Screens narrower than that ratio get bars above and below
	// (UIManager.InitLetterBox); wider ones use their whole width.
	public static float ScreenStartX = 0.0f;

	public static float ScreenStartY
	{
		get
		{
			if ((float)Screen.width / (float)Screen.height > 1.7787777f)
				return 0.0f;
			return (Screen.height - Screen.width * 720.0f / 1280.0f) * 0.5f;
		}
	}

	public static float ScreenWidth
	{
		get { return Screen.width; }
	}

	public static float ScreenWidthRate
	{
		get { return Screen.width / 1280.0f; }
	}

	static string[] SplitSave(string strSave)
	{
		return strSave.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}
	#endregion

	#region Text
	/// <summary>
	/// Null when the key has no text; callers put their own text in its place.
	/// </summary>
	public string GetGameText(string strKey)
	{
		string strText = null;
		if (strKey != null)
			m_GameTextDic.TryGetValue(strKey, out strText);
		return strText;
	}

	/// <summary>
	/// Like GetGameText, but a warning always shows something: the key when it has no text.
	/// </summary>
	public string GetWarringText(string strKey)
	{
		string strText = GetGameText(strKey);
		if (string.IsNullOrEmpty(strText))
			return strKey;
		return strText;
	}

	protected string GetGameTextFile()
	{
		return TEXTFILE_FOLDER + "gametext_" + m_Language + ".txt";
	}

	/// <summary>
	/// Starts reading the game text of the current language: the patched copy if there is one,
	/// otherwise the one built into the app. CheckReadGameText tells when it is done.
	/// </summary>
	public void ReReadGameText()
	{
		m_bReadGameText = false;
		StartCoroutine(ReadGameTextProc());
	}

	public bool CheckReadGameText()
	{
		return m_bReadGameText;
	}

	/// <summary>
	/// The patch changed no file, so the game text read at the title stays as it is and is not
	/// read again before the tables.
	/// </summary>
	public void DisregardGameText()
	{
		m_bDisregardGameText = true;
	}

	IEnumerator ReadGameTextProc()
	{
		// The file is picked a frame later, once the caller has switched the language code.
		yield return null;
		string strText = null;
		yield return ReadLocalText(GetGameTextFile(), (string strRead) => strText = strRead);

		// Game text file: one entry a line, key TAB text; "\n" in the text is a line break.
		m_GameTextDic.Clear();
		if (strText != null)
		{
			string[] strLines = strText.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < strLines.Length; ++i)
			{
				int iTab = strLines[i].IndexOf('\t');
				if (iTab <= 0)
					continue;
				m_GameTextDic[strLines[i].Substring(0, iTab)] = strLines[i].Substring(iTab + 1).Replace("\\n", "\n");
			}
		}

		// Word filter file: one word a line.
		string strFilter = null;
		yield return ReadLocalText(TEXTFILE_FOLDER + "filtering.txt", (string strRead) => strFilter = strRead);

		m_lstFilterWord.Clear();
		if (strFilter != null)
			m_lstFilterWord.AddRange(strFilter.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));

		m_bReadGameText = true;
	}

	/// <summary>
	/// Reads a text file from the persistent folder (the patched copy), or else the copy built into
	/// the app; hands null on when neither is there.
	/// </summary>
	IEnumerator ReadLocalText(string strFile, Action<string> pResult)
	{
		AssetLoad pLoad = new AssetLoad(this, strFile, false);
		while (pLoad.IsDone() == false)
			yield return null;

		string strText = null;
		if (string.IsNullOrEmpty(pLoad.ErrMessage()))
			strText = pLoad.Text();
		pLoad.Dispose();

		if (strText == null)
		{
			pLoad = new AssetLoad(this, strFile, false, UnityEngine.ThreadPriority.Normal, true);
			if (string.IsNullOrEmpty(pLoad.ErrMessage()))
				strText = pLoad.Text();
			pLoad.Dispose();
		}

		pResult(strText);
	}

	public void SetLanguageCode()
	{
		switch (m_eLanguageType)
		{
			case ELanguageType.ELanguageType_Korea: m_Language = "ko"; break;
			case ELanguageType.ELanguageType_English: m_Language = "en"; break;
			case ELanguageType.ELanguageType_France: m_Language = "fr"; break;
			case ELanguageType.ELanguageType_Germany: m_Language = "de"; break;
			case ELanguageType.ELanguageType_Italy: m_Language = "it"; break;
			case ELanguageType.ELanguageType_Spain: m_Language = "es"; break;
			case ELanguageType.ELanguageType_Portugal: m_Language = "pt"; break;
			case ELanguageType.ELanguageType_Russia: m_Language = "ru"; break;
			case ELanguageType.ELanguageType_China: m_Language = "zh"; break;
			case ELanguageType.ELanguageType_Taiwan: m_Language = "tw"; break;
			case ELanguageType.ELanguageType_Thailand: m_Language = "th"; break;
			case ELanguageType.ELanguageType_Indonesia: m_Language = "id"; break;
			default: m_Language = "ja"; break;
		}
	}

	/// <summary>
	/// After the game text changed language, the tables are read again so the texts they hold
	/// follow it.
	/// </summary>
	public void ReLocalizeString()
	{
		for (int i = 0; i < m_iNowReadDSFile && i < m_strDSFileList.Length; ++i)
		{
			DSDataFile pFile = new DSDataFile();
			pFile.ReadFile(m_strDSFileList[i]);
		}
	}

	/// <summary>
	/// Every character the game texts use, once each, for a hidden label that makes the font hold
	/// their glyphs before they are shown.
	/// </summary>
	public string MakeTempPreLoadTexts()
	{
		HashSet<char> pChars = new HashSet<char>();
		StringBuilder pText = new StringBuilder();
		foreach (string strText in m_GameTextDic.Values)
		{
			for (int i = 0; i < strText.Length; ++i)
			{
				if (char.IsWhiteSpace(strText[i]) == false && pChars.Add(strText[i]))
					pText.Append(strText[i]);
			}
		}
		return pText.ToString();
	}

	public string GetStatString(int iStatType)
	{
		return GetGameText("Stat_" + iStatType);
	}

	public string GetJobString(int iJobType)
	{
		return GetGameText("Job_" + iJobType);
	}

	public string GetEquipSubJobString(int iSubJob)
	{
		return GetGameText("EquipSubJob_" + iSubJob);
	}

	public string GetEquipSlotString(EEquipType eType)
	{
		switch ((int)eType)
		{
			case 1: return GetGameText("Weapon");
			case 2: return GetGameText("SubWeapon");
			case 3: return GetGameText("Armor");
			case 4: return GetGameText("Accessory");
		}
		return string.Empty;
	}

	/// <summary>
	/// Rarity to the 1-based grade icon (1 to 8; 6 and up is S or higher).
	/// </summary>
	public int GetGradeIconIndex(int iRare)
	{
		if (iRare < 1)
			return 1;
		if (iRare > 8)
			return 8;
		return iRare;
	}

	public string GetGradeIconString(int iRare)
	{
		return GetGameText("GradeIcon_" + GetGradeIconIndex(iRare));
	}

	/// <summary>
	/// The sprite of a mail sender that is a game text ID (the game's own senders); null for a
	/// player.
	/// </summary>
	public string FindPostNicknameSpr(string strNickNameID)
	{
		return GetGameText(strNickNameID + "_Spr");
	}

	/// <summary>
	/// Each filtered word is replaced by as many '*'.
	/// </summary>
	public string FilteringChattingMessage(string strMessage)
	{
		if (string.IsNullOrEmpty(strMessage))
			return strMessage;

		for (int i = 0; i < m_lstFilterWord.Count; ++i)
		{
			int iIndex = strMessage.IndexOf(m_lstFilterWord[i], StringComparison.OrdinalIgnoreCase);
			while (iIndex >= 0)
			{
				strMessage = strMessage.Substring(0, iIndex) + new string('*', m_lstFilterWord[i].Length) + strMessage.Substring(iIndex + m_lstFilterWord[i].Length);
				iIndex = strMessage.IndexOf(m_lstFilterWord[i], iIndex + m_lstFilterWord[i].Length, StringComparison.OrdinalIgnoreCase);
			}
		}
		return strMessage;
	}

	/// <summary>
	/// True when the text holds anything but letters and digits (names allow no others).
	/// </summary>
	public bool CheckingSpecialText(string strText)
	{
		if (string.IsNullOrEmpty(strText))
			return false;

		for (int i = 0; i < strText.Length; ++i)
		{
			if (char.IsLetterOrDigit(strText[i]) == false)
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when the text holds an emoji: a character outside the basic plane, or with bSymbol one
	/// of the symbol and dingbat blocks.
	/// </summary>
	public bool IsInEmojiString(string strText, bool bSymbol)
	{
		if (string.IsNullOrEmpty(strText))
			return false;

		for (int i = 0; i < strText.Length; ++i)
		{
			char c = strText[i];
			if (char.IsSurrogate(c))
				return true;
			if (bSymbol && ((c >= '\u2600' && c <= '\u27BF') || (c >= '\uFE00' && c <= '\uFE0F') || c == '\u200D'))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps the server's banners meant for this language (or for all) and, with bLoad, requests the
	/// textures of those that have none yet.
	/// </summary>
	public void RollingBannerFiltering(bool bLoad)
	{
		for (int i = m_RollingBannerInfoServerList.Count - 1; i >= 0; --i)
		{
			BannerInfo pInfo = m_RollingBannerInfoServerList[i];
			if (pInfo.m_LanguageType != ELanguageType.ELanguageType_None && pInfo.m_LanguageType != m_eLanguageType)
			{
				if (pInfo.m_TextureInfo != null)
					pInfo.m_TextureInfo.ReleaseData();
				m_RollingBannerInfoServerList.RemoveAt(i);
			}
			else if (bLoad && pInfo.m_TextureInfo == null)
			{
				pInfo.m_TextureInfo = UIManager.Instance().GetUITex(pInfo.m_FileName);
			}
		}
	}
	#endregion

	#region Loading
	/// <summary>
	/// Reads a patched table file into pFile and hands it to the table parser.
	/// </summary>
	public void AccessDSFile(string strFile, DSDataFile pFile)
	{
		if (ReadDSBytes(strFile, pFile) == false)
			return;

		ParseDSFile(strFile, pFile);
	}

	protected bool ReadDSBytes(string strFile, DSDataFile pFile)
	{
		string strPath = Application.persistentDataPath + DSFILE_FOLDER + strFile + DSFILE_EXT;
		if (File.Exists(strPath) == false)
		{
			pFile.bAccessFail = true;
			LogError("DS File Not Found : " + strPath);
			return false;
		}

		pFile.SetData(File.ReadAllBytes(strPath));
		pFile.bLoad = true;
		return true;
	}

	/// <summary>
	/// One table a call, as FilePatchManager paces it after the patch. When the patch changed
	/// files, the game text is read again first.
	/// </summary>
	public void UpdateReadDSFile()
	{
		if (m_bDisregardGameText == false)
		{
			m_bDisregardGameText = true;
			ReReadGameText();
		}

		if (m_bReadGameText == false || m_iNowReadDSFile >= m_strDSFileList.Length)
			return;

		DSDataFile pFile = new DSDataFile();
		pFile.ReadFile(m_strDSFileList[m_iNowReadDSFile]);
		++m_iNowReadDSFile;
	}

	public bool IsLoadClear()
	{
		return m_iNowReadDSFile >= m_strDSFileList.Length;
	}

	/// <summary>
	/// Reads the game config table when the tables were not loaded (the character tool).
	/// </summary>
	public void CheckGameConfigFile()
	{
		if (m_pClientCofing != null)
			return;

		DSDataFile pFile = new DSDataFile();
		pFile.ReadFile(GAMECONFIG_FILE);
	}

	public void SaveZipPatchFile(eLoadZipPatchFile eLoad)
	{
		m_eLoadZipPatchFile = eLoad;
		PlayerPrefs.SetInt("ZipPatchFile", (int)eLoad);
		PlayerPrefs.Save();
	}

	public void SetFrame(int iFrame)
	{
		Application.targetFrameRate = iFrame * FRAME_STEP;
	}

	/// <summary>
	/// Sets the player's frame option (a negative value keeps it) and applies it.
	/// </summary>
	public void DefaultFrame(int iFrame)
	{
		if (iFrame >= 0)
			m_iFrame = iFrame;
		SetFrame(m_iFrame);
	}

	/// <summary>
	/// Voice folders of a voice language other than the default Japanese carry a suffix.
	/// </summary>
	public string GetLocalSoundCVPath()
	{
		if (m_eLanguageType == ELanguageType.ELanguageType_Korea)
			return "_kor";
		return string.Empty;
	}

	/// <summary>
	/// Reads the sound list (patched or built in) into SoundManager.
	/// </summary>
	public IEnumerator AccessSoundListFile()
	{
		string strText = null;
		yield return ReadLocalText(SOUNDLIST_FILE, (string strRead) => strText = strRead);

		SoundManager.Instance().LoadSoundList(strText);
	}

	/// <summary>
	/// The community widget is a mobile SDK's screen; this build carries no such SDK, so there is
	/// nothing to show.
	/// </summary>
	public void NaverCafeWidget(bool bShow)
	{
	}
	#endregion

	#region Account, servers and config
	public AccountInfo GetAccountInfo()
	{
		return m_pAccountInfo;
	}

	public bool IsAccountInfo()
	{
		return string.IsNullOrEmpty(m_pAccountInfo.strUserID) == false;
	}

	public void SaveAccountInfo(string strUserID, string strAuthToken)
	{
		m_pAccountInfo.strUserID = strUserID;
		m_pAccountInfo.strAuthToken = strAuthToken;

		switch (SNS.GetLoginType())
		{
			case EServiceType.EServiceType_Google: m_pAccountInfo.strLoginType = "Google"; break;
			case EServiceType.EServiceType_Facebook: m_pAccountInfo.strLoginType = "Facebook"; break;
			case EServiceType.EServiceType_Twitter: m_pAccountInfo.strLoginType = "Twitter"; break;
			case EServiceType.EServiceType_iOSGameCenter: m_pAccountInfo.strLoginType = "GameCenter"; break;
			default: m_pAccountInfo.strLoginType = "Guest"; break;
		}

		PlayerPrefs.SetString("AccountID", m_pAccountInfo.strUserID);
		PlayerPrefs.SetString("AuthToken", m_pAccountInfo.strAuthToken);
		PlayerPrefs.SetString("LoginType", m_pAccountInfo.strLoginType);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Forgets the account for this run; the saved one stays until DeleteAccountInfo.
	/// </summary>
	public void ResetAccountInfo()
	{
		m_pAccountInfo = new AccountInfo();
	}

	public void DeleteAccountInfo()
	{
		ResetAccountInfo();
		PlayerPrefs.DeleteKey("AccountID");
		PlayerPrefs.DeleteKey("AuthToken");
		PlayerPrefs.DeleteKey("LoginType");
		PlayerPrefs.Save();
	}

	/// <summary>
	/// "1.2.3" gives 1, 2 and 3; a missing or non-numeric part gives 0.
	/// </summary>
	public void GetBuildVersion(string strVersion, out int iMajor, out int iMinor, out int iBuild)
	{
		iMajor = iMinor = iBuild = 0;
		if (string.IsNullOrEmpty(strVersion))
			return;

		string[] strParts = strVersion.Split('.');
		if (strParts.Length > 0) int.TryParse(strParts[0], out iMajor);
		if (strParts.Length > 1) int.TryParse(strParts[1], out iMinor);
		if (strParts.Length > 2) int.TryParse(strParts[2], out iBuild);
	}

	/// <summary>
	/// The patch answer (PatchAck) is one JSON object a line. The file lines ({"P","V","S"}) are the
	/// patch list; the config line is the one with the platform key ("A", or "I" on iPhone):
	/// {"A":"1.0.0","Market":"market://...","AppPath":"http://127.0.0.1:8080/","Tally":"0"}
	/// A is the lowest app version the server takes (an older app must update from Market), AppPath
	/// the file server root (patch files are fetched from AppPath + "jpn/" + path), Tally "1" marks a
	/// review server.
	/// </summary>
	public void ReadServerConfig(string strText)
	{
		if (string.IsNullOrEmpty(strText))
			return;

		string strKey = (Application.platform == RuntimePlatform.IPhonePlayer) ? "I" : "A";
		JCJson pJson = new JCJson();
		string[] strLines = strText.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < strLines.Length; ++i)
		{
			pJson.Parse(strLines[i]);
			string strVersion = pJson.Find(strKey);
			if (string.IsNullOrEmpty(strVersion))
				continue;

			int iMajor, iMinor, iBuild, iNeedMajor, iNeedMinor, iNeedBuild;
			GetBuildVersion(PlugInNegative.getInstance().GetBundleVersion(), out iMajor, out iMinor, out iBuild);
			GetBuildVersion(strVersion, out iNeedMajor, out iNeedMinor, out iNeedBuild);
			m_bAppUpdate = (iMajor * 1000000 + iMinor * 1000 + iBuild) < (iNeedMajor * 1000000 + iNeedMinor * 1000 + iNeedBuild);

			m_ServerMarketPath = pJson.Find("Market");
			m_ServerAppPath = pJson.Find("AppPath");
			m_bIsServerTally = pJson.Find("Tally") == "1";
		}
	}

	/// <summary>
	/// The certify answer (CertifyAck) is the server list, one JSON object a line:
	/// {"Code":"1","Name":"Server 1","IP":"127.0.0.1","Port":"22785","Stat":"3","Default":"1","New":"0",
	/// "CharLV":"0","Icon":"0","Group":"jp","ServerGroup":"2","NO":"1","OS":""}
	/// Stat: 0 hidden, 1 maintenance, 2 busy, 3 good. CharLV: the account's level there (0 none).
	/// Group: the countries it serves (comma list, empty for all). ServerGroup: a ServerGroupType
	/// value. NO: list order. OS: "A", "I" or empty for all.
	/// </summary>
	public void SetServerInfo(string strText)
	{
		m_lstServer.Clear();
		if (string.IsNullOrEmpty(strText))
			return;

		JCJson pJson = new JCJson();
		string[] strLines = strText.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < strLines.Length; ++i)
		{
			pJson.Parse(strLines[i]);
			if (string.IsNullOrEmpty(pJson.Find("Code")))
				continue;

			ConnectServerInfo pInfo = new ConnectServerInfo();
			pInfo.strServerCode = pJson.Find("Code");
			pInfo.strName = pJson.Find("Name");
			pInfo.strIP = pJson.Find("IP");
			pInfo.strPort = pJson.Find("Port");
			pInfo.strServerStat = pJson.Find("Stat");
			pInfo.strServerDefault = pJson.Find("Default");
			pInfo.strServerNew = pJson.Find("New");
			pInfo.strServerCharLV = pJson.Find("CharLV");
			pInfo.strGroup = pJson.Find("Group");
			pInfo.strOS = pJson.Find("OS");
			int.TryParse(pJson.Find("Icon"), out pInfo.iIconIdx);
			int.TryParse(pJson.Find("NO"), out pInfo.iServerNO);
			int iGroup = 0;
			int.TryParse(pJson.Find("ServerGroup"), out iGroup);
			pInfo.eServerGroup = (ServerGroupType)iGroup;

			m_lstServer.Add(pInfo);
		}
	}

	/// <summary>
	/// loginconfig.json, built into the app (one JSON object):
	/// {"GameId":"0","PlatformId":"0","MarketID":"1","LoginServer":""}
	/// GameId and PlatformId go to the sign-in SDKs, MarketID is the store (BillingInfo.m_MarketID).
	/// LoginServer lists "ip:port" login servers (comma list) for the reconnects after the server
	/// list; empty keeps the one the first connect used.
	/// </summary>
	public void ReadClientConnectionInfo(string strText)
	{
		if (string.IsNullOrEmpty(strText))
			return;

		JCJson pJson = new JCJson();
		pJson.Parse(strText);
		int.TryParse(pJson.Find("GameId"), out m_GameId);
		int.TryParse(pJson.Find("PlatformId"), out m_PlatformId);
		int.TryParse(pJson.Find("MarketID"), out m_MarketID);

		m_lstLoginServer.Clear();
		m_lstLoginServer.AddRange(pJson.Find("LoginServer").Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries));
	}

	public void GetRandomServerInfo(out string strIP, out string strPort)
	{
		strIP = JCLoginNetworkManager.m_ServerIP;
		strPort = JCLoginNetworkManager.m_ServerPort.ToString();

		if (m_lstLoginServer.Count <= 0)
			return;

		string strServer = m_lstLoginServer[UnityEngine.Random.Range(0, m_lstLoginServer.Count)];
		int iColon = strServer.LastIndexOf(':');
		if (iColon <= 0)
			return;

		strIP = strServer.Substring(0, iColon);
		strPort = strServer.Substring(iColon + 1);
	}

	/// <summary>
	/// The server this account plays on (its code is kept between runs); never null.
	/// </summary>
	public ConnectServerInfo GetMyInfo()
	{
		return m_pMyConnectInfo;
	}

	public void SaveMyConnectInfo()
	{
		PlayerPrefs.SetString("MyServerCode", m_pMyConnectInfo.strServerCode);
		PlayerPrefs.Save();
	}

	public void ResetMyConnectID()
	{
		m_pMyConnectInfo.strServerCode = string.Empty;
		SaveMyConnectInfo();
	}

	public ConnectServerInfo FindServerByCode(string strCode)
	{
		for (int i = 0; i < m_lstServer.Count; ++i)
		{
			if (m_lstServer[i].strServerCode == strCode)
				return m_lstServer[i];
		}
		return null;
	}

	/// <summary>
	/// The recommended server, else the first one shown; null when none is.
	/// </summary>
	public ConnectServerInfo GetDefSelectServer()
	{
		ConnectServerInfo pFirst = null;
		for (int i = 0; i < m_lstServer.Count; ++i)
		{
			if (m_lstServer[i].strServerStat == "0")
				continue;
			if (m_lstServer[i].strServerDefault == "1")
				return m_lstServer[i];
			if (pFirst == null)
				pFirst = m_lstServer[i];
		}
		return pFirst;
	}

	public int GetServerListCount(ServerGroupType eGroup)
	{
		int iCount = 0;
		for (int i = 0; i < m_lstServer.Count; ++i)
		{
			if (m_lstServer[i].eServerGroup == eGroup)
				++iCount;
		}
		return iCount;
	}

	public ConnectServerInfo GetServerList(ServerGroupType eGroup, int iIndex)
	{
		for (int i = 0; i < m_lstServer.Count; ++i)
		{
			if (m_lstServer[i].eServerGroup != eGroup)
				continue;
			if (iIndex == 0)
				return m_lstServer[i];
			--iIndex;
		}
		return null;
	}

	/// <summary>
	/// The device country when some server names it, else empty (served by the open servers).
	/// </summary>
	public string GetServerCountryCode(string strGEO)
	{
		for (int i = 0; i < m_lstServer.Count; ++i)
		{
			if (IsGroupCountry(m_lstServer[i].strGroup, strGEO))
				return strGEO;
		}
		return string.Empty;
	}

	public bool IsPlayingServer(string strCountry, string strGroup)
	{
		return string.IsNullOrEmpty(strGroup) || IsGroupCountry(strGroup, strCountry);
	}

	bool IsGroupCountry(string strGroup, string strCountry)
	{
		if (string.IsNullOrEmpty(strGroup) || string.IsNullOrEmpty(strCountry))
			return false;
		return Array.IndexOf(strGroup.ToLower().Split(','), strCountry.ToLower()) >= 0;
	}

	public void SaveGameAgreement()
	{
		m_bGameAgreement = true;
		PlayerPrefs.SetInt("GameAgreement", 1);
		PlayerPrefs.Save();
	}
	#endregion

	#region Local saves
	/// <summary>
	/// How much of a currency or item the player holds: gold and gems count their free and paid
	/// parts.
	/// </summary>
	public int GetHaveNum(int iTID)
	{
		if (iTID == 2004)
			return GameMoney.Instance().GamePoint;
		if (iTID == 2005)
			return GameMoney.Instance().CashPoint;
		return JCNetworkManager.Instance.GetItemCount(iTID);
	}

	/// <summary>
	/// Remembers what the player holds now, so later IsBeforeHave* calls mark only newer things.
	/// Only the item and hero lists are read back.
	/// </summary>
	public void SaveHaveList(SaveHaveListType eType)
	{
		LoadHaveList();
		JCNetworkManager pNet = JCNetworkManager.Instance;
		StringBuilder pSave = new StringBuilder();

		switch (eType)
		{
			case SaveHaveListType.ITEM:
				m_HaveItemDic.Clear();
				foreach (JCItemMaterial pItem in pNet.GetItemMaterialDic().Values)
				{
					m_HaveItemDic[pItem.m_TID] = pItem.m_Count;
					pSave.Append(pItem.m_TID).Append(':').Append(pItem.m_Count).Append('\n');
				}
				PlayerPrefs.SetString("HaveItem_" + m_strHaveListAccount, pSave.ToString());

				m_HaveEquipSet.Clear();
				pSave.Length = 0;
				for (int i = 0; i < pNet.GetEquipItemCount(); ++i)
				{
					m_HaveEquipSet.Add(pNet.GetEquipItemByCount(i).m_UID);
					pSave.Append(pNet.GetEquipItemByCount(i).m_UID).Append('\n');
				}
				PlayerPrefs.SetString("HaveEquip_" + m_strHaveListAccount, pSave.ToString());
				break;

			case SaveHaveListType.UNIT:
				m_HaveUnitSet.Clear();
				for (int i = 0; i < pNet.GetCharacterCount(); ++i)
				{
					m_HaveUnitSet.Add(pNet.GetCharacterItemByCount(i).m_TID);
					pSave.Append(pNet.GetCharacterItemByCount(i).m_TID).Append('\n');
				}
				PlayerPrefs.SetString("HaveUnit_" + m_strHaveListAccount, pSave.ToString());
				break;

			default:
				return;
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads the saved lists of the account now logged in, once per account.
	/// </summary>
	void LoadHaveList()
	{
		string strAccount = m_pAccountInfo.strUserID;
		if (m_strHaveListAccount == strAccount)
			return;

		m_strHaveListAccount = strAccount;
		m_HaveItemDic.Clear();
		m_HaveEquipSet.Clear();
		m_HaveUnitSet.Clear();

		string[] strItems = SplitSave(PlayerPrefs.GetString("HaveItem_" + strAccount, string.Empty));
		for (int i = 0; i < strItems.Length; ++i)
		{
			string[] strPair = strItems[i].Split(':');
			int iTID, iCount;
			if (strPair.Length == 2 && int.TryParse(strPair[0], out iTID) && int.TryParse(strPair[1], out iCount))
				m_HaveItemDic[iTID] = iCount;
		}

		foreach (string strUID in SplitSave(PlayerPrefs.GetString("HaveEquip_" + strAccount, string.Empty)))
			m_HaveEquipSet.Add(int.Parse(strUID));

		foreach (string strTID in SplitSave(PlayerPrefs.GetString("HaveUnit_" + strAccount, string.Empty)))
			m_HaveUnitSet.Add(int.Parse(strTID));
	}

	/// <summary>
	/// False (shown as new) when the item was not held at the last save or its count changed.
	/// </summary>
	public bool IsBeforeHaveItem(int iTID, int iCount)
	{
		LoadHaveList();
		int iBefore = 0;
		return m_HaveItemDic.TryGetValue(iTID, out iBefore) && iBefore == iCount;
	}

	public bool IsBeforeHaveEquip(int iUID)
	{
		LoadHaveList();
		return m_HaveEquipSet.Contains(iUID);
	}

	public bool IsBeforeHaveUnit(int iTID)
	{
		LoadHaveList();
		return m_HaveUnitSet.Contains(iTID);
	}

	public void SaveBlockUserList()
	{
		PlayerPrefs.SetString("BlockUserList", string.Join("\n", m_BlockUserList.ToArray()));
		PlayerPrefs.Save();
	}

	public void SaveMyGuildWarSetting()
	{
		PlayerPrefs.SetInt("GuildWarPartySetting", m_bGuildWarPartySetting ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SaveMyGameOption()
	{
		PlayerPrefs.SetInt("Language", (int)m_eLanguageType);
		PlayerPrefs.SetInt("Frame", m_iFrame);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Remembers the mails and friend points now in the mailbox, so only later ones show as new.
	/// </summary>
	public void SaveMailUID()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		StringBuilder pNormal = new StringBuilder();
		StringBuilder pPay = new StringBuilder();
		StringBuilder pGive = new StringBuilder();
		StringBuilder pHelp = new StringBuilder();

		for (int i = 0; i < pNet.m_NormalMailList.Count; ++i)
			pNormal.Append(pNet.m_NormalMailList[i].m_UID).Append('\n');
		for (int i = 0; i < pNet.m_PayMailList.Count; ++i)
			pPay.Append(pNet.m_PayMailList[i].m_UID).Append('\n');
		foreach (JCFriend pFriend in pNet.m_FriendManager.m_MyFriends.Values)
		{
			if (pFriend.m_RecvGivePoint > 0)
				pGive.Append(pFriend.m_FriendAccountUID).Append('\n');
			if (pFriend.m_RecvHelpPoint > 0)
				pHelp.Append(pFriend.m_FriendAccountUID).Append('\n');
		}

		string strAccount = m_pAccountInfo.strUserID;
		PlayerPrefs.SetString("NormalMail_" + strAccount, pNormal.ToString());
		PlayerPrefs.SetString("PayMail_" + strAccount, pPay.ToString());
		PlayerPrefs.SetString("GivePoint_" + strAccount, pGive.ToString());
		PlayerPrefs.SetString("HelpPoint_" + strAccount, pHelp.ToString());
		PlayerPrefs.Save();
	}

	bool FindSavedID(string strKey, long lID)
	{
		return Array.IndexOf(SplitSave(PlayerPrefs.GetString(strKey + "_" + m_pAccountInfo.strUserID, string.Empty)), lID.ToString()) >= 0;
	}

	public bool FindPrvNormalMailID(long lUID)
	{
		return FindSavedID("NormalMail", lUID);
	}

	public bool FindPrvPayMailID(long lUID)
	{
		return FindSavedID("PayMail", lUID);
	}

	public bool FindPrvSendGivePointFriendID(long lFriendIndex)
	{
		return FindSavedID("GivePoint", lFriendIndex);
	}

	public bool FindPrvSendHelpPointFriendID(long lFriendIndex)
	{
		return FindSavedID("HelpPoint", lFriendIndex);
	}
	#endregion

	#region Time

	/// <summary>
	/// Seconds from now until a time kept as JCNetworkManager.GetNowTicks() plus the server's
	/// remaining seconds; negative once it has passed.
	/// </summary>
	public long GetRemainTime(long lTime)
	{
		return lTime - JCNetworkManager.Instance.GetNowTicks();
	}

	/// <summary>
	/// A count of seconds as hours:minutes:seconds, e.g. 3725 gives "01:02:05".
	/// </summary>
	public string GetTimeText(long lSecond)
	{
		if (lSecond < 0)
			lSecond = 0;
		return string.Format("{0:00}:{1:00}:{2:00}", lSecond / 3600, (lSecond / 60) % 60, lSecond % 60);
	}

	public string GetRemainTimeString(long lTime)
	{
		return GetTimeText(GetRemainTime(lTime));
	}

	/// <summary>
	/// How long ago, from a count of seconds: days, else hours, else minutes (at least 1).
	/// </summary>
	public string GetLastLoingTime(long lSecond)
	{
		if (lSecond >= 86400)
			return string.Format(GetGameText("LastLogin_Day") ?? "{0}d", lSecond / 86400);
		if (lSecond >= 3600)
			return string.Format(GetGameText("LastLogin_Hour") ?? "{0}h", lSecond / 3600);
		return string.Format(GetGameText("LastLogin_Min") ?? "{0}m", Math.Max(1, lSecond / 60));
	}

	/// <summary>
	/// Whether Korean time (UTC+9) now lies from h1:m1 up to h2:m2.
	/// </summary>
	public bool IsKoreaTimeRange(int iStartHour, int iStartMin, int iEndHour, int iEndMin)
	{
		DateTime pKorea = DateTime.UtcNow.AddHours(9);
		int iNow = pKorea.Hour * 60 + pKorea.Minute;
		return iNow >= iStartHour * 60 + iStartMin && iNow <= iEndHour * 60 + iEndMin;
	}
	#endregion

	#region Scripts
	/// <summary>
	/// An intro script: DS file ds/&lt;strID&gt;.bytes, int32 row count, then rows of int32 story type,
	/// string text ID, string voice ID. The rows of the player's story type, in order.
	/// </summary>
	public List<IntroData> LoadIntroDS(string strID, eStoryType eType)
	{
		return LoadScriptDS<IntroData>(strID, eType);
	}

	/// <summary>
	/// A story script: DS file ds/story_&lt;strName&gt;.bytes, laid out as the intro scripts.
	/// </summary>
	public List<StoryData> LoadStoryDS(string strName, eStoryType eType)
	{
		return LoadScriptDS<StoryData>("story_" + strName, eType);
	}

	List<T> LoadScriptDS<T>(string strFile, eStoryType eType) where T : IntroData, new()
	{
		List<T> lstScript = new List<T>();
		DSDataFile pFile = new DSDataFile();
		pFile.loadFileName = strFile;
		if (ReadDSBytes(strFile, pFile) == false)
			return lstScript;

		int iCount;
		pFile.ReadNumber(out iCount);
		for (int i = 0; i < iCount; ++i)
		{
			int iType;
			T pData = new T();
			pFile.ReadNumber(out iType);
			pFile.ReadString(out pData.m_sTextID);
			pFile.ReadString(out pData.m_sAudioID);
			if (iType == (int)eType)
				lstScript.Add(pData);
		}
		return lstScript;
	}

	public bool LoadTutorialFile(string strScriptName)
	{
		return TutorialManager.LoadXML(strScriptName);
	}

	/// <summary>
	/// The first stage of each ten (after the first) opens the chapter intro the first time it is
	/// played, with the stage selected, as the intro takes its chapter from the selected stage;
	/// pCallback gets the intro screen when it opens. Another stage plays its talk
	/// (stage_&lt;theme&gt;_&lt;stage&gt;, themes counted as GameScene counts them for the stage's end talk) in
	/// place of the start screen, which the talk opens when it closes.
	/// </summary>
	public bool CheckStageIntro(StageInfo pStageInfo, UICallback pCallback = null)
	{
		if (pStageInfo == null || JCNetworkManager.Instance.GetStageScore(pStageInfo.m_Index) != 0)
			return false;

		if (pStageInfo.m_Index > 1 && pStageInfo.m_Index % 10 == 1 && pStageInfo.m_Index % 120 > 1)
		{
			JCNetworkManager.Instance.SetSelStage(pStageInfo.m_Index);
			UIManager.Instance().AddUI("IntroUI", pCallback);
			return true;
		}

		int iTheme = ((pStageInfo.m_Index - 1) / 10 + 1) % 12;
		if (iTheme == 0)
			iTheme = 12;
		if (JCNetworkManager.Instance.IsSeaonType(pStageInfo, SeasonMapType.SeasonTwoMap))
			iTheme = 12 + pStageInfo.m_Theme;
		if (TutorialManager.ExecuteIntroTalk(iTheme, (pStageInfo.m_Index - 1) % 10 + 1) == false)
			return false;
		JCNetworkManager.Instance.SetSelStage(pStageInfo.m_Index);
		return true;
	}
	#endregion
}
