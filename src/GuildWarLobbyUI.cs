/*
 * Runs a guild war lobby screen. Create binds the child widgets it needs by widget name and parent
 * name, and activating the screen runs Refresh, which fills those widgets from the network season
 * and guild data. Update handles a delayed close, a one-time formation prompt and the
 * remaining-time label. OnClick opens sub screens. The war button sends a battlefield request, and
 * the reply handler stores its code in m_RecvGuildWarFieldPacket and calls OnGuildWarUI again, so
 * that shared field decides whether the GuildWarUI created by AddUI is shown, hidden or removed.
 */
using UnityEngine;

public class GuildWarLobbyUI : UIBase
{
	/// <summary>
	/// Values 0 and 1 match the indexes used by m_pSeasonInfoPanel, m_pVsWindowSpr and
	/// m_pSeasonTitleLabel: normal season at 0, free season at 1. E_MAXCNT equals 2, which is the
	/// length of those arrays.
	/// </summary>
	private enum E_INFOPANEL
	{
		E_NORMALSEASEONINFO,
		E_FREESEASONINFO,
		E_MAXCNT
	}

	/// <summary>
	/// Set by CloseUI. Once set, OnClick ignores clicks and Update starts counting frames before it
	/// removes the screen.
	/// </summary>
	private bool m_bClose;

	/// <summary>
	/// Counts Update calls after closing. It goes 0 to 1 to 2, and the third call removes the UI.
	/// </summary>
	private int m_nCloseFrame;

	private UILabel m_pMyRankLabel;

	private UILabel m_pMyWarSeasonRecordLabel;

	private UILabel m_pMyWarTotalRecordLabel;

	private UILabel[] m_pSeasonTitleLabel = new UILabel[2];

	private UILabel m_pMyLeagueNameLabel;

	private UILabel m_pEnemyLeagueNameLabel;

	private UILabel m_p1GuildNameLabel;

	private UILabel m_p2GuildNameLabel;

	private UILabel m_p1GuildSeasonRecordLabel;

	private UILabel m_p2GuildSeasonRecordLabel;

	private UILabel m_p1GuildPointLabel;

	private UILabel m_p2GuildPointLabel;

	private UILabel m_p1GuildRankLabel;

	private UILabel m_p2GuildRankLabel;

	private UILabel m_pRemainTimeLabel;

	private UILabel m_pMapNameLabel;

	private UILabel m_pGuildwarCheckLabel;

	private UISprite m_pMyGuildIconBox;

	private UISprite m_p1GuildIconBox;

	private UISprite m_p2GuildIconBox;

	private UITexture m_pMyGuildIcon;

	private UITexture m_p1GuildIcon;

	private UITexture m_p2GuildIcon;

	private UITexture m_pMapImg;

	private UITextureInfo m_pMyGuildIconInfo;

	private UITextureInfo m_p1GuildIconInfo;

	private UITextureInfo m_p2GuildIconInfo;

	private UITextureInfo m_pMapImgInfo;

	private UISprite[] m_pVsWindowSpr = new UISprite[2];

	private UIPanel[] m_pSeasonInfoPanel = new UIPanel[2];

	private UIButton m_pRecordViewBtn;

	private UIButton m_pGuildWarRankViewBtn;

	private UIButton m_pGuildWarStartBtn;

	public EGuildPopupUI m_eGuildPopupUI = EGuildPopupUI.ENONE;

	/// <summary>
	/// Holds 10 while a battlefield reply is pending, 0 after a successful reply, and any other
	/// value is treated as failure by OnGuildWarUI.
	/// </summary>
	private short m_RecvGuildWarFieldPacket = 10;

