// Engine stand-in: the application's settings (platform, persistent data folder) set by the host.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_strPersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
		internal static bool s_bQuit;

		public static RuntimePlatform platform { get; internal set; } =
			OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(s_strPersistentDataPath);
				return s_strPersistentDataPath;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// the host ends the program when it sees the request
		public static void Quit()
		{
			s_bQuit = true;
			Debug.Log("Application.Quit");
		}

		// no browser here: the address is printed
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}
}
