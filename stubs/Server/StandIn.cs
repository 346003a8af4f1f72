// Stand-in for the login, game and file servers on 127.0.0.1: the entry that starts and stops them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using LitJson;

namespace Server
{
	/// <summary>
	/// Start(...) runs the three servers on loopback and loads the account from data/account.json.
	/// PointClient(...) writes the settings that send the client here. Port 0 picks a free port;
	/// the ports in use are in m_iLoginPort, m_iGamePort and m_iHttpPort.
	/// </summary>
	public class StandIn
	{
		public const int DEFAULT_LOGIN_PORT = 22784;
		public const int DEFAULT_GAME_PORT = 22785;
		public const int DEFAULT_HTTP_PORT = 22786;

		public string m_strDataDir;
		/// <summary>The lowest app version the patch answer accepts; an older app is sent to update.</summary>
		public string m_strMinAppVersion = "1.0.0";
		public int m_iLoginPort;
		public int m_iGamePort;
		public int m_iHttpPort;

		/// <summary>The account, changed by nickname registration; lock the StandIn to touch it.</summary>
		public JsonData m_Account;
		/// <summary>Every request the login and game servers received, in order; lock the StandIn to read it.</summary>
		public List<JPPacket> m_lstReceived = new List<JPPacket>();

		/// <summary>A port held bound but not listening: the down server of the list refuses there.</summary>
		Socket m_pDownPort;
		public FileServer m_pFileServer;
		ProtocolServer m_pLoginServer;
		ProtocolServer m_pGameServer;

		public static StandIn Start(string strDataDir, int iLoginPort, int iGamePort, int iHttpPort)
		{
			StandIn pStandIn = new StandIn();
			pStandIn.m_strDataDir = Path.GetFullPath(strDataDir);
			pStandIn.m_Account = JsonMapper.ToObject(File.ReadAllText(Path.Combine(pStandIn.m_strDataDir, "account.json")));
			// the free ports are held until all three are picked, and the down port is bound after the servers, so none is picked twice
			List<TcpListener> lstHeld = new List<TcpListener>();
			pStandIn.m_iLoginPort = iLoginPort != 0 ? iLoginPort : FreePort(lstHeld);
			pStandIn.m_iGamePort = iGamePort != 0 ? iGamePort : FreePort(lstHeld);
			pStandIn.m_iHttpPort = iHttpPort != 0 ? iHttpPort : FreePort(lstHeld);
			lstHeld.ForEach(pHeld => pHeld.Stop());
			pStandIn.m_pFileServer = new FileServer(pStandIn.m_strDataDir, pStandIn.m_iHttpPort);
			pStandIn.m_pLoginServer = new ProtocolServer(pStandIn, "login", pStandIn.m_iLoginPort);
			pStandIn.m_pGameServer = new ProtocolServer(pStandIn, "game", pStandIn.m_iGamePort);
			pStandIn.m_pDownPort = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			pStandIn.m_pDownPort.Bind(new IPEndPoint(IPAddress.Loopback, 0));
			Log(string.Format("login 127.0.0.1:{0}, game 127.0.0.1:{1}, http 127.0.0.1:{2}, data {3}", pStandIn.m_iLoginPort, pStandIn.m_iGamePort, pStandIn.m_iHttpPort, pStandIn.m_strDataDir));
			return pStandIn;
		}

		public void Stop()
		{
			m_pLoginServer.Stop();
			m_pGameServer.Stop();
			m_pFileServer.Stop();
			m_pDownPort.Close();
		}

		/// <summary>
		/// The config line of the patch answer, read by DataManager.ReadServerConfig: "A" (or "I" on
		/// iPhone) is the lowest app version, AppPath the file server root.
		/// </summary>
		public string BuildServerConfig()
		{
			return "{\"A\":\"" + m_strMinAppVersion + "\",\"I\":\"" + m_strMinAppVersion + "\",\"Market\":\"\",\"AppPath\":\"http://127.0.0.1:" + m_iHttpPort + "/\",\"Tally\":\"0\"}\n";
		}

		/// <summary>
		/// The certify answer, read by DataManager.SetServerInfo: two servers, both this game
		/// server, the first the default, and a third that is down (its port refuses).
		/// </summary>
		public string BuildServerList()
		{
			string strLine = "{{\"Code\":\"{0}\",\"Name\":\"Stand-in {0}\",\"IP\":\"127.0.0.1\",\"Port\":\"{1}\",\"Stat\":\"3\",\"Default\":\"{2}\",\"New\":\"0\",\"CharLV\":\"0\",\"Icon\":\"0\",\"Group\":\"\",\"ServerGroup\":\"2\",\"NO\":\"{0}\",\"OS\":\"\"}}\n";
			return string.Format(strLine, 1, m_iGamePort, 1) + string.Format(strLine, 2, m_iGamePort, 0)
				+ string.Format(strLine, 3, ((IPEndPoint)m_pDownPort.LocalEndPoint).Port, 0);
		}