	public override void Create()
	{
		if (m_pParent == null)
		{
			return;
		}
		GuildWarUIManager.Instance().AddGuildSubUI(this);
		// includeInactive lets the loop bind widgets under inactive objects too, such as the
		// season panel that Refresh later hides.
		Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(includeInactive: true);
		foreach (Transform transform in componentsInChildren)
		{
			// Each node is checked for a label, then a button, sprite, texture and panel, and the
			// continue statements make the first match win. A node carrying both a label and a
			// button is bound only as a label.
			UILabel component = transform.GetComponent<UILabel>();
			if (component != null)
			{
				switch (component.name)
				{
				case "GuildRecordLabel":
					// The parent name decides the slot: TopUser for my rank, FriendGuildProf for
					// guild 1, EnemyGuildProf for guild 2. Only one of these names can match a
					// given parent.
					if (transform.parent.name == "TopUser")
					{
						m_pMyRankLabel = component;
					}
					if (transform.parent.name == "FriendGuildProf")
					{
						m_p1GuildRankLabel = component;
					}
					else if (transform.parent.name == "EnemyGuildProf")
					{
						m_p2GuildRankLabel = component;
					}
					break;
				case "SeasonScoreLabelTxtLabel":
					m_pMyWarSeasonRecordLabel = component;
					break;
				case "AllScoreTxtLabel":
					m_pMyWarTotalRecordLabel = component;
					break;
				case "SeasonTitleLabel":
					m_pSeasonTitleLabel[0] = component;
					break;
				case "FreeSeasonTitleLabel":
					m_pSeasonTitleLabel[1] = component;
					break;
				case "SeasonLeagueRank":
					m_pMyLeagueNameLabel = component;
					break;
				case "EnemySeasonLeagueRank":
					m_pEnemyLeagueNameLabel = component;
					break;
				case "GuildNameLabel":
					if (transform.parent.name == "FriendGuildProf")
					{
						m_p1GuildNameLabel = component;
					}
					else if (transform.parent.name == "EnemyGuildProf")
					{
						m_p2GuildNameLabel = component;
					}
					break;
				case "GuildScoreLabel":
					if (transform.parent.name == "FriendGuildProf")
					{
						m_p1GuildSeasonRecordLabel = component;
					}
					else if (transform.parent.name == "EnemyGuildProf")
					{
						m_p2GuildSeasonRecordLabel = component;
					}
					break;
				case "GuildWarPointLabel":
					if (transform.parent.name == "FriendGuildProf")
					{
						m_p1GuildPointLabel = component;
					}
					else if (transform.parent.name == "EnemyGuildProf")
					{
						m_p2GuildPointLabel = component;
					}
					break;
				case "TimeCountLabel":
					m_pRemainTimeLabel = component;
					break;
				case "GuildWarMapNameLabel":
					m_pMapNameLabel = component;
					break;
				case "GuildwarCheckLabel":
					// Only the GuildwarCheckLabel under SeasonTitle inside FreeSeasonInfoPanel is
					// bound. Labels with the same name elsewhere are skipped.
					if (transform.parent != null && transform.parent.name == "SeasonTitle" && transform.parent.parent != null && transform.parent.parent.name == "FreeSeasonInfoPanel")
					{
						m_pGuildwarCheckLabel = component;
					}
					break;
				}
				continue;
			}
			UIButton component2 = transform.GetComponent<UIButton>();
			if (component2 != null)
			{
				switch (component2.name)
				{
				case "RecordButton":
					m_pRecordViewBtn = component2;
					break;
				case "TopRankingButton":
					m_pGuildWarRankViewBtn = component2;
					break;
				case "GuildWarButton":
					m_pGuildWarStartBtn = component2;
					break;
				}
				continue;
			}
			UISprite component3 = transform.GetComponent<UISprite>();
			if (component3 != null)
			{
				switch (component3.name)
				{
				case "Frame":
					// A Frame is kept only under a SeasonInfo node, and its grandparent panel
					// picks index 0 for normal or 1 for free.
					if (transform.parent != null && transform.parent.name == "SeasonInfo")
					{
						if (transform.parent.parent != null && transform.parent.parent.name == "NomalSeasonInfoPanel")
						{
							m_pVsWindowSpr[0] = component3;
						}
						else if (transform.parent.parent != null && transform.parent.parent.name == "FreeSeasonInfoPanel")
						{
							m_pVsWindowSpr[1] = component3;
						}
					}
					break;
				case "GuildIconBox":
					// The same sprite name is used three times. GuildProf gives my icon box,
					// FriendGuildProf slot 1 and EnemyGuildProf slot 2.
					if (transform.parent.name == "GuildProf")
					{
						m_pMyGuildIconBox = component3;
					}
					else if (transform.parent.name == "FriendGuildProf")
					{
						m_p1GuildIconBox = component3;
					}
					else if (transform.parent.name == "EnemyGuildProf")
					{
						m_p2GuildIconBox = component3;
					}
					break;
				}
				continue;
			}
			UITexture component4 = transform.GetComponent<UITexture>();
			if (component4 != null)
			{
				switch (component4.name)
				{
				case "GuildIcon":
					if (transform.parent.name == "GuildProf")
					{
						m_pMyGuildIcon = component4;
					}
					else if (transform.parent.name == "FriendGuildProf")
					{
						m_p1GuildIcon = component4;
					}
					else if (transform.parent.name == "EnemyGuildProf")
					{
						m_p2GuildIcon = component4;
					}
					break;
				case "MapImg":
					m_pMapImg = component4;
					break;
				}
				continue;
			}
			UIPanel component5 = transform.GetComponent<UIPanel>();
			if (!(component5 != null))
			{
				continue;
			}
			switch (component5.name)
			{
			case "NomalSeasonInfoPanel":
				m_pSeasonInfoPanel[0] = component5;
				break;
			case "FreeSeasonInfoPanel":
				m_pSeasonInfoPanel[1] = component5;
				break;
			}
			continue;
		}
		// The base Create runs after all fields are bound.
		base.Create();
		// CloseUI switches this guild war music back to LOBBY.
		SoundManager.Instance().PlayBGM("GUILDWAR");
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		if (bActive)
		{
			// Refresh runs on activation only, so hiding the screen leaves its labels as they
			// were.
			Refresh();
		}
	}

