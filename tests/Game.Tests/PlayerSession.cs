using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

// The in-process tests share the engine's and the game's statics (DataManager, JCNetworkManager), and each
// job test runs a whole program: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// The program as a player starts it: stubs/Player in its own process (with the server stand-ins
	/// on free loopback ports and a fresh persistent folder), driven by its typed commands.
	/// </summary>
	public class PlayerSession : IDisposable
	{
		public static readonly string Root = FindRoot();
		Process m_pProcess;
		BlockingCollection<string> m_lstLines = new BlockingCollection<string>();
		public StringBuilder m_Log = new StringBuilder();
		public string m_strDataDir;
		public string m_strPersistent;

		/// <param name="strNickName">an account that has registered already (the lobby comes right after login)</param>
		/// <param name="pEditData">changes to a copy of data/ before the start (tables, account)</param>
		public PlayerSession(string strNickName = null, Action<string> pEditData = null)
		{
			string strTemp = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			m_strPersistent = Path.Combine(strTemp, "persistent");
			m_strDataDir = Path.Combine(Root, "data");
			if (strNickName != null || pEditData != null)
			{
				m_strDataDir = Path.Combine(strTemp, "data");
				CopyDir(Path.Combine(Root, "data"), m_strDataDir);
				if (strNickName != null)
				{
					string strAccount = Path.Combine(m_strDataDir, "account.json");
					File.WriteAllText(strAccount, File.ReadAllText(strAccount).Replace("\"m_NickName\": \"\"", "\"m_NickName\": \"" + strNickName + "\""));
				}
				if (pEditData != null) pEditData(m_strDataDir);
			}
			string strConfig = AppContext.BaseDirectory.Contains("/Debug/") ? "Debug" : "Release";
			string strPlayer = Path.Combine(Root, "stubs", "Player", "bin", strConfig, "net10.0", "Player.dll");
			ProcessStartInfo pInfo = new ProcessStartInfo("dotnet");
			foreach (string s in new[] { strPlayer, "--persistent", m_strPersistent, "--data", m_strDataDir, "--fast", "--ports", "0", "0", "0" })
				pInfo.ArgumentList.Add(s);
			pInfo.RedirectStandardInput = true;
			pInfo.RedirectStandardOutput = true;
			pInfo.RedirectStandardError = true;
			pInfo.UseShellExecute = false;
			m_pProcess = Process.Start(pInfo);
			m_pProcess.OutputDataReceived += (s, e) => { if (e.Data != null) m_lstLines.Add(e.Data); else m_lstLines.CompleteAdding(); };
			m_pProcess.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_Log) m_Log.AppendLine(e.Data); };
			m_pProcess.BeginOutputReadLine();
			m_pProcess.BeginErrorReadLine();
			Read("#ready");
		}

		static string FindRoot()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return d.FullName;
			throw new Exception("no Game.sln above " + AppContext.BaseDirectory);
		}

		static void CopyDir(string strFrom, string strTo)
		{
			foreach (string d in Directory.GetDirectories(strFrom, "*", SearchOption.AllDirectories))
				Directory.CreateDirectory(d.Replace(strFrom, strTo));
			Directory.CreateDirectory(strTo);
			foreach (string f in Directory.GetFiles(strFrom, "*", SearchOption.AllDirectories))
				File.Copy(f, f.Replace(strFrom, strTo));
		}

		// the output up to the line that starts with strEnd
		string Read(string strEnd)
		{
			StringBuilder sb = new StringBuilder();
			string strLine;
			while (m_lstLines.TryTake(out strLine, TimeSpan.FromSeconds(120)))
			{
				lock (m_Log) m_Log.AppendLine(strLine);
				if (strLine.StartsWith(strEnd)) return sb.ToString();
				sb.AppendLine(strLine);
			}
			throw new Exception("the program stopped or hung waiting for " + strEnd + "\n" + Tail());
		}

		/// <summary>One command; returns what the program printed while doing it.</summary>
		public string Run(string strCommand)
		{
			m_pProcess.StandardInput.WriteLine(strCommand);
			string strOut = Read("#done " + strCommand);
			if (strOut.Contains("#error ")) throw new Exception(strCommand + ": " + Regex.Match(strOut, "#error .*").Value);
			return strOut;
		}

		public string Frames(int iCount) { return Run("frames " + iCount); }

		public string Screen()
		{
			string strOut = Run("screen");
			int i = strOut.IndexOf("#screen\n");
			return i < 0 ? strOut : strOut.Substring(i);
		}

		public void Tap(string strPath) { Run("tap " + strPath); }

		public void Type(string strPath, string strText) { Run("type " + strPath + " " + strText); }

		/// <summary>Runs frames until the screen holds strText (an object path or a text), or fails.</summary>
		public string WaitFor(string strText, int iMaxFrames = 1500)
		{
			string strScreen = null;
			for (int i = 0; i < iMaxFrames; i += 30)
			{
				strScreen = Screen();
				if (strScreen.Contains(strText)) return strScreen;
				Frames(30);
			}
			throw new Exception("never saw " + strText + " on\n" + strScreen + "\n" + Tail());
		}

		/// <summary>The program's output so far.</summary>
		public string Log()
		{
			lock (m_Log) return m_Log.ToString();
		}

		/// <summary>Runs frames until the output after iFrom holds strText, or fails; returns the output.</summary>
		public string WaitForLog(string strText, int iFrom = 0)
		{
			for (int i = 0; ; i++)
			{
				string strLog = Log();
				if (strLog.IndexOf(strText, iFrom, StringComparison.Ordinal) >= 0) return strLog;
				if (i == 50) throw new Exception("never logged " + strText + "\n" + Tail());
				Frames(30);
			}
		}

		/// <summary>An edit of the copy of data/ a session starts with: in strFile, each old text (it must be there) and the new one in its place.</summary>
		public static Action<string> Edit(string strFile, params string[] arrOldNew)
		{
			return strDataDir =>
			{
				string strPath = Path.Combine(strDataDir, strFile);
				string strText = File.ReadAllText(strPath);
				for (int i = 0; i < arrOldNew.Length; i += 2)
				{
					Xunit.Assert.Contains(arrOldNew[i], strText);
					strText = strText.Replace(arrOldNew[i], arrOldNew[i + 1]);
				}
				File.WriteAllText(strPath, strText);
			};
		}

		/// <summary>From launch to the lobby: data download, terms, guest login, server start.</summary>
		public string LoginToLobby()
		{
			Login();
			return WaitFor("LobbyUI(Clone)/NickNameLabel");
		}

		/// <summary>A new account from launch to the lobby: the login, the nickname, the story style (Normal, Comic, Sexy), the intro's skip, the first tutorial battle and its guide (pAtGuide gets the screen with the guide up), the result.</summary>
		public string NewPlayerToLobby(string strNickName, string strStory = "Normal", Action<string> pAtGuide = null)
		{
			Login();
			WaitFor("NickRegisterUI(Clone)/PopupOKButton");
			Type("NickRegisterUI(Clone)/NickInput", strNickName);
			Tap("NickRegisterUI(Clone)/PopupOKButton");
			WaitFor("StorySelPopupUI(Clone)/" + strStory);
			Tap("StorySelPopupUI(Clone)/" + strStory);
			WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
			Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
			WaitFor("IntroUI(Clone)/Panel/SkipButton");
			Tap("IntroUI(Clone)/Panel/SkipButton");
			string strGuide = WaitFor("TutorialUI(Clone)/TalkLabel");
			if (pAtGuide != null) pAtGuide(strGuide);
			Tap("TutorialUI(Clone)/NextButton");
			Tap("TutorialUI(Clone)/NextButton");
			WaitFor("GameResultUI(Clone)/MenuButton/QuitButton", 3000);
			Tap("GameResultUI(Clone)/MenuButton/QuitButton");
			WaitFor("MapSelUI(Clone)/TopCamera/CloseButton");
			Tap("MapSelUI(Clone)/TopCamera/CloseButton");
			return WaitFor("LobbyUI(Clone)/NickNameLabel");
		}

		// data download, terms, guest login, server start
		void Login()
		{
			WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
			Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
			WaitFor("GameAgreementUI(Clone)/ConfirmButton");
			Tap("GameAgreementUI(Clone)/MobileServiceAgreeBtn/CheckBox");
			Tap("GameAgreementUI(Clone)/PersonalInfoAgreeBtn/CheckBox");
			Tap("GameAgreementUI(Clone)/ConfirmButton");
			WaitFor("LoginUI(Clone)/LoginPanel/LoginButton");
			Type("LoginUI(Clone)/LoginPanel/NickInput", "player1");
			Tap("LoginUI(Clone)/LoginPanel/LoginButton");
			WaitFor("LoginUI(Clone)/StartPanel/StartButton");
			Tap("LoginUI(Clone)/StartPanel/StartButton");
		}

		string Tail()
		{
			lock (m_Log)
			{
				string s = m_Log.ToString();
				return s.Length > 6000 ? s.Substring(s.Length - 6000) : s;
			}
		}

		public void Dispose()
		{
			try
			{
				m_pProcess.StandardInput.WriteLine("quit");
				if (!m_pProcess.WaitForExit(10000)) m_pProcess.Kill(true);
			}
			catch (Exception) { }
			try { Directory.Delete(Path.GetDirectoryName(m_strPersistent), true); } catch (Exception) { }
		}
	}
}
