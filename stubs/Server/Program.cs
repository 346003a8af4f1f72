// Stand-in servers' console start: Server [dataDir] [loginPort] [gamePort] [httpPort]; "quit" on input stops it.
using System;
using System.IO;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string strDataDir = args.Length > 0 ? args[0] : FindDataDir();
			int iLoginPort = args.Length > 1 ? int.Parse(args[1]) : StandIn.DEFAULT_LOGIN_PORT;
			int iGamePort = args.Length > 2 ? int.Parse(args[2]) : StandIn.DEFAULT_GAME_PORT;
			int iHttpPort = args.Length > 3 ? int.Parse(args[3]) : StandIn.DEFAULT_HTTP_PORT;
			if (strDataDir == null)
			{
				Console.Error.WriteLine("no data folder (data/account.json) found; pass it as the first argument");
				return 1;
			}

			StandIn pStandIn = StandIn.Start(strDataDir, iLoginPort, iGamePort, iHttpPort);
			Console.WriteLine("IPConfig.txt for the client: w5mr_jpn / 127.0.0.1 / " + pStandIn.m_iLoginPort);
			Console.WriteLine("check URL: " + pStandIn.GetCheckURL());

			// Without an input (started in the background) it runs until it is ended.
			string strLine;
			while ((strLine = Console.ReadLine()) != "quit")
			{
				if (strLine == null)
					Thread.Sleep(Timeout.Infinite);
			}
			pStandIn.Stop();
			return 0;
		}

		static string FindDataDir()
		{
			foreach (string strStart in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo pDir = new DirectoryInfo(strStart); pDir != null; pDir = pDir.Parent)
				{
					if (File.Exists(Path.Combine(pDir.FullName, "data", "account.json")))
						return Path.Combine(pDir.FullName, "data");
				}
			}
			return null;
		}
	}
}
