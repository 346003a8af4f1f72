using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Launch, patch download and login, through the program's own start.</summary>
	public class StartTests
	{
		[Fact]
		public void RegisteredPlayerReachesTheLobbyWithTheServersAccount()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				string strScreen = p.LoginToLobby();
				Assert.Contains("LobbyUI(Clone)/NickNameLabel \"Hero\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/LevelLabel \"8\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/GoldLabel \"25000\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/GemLabel \"300\"", strScreen);
				Assert.True(File.Exists(Path.Combine(p.m_strPersistent, "ds", "CharacterData.bytes")));
			}
		}

		/// <summary>The start as a new user: title, patch and tables, guest login, the nickname registered with the comic story, the first battle with that story's guide lines, then the lobby shows that name at the first level with the server account's currencies, and the lobby's buttons.</summary>
		[Fact]
		public void NewPlayerRegistersAndReachesTheLobbyAtTheFirstLevel()
		{
			using (PlayerSession p = new PlayerSession())
			{
				string strScreen = p.NewPlayerToLobby("Newbie", "Comic");
				Assert.Contains("TutorialUI(Clone)/TalkLabel \"Goblins! They smell worse than my socks. Your heroes fight on their own.\"", p.Log());
				Assert.Contains("LobbyUI(Clone)/NickNameLabel \"Newbie\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/LevelLabel \"1\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/ExpLabel \"0/100\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/StageButton <button>", strScreen);
				Assert.Contains("LobbyUI(Clone)/GoldLabel \"25000\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/GemLabel \"300\"", strScreen);
				Assert.Contains("titleUI(Clone)/Panel/VersionLabel", p.Log());
				Assert.Contains("[server] game register Newbie", p.Log());
				Assert.True(File.Exists(Path.Combine(p.m_strPersistent, "ds", "CharacterData.bytes")));
			}
		}

		// ---- jobs

		/// <summary>J01: the main patch, then the voice-pack pass, then the tables; a second start with the same storage downloads nothing.</summary>
		[Fact]
		public void SecondStartWithTheSameFilesDownloadsNothing()
		{
			// both starts serve one copy of data/, so a table edited meanwhile can't count as new
			using (PlayerSession p = new PlayerSession(null, d => { }))
			{
				Assert.Contains("New game data is available", p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton"));
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitFor("LoginUI(Clone)/LoginPanel/LoginButton");
				string strLog = p.Log();
				int iTable = strLog.IndexOf("[server] http patch/ds/CharacterData.bytes 200");
				int iVoice = strLog.IndexOf("[server] http cvzip/version.json 200");
				Assert.True(iTable >= 0 && iVoice > iTable, "the voice pass follows the main patch");

				using (PlayerSession p2 = new PlayerSession(null, d => { Directory.Delete(d, true); CopyFiles(p.m_strDataDir, d, null); }))
				{
					// the same storage: what the first start wrote (not its server settings or preferences: the second start has its own)
					CopyFiles(p.m_strPersistent, p2.m_strPersistent, "IPConfig.txt PlayerPrefs.json");
					p2.WaitFor("LoginUI(Clone)/LoginPanel/LoginButton");
					string strLog2 = p2.Log();
					Assert.DoesNotContain("[server] http patch/", strLog2);
					Assert.DoesNotContain("New game data is available", strLog2);
					Assert.Contains("[server] http cvzip/version.json 200", strLog2);
				}
			}
		}

		/// <summary>J01: the menu's sound download runs the voice pass in FileUpdateUI; OK closes it and the menu comes back.</summary>
		[Fact]
		public void SoundDownloadFromTheMenuRunsTheVoicePass()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenMenu(p);
				int iFrom = p.Log().Length;
				p.Tap("MenuPopupUI(Clone)/SoundDownloadButton");
				string strScreen = p.WaitFor("FileUpdateUI(Clone)/OneButton/PopupOKButton");
				Assert.Contains("FileUpdateUI(Clone)/Text \"Update complete.\"", strScreen);
				Assert.DoesNotContain("MenuPopupUI(Clone)/OptionButton", strScreen);
				Assert.Contains("[server] http version_cv.json 200", p.Log().Substring(iFrom));
				p.Tap("FileUpdateUI(Clone)/OneButton/PopupOKButton");
				p.WaitFor("MenuPopupUI(Clone)/OptionButton");
				p.Frames(2);
				Assert.DoesNotContain("FileUpdateUI(Clone)", p.Screen());
			}
		}

		/// <summary>J02: the server list shows the servers; picking the one that is down and starting ends in the reconnect popup.</summary>
		[Fact]
		public void StartingOnADownServerOpensTheReconnectPopup()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				ToServerStart(p);
				p.Tap("LoginUI(Clone)/StartPanel/ServerButton");
				string strScreen = p.WaitFor("ServerSelUI(Clone)/ListPanel/Scroll/Grid/Item2/Element");
				Assert.Contains("Item0/Element/ServerNameLabel \"Stand-in 1\"", strScreen);
				Assert.Contains("Item2/Element/ServerNameLabel \"Stand-in 3\"", strScreen);
				Assert.Contains("ServerSelUI(Clone)/LastLoginButton/ServerNameLabel \"Stand-in 1\"", strScreen);
				p.Tap("ServerSelUI(Clone)/ListPanel/Scroll/Grid/Item2/Element");
				p.WaitFor("ServerButton/ServerLabel \"Stand-in 3\"");
				p.Frames(2);
				Assert.DoesNotContain("ServerSelUI(Clone)", p.Screen());
				p.Tap("LoginUI(Clone)/StartPanel/StartButton");
				strScreen = p.WaitFor("serverreconnectui(Clone)/Text");
				Assert.Contains("serverreconnectui(Clone)/Text \"The connection to the game server was lost.\"", strScreen);
				Assert.Contains("serverreconnectui(Clone)/OneButton/PopupOKButton/Label \"Retry\"", strScreen);
				Assert.DoesNotContain("JPPacketPlayerLoginReq", p.Log());
			}
		}

		/// <summary>J02: signing out forgets the account and goes back through the logo splash to the login screen.</summary>
		[Fact]
		public void SignOutReturnsToTheLoginScreen()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				ToServerStart(p);
				Assert.Contains("\"AccountID\":\"s:standin-0001\"", File.ReadAllText(Path.Combine(p.m_strPersistent, "PlayerPrefs.json")));
				p.Tap("LoginUI(Clone)/StartPanel/SignOutButton");
				Assert.Contains("popupUI(Clone)/Text \"Sign out?\"", p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton"));
				int iFrom = p.Log().Length;
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitForLog("Login Scene Start", iFrom);
				string strScreen = p.WaitFor("LoginUI(Clone)/LoginPanel/GuestButton");
				Assert.DoesNotContain("LoginUI(Clone)/StartPanel", strScreen);
				Assert.DoesNotContain("AccountID", File.ReadAllText(Path.Combine(p.m_strPersistent, "PlayerPrefs.json")));
			}
		}

		/// <summary>J03: a nickname under two letters or with a sign is turned away before anything is sent.</summary>
		[Fact]
		public void ShortOrSignedNicknameShowsTheErrorPopup()
		{
			using (PlayerSession p = new PlayerSession())
			{
				ToNickname(p);
				p.Type("NickRegisterUI(Clone)/NickInput", "A");
				p.Tap("NickRegisterUI(Clone)/PopupOKButton");
				Assert.Contains("popupUI(Clone)/Text \"The nickname must be 2 to 12 characters long.\"", p.WaitFor("popupUI(Clone)/OneButton/PopupOKButton"));
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				p.Type("NickRegisterUI(Clone)/NickInput", "b!");
				p.Tap("NickRegisterUI(Clone)/PopupOKButton");
				string strScreen = p.WaitFor("popupUI(Clone)/Text \"This nickname cannot be used.\"");
				Assert.Contains("NickRegisterUI(Clone)/NickInput <input \"Ab!\">", strScreen);
				Assert.DoesNotContain("JPPacketPlayerRegisterReq", p.Log());
			}
		}

		/// <summary>J03: a new player registers a nickname, picks the normal story and watches the intro until it hands over to the first battle.</summary>
		[Fact]
		public void NewPlayerRegistersPicksAStoryAndWatchesTheIntro()
		{
			using (PlayerSession p = new PlayerSession())
			{
				ToNickname(p);
				p.Type("NickRegisterUI(Clone)/NickInput", "Hero");
				p.Tap("NickRegisterUI(Clone)/PopupOKButton");
				p.WaitFor("StorySelPopupUI(Clone)/Normal");
				Assert.Contains("[server] game register Hero, tutorial skip 0", p.Log());
				p.Tap("StorySelPopupUI(Clone)/Normal");
				Assert.Contains("popupUI(Clone)/Text \"Play the normal story?\"", p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton"));
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				string strScreen = p.WaitFor("IntroUI(Clone)/Intor1/IntroLabel1 \"");		// the first page's first line
				Assert.Contains("[server] game story 1", p.Log());
				Assert.DoesNotContain("LoginUI(Clone)", strScreen);
				int iFrom = p.Log().Length;
				p.Tap("IntroUI(Clone)/Panel/SkipButton");
				p.WaitForLog("Loading Scene End", iFrom);
				Assert.Matches("Load map_\\w+ Scene", p.Log().Substring(iFrom));		// the first tutorial stage's map
				Assert.DoesNotContain("IntroUI(Clone)", p.Screen());
			}
		}

		/// <summary>J03: a chapter's first stage, picked on the map, opens the chapter intro; skipping it leads to that stage's start screen.</summary>
		[Fact]
		public void ChapterIntroLeadsToItsStagesStartScreen()
		{
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("ds/StageInfo.txt", "#columns int\n9\n", "#columns int\n10\n",
				"thumb_1_3\t3\t5\n121\t", "thumb_1_3\t3\t5\n11\t1\t2\t6\t2\t0\t700\t0\t100\t200\t2-1 Dark Wood\tChapter 2 Dark Wood\tmap_field\tThe wood is dark.\tthumb_1_3\t3\t5\n121\t")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/StageButton");
				p.WaitFor("ContinentUI(Clone)");
				p.Tap("ContinentUI(Clone)/FernanContinent");
				p.WaitFor("MapSelUI(Clone)/Camera/Panel/Stage11");
				p.Tap("MapSelUI(Clone)/Camera/Panel/Stage11");
				p.WaitFor("IntroUI(Clone)/Panel/SkipButton");
				p.Tap("IntroUI(Clone)/Panel/SkipButton");
				Assert.Contains("MapStartUI(Clone)/NameLabel \"2-1 Dark Wood\"", p.WaitFor("MapStartUI(Clone)/StartButton"));
				Assert.DoesNotContain("GameUI(Clone)", p.Screen());
			}
		}

		/// <summary>J05: linking the guest account to a sign-in service: the service answers "not signed in", so nothing is sent and the account stays a guest.</summary>
		[Fact]
		public void GuestLinkWithoutASignInShowsTheGuestPopup()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenMenu(p);
				p.Tap("MenuPopupUI(Clone)/AccountInfoButton");
				string strScreen = p.WaitFor("OptionUI(Clone)/AccountPanel/AccountLinkButton");
				Assert.Contains("OptionUI(Clone)/AccountPanel/NickNameLabel \"Hero\"", strScreen);
				p.Tap("OptionUI(Clone)/AccountPanel/AccountLinkButton");
				p.WaitFor("GuestPopupUI(Clone)/GoogleButton");
				p.Tap("GuestPopupUI(Clone)/GoogleButton");
				strScreen = p.WaitFor("popupUI(Clone)/Text");
				Assert.Contains("popupUI(Clone)/Text \"Signing in to the service failed. The account is still a guest account.\"", strScreen);
				Assert.Contains("GuestPopupUI(Clone)/GoogleButton", strScreen);
				Assert.DoesNotContain("JPPacketAccountSynchronizeReq", p.Log());
				Assert.Contains("\"LoginType\":\"s:Guest\"", File.ReadAllText(Path.Combine(p.m_strPersistent, "PlayerPrefs.json")));
			}
		}

		/// <summary>J05: the nickname ticket is used from the inventory's items tab; the typed name goes to the server and the lobby shows it.</summary>
		[Fact]
		public void NicknameChangeWithATicketShowsTheNewName()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/InvenButton");
				p.WaitFor("InvenUI(Clone)/SortItem");
				p.Tap("InvenUI(Clone)/SortItem");
				p.WaitFor("InvenUI(Clone)/ItemPanel/UseButton");
				p.Tap("InvenUI(Clone)/ListPanel/Scroll/Grid/Item1/Element/ItemButton1");
				Assert.Contains("InvenUI(Clone)/ItemPanel/ItemNameLabel \"[4fa8ff]Nickname Ticket[-]\"", p.Screen());
				p.Tap("InvenUI(Clone)/ItemPanel/UseButton");
				p.WaitFor("NickChangeUI(Clone)/NickInput");
				p.Type("NickChangeUI(Clone)/NickInput", "Champ");
				p.Tap("NickChangeUI(Clone)/PopupOKButton");
				Assert.Contains("popupUI(Clone)/Text \"Your nickname has been changed.\"", p.WaitFor("popupUI(Clone)/OneButton/PopupOKButton"));
				Assert.Contains("JPPacketNickNameChangeReq", p.Log());
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				p.Tap("InvenUI(Clone)/CloseButton");
				p.WaitFor("LobbyUI(Clone)/NickNameLabel \"Champ\"");
			}
		}

		/// <summary>J40: an empty code is turned away; a typed code, entered, reaches the server and the popup confirms it.</summary>
		[Fact]
		public void CouponCodeReachesTheServer()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenMenu(p);
				p.Tap("MenuPopupUI(Clone)/CouponButton");
				p.WaitFor("CouponUI(Clone)/CouponInput");
				p.Tap("CouponUI(Clone)/PopupOKButton");
				Assert.Contains("popupUI(Clone)/Text \"Enter a coupon code.\"", p.WaitFor("popupUI(Clone)/OneButton/PopupOKButton"));
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				p.Type("CouponUI(Clone)/CouponInput", "SPRING2024\\n");
				p.Tap("CouponUI(Clone)/PopupOKButton");
				Assert.Contains("popupUI(Clone)/Text \"The coupon was registered.\"", p.WaitFor("popupUI(Clone)/Text \"The coupon"));
				Assert.Contains("JPPacketCouponUseReq", p.Log());
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				Assert.Contains("MenuPopupUI(Clone)/CouponButton", p.WaitFor("MenuPopupUI(Clone)/CouponButton"));
			}
		}

		/// <summary>J41: the menu's options: a changed option is saved and sent, the language list, the credits roll, the web page notice, and a switch to English and back reads each language's text.</summary>
		[Fact]
		public void OptionChangeIsSavedAndTheMenuPagesOpen()
		{
			// the English text's notice title tells which file was read
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("Resources/ds_jpn/gametext_en.txt", "\nNotice\tNotice\n", "\nNotice\tNotice (en)\n")))
			{
				OpenMenu(p);
				p.Tap("MenuPopupUI(Clone)/OptionButton");
				string strScreen = p.WaitFor("OptionUI(Clone)/GamePanel/FrameCheck");
				Assert.Contains("OptionUI(Clone)/GamePanel/FrameCheck ( )", strScreen);
				Assert.Contains("OptionUI(Clone)/GamePanel/PushCheck (x)", strScreen);
				p.Tap("OptionUI(Clone)/GamePanel/FrameCheck");
				p.Tap("OptionUI(Clone)/GamePanel/PushCheck");
				p.Frames(10);
				Assert.Contains("\"Frame\":\"i:2\"", File.ReadAllText(Path.Combine(p.m_strPersistent, "PlayerPrefs.json")));
				Assert.Contains("JPPacketGameOptionReq", p.Log());

				p.Tap("OptionUI(Clone)/GamePanel/LanguageButton");
				strScreen = p.WaitFor("LanguageUI(Clone)/CloseButton");
				Assert.Contains("LanguageUI(Clone)/Jpn/Jpn (x)", strScreen);
				Assert.Contains("LanguageUI(Clone)/Eng/Eng ( )", strScreen);
				p.Tap("LanguageUI(Clone)/CloseButton");
				p.Frames(10);

				p.Tap("OptionUI(Clone)/GamePanel/CreditButton");
				Assert.Contains("CreditUI(Clone)/CreditPanel/WORD1 \"Credits\"", p.WaitFor("CreditUI(Clone)/CreditPanel/WORD1"));
				p.Frames(200);
				Assert.DoesNotContain("CreditUI(Clone)", p.Screen());

				p.Tap("OptionUI(Clone)/CloseButton");
				p.WaitFor("MenuPopupUI(Clone)/WebSiteButton");
				p.Tap("MenuPopupUI(Clone)/WebSiteButton");
				strScreen = p.WaitFor("noticeui(Clone)/TitleLabel");
				Assert.Contains("noticeui(Clone)/TitleLabel \"Notice\"", strScreen);
				Assert.Contains("\nWebViewObject\n", strScreen);
				p.Tap("noticeui(Clone)/CloseButton");
				p.Frames(10);
				Assert.DoesNotContain("WebViewObject", p.Screen());

				Assert.Contains("noticeui(Clone)/TitleLabel \"Notice (en)\"", SwitchLanguage(p, "Eng"));
				Assert.Contains("noticeui(Clone)/TitleLabel \"Notice\"", SwitchLanguage(p, "Jpn"));
			}
		}

		// the menu's options, the language screen's check box, its text read (the chat channel follows), back to the menu; the web page notice
		static string SwitchLanguage(PlayerSession p, string strLanguage)
		{
			p.Tap("MenuPopupUI(Clone)/OptionButton");
			p.WaitFor("OptionUI(Clone)/GamePanel/LanguageButton");
			p.Tap("OptionUI(Clone)/GamePanel/LanguageButton");
			p.WaitFor("LanguageUI(Clone)/CloseButton");
			int iFrom = p.Log().Length;
			p.Tap("LanguageUI(Clone)/" + strLanguage + "/" + strLanguage);
			p.WaitForLog("JPPacketEnterChatChannelReq", iFrom);
			p.Tap("LanguageUI(Clone)/CloseButton");
			p.Tap("OptionUI(Clone)/CloseButton");
			p.WaitFor("MenuPopupUI(Clone)/WebSiteButton");
			p.Tap("MenuPopupUI(Clone)/WebSiteButton");
			string strScreen = p.WaitFor("noticeui(Clone)/TitleLabel");
			p.Tap("noticeui(Clone)/CloseButton");
			return strScreen;
		}

		// ---- rules these jobs rest on (in-process)

		/// <summary>Every text id that src looks up by a literal has a line in the game text of each language the language screen offers (Jpn, Eng).</summary>
		[Fact]
		public void GameTextOfEachLanguageHoldsEveryIdTheCodeLooksUp()
		{
			HashSet<string> lstIds = new HashSet<string>();
			foreach (string strFile in Directory.GetFiles(Path.Combine(PlayerSession.Root, "src"), "*.cs", SearchOption.AllDirectories))
				foreach (Match m in Regex.Matches(File.ReadAllText(strFile), "\\bGet(?:GameText|WarringText)\\(\\s*\"([^\"]+)\"\\s*\\)"))
					lstIds.Add(m.Groups[1].Value);
			Assert.True(lstIds.Count > 500, lstIds.Count + " ids");
			foreach (string strLanguage in new[] { "ja", "en" })
			{
				HashSet<string> lstMissing = new HashSet<string>(lstIds);
				foreach (string strLine in File.ReadAllLines(Path.Combine(PlayerSession.Root, "data", "Resources", "ds_jpn", "gametext_" + strLanguage + ".txt")))
					if (strLine.IndexOf('\t') > 0) lstMissing.Remove(strLine.Substring(0, strLine.IndexOf('\t')));
				Assert.True(lstMissing.Count == 0, strLanguage + " lacks " + string.Join(", ", lstMissing));
			}
		}

		/// <summary>The packets of these jobs read back what was written, and Crypt leaves the header and undoes itself.</summary>
		[Fact]
		public void PacketsRoundTripAndCryptUndoesItself()
		{
			JPPacketPlayerRegisterReq pReg = new JPPacketPlayerRegisterReq();
			pReg.m_NickName = "ヒーロー12";
			pReg.m_TutorialSkip = 1;
			JPPacketPlayerRegisterReq pReg2 = InProcess.RoundTrip(pReg, 12 + 64 + 1);
			Assert.Equal("ヒーロー12", pReg2.m_NickName);
			Assert.Equal(1, pReg2.m_TutorialSkip);

			JPPacketStorySetReq pStory = new JPPacketStorySetReq();
			pStory.m_Story = (byte)eStoryType.Comedy;
			Assert.Equal((byte)2, InProcess.RoundTrip(pStory, 13).m_Story);

			JPPacketCouponUseReq pCoupon = new JPPacketCouponUseReq();
			pCoupon.m_CouponCode = "ABCDEFGH12345678";
			Assert.Equal("ABCDEFGH12345678", InProcess.RoundTrip(pCoupon, 12 + 49).m_CouponCode);

			JPPacketNickNameChangeReq pNick = new JPPacketNickNameChangeReq();
			pNick.m_NickName = "NewName";
			Assert.Equal("NewName", InProcess.RoundTrip(pNick).m_NickName);

			// a patch answer piece: the text at its offset in the whole
			JPPacketPatchAck pPatch = new JPPacketPatchAck();
			byte[] pText = Encoding.UTF8.GetBytes("{\"P\":\"version\",\"V\":\"3\"}");
			pPatch.m_TotalSize = 9000;
			pPatch.m_ResponseOffset = 8192;
			pPatch.m_ResponseSize = pText.Length;
			Buffer.BlockCopy(pText, 0, pPatch.m_Response, 0, pText.Length);
			JPPacketPatchAck pPatch2 = InProcess.RoundTrip(pPatch, 12 + 12 + 8192);
			Assert.Equal(9000, pPatch2.m_TotalSize);
			Assert.Equal(8192, pPatch2.m_ResponseOffset);
			Assert.Equal("{\"P\":\"version\",\"V\":\"3\"}", Encoding.UTF8.GetString(pPatch2.m_Response, 0, pPatch2.m_ResponseSize));

			// Crypt: the 12-byte header stays, the body changes, and a second pass gives it back
			byte[] pData = new byte[pReg.Size()];
			pReg.m_Size = (short)pData.Length;
			pReg.m_Type = JPPacketPlayerRegisterReq.g_Type;
			pReg.Write(pData, 0);
			byte[] pSent = new byte[pData.Length];
			JCNetworkSocket pSocket = new JCNetworkSocket();
			pSocket.Crypt(pSent, 0, pData, 0, pData.Length);
			Assert.Equal(pData[..12], pSent[..12]);
			Assert.NotEqual(pData[12..20], pSent[12..20]);
			byte[] pBack = new byte[pData.Length];
			pSocket.Crypt(pBack, 0, pSent, 0, pSent.Length);
			Assert.Equal(pData, pBack);
		}

		/// <summary>DSDataFile: the 8-byte header, then numbers and strings in order; a short or long file fails CheckLoadComplete.</summary>
		[Fact]
		public void DataFileReadsInOrderAndChecksItsLength()
		{
			MemoryStream pStream = new MemoryStream();
			BinaryWriter pWriter = new BinaryWriter(pStream);
			pWriter.Write(7L);
			pWriter.Write(1001);
			pWriter.Write(123456789012L);
			byte[] pName = Encoding.UTF8.GetBytes("剣士\0\0");
			pWriter.Write((short)pName.Length);
			pWriter.Write(pName);
			pWriter.Write((short)0);
			byte[] pFile = pStream.ToArray();

			DSDataFile pDS = new DSDataFile();
			pDS.SetData(pFile);
			int iID;
			long lValue;
			string strName, strEmpty;
			pDS.ReadNumber(out iID);
			pDS.ReadNumber(out lValue);
			pDS.ReadString(out strName);
			pDS.ReadString(out strEmpty);
			Assert.Equal(7L, pDS.lHeader);
			Assert.Equal(1001, iID);
			Assert.Equal(123456789012L, lValue);
			Assert.Equal("剣士", strName);
			Assert.Equal(string.Empty, strEmpty);
			Assert.True(pDS.m_ReadSuccess);
			Assert.True(pDS.CheckLoadComplete());

			// one byte short: the string fails, later reads give defaults, the check fails
			DSDataFile pShort = new DSDataFile();
			pShort.SetData(pFile[..(pFile.Length - 3)]);
			pShort.ReadNumber(out iID);
			pShort.ReadNumber(out lValue);
			pShort.ReadString(out strName);
			pShort.ReadNumber(out iID);
			Assert.False(pShort.m_ReadSuccess);
			Assert.Equal(string.Empty, strName);
			Assert.Equal(0, iID);
			Assert.False(pShort.CheckLoadComplete());

			// bytes left over fail too
			DSDataFile pLong = new DSDataFile();
			pLong.SetData(pFile);
			pLong.ReadNumber(out iID);
			Assert.True(pLong.m_ReadSuccess);
			Assert.False(pLong.CheckLoadComplete());
		}

		/// <summary>DataManager: the patch answer's config line, the server list and its picks, the built-in connection config, the nickname rules.</summary>
		[Fact]
		public void DataManagerReadsTheServerConfigAndList()
		{
			DataManager pData = InProcess.Data();

			pData.ReadServerConfig("{\"P\":\"ds/A.bytes\",\"V\":\"2\",\"S\":\"10\"}\n{\"A\":\"1.2.0\",\"I\":\"1.0.0\",\"Market\":\"market://x\",\"AppPath\":\"http://127.0.0.1:9/\",\"Tally\":\"1\"}\n");
			Assert.Equal("http://127.0.0.1:9/", pData.m_ServerAppPath);
			Assert.Equal("market://x", pData.m_ServerMarketPath);
			Assert.True(pData.m_bIsServerTally);
			Assert.True(pData.m_bAppUpdate);		// the app is 1.1.1, the server takes 1.2.0 and up
			pData.ReadServerConfig("{\"A\":\"1.1.1\",\"AppPath\":\"http://127.0.0.1:9/\",\"Tally\":\"0\"}");
			Assert.False(pData.m_bAppUpdate);
			Assert.False(pData.m_bIsServerTally);
			Assert.Equal("http://127.0.0.1:9/jpn/ds/A.bytes", FilePatchManager.GetFileServerPath("ds/A.bytes"));

			pData.SetServerInfo(
				"{\"Code\":\"1\",\"Name\":\"One\",\"IP\":\"127.0.0.1\",\"Port\":\"10\",\"Stat\":\"0\",\"Default\":\"0\",\"ServerGroup\":\"2\",\"NO\":\"1\"}\n" +
				"{\"Code\":\"2\",\"Name\":\"Two\",\"IP\":\"127.0.0.1\",\"Port\":\"20\",\"Stat\":\"3\",\"Default\":\"0\",\"ServerGroup\":\"2\",\"NO\":\"2\"}\n" +
				"{\"Code\":\"3\",\"Name\":\"Three\",\"IP\":\"127.0.0.1\",\"Port\":\"30\",\"Stat\":\"2\",\"Default\":\"1\",\"ServerGroup\":\"1\",\"NO\":\"3\",\"Icon\":\"7\"}\n");
			Assert.Equal(2, pData.GetServerListCount(ServerGroupType.EGroup_World));
			Assert.Equal("Two", pData.GetServerList(ServerGroupType.EGroup_World, 1).strName);
			Assert.Null(pData.GetServerList(ServerGroupType.EGroup_World, 2));
			Assert.Equal("Three", pData.GetDefSelectServer().strName);
			Assert.Equal(7, pData.FindServerByCode("3").iIconIdx);
			Assert.Null(pData.FindServerByCode("9"));
			pData.SetServerInfo("{\"Code\":\"1\",\"Name\":\"One\",\"Stat\":\"0\"}\n{\"Code\":\"2\",\"Name\":\"Two\",\"Stat\":\"3\"}");
			Assert.Equal("Two", pData.GetDefSelectServer().strName);	// no default: the first one shown

			pData.ReadClientConnectionInfo("{\"GameId\":\"5\",\"PlatformId\":\"6\",\"MarketID\":\"2\",\"LoginServer\":\"127.0.0.1:1, 127.0.0.1:2\"}");
			Assert.Equal(5, pData.m_GameId);
			Assert.Equal(2, pData.m_MarketID);

			int iMajor, iMinor, iBuild;
			pData.GetBuildVersion("2.10.x", out iMajor, out iMinor, out iBuild);
			Assert.Equal(new[] { 2, 10, 0 }, new[] { iMajor, iMinor, iBuild });

			// nickname rules: letters and digits of any script; no signs, spaces or emoji
			Assert.False(pData.CheckingSpecialText("Hero12"));
			Assert.False(pData.CheckingSpecialText("勇者"));
			Assert.True(pData.CheckingSpecialText("He ro"));
			Assert.True(pData.CheckingSpecialText("b!"));
			Assert.True(pData.IsInEmojiString("Hero\U0001F600", false));
			Assert.True(pData.IsInEmojiString("Hero\u2764", true));
			Assert.False(pData.IsInEmojiString("Hero\u2764", false));
		}

		/// <summary>The patch lists: one JSON record a line, the app-version line skipped, a later line for a path wins; a table whose version differs from the server's needs the download.</summary>
		[Fact]
		public void PatchListsAreReadAndVersionsCompared()
		{
			InProcess.Data();
			FilePatchManager pPatch = new GameObject("patch").AddComponent<FilePatchManager>();
			MethodInfo pRead = typeof(FilePatchManager).GetMethod("ReadPatchList", BindingFlags.NonPublic | BindingFlags.Instance);
			pRead.Invoke(pPatch, new object[] { true,
				"{\"A\":\"1.0.0\",\"AppPath\":\"http://127.0.0.1:9/\"}\n" +
				"{\"P\":\"version\",\"V\":\"4\",\"S\":\"0\"}\r" +
				"{\"P\":\"ds/StageInfo.bytes\",\"V\":\"2\",\"S\":\"442\"}\n" +
				"{\"P\":\"ds/ItemEtcData.bytes\",\"V\":\"1\",\"S\":\"596\"}\n" +
				"{\"P\":\"ds/ItemEtcData.bytes\",\"V\":\"3\",\"S\":\"600\"}\n" +
				"{\"P\":\"ds/Bad.bytes\",\"V\":\"x\",\"S\":\"1\"}\n" });
			Assert.True(pPatch.CheckDSFileVersion("ds/StageInfo.bytes", 2));
			Assert.True(pPatch.CheckDSFileVersion("ds/Bad.bytes", 5));		// a version that is no number is not listed
			Assert.True(pPatch.CheckDSFileVersion("ds/NotListed.bytes", 1));
			Assert.False(pPatch.IsRetryPatch());
			Assert.True(pPatch.CheckDSFileVersion("ds/ItemEtcData.bytes", 3));
			Assert.False(pPatch.CheckDSFileVersion("ds/ItemEtcData.bytes", 1));

			// the client list holding the file marks the patch for a retry of that file
			pRead.Invoke(pPatch, new object[] { false, "{ \"P\" : \"ds/StageInfo.bytes\", \"V\" : \"2\", \"S\" : \"442\" }\r" });
			Assert.False(pPatch.CheckDSFileVersion("ds/StageInfo.bytes", 1));
			Assert.True(pPatch.IsRetryPatch());

			// the version check reads the "version" record of a list
			MethodInfo pVersion = typeof(PatchVersionCheck).GetMethod("ReadPatchList", BindingFlags.NonPublic | BindingFlags.Instance);
			PatchVersionCheck pCheck = (PatchVersionCheck)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(PatchVersionCheck));
			Assert.Equal(12L, pVersion.Invoke(pCheck, new object[] { "{ \"P\" : \"ds/A.bytes\", \"V\" : \"3\" }\r{ \"P\" : \"version\", \"V\" : \"12\", \"S\" : \"0\" }\r" }));
			Assert.Equal(0L, pVersion.Invoke(pCheck, new object[] { "{ \"P\" : \"ds/A.bytes\", \"V\" : \"3\" }" }));
		}

		// ---- helpers

		static void CopyFiles(string strFrom, string strTo, string strSkip)
		{
			foreach (string strFile in Directory.GetFiles(strFrom, "*", SearchOption.AllDirectories))
			{
				if (strSkip != null && strSkip.Contains(Path.GetFileName(strFile))) continue;
				string strTarget = Path.Combine(strTo, Path.GetRelativePath(strFrom, strFile));
				Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
				File.Copy(strFile, strTarget, true);
			}
		}

		// data download, terms and the login to the start button
		static void ToServerStart(PlayerSession p)
		{
			p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
			p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
			p.WaitFor("GameAgreementUI(Clone)/ConfirmButton");
			p.Tap("GameAgreementUI(Clone)/MobileServiceAgreeBtn/CheckBox");
			p.Tap("GameAgreementUI(Clone)/PersonalInfoAgreeBtn/CheckBox");
			p.Tap("GameAgreementUI(Clone)/ConfirmButton");
			p.WaitFor("LoginUI(Clone)/LoginPanel/GuestButton");
			p.Type("LoginUI(Clone)/LoginPanel/NickInput", "player1");
			p.Tap("LoginUI(Clone)/LoginPanel/GuestButton");
			p.WaitFor("LoginUI(Clone)/StartPanel/StartButton");
		}

		static void ToNickname(PlayerSession p)
		{
			ToServerStart(p);
			p.Tap("LoginUI(Clone)/StartPanel/StartButton");
			p.WaitFor("NickRegisterUI(Clone)/PopupOKButton");
		}

		static void OpenMenu(PlayerSession p)
		{
			p.LoginToLobby();
			p.Tap("LobbyUI(Clone)/OptionButton");
			p.WaitFor("MenuPopupUI(Clone)/CouponButton");
		}
	}
}
