using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets one frame after they are asked for and hands each to its callback: through
/// Resources, or from patched bundles when DataManager.bLoadAssetBundle is set. The coroutines run
/// on DataManager.
/// </summary>
public class AssetManager
{
	public enum eLoadType
	{
		eMainAsset = 0,		// a prefab (from a bundle: its asset of the same name)
		eAssetOnly,			// the bundle itself
		eLoadCommonUI,		// a shared UI prefab, loaded as eMainAsset
		eLoadBGMSound,		// an audio clip
		eLoadStory,			// an audio clip
	}

	private static AssetManager m_Instance = null;

	// Loads of the current batch, and those of them not done yet. A new batch starts when an Add
	// comes after all earlier loads are done.
	public int m_iTotalLoadCount = 0;
	public int m_iRemainLoadCount = 0;

	// Loaded files kept for reuse until RemoveData.
	protected Dictionary<string, Object> m_AssetDic = new Dictionary<string, Object>();

	public static AssetManager Instance()
	{
		if (m_Instance == null)
			m_Instance = new AssetManager();
		return m_Instance;
	}

	public bool IsLoadComplete()
	{
		return m_iRemainLoadCount <= 0;
	}

	/// <summary>
	/// Loads pFilename and calls pCallback(asset or null, pID, pFilename, iValue). With bKeep the
	/// asset stays here, and later Adds of the same file get it at once, until RemoveData.
	/// </summary>
	public void Add(string pID, string pFilename, AccestCallback pCallback, int iValue, eLoadType eType = eLoadType.eAssetOnly, bool bKeep = true)
	{
		if (m_iRemainLoadCount <= 0)
		{
			m_iTotalLoadCount = 0;
			m_iRemainLoadCount = 0;
		}
		++m_iTotalLoadCount;
		++m_iRemainLoadCount;

		DataManager.Instance().StartCoroutine(LoadProc(pID, pFilename, pCallback, iValue, eType, bKeep));
	}

	IEnumerator LoadProc(string pID, string pFilename, AccestCallback pCallback, int iValue, eLoadType eType, bool bKeep)
	{
		yield return null;

		Object pObj = null;
		if (m_AssetDic.TryGetValue(pFilename, out pObj) == false)
		{
			pObj = Load(pFilename, eType);
			if (bKeep && pObj != null)
				m_AssetDic[pFilename] = pObj;
		}

		--m_iRemainLoadCount;

		if (pCallback != null)
			pCallback(pObj, pID, pFilename, iValue);
	}

	Object Load(string pFilename, eLoadType eType)
	{
		if (DataManager.bLoadAssetBundle == false)
		{
			switch (eType)
			{
				case eLoadType.eAssetOnly: return Resources.Load(pFilename);
				case eLoadType.eLoadBGMSound:
				case eLoadType.eLoadStory: return Resources.Load(pFilename, typeof(AudioClip));
				default: return Resources.Load(pFilename, typeof(GameObject));
			}
		}

		AssetBundle pBundle = null;
		if (AssetLoad.LoadAssetBundle(pFilename + ".asset", out pBundle) == false)
			return null;

		if (eType == eLoadType.eAssetOnly)
			return pBundle;

		int iSlash = pFilename.LastIndexOf('/');
		return pBundle.LoadAsset(pFilename.Substring(iSlash + 1));
	}

	/// <summary>
	/// Drops a kept file; a bundle is unloaded with it.
	/// </summary>
	public void RemoveData(string pFilename)
	{
		Object pObj = null;
		if (string.IsNullOrEmpty(pFilename) || m_AssetDic.TryGetValue(pFilename, out pObj) == false)
			return;

		m_AssetDic.Remove(pFilename);

		AssetBundle pBundle = pObj as AssetBundle;
		if (pBundle != null)
			pBundle.Unload(false);
	}

	/// <summary>
	/// Starts loading the named effects of a scene (EffectManager asks for them here).
	/// </summary>
	public void AddEffectLoad(List<string> lstEffect)
	{
		for (int i = 0; i < lstEffect.Count; ++i)
			EffectManager.Instance().GetEffectData(lstEffect[i]);
	}
}