	/// <summary>
	/// Returns true only after Refresh has obtained the map texture info and that info reports it
	/// is loaded.
	/// </summary>
	public bool UpdateTextureLoadActive()
	{
		if (m_pMapImgInfo == null || !m_pMapImgInfo.IsLoad())
		{
			return false;
		}
		return true;
	}

	public override void Release()
	{
		// Releasing the lobby makes GuildUI visible again when it exists.
		GuildUI guildUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;
		if (guildUI != null)
		{
			guildUI.SetActive(bActive: true);
		}
		if (m_pMapImgInfo != null)
		{
			// Of the four texture infos, only the map asset is removed here, by its asset name.
			UIManager.Instance().RemoveTextureAsset(m_pMapImgInfo.m_strAssetName);
		}
		GuildWarUIManager.Instance().RemoveGuildSubUI(this);
		base.Release();
	}

	public override bool CloseUI()
	{
		// The flag is set before the base close so that Update begins the frame countdown on its
		// next call.
		m_bClose = true;
		SoundManager.Instance().PlayBGM("LOBBY");
		return base.CloseUI();
	}

	public void PopupCallBack_TimeOut(bool bOk)
	{
		// The popup's answer is not read. Either button closes the lobby.
		m_bClose = true;
		CloseUI();
	}

