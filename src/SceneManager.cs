/*
 * Owns one instance of each scene type and switches between them. The lazy singleton builds all
 * five scenes and requests the login scene. A normal change ends the current scene and makes the
 * loading scene current. Update then polls it each frame; once loading succeeds it switches
 * straight to the target and pauses time. After a ten-frame countdown it removes the loading UI,
 * restores time scale and frees unused memory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager
{
	protected SceneBase m_pNowScene;
	/// <summary>
	/// Set to the outgoing scene on every change, so DestroyBeginSceneUI can drop the previous
	/// scene's UI.
	/// </summary>
	protected SceneBase m_pBeginScene;        //시작하면서 로딩씬 띄우는 것 때문에.. 스타트 씬이 있으면 모든 시작씬을 지우기 위해
	protected Dictionary<SceneType, SceneBase> m_SceneDic = new Dictionary<SceneType, SceneBase>();
	protected bool m_bLoadScene;
	protected int m_iSceneChangeCount;

	public SceneManager()
	{
	}

	public static SceneManager Instance()
	{
		if (m_Instance == null)
		{
			m_Instance = new SceneManager();
			// Create calls ChangeScene, which calls Instance again; m_Instance is already set by
			// then, so no second manager is built.
			m_Instance.Create();
		}
		return m_Instance;
	}

	public void Create()
	{
		CreateScene(SceneType.EScene_Loading);
		CreateScene(SceneType.EScene_Game);
		CreateScene(SceneType.EScene_Lobby);
		CreateScene(SceneType.EScene_Login);
        CreateScene(SceneType.EScene_Story);


        ChangeScene(SceneType.EScene_Login);
	}

	public static void ChangeCIScene()
	{
		SoundManager.Instance().StopBGM();
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("empty");

		JCNetworkManager.ResetNetwork();

		Instance().ChangeScene(SceneType.EScene_Login);
		Resources.UnloadUnusedAssets();
	}

	public static void ReLoadLobbyUI()
	{
		JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Stage;
		JCNetworkManager.Instance.SetSelStage(-1);
		// Clearing the current scene first makes the ChangeScene below skip SceneEnd on the scene
		// being left, and Update returns false until a scene is set again.
		Instance().SetZeroScene();
		
		LoadingScene m_pLoding = Instance().GetScene(SceneType.EScene_Loading) as LoadingScene;
		if (m_pLoding != null)
			m_pLoding.SetZeroScene();

		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("empty");

		ModelManager.Instance().SetModelCountZero();
        UIManager.Instance().ClearUIObjDic();
        UIManager.Instance().RemoveSceneUI();
		Resources.UnloadUnusedAssets();

		Instance().ChangeScene(SceneType.EScene_Lobby);
	}

	public bool CreateScene(SceneType eType)
	{
		SceneBase pScene;
		bool bRet = m_SceneDic.TryGetValue(eType, out pScene);
		// Returns false for a type already registered or one the switch does not build, so each
		// type has at most one scene.
		if (bRet == true || pScene != null)
		{
			return false;
		}

		SceneBase pBaseScene = null;
		switch (eType)
		{
			case SceneType.EScene_Loading:	
				pBaseScene = new LoadingScene();
				break;
			case SceneType.EScene_Lobby:
				pBaseScene = new LobbyScene();
				break;
			case SceneType.EScene_Game:
				pBaseScene = new GameScene();
				break;
			case SceneType.EScene_Login:
				pBaseScene = new LoginScene();
				break;
			case SceneType.EScene_Story:
				pBaseScene = new StoryScene();
				break;
		}
		if (pBaseScene == null)
			return false;
		pBaseScene.Create();

		m_SceneDic.Add(eType, pBaseScene);

		return true;
	}
	
	public bool Update()
	{
		if (m_pNowScene == null)
		{
			return false;
		}

		

		// UpdateLoad sets 10 after this check runs, so the cleanup comes on the tenth Update after
		// loading finishes; a time scale of 0 does not stop these calls.
		if (m_iSceneChangeCount > 0)
		{
			m_iSceneChangeCount--;
			if (m_iSceneChangeCount <= 0)
			{
				UIManager.Instance().RemoveUI("LoadingUI");
				Time.timeScale = 1;
			 
				m_iSceneChangeCount = 0;
				Resources.UnloadUnusedAssets();
				System.GC.Collect(); 
			}
		}

		if (m_pNowScene.GetNowType() == SceneType.EScene_Loading)
		{
			UpdateLoad();
		}

		m_pNowScene.Update();

		return true;
	}

	public bool UpdateLoad()
	{
		//로딩씬이 끝나면  
		LoadingScene pScene = m_pNowScene as LoadingScene;

		if (pScene.IsLoadingSuccess() == false)
		{
			return false;
		}
		 
		pScene.SceneEnd(pScene.GetChangeScene());                    //LoadingScene이 여기서 종료된다.
		 
		// Passing false switches straight to the target instead of starting another load.
		ChangeScene(pScene.GetChangeScene(), false);
		m_iSceneChangeCount = 10;
		Time.timeScale = 0;
	 
		return true;
	}

	public bool IsNowScene(SceneType eType)
	{
		if (m_pNowScene == null)
		{
			return false;
		}

		if (m_pNowScene.GetNowType() == eType)
		{
			return true;
		}
		return false;
	}

	public SceneBase GetScene(SceneType eType)
	{
		SceneBase pScene;
		bool bRet = m_SceneDic.TryGetValue(eType, out pScene);
		if (bRet == false || pScene == null)
		{
			return null;
		}

		return pScene;
	}

	public void ChangeScene(SceneType eChangeScene)
	{
		if (UIManager.Instance() != null)
			UIManager.Instance().ClearUIObjDic();

		ChangeScene(eChangeScene, true);
	}

    public void DestroyBeginSceneUI()
    {
        UIManager.Instance().RemoveSceneUI();

        if (m_pBeginScene != null)
            m_pBeginScene.DestroySceneUI();
    }

	public void ChangeScene(SceneType eChangeScene, bool bTryLoading)
	{
		SceneBase pScene = GetScene(eChangeScene);
		if (pScene == null)
		{
			return;
		}

		m_pBeginScene = m_pNowScene;

		if (m_pNowScene != null)
		{
			m_pNowScene.SceneEnd(eChangeScene);
		}

		if (bTryLoading == false)
		{
			m_pNowScene = pScene;
			m_pNowScene.SceneStart();

		}
		else
		{
			// If no loading scene is registered, the current scene has already been ended but
			// stays current.
			pScene = GetScene(SceneType.EScene_Loading);
			if (pScene == null)
			{
				return;
			}
			LoadingScene pLoad = pScene as LoadingScene;
			pLoad.LoadingStart(eChangeScene);

			m_pNowScene = pLoad;
		}
	}

	public void SetZeroScene()
	{
		m_pNowScene = null;
	}

	private static SceneManager m_Instance = null;
}