		/// <summary>
		/// True when the billing table (data/ds/BillingInfo.txt) prices this TID in money
		/// (m_PriceItemID 2281).
		/// </summary>
		public bool IsRealMoneyItem(int iTID)
		{
			return Int(FindRow("BillingInfo", "m_TID", iTID), "m_PriceItemID") == 2281;
		}

		/// <summary>
		/// The first row of data/ds/strTable.txt whose field strColumn is iValue (and, given,
		/// strColumn2 is iValue2), as column name to field; null when there is none.
		/// </summary>
		public Dictionary<string, string> FindRow(string strTable, string strColumn, int iValue, string strColumn2 = null, int iValue2 = 0)
		{
			foreach (Dictionary<string, string> pRow in ReadTable(strTable))
				if (Int(pRow, strColumn) == iValue && (strColumn2 == null || Int(pRow, strColumn2) == iValue2))
					return pRow;
			return null;
		}

		/// <summary>
		/// The rows of data/ds/strTable.txt. Columns are named by the "//" line just before a
		/// "#columns" line; a name starting with "." takes the stem of the one before it
		/// ("m_ContainItem[0].TID  .Count" gives "m_ContainItem[0].Count").
		/// </summary>
		public List<Dictionary<string, string>> ReadTable(string strTable)
		{
			List<Dictionary<string, string>> lstRows = new List<Dictionary<string, string>>();
			string strFile = Path.Combine(m_strDataDir, "ds", strTable + ".txt");
			if (!File.Exists(strFile))
				return lstRows;
			string[] pNames = new string[0];
			string strPrev = string.Empty;
			foreach (string strLine in File.ReadAllLines(strFile))
			{
				if (strLine.StartsWith("#columns"))
				{
					pNames = strPrev.StartsWith("//") ? strPrev.Substring(2).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
					for (int i = 1; i < pNames.Length; ++i)
						if (pNames[i].StartsWith(".") && pNames[i - 1].Contains("."))
							pNames[i] = pNames[i - 1].Substring(0, pNames[i - 1].LastIndexOf('.')) + pNames[i];
				}
				else if (!strLine.StartsWith("#") && !strLine.StartsWith("//") && pNames.Length > 0)
				{
					string[] pFields = strLine.Split('\t');
					Dictionary<string, string> pRow = new Dictionary<string, string>();
					for (int i = 0; i < pNames.Length && i < pFields.Length; ++i)
						pRow[pNames[i]] = pFields[i];
					lstRows.Add(pRow);
				}
				strPrev = strLine;
			}
			return lstRows;
		}

		/// <summary>A whole-number field of a row; 0 when the row or field is missing.</summary>
		public static int Int(Dictionary<string, string> pRow, string strColumn)
		{
			string strValue;
			int iValue;
			return pRow != null && pRow.TryGetValue(strColumn, out strValue) && int.TryParse(strValue, out iValue) ? iValue : 0;
		}

		public string GetCheckURL()
		{
			return "http://127.0.0.1:" + m_iHttpPort + "/generate_204";
		}

		/// <summary>
		/// Points the client here: IPConfig.txt in its persistent data folder (marker line, host,
		/// port; read once when JCLoginNetworkManager is first used, so call this before), the
		/// connectivity-check URL and the notice addresses.
		/// </summary>
		public void PointClient(string strPersistentDataPath)
		{
			WriteIPConfig(strPersistentDataPath, m_iLoginPort);
			JCNetworkSocket.m_strCheckInternetURL = GetCheckURL();
			PopupUI.m_strNoticeURL = "http://127.0.0.1:" + m_iHttpPort + "/";
			Define.NOTICE_URL = PopupUI.m_strNoticeURL + "notice.html";
		}

		public static void WriteIPConfig(string strPersistentDataPath, int iLoginPort)
		{
			Directory.CreateDirectory(strPersistentDataPath);
			File.WriteAllText(Path.Combine(strPersistentDataPath, "IPConfig.txt"), "w5mr_jpn\n127.0.0.1\n" + iLoginPort + "\n");
		}

		public static void Log(string strText)
		{
			Console.WriteLine("[server] " + strText);
		}

		static int FreePort(List<TcpListener> lstHeld)
		{
			TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
			pListener.Start();
			lstHeld.Add(pListener);
			return ((IPEndPoint)pListener.LocalEndpoint).Port;
		}
	}
}
