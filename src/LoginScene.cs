/*
 * Runs the login scene as a per-frame state machine. On first entry it shows a title UI and waits
 * for the main patch, then a second patch, to finish. It then shows a login UI whose callback
 * moves to the login state. After login it opens nickname registration, or EnterGame goes to the
 * story popup, the intro UI or the lobby. m_bCreateFirst, cleared in SceneEnd, makes later entries
 * skip the title and patch step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class LoginScene : SceneBase
{
	public LoginScene()
	{
	}

	public override void Create()
	{
		m_eNowScene = SceneType.EScene_Login;
	}

	public override void Update()
	{
		UIManager uIManager = UIManager.Instance();
		if (uIManager == null)
		{
			return;
		}
		if (m_eState == eLoginState.ePatch)
		{
			// Waits until the title UI is active, its open timer has run down to zero or below,
			// and the patch manager reports its assets loaded.
			if (m_pTitleUI != null && m_pTitleUI.GetActive() && m_pTitleUI.m_fOpenTime <= 0f && FilePatchManager.Instance().IsAssetLoadEnd())
			{
				// The main patch runs first; the component is destroyed and re-added so a fresh
				// FilePatchManager runs the second patch kind from its first step.
				if (FilePatchManager.m_ePatchFileKind == ePatchFileKind.eMainPatch)
				{
					UnityEngine.Object.Destroy(FilePatchManager.Instance());
					FilePatchManager.m_ePatchFileKind = ePatchFileKind.eCVPatch;
					m_pTitleUI.GetParentUI().AddComponent<FilePatchManager>();
					FilePatchManager.Instance().NextStep();
				}
				else if (FilePatchManager.Instance().IsPatchEnd())
				{
					// Clearing the title reference makes the guard above fail on later frames, so
					// the login UI and the events below are added only once.
					m_pTitleUI = null;
					float fScreenRate = (float)Screen.width / (float)Screen.height;
					// For example 2340x1080 gives about 2.17 and picks LoginUI, while 1920x1080
					// gives about 1.7778, below the threshold, and picks LoginSmallSizeUI.
					if (fScreenRate > 1.7787777f)
					{
						UIManager.Instance().AddUI("LoginUI", OnLoginUI, 0);
					}
					else
					{
						UIManager.Instance().AddUI("LoginSmallSizeUI", OnLoginUI, 0);
					}

					// AppsFlyer
					var afParams = new Dictionary<string, string>();
					afParams.Add("af_content_id", "PatchEnd");
					afParams.Add("af_success", "1");
					AppsFlyer.trackRichEvent("af_tutorial_completion", afParams);

					// UnityAnalytics
					var analyticsEventData = new System.Collections.Generic.Dictionary<string, object>();
					analyticsEventData.Add("af_content_id", "PatchEnd");
					analyticsEventData.Add("af_success", true);
					Analytics.CustomEvent("af_tutorial_completion", analyticsEventData);
				}
			}
		}
		else if (m_eState == eLoginState.eLogin)
		{
			// Only one of the two login UI variants was added, so the lookup falls back to the
			// small-size name.
			LoginUI pLoginUI = uIManager.GetUI("LoginUI") as LoginUI;

			if (pLoginUI == null)
				pLoginUI = uIManager.GetUI("LoginSmallSizeUI") as LoginUI;

			if (pLoginUI != null && pLoginUI.IsLoginSucces())
			{
				if (!JCNetworkManager.Instance.CheckNickName())
				{
					NickRegisterUI nrui = uIManager.GetUI("NickRegisterUI") as NickRegisterUI;
					if (nrui == null)
					{
						uIManager.AddUI("NickRegisterUI", null, 0);
					}
					else
					{
						nrui.SetActive(true);
					}
					// Changing the state stops this branch from running again, so the registration
					// UI is added or shown once; Update then polls it.
					m_eState = eLoginState.eRegisterNickName;
				}
				else
				{
					if (IsEndStory())
					{
						m_eState = eLoginState.eLoginWait;
						UIManager.Instance().AddUI("StorySelPopupUI", null, 0);
					}
					else
						EnterGame(false);
				}
			}
		}
		else if (m_eState == eLoginState.eRegisterNickName)
		{
			NickRegisterUI nrui = uIManager.GetUI("NickRegisterUI") as NickRegisterUI;
			if (nrui != null && nrui.IsRegisterNickSucces())
			{
				EnterGame(true);
			}
		}
	}

	/// <summary>
	/// Decides from the last cleared season-one stage. For world 2 or 3 with (m_Index - 1) a
	/// multiple of 120 and score 0, it is true only for world 2 with story count 1 or world 3 with
	/// count 2; world 2, index 121, count 0 gives false. Otherwise it is true only when the story
	/// count is 0.
	/// </summary>
	public bool IsEndStory()
	{
		StageInfo pInfo = JCNetworkManager.Instance.GetLastClearStageInfo(SeasonMapType.SeasonOneMap);
		if (pInfo.m_World == 2 || pInfo.m_World == 3)
		{
			if ((pInfo.m_Index - 1) % 120 == 0 && JCNetworkManager.Instance.GetStageScore(pInfo.m_Index) == 0)
			{
				if (pInfo.m_World == 2 && (pInfo.m_Index - 1) % 120 == 0 && JCNetworkManager.Instance.GetStageScore(pInfo.m_Index) == 0 && JCNetworkManager.Instance.m_iStoryCount == 1)
				{
					return true;
				}
				else if (pInfo.m_World == 3 && (pInfo.m_Index - 1) % 120 == 0 && JCNetworkManager.Instance.GetStageScore(pInfo.m_Index) == 0 && JCNetworkManager.Instance.m_iStoryCount == 2)
				{
					return true;
				}
				return false;
			}
		}
		if (JCNetworkManager.Instance.m_iStoryCount == 0)
			return true;
		return false;
	}

	public void OnLoginUI(UIBase pUI, int iSel)
	{
		LoginUI pGameUI = pUI as LoginUI;
		if (pGameUI == null)
		{
			return;
		}
		// Only one title variant exists at a time, so both names are removed.
		m_eState = eLoginState.eLogin;
		if (m_pTitleUI != null)
		{
			m_pTitleUI = null;
		}
		UIManager.Instance().RemoveUI("TitleUI");
		UIManager.Instance().RemoveUI("TitleSmallSizeUI");
	}

	public override void SceneStart()
	{
		DataManager.Log("Login Scene Start");

		UIManager.Instance().AddUI("NoInput", OnNoInputUI, 0);
        UIManager.Instance().AddUI("FloatingNoInput", OnFloatingNoInputUI, 0);

        // m_bCreateFirst stays true until the first SceneEnd, so the effect is loaded only on
        // re-entries.
        if (!m_bCreateFirst)
		{
			GameObject pEffect = Resources.Load("ui/common/ciui") as GameObject;
			if (pEffect != null)
				UnityEngine.Object.Instantiate(pEffect);
		}

		// 프로그램 실행시 생성한 JCLoginNetworkManager를 다시 초기화해준다(PingCheck Update, DisConnect to Server 때문에)
		JCLoginNetworkManager.ReCreateLoginNetwork();
	}

    public override void SceneEnd(SceneType eChangeScene)
	{
		m_bCreateFirst = false;
		
		// 씬 변경될 경우에 JCLoginNetworkManager 파괴.
		JCLoginNetworkManager.Instance.Terminate();
	}

	/// <summary>
	/// The first entry starts at the patch state with a title UI; later entries go straight to the
	/// login UI.
	/// </summary>
	public void CreateLoginUI()
	{
		if (m_bCreateFirst)
		{
			m_eState = eLoginState.ePatch;

			float fScreenRate = (float)Screen.width / (float)Screen.height;
			if (fScreenRate > 1.7787777f)
				UIManager.Instance().AddUI("TitleUI", OnTitleUI, 0);
			else
				UIManager.Instance().AddUI("TitleSmallSizeUI", OnTitleUI, 0);
		}
		else
		{
			m_eState = eLoginState.eLogin;
			float fScreenRate = (float)Screen.width / (float)Screen.height;
			if (fScreenRate > 1.7787777f)
				UIManager.Instance().AddUI("LoginUI", OnLoginUI, 0);
			else
				UIManager.Instance().AddUI("LoginSmallSizeUI", OnLoginUI, 0);
		}
	}

	public void OnTitleUI(UIBase pUI, int iSel)
	{
		m_pTitleUI = pUI as TitleUI;
		if (m_pTitleUI == null)
		{
			return;
		}

		// 변경된 게임 데이터 가져오기
		DataManager.Instance().ReReadGameText();

		DataManager.Instance().StartCoroutine(DataManager.Instance().AccessSoundListFile());

		m_pTitleUI.SetActive(true);
	}

	// NoInput UI가 켜지면 이곳이 호출된다
	public void OnNoInputUI(UIBase pUI, int iSel)
	{
		if (pUI != null)
			pUI.SetActive(false); //처리 후 강제로 닫아준다
	}

	public void OnFloatingNoInputUI(UIBase pUI, int iSel)
	{
        if (pUI != null)
			pUI.SetActive(false); //처리 후 강제로 닫아준다
	}

	/// <summary>
	/// Setting eLoginWait first makes Update ignore the login UI from here on. The skip-tutorial
	/// flag wins; otherwise a fresh nickname, or tutorial flags without bit value 4, reset the
	/// flags to 0 and show IntroUI instead of changing scene.
	/// </summary>
	public void EnterGame(bool bNickReg)
	{
		m_eState = eLoginState.eLoginWait;

		SceneManager pSceneMane = SceneManager.Instance();
		if (pSceneMane != null)
		{
			if (NickRegisterUI.m_bSkipTutorial)
			{
				TutorialManager.ExecutePreEvent();
				SoundManager.Instance().PlayBGM("LOBBY");
				pSceneMane.ChangeScene(SceneType.EScene_Lobby);
			}
			else if (bNickReg || (JCNetworkManager.Instance.m_Tutorial & 4) == 0)
			{
				JCNetworkManager.Instance.m_Tutorial = 0;
				UIManager.Instance().RemoveUI("LoginUI");
				UIManager.Instance().RemoveUI("LoginSmallSizeUI");
				UIManager.Instance().AddUI("IntroUI", null, 0);
			}
			else
			{
				TutorialManager.ExecutePreEvent();
				SoundManager.Instance().PlayBGM("LOBBY");
				pSceneMane.ChangeScene(SceneType.EScene_Lobby);
			}
		}
	}

	public void OnEnterStage(short i)
	{
		SceneManager.Instance().ChangeScene(SceneType.EScene_Game);
	}

	public void JCCallbackFunc_SendGetMyGuildReq(short Error)
	{
		if (Error != 0)
			return;
	}

	public static bool m_bLogout;
	public static bool m_bChangeServer = false;

	protected eLoginState m_eState;
	protected TitleUI m_pTitleUI;

	public bool m_bCreateFirst = true;
}
