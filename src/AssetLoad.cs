using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Loads one file: from the file server (bServer), from the copy built into the app (bSaveData),
/// or else from the patched copy under the persistent folder.
/// </summary>
public class AssetLoad
{
	protected WWW m_pWWW = null;
	protected TextAsset m_pTextAsset = null;
	protected string m_strError = null;

	public AssetLoad(MonoBehaviour pParent, string strPath, bool bServer = false, UnityEngine.ThreadPriority ePriority = UnityEngine.ThreadPriority.Normal, bool bSaveData = false)
	{
		if (bServer)
		{
			m_pWWW = new WWW(FilePatchManager.GetFileServerPath(strPath));
		}
		else if (bSaveData == false)
		{
			m_pWWW = new WWW(DataManager.PathForPersistentDataPath(strPath));
		}
		else
		{
			// Resources names drop the extension.
			string strName = Path.ChangeExtension(strPath, null);
			m_pTextAsset = Resources.Load(strName, typeof(TextAsset)) as TextAsset;
			if (m_pTextAsset == null)
				m_strError = "Not Found : " + strPath;
		}
	}

	/// <summary>
	/// A bundle already patched into the persistent folder, loaded at once.
	/// </summary>
	public static bool LoadAssetBundle(string strPath, out AssetBundle pAssetBundle)
	{
		pAssetBundle = null;
		string strFile = Application.persistentDataPath + "/" + strPath;
		if (File.Exists(strFile) == false)
			return false;

		pAssetBundle = AssetBundle.LoadFromFile(strFile);
		return pAssetBundle != null;
	}

	public bool IsDone()
	{
		return m_pWWW == null || m_pWWW.isDone;
	}

	public float Progress()
	{
		if (m_pWWW == null)
			return 1.0f;
		return m_pWWW.progress;
	}

	public string ErrMessage()
	{
		if (m_pWWW != null)
			return m_pWWW.error;
		return m_strError;
	}

	public string Text()
	{
		if (m_pWWW != null)
			return m_pWWW.text;
		if (m_pTextAsset != null)
			return m_pTextAsset.text;
		return string.Empty;
	}

	public byte[] Byte()
	{
		if (m_pWWW != null)
			return m_pWWW.bytes;
		if (m_pTextAsset != null)
			return Encoding.UTF8.GetBytes(m_pTextAsset.text);
		return new byte[0];
	}

	public WWW GetWWW()
	{
		return m_pWWW;
	}

	public AssetBundle GetWWWAssetBundle()
	{
		return m_pWWW.assetBundle;
	}

	/// <summary>
	/// May be called more than once.
	/// </summary>
	public void Dispose()
	{
		if (m_pWWW != null)
			m_pWWW.Dispose();
		m_pWWW = null;
	}
}
