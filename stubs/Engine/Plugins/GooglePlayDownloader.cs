// Plugin stand-in (Google Play expansion-file downloader): finds the main and patch .obb files in the expansion folder; there is none off Android.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
	// the folder that holds this game's .obb files: set by an Android host, none here
	public static string m_strExpansionFilePath;

	public static bool RunningOnAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static string GetExpansionFilePath()
	{
		return RunningOnAndroid() ? m_strExpansionFilePath : null;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return FindOBB(expansionFilePath, "main.*.obb");
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return FindOBB(expansionFilePath, "patch.*.obb");
	}

	static string FindOBB(string strFolder, string strPattern)
	{
		if (string.IsNullOrEmpty(strFolder) || !Directory.Exists(strFolder)) return null;
		string[] arr = Directory.GetFiles(strFolder, strPattern);
		return arr.Length > 0 ? arr[0] : null;
	}
}
