// Plugin stand-in (on-screen file browser of the developer tool): there is no GUI here; it holds its folder, pattern and callback, and no file is ever chosen.
using UnityEngine;

public class FileBrowser
{
	public delegate void FinishedCallback(string path);

	public string SelectionPattern;
	string m_strDirectory;
	FinishedCallback m_pCallback;

	public FileBrowser(Rect screenRect, string directory, string name, FinishedCallback callback)
	{
		m_strDirectory = directory;
		m_pCallback = callback;
	}

	public void OnGUI(GUIStyle style)
	{
	}
}
