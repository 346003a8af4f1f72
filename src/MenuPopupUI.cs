/*
 * Options menu opened from the lobby. Create adjusts its children once: it hides the coupon and
 * leaderboard buttons when DataManager's m_bIsServerTally is set, swaps the background sprite
 * under the achievements button, writes the bundle version into VersionLabel and hides
 * TitleScreenButton. OnClick opens child UIs through UIManager.AddUI, or leaves the app through
 * URLs and Google Play Games screens. The AddUI callbacks configure the new UI and hide this menu.
 * CloseUI removes the menu at once.
 */
#region --- Import Directives

using UnityEngine;

#endregion


#region --- Class - (Type) : MenuPopupUI

/// <summary>
/// 메뉴 선택 UI
/// </summary>
public class MenuPopupUI : MenuSelManager
{
	#region --- Methods - (Public) : Core

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;

		UIButton pButton = null;
		UISprite pSprite = null;

		foreach (Transform trans in m_pParent.GetComponentsInChildren<Transform>(true))
		{
			// The checks form one else-if chain per transform. An object with a UIButton is never
			// also tested as a sprite or by name, and one with a UISprite is never tested by name.
			if ((pButton = trans.GetComponent<UIButton>()) != null)
			{
				switch (pButton.name)
				{
					case "CouponButton":
						{
							if (DataManager.Instance().m_bIsServerTally)
								pButton.gameObject.SetActive(false);
						}
						break;

					case "GoogleReaderBordButton":
						{
							if (DataManager.Instance().m_bIsServerTally)
								pButton.gameObject.SetActive(false);
						}
						break;
				}
			}
			else if ((pSprite = trans.GetComponent<UISprite>()) != null)
			{
				switch (pSprite.name)
				{
					case "Background":
						{
							// continue moves on to the next transform, so a Background sprite
							// without a parent is left untouched.
							if (pSprite.transform.parent == null)
								continue;

							switch (pSprite.transform.parent.name)
							{
								case "GoogleAchieveButton":
									pSprite.spriteName = "OptionMenu_13";
									// MakePixelPerfect resizes the sprite to the native size of
									// the newly assigned sprite.
									pSprite.MakePixelPerfect();
									break;
								default:
									break;
							}
						}
						break;
				}
			}
			else if (trans.name == "VersionLabel")
			{
				string ver = PlugInNegative.getInstance().GetBundleVersion();
				// The bracketed hex value is NGUI color markup, so the version text after it is
				// drawn in that color.
				trans.GetComponent<UILabel>().text = "Version [ffbd29]" + ver;
			}
			else if (trans.name == "TitleScreenButton")
				trans.gameObject.SetActive(false);
		}
	}
	#endregion


	#region --- Methods - (Public) : Delegate

	public override void OnClick(GameObject gs)
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			switch (gs.name)
			{
				case "NoticeButton":
					{
						// NoticeUI opens only on iOS, Android and the macOS editor; on other
						// platforms the click only reaches base.OnClick.
						if (Application.platform == RuntimePlatform.IPhonePlayer ||
							Application.platform == RuntimePlatform.Android ||
							Application.platform == RuntimePlatform.OSXEditor)
						{
							// Once NoticeUI has been added, the callback loads Define.NOTICE_URL
							// into it.
							UIManager.Instance().AddUI("NoticeUI",
								delegate(UIBase pUI, int iSel)
								{
									NoticeUI noticeUI = pUI as NoticeUI;
									noticeUI.ShowNotice(Define.NOTICE_URL);
								});
						}
					}
					break;
				case "WebSiteButton":
					{
						UIManager.Instance().AddUI("NoticeUI",
							delegate(UIBase pUI, int iSel)
							{
								NoticeUI noticeUI = pUI as NoticeUI;
								noticeUI.ShowNotice("https://www.game.example");
							});
					}
					break;
				// The policy, privacy, service and help buttons have no action here, so only
				// base.OnClick handles them.
				case "PolicyButton":
					{
					}
					break;
				case "PrivacyInfoButton":
					{
					}
					break;
				case "OptionButton":
					{
						UIManager.Instance().AddUI("OptionUI", UICallback_OptionUI);
					}
					break;
				case "SoundDownloadButton":
					{
						UIManager.Instance().AddUI("FileUpdateUI", UICallback_FileUpdateUI);
					}
					break;
				case "ServiceButton":
					{

					}
					break;
				case "HelpButton":
					{
						// 게임 가이드
					}
					break;
				case "CouponButton":
					{
						UIManager.Instance().AddUI("CouponUI", UICallback_CouponUI);
					}
					break;
				case "GotchaRuleButton":
					{
						Application.OpenURL("http://www.google.com");
					}
					break;
				case "AccountInfoButton":
					{
						// Passes an extra argument of 2 to AddUI, where OptionButton passes none;
						// both use the same callback.
						UIManager.Instance().AddUI("OptionUI", UICallback_OptionUI, 2);
					}
					break;
	            case "CustomerCenterButton":
	                {
	                    UIManager.Instance().AddUI("NoticeUI",
	                        delegate(UIBase pUI, int iSel)
	                        {
	                            NoticeUI noticeUI = pUI as NoticeUI;
	                            noticeUI.ShowNotice("https://www.game.example/contact");
	                        });
	                }
	                break;
				case "GoogleAchieveButton":
					{
						SNS.Google().ShowAchievements();
					}
					break;
				case "GoogleReaderBordButton":
					{
						SNS.Google().ShowLeaderboard();
					}
					break;
				case "CloseButton":
					{
						CloseUI();
					}
					break;
	            case "FacebookButton":
	                {
	                    // Opens the page through the app's own URL scheme when IsFBAppInstalled
	                    // finds the package, and through the web address otherwise.
	                    if (IsFBAppInstalled() == true)
	                    {
	                        Application.OpenURL("fb://page/examplegame");
	                    }
	                    else
	                    {
	                        Application.OpenURL("https://www.facebook.com/examplegame");
	                    }
	                    
	                }
	                break;
	            case "TwitterButton":
	                {
	                    Application.OpenURL("https://twitter.com/examplegame");
	                }
	                break;
			}
		}

		base.OnClick(gs);
	}

	/// <summary>
	/// Uses Unity's Android bridge. It gets the current activity from UnityPlayer, asks its
	/// PackageManager for the installed packages, and compares each packageName with FBPackageName,
	/// returning true on the first match. AndroidJavaClass reaches Java only in an Android player.
	/// </summary>
	public static bool IsFBAppInstalled() 
	{
		string FBPackageName = "com.facebook.katana";

		AndroidJavaClass up = 
			new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = 
			up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = 
			currentActivity.Call<AndroidJavaObject>("getPackageManager");

		AndroidJavaObject appList=packageManager.Call<AndroidJavaObject>(
			"getInstalledPackages",0); 

		// The result is a Java List, so it is walked by index with size() and get(i) rather than
		// as a C# collection.
		int size = appList.Call<int>("size");
		for(int i = 0 ; i < size ; i++)
		{            
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get",i);
			var pacakageName=appInfo.Get<string>("packageName");
			if(pacakageName == FBPackageName)
			{
				return true;
			}
		} 
		return false;
	}
	#endregion
	/////############################################################################

	#region --- Methods - (Public) : Operation

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI(this.ToString());

		return base.CloseUI();
	}

	public void UICallback_OptionUI(UIBase pUI, int iSel)
	{
		OptionUI optionUI = pUI as OptionUI;
		if (optionUI == null)
			return;

		// iSel is cast directly to OptionUI.EOptionUIPanel to choose the panel that is shown.
		optionUI.SetPanel((OptionUI.EOptionUIPanel)iSel);
		// The menu is hidden after the panel is set, so the option UI is shown without it.
		SetActive(false);
	}

	public void UICallback_CouponUI(UIBase pUI, int iSel)
	{
		CouponUI optionUI = pUI as CouponUI;
		if (optionUI == null)
			return;
		//현재 열려있는 UI상위에 보여지는거니 따로 관리하지는 않겠ㅅ습니다ㅏㅏㅏㅏㅏ

		SetActive(false);
	}
	#endregion
	/////############################################################################

	#region --- Methods - (Private) : Delegate

	private void UICallback_FileUpdateUI(UIBase pUi, int iSel)
	{
		FileUpdateUI fileUpdateUI = pUi as FileUpdateUI;
		if (fileUpdateUI == null)
			return;

		// Sets the file update UI's title key, an empty body text and the CV patch kind, then
		// hides this menu.
		fileUpdateUI.SetTitle("CVUpdate_NonGameText");
		fileUpdateUI.SetText(string.Empty);

		fileUpdateUI.SettingUpdateType(ePatchFileKind.eCVPatch);

		SetActive(false);

	}
	#endregion
}
#endregion
