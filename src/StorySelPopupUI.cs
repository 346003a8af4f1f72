/*
 * Lets the player pick one of three story types, marking any type the network manager records as
 * already used. A confirmed choice closes the popup and sends the selection to the server. When
 * the reply arrives, the popup either enters the game from the login scene, if SetSkip(true) was
 * called, or removes the login screens, forces the first stage tutorial and opens IntroUI.
 */
using UnityEngine;

public class StorySelPopupUI : UIBase
{
	private static bool	m_bVisible = false;
	private bool		m_bRegNick;
	private bool		m_bSkip;

	public static void SetVisible(bool bVisible)
	{
		m_bVisible = bVisible;
	}

	public override void Create()
	{
		base.Create();
		if (m_pParent == null)
			return;

		// Get UI object
		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pTransform.Length; i++)
		{
			if (pTransform[i].name == "Normal")
			{
				// m_bUseStory is indexed by eStoryType, and a used type gets its DisableSprite
				// child switched on. OnClick itself does not check m_bUseStory.
				if (JCNetworkManager.Instance.m_bUseStory[(int)eStoryType.Normal] == true)
				{
					GameObject pDisable = pTransform[i].Find("DisableSprite").gameObject;
					if (pDisable != null)
						pDisable.SetActive(true);
				}
			}
			else if (pTransform[i].name == "Comic")
			{
				if (JCNetworkManager.Instance.m_bUseStory[(int)eStoryType.Comedy] == true)
				{
					GameObject pDisable = pTransform[i].Find("DisableSprite").gameObject;
					if (pDisable != null)
						pDisable.SetActive(true);
				}
			}
			else if (pTransform[i].name == "Sexy")
			{
				if (JCNetworkManager.Instance.m_bUseStory[(int)eStoryType.Sexy] == true)
				{
					GameObject pDisable = pTransform[i].Find("DisableSprite").gameObject;
					if (pDisable != null)
						pDisable.SetActive(true);
				}
			}
			else if (pTransform[i].name == "Background")
			{
				// The background is hidden while either login screen exists.
				if (UIManager.Instance().GetUI("LoginUI") != null || UIManager.Instance().GetUI("LoginSmallSizeUI") != null)
					pTransform[i].gameObject.SetActive(false);
			}
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("StorySelPopupUI");
		return true;
	}

	public override void OnClick(GameObject gs)
	{
		if (m_bWaitServer)
			return;
		if (gs == null)
			return;

		eStoryType eType = eStoryType.Invalid;

		// Normal is the default, and the two other buttons override the type and episode text. The
		// message stays empty when SelectStory_Message has no text.
		if (gs.name == "Normal" || gs.name == "Comic" || gs.name == "Sexy")
		{
			eType = eStoryType.Normal;
			string sSelectStoryText = DataManager.Instance().GetGameText("NormalStory_ep1");
			string sText = string.Empty;

			if (gs.name == "Comic")
			{
				eType = eStoryType.Comedy;
				sSelectStoryText = DataManager.Instance().GetGameText("ComicalStory_ep1");
			}
			else if (gs.name == "Sexy")
			{
				eType = eStoryType.Sexy;
				sSelectStoryText = DataManager.Instance().GetGameText("SexyStory_ep1");
			}

			string desc = DataManager.Instance().GetGameText("SelectStory_Message");
			if (string.IsNullOrEmpty(desc) == false)
			{
				sText = string.Format(desc, sSelectStoryText);
			}

			UIManager.Instance().OpenPopup(delegate (bool bOk) 
			{
				if (bOk)
				{
					CloseUI();
					JCNetworkManager.Instance.SendStorySetReq(eType,
						delegate(short sError)
						{
							// m_bSkip is read when the reply arrives, not when the button was
							// pressed.
							if (m_bSkip)
							{
								// 생략시.
								LoginScene pLogin = SceneManager.Instance().GetScene(SceneType.EScene_Login) as LoginScene;
								pLogin.EnterGame(m_bRegNick);
							}
							else
							{
								CloseUI();
								UIManager.Instance().RemoveUI("LoginUI");
								UIManager.Instance().RemoveUI("LoginSmallSizeUI");
								TutorialManager.SetForceMode(ETutorialType.ETutorialType_Stage0);
								UIManager.Instance().AddUI("IntroUI", null);
							}
						});
				}
			}, null, sText);
		}
	}

	public override bool Update()
	{
		return true;
	}

	public void SetSkip(bool bSkip)
	{
		// m_bRegNick becomes true for either value of bSkip and is passed to EnterGame only in the
		// skip path.
		m_bRegNick = true;
		m_bSkip = bSkip;
	}
}
