using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the "Loop" object of the first scene and drives the frame: scenes, screens and both
/// sockets. It also loads the levels LoadingScene asks for, and at start does what nothing else
/// does: creates ContinueManager and registers the UI, 2D effect and effect lists.
/// </summary>
public class GameLoop : MonoBehaviour
{
	private static GameLoop m_Instance = null;

	public bool m_bLoadAssetDataProc = true;		//!< false while a level's asset bundle loads
	public AsyncOperation m_AsyncOperation = null;	//!< the level load in progress
	protected AssetBundle m_pSceneAsset = null;

	public static GameLoop Instance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	void Start()
	{
		new ContinueManager(this);

		TextAsset pUIList = Resources.Load("uilist", typeof(TextAsset)) as TextAsset;
		TextAsset pEffectList = Resources.Load("ui2deffectlist", typeof(TextAsset)) as TextAsset;
		TextAsset pFxList = Resources.Load("effectlist", typeof(TextAsset)) as TextAsset;
		if(pUIList != null)
			UIManager.Instance().LoadUIList(pUIList.text);
		if(pEffectList != null)
			UIManager.Instance().LoadUI2DEffectList(pEffectList.text);
		// EffectManager's Start (its Instance) may come after this one
		if(pFxList != null)
			GetComponent<EffectManager>().LoadEffectList(pFxList.text);
	}

	void Update()
	{
		if(JCLoginNetworkManager.Instance != null)
			JCLoginNetworkManager.Instance.Update();
		JCNetworkManager.Instance.Update();

		SceneManager.Instance().Update();
		UIManager.Instance().UpdateUI();
	}

	public void LoadLevel(string strLevel)
	{
		m_AsyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(strLevel);
	}

	/// <summary>
	/// Level from its asset bundle (DataManager.bLoadAssetBundle): the bundle is read from the
	/// persistent folder first, then the level loads.
	/// </summary>
	public void LoadAssetData(string strLevel)
	{
		m_bLoadAssetDataProc = false;
		StartCoroutine(LoadSceneAsset(strLevel));
	}

	protected IEnumerator LoadSceneAsset(string strLevel)
	{
		RemoveSceneAsset();

		WWW pWWW = new WWW("file://" + DataManager.PathForPersistentDataPath(strLevel.ToLower() + ".unity3d"));
		yield return pWWW;

		if(string.IsNullOrEmpty(pWWW.error))
			m_pSceneAsset = pWWW.assetBundle;
		pWWW.Dispose();

		LoadLevel(strLevel);
		m_bLoadAssetDataProc = true;
	}

	public void RemoveSceneAsset()
	{
		if(m_pSceneAsset != null)
		{
			m_pSceneAsset.Unload(false);
			m_pSceneAsset = null;
		}
	}
}