	public void Callback_GuildFormationUI(UIBase pUi, int iSel)
	{
		// The explanatory popup appears only when the formation UI was created and no tutorial is
		// visible.
		if (pUi != null && !TutorialManager.IsVisible())
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_FirstEnterGuildWarinfo01"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
		}
	}

	public override bool Update()
	{
		if (m_bClose)
		{
			// The UI is removed by name on the third Update after closing. Returning false ends
			// the update for this screen.
			if (m_nCloseFrame >= 2)
			{
				UIManager.Instance().RemoveUI("GuildWarLobbyUI");
				return false;
			}
			m_nCloseFrame++;
			return true;
		}
		// This runs only while the setting is false. The flag is set and saved at once, so the
		// formation screen opens once and not on every later frame.
		if (!DataManager.Instance().m_bGuildWarPartySetting)
		{
			UIManager.Instance().AddUI("GuildFormationUI", Callback_GuildFormationUI);
			DataManager.Instance().m_bGuildWarPartySetting = true;
			DataManager.Instance().SaveMyGuildWarSetting();
		}
		if (m_pRemainTimeLabel != null)
		{
			// This is overwritten every frame from the network timer, which replaces the value
			// written by Refresh.
			m_pRemainTimeLabel.text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_RemainGuildWarTime);
		}
		return base.Update();
	}

	/// <summary>
	/// Maps a reward symbol index to an ArenaGrade text key. Indexes 1 to 6 give grades 1, 2, 4, 5,
	/// 7 and 8, so index 3 gives "ArenaGrade4", and 0 or anything above 6 gives "ArenaGrade9".
	/// </summary>
	public string GetLeagueName(GUILDWARGUILD pGuildWarGuild)
	{
		string str = string.Empty;
		switch (pGuildWarGuild.m_RewardSymbolIndex)
		{
		case 1:
			str = "ArenaGrade" + 1;
			break;
		case 2:
			str = "ArenaGrade" + 2;
			break;
		case 3:
			str = "ArenaGrade" + 4;
			break;
		case 4:
			str = "ArenaGrade" + 5;
			break;
		case 5:
			str = "ArenaGrade" + 7;
			break;
		case 6:
			str = "ArenaGrade" + 8;
			break;
		default:
			str = "ArenaGrade" + 9;
			break;
		}
		return DataManager.Instance().GetGameText(str);
	}

	public void Refresh()
	{
		GuildWarSeasonData pGuildWarSeason = JCNetworkManager.Instance.m_pGuildWarSeason;
		// Without season data nothing is refreshed and the widgets keep their previous contents.
		if (pGuildWarSeason == null)
		{
			return;
		}
		GUILDWARGUILD gUILDWARGUILD = JCNetworkManager.Instance.m_pMyGuild.Get();
		GUILDWARGUILD enermyGuildInfo = JCNetworkManager.Instance.m_pGuildWarField.m_EnermyGuildInfo;
		int num = 0;
		// Both panels are hidden here, and only the panel at index num is shown again below.
		for (int i = 0; i < 2; i++)
		{
			m_pSeasonInfoPanel[i].gameObject.SetActive(value: false);
		}
		string mapString;
		string rankerString;
		// The free panel (num 1) is used when the season step is 0 or no enemy is matched. For
		// example, step 2 with an empty enemy name shows the match error text and leaves the
		// buttons in their previous state. Step 0 disables all three buttons.
		if (pGuildWarSeason.m_Step == 0 || string.IsNullOrEmpty(enermyGuildInfo.m_GuildName))
		{
			num = 1;
			if (pGuildWarSeason.m_Step == 0)
			{
				m_pRecordViewBtn.EnableButton(enable: false);
				m_pGuildWarRankViewBtn.EnableButton(enable: false);
				m_pGuildWarStartBtn.EnableButton(enable: false);
				m_pGuildwarCheckLabel.text = DataManager.Instance().GetGameText("EErrorType_GuildWarcheck");
			}
			else if (string.IsNullOrEmpty(enermyGuildInfo.m_GuildName))
			{
				m_pGuildwarCheckLabel.text = DataManager.Instance().GetGameText("EErrorType_GuildWarMatchError");
			}
		}
		else
		{
			num = 0;
			m_pRecordViewBtn.EnableButton(enable: true);
			m_pGuildWarRankViewBtn.EnableButton(enable: true);
			m_pGuildWarStartBtn.EnableButton(enable: true);
		}
		m_pSeasonInfoPanel[num].gameObject.SetActive(value: true);
		// {0:0000} pads the mark to four digits, so mark 7 loads "guildbanner/icon_0007".
		LoadFlagIconTexture(m_pMyGuildIcon, out m_pMyGuildIconInfo, $"guildbanner/icon_{gUILDWARGUILD.m_GuildMark:0000}");
		string gameText = DataManager.Instance().GetGameText("guild_wargrade");
		string gameText2 = DataManager.Instance().GetGameText("guild_warrank04");
		if (!string.IsNullOrEmpty(gameText))
		{
			// A rank of 0 is shown as "-" in my rank label.
			if (gUILDWARGUILD.m_GuildRank == 0)
			{
				m_pMyRankLabel.text = string.Format(gameText, "-");
			}
			else
			{
				m_pMyRankLabel.text = string.Format(gameText, gUILDWARGUILD.m_GuildRank);
			}
		}
		if (!string.IsNullOrEmpty(gameText2))
		{
			m_pMyWarSeasonRecordLabel.text = string.Format(gameText2, gUILDWARGUILD.m_WinCount, gUILDWARGUILD.m_LoseCount);
			m_pMyWarTotalRecordLabel.text = string.Format(gameText2, gUILDWARGUILD.m_TotalWinCount, gUILDWARGUILD.m_TotalLoseCount);
		}
		// Season 0 gets the free-season title. Any other season number is formatted into the
		// guild_season text. In both cases the title goes into the label of the panel chosen
		// above.
		if (pGuildWarSeason.m_Season == 0)
		{
			m_pSeasonTitleLabel[num].text = DataManager.Instance().GetGameText("EErrorType_Free_season");
		}
		else
		{
			mapString = DataManager.Instance().GetGameText("guild_season");
			if (!string.IsNullOrEmpty(mapString))
			{
				m_pSeasonTitleLabel[num].text = string.Format(mapString, pGuildWarSeason.m_Season);
			}
		}
		// The interpolated constant always yields "guildwar/guildwarmap1".
		LoadFlagIconTexture(m_pMapImg, out m_pMapImgInfo, $"guildwar/guildwarmap{1}");
		string leagueName = GetLeagueName(gUILDWARGUILD);
		string leagueName2 = GetLeagueName(enermyGuildInfo);
		m_pMyLeagueNameLabel.text = leagueName;
		m_pEnemyLeagueNameLabel.text = leagueName2;
		// The frame sprite is set only on the normal panel. It follows the same index mapping as
		// GetLeagueName, so index 3 gives "Rank4Frame" and unknown indexes give "Rank9Frame".
		if (num == 0)
		{
			switch (gUILDWARGUILD.m_RewardSymbolIndex)
			{
			case 1:
				rankerString = "Rank1Frame";
				break;
			case 2:
				rankerString = "Rank2Frame";
				break;
			case 3:
				rankerString = "Rank4Frame";
				break;
			case 4:
				rankerString = "Rank5Frame";
				break;
			case 5:
				rankerString = "Rank7Frame";
				break;
			case 6:
				rankerString = "Rank8Frame";
				break;
			default:
				rankerString = "Rank9Frame";
				break;
			}
			m_pVsWindowSpr[num].spriteName = rankerString;
		}
		m_p1GuildNameLabel.text = gUILDWARGUILD.m_GuildName;
		m_p2GuildNameLabel.text = enermyGuildInfo.m_GuildName;
		if (!string.IsNullOrEmpty(gameText2))
		{
			m_p1GuildSeasonRecordLabel.text = string.Format(gameText2, gUILDWARGUILD.m_WinCount, gUILDWARGUILD.m_LoseCount);
			m_p2GuildSeasonRecordLabel.text = string.Format(gameText2, enermyGuildInfo.m_WinCount, enermyGuildInfo.m_LoseCount);
		}
		m_p1GuildPointLabel.text = gUILDWARGUILD.m_WarPoint.ToString();
		m_p2GuildPointLabel.text = enermyGuildInfo.m_WarPoint.ToString();
		if (!string.IsNullOrEmpty(gameText))
		{
			// Unlike the my-rank label, these labels format a rank of 0 as the number itself.
			m_p1GuildRankLabel.text = string.Format(gameText, gUILDWARGUILD.m_GuildRank);
			m_p2GuildRankLabel.text = string.Format(gameText, enermyGuildInfo.m_GuildRank);
		}
		// The season remaining time plus one is shown until the next Update replaces it with the
		// network timer.
		m_pRemainTimeLabel.text = DataManager.Instance().GetRemainTimeString(pGuildWarSeason.m_RemainTime + 1);
		UISprite[] array = new UISprite[3]
		{
			m_pMyGuildIconBox,
			m_p1GuildIconBox,
			m_p2GuildIconBox
		};
		GUILDWARGUILD[] array2 = new GUILDWARGUILD[3]
		{
			gUILDWARGUILD,
			gUILDWARGUILD,
			enermyGuildInfo
		};
		// Both arrays hold three entries, so every box, mine and both versus slots, gets the
		// GuildLeagueFrame4 sprite.
		for (int j = 0; j < array.Length; j++)
		{
			if (array != null && array2.Length > j)
			{
				array[j].spriteName = "GuildLeagueFrame4";
			}
		}
		LoadFlagIconTexture(m_p1GuildIcon, out m_p1GuildIconInfo, $"guildbanner/icon_{gUILDWARGUILD.m_GuildMark:0000}");
		LoadFlagIconTexture(m_p2GuildIcon, out m_p2GuildIconInfo, $"guildbanner/icon_{enermyGuildInfo.m_GuildMark:0000}");
		RefreshUIPanels();
	}

	/// <summary>
	/// pTexInfo is always assigned. The widget's texture changes only when the lookup returns info,
	/// otherwise it keeps the texture it had.
	/// </summary>
	public void LoadFlagIconTexture(UITexture pTexture, out UITextureInfo pTexInfo, string strFile)
	{
		pTexInfo = UIManager.Instance().GetUITex(strFile);
		if (pTexInfo != null)
		{
			pTexture.SetCustomTexture(pTexInfo);
		}
	}

	public override void OnClick(GameObject gs)
	{
		// Clicks are ignored once closing has begun, which also skips the base handler.
		if (m_bClose)
		{
			return;
		}
		switch (gs.name)
		{
		case "CloseButton":
			CloseUI();
			break;
		case "GuildWarButton":
			// The field is reset to the pending value before AddUI, so a callback run before the
			// reply hides the new GuildWarUI instead of showing it.
			m_RecvGuildWarFieldPacket = 10;
			UIManager.Instance().AddUI("GuildWarUI", OnGuildWarUI);
			JCNetworkManager.Instance.SendGetGuildWarBattleFieldReq(OnRecvGuilWarField, false);
			break;
		case "TopRankingButton":
			// When the guild info list at index 1 is missing or empty, the popup mode is ENONE, so
			// the popup callback hides the popup and a rank refresh is requested. Otherwise the
			// ranking panel mode is used.
			if (JCNetworkManager.Instance.m_lstGuildInfo[1] == null || JCNetworkManager.Instance.m_lstGuildInfo[1].Count == 0)
			{
				m_eGuildPopupUI = EGuildPopupUI.ENONE;
				if (GuildUI.Instance() != null)
				{
					GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RANK);
				}
			}
			else
			{
				m_eGuildPopupUI = EGuildPopupUI.E_GuildWarRankingPanel;
			}
			UIManager.Instance().AddUI("GuildPopupUI", UICallback_GuildPopupUI, 2);
			break;
		case "RecordButton":
			// With mode ENONE the popup callback hides the popup. The popup is added only when a
			// GuildUI instance exists.
			m_eGuildPopupUI = EGuildPopupUI.ENONE;
			if (GuildUI.Instance() != null)
			{
				UIManager.Instance().AddUI("GuildPopupUI", UICallback_GuildPopupUI, 3);
				GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RECORD);
			}
			break;
		case "RuleButton":
			UIManager.Instance().AddUI("RuleUI", Callback_RuleUI);
			break;
		case "ShopButton":
			UIManager.Instance().AddUI("GuildFormationUI", null);
			break;
		case "SeasonRewardButton":
			if (DataManager.Instance().GetGuildRewardInfoList() != null && DataManager.Instance().GetGuildRewardInfoList().Count > 0)
			{
				UIManager.Instance().AddUI("GuildRewardPopupUI");
			}
			break;
		}
		// The base handler runs after every button case, including after CloseUI.
		base.OnClick(gs);
	}

	public void Callback_RuleUI(UIBase pUi, int iSel)
	{
		if (!(pUi == null))
		{
			((RuleUI)pUi).SettingMainUI(this);
		}
	}

	public void UICallback_GuildPopupUI(UIBase pUi, int nSel)
	{
		// The popup is shown only when a mode was set by OnClick. Init receives nSel cast to the
		// enum, not m_eGuildPopupUI.
		if (m_eGuildPopupUI != EGuildPopupUI.ENONE)
		{
			pUi.SetActive(bActive: true);
			((GuildPopupUI)pUi).Init((EGuildPopupUI)nSel);
		}
		else
		{
			pUi.SetActive(bActive: false);
		}
	}

	public void OnGuildWarUI(UIBase pUI, int iSel)
	{
		GuildWarUI guildWarUI = pUI as GuildWarUI;
		// Code 0 shows the war screen and hides the lobby. Code 10 keeps the war screen hidden
		// while the request is pending. Any other code removes the war screen and restores the top
		// menu.
		if (m_RecvGuildWarFieldPacket == 0)
		{
			if (guildWarUI != null)
			{
				guildWarUI.SetGuildWarUI();
				if (!guildWarUI.GetActive())
				{
					guildWarUI.SetActive(bActive: true);
				}
				// The lobby is hidden only after the war UI has been prepared and activated.
				SetActive(bActive: false);
			}
		}
		else if (m_RecvGuildWarFieldPacket == 10)
		{
			if (guildWarUI != null)
			{
				guildWarUI.SetActive(bActive: false);
			}
		}
		else
		{
			UIManager.Instance().RemoveUI("GuildWarUI");
			if (UIManager.Instance().GetUI("ALLBG") is AllBGUI allBGUI)
			{
				allBGUI.SetActiveTopMenu(bActive: true);
			}
		}
	}

	public void OnRecvGuilWarField(short sError)
	{
		// The reply code is stored first so that the following call takes the matching branch. The
		// lookup may return null if GuildWarUI does not exist yet, and then the 0 and 10 branches
		// do nothing.
		m_RecvGuildWarFieldPacket = sError;
		OnGuildWarUI(UIManager.Instance().GetUI("GuildWarUI"), 0);
	}
}
