/*
 * Plays a paged, narrated story sequence. It runs as the opening tutorial pages, as a second
 * tutorial intro that begins with a white flash, or as a single chapter page chosen from the
 * selected stage's theme. Create finds the page objects, picks the mode from the forced tutorial
 * type or the tutorial bit flags, and loads the text list for the first page. Each Update fades
 * the background in, then plays each entry's voice clip while its label fades in, holds and fades
 * out over the clip length plus 1.5 seconds. When a page ends it fades the background out and
 * moves on. CloseUI leaves to the game scene, the lobby or MapStartUI depending on the mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IntroUI : UIBase
{
	/// <summary>
	/// The two intro values index m_iEndPageNumber, and each chapter value equals the stage theme
	/// that selects it in Create.
	/// </summary>
	public const int INDEX_INTRO1 = 0;
	public const int INDEX_INTRO2 = 1;
	public const int INDEX_CHAPTER2 = 2;
	public const int INDEX_CHAPTER3 = 3;
	public const int INDEX_CHAPTER4 = 4;
	public const int INDEX_CHAPTER5 = 5;
	public const int INDEX_CHAPTER6 = 6;
	public const int INDEX_CHAPTER7 = 7;
	public const int INDEX_CHAPTER8 = 8;
	public const int INDEX_CHAPTER9 = 9;
	public const int INDEX_CHAPTER10 = 10;
	public const int INDEX_CHAPTER11 = 11;
	public const int INDEX_CHAPTER12 = 12;
	public const float BACK_FADE_TIME = 1f;
	public const float TEXT_TIME = 7f;
	public const int SCROLL_NONE = 0;
	public const int SCROLL_VERT = 1;
	public const int SCROLL_HORZ = 2;
	/// <summary>
	/// Values below INDEX_CHAPTER2 use the per-page labels and the black fade sprite; chapter
	/// values use the shared chapter page in slot 5.
	/// </summary>
	private int m_iIndex;
	/// <summary>
	/// Current page: the slot in m_pObjectIntro and m_pLabelText, and one less than the number in
	/// the 'intro_open' data ID and the effect prefab name.
	/// </summary>
	private int m_iStep;
	/// <summary>
	/// Background alpha, kept in 0..255 so the byte cast in UpdateIntro does not wrap; m_iAlphaText
	/// below keeps the same range.
	/// </summary>
	private int m_iAlphaBack;
	private int m_iAlphaText;
	private int[] m_iScrollDirect = new int[]
	{
		1, 
		2, 
		0, 
		0, 
		0
	};
	private int[] m_iScrollRange = new int[]
	{
		720, 
		878, 
		0, 
		0, 
		0
	};
	private int[] m_iScrollTimeLength = new int[]
	{
		16, 
		32, 
		40, 
		32, 
		20
	};
	/// <summary>
	/// White flash for the second intro: mode 1 fades the fade sprite up to white, then mode 2
	/// fades it back out.
	/// </summary>
	private bool m_bWhiteMode1;
	private bool m_bWhiteMode2;
	private GameObject m_pObjectResEffect;
	private GameObject m_pObjectPlayEffect;
	/// <summary>
	/// Slots 0 to 4 hold the 'Intor' page objects, slot 5 the 'Chapter' page.
	/// </summary>
	private GameObject[] m_pObjectIntro = new GameObject[6];
	private GameObject m_pObjectImage;
	private GameObject m_pObjectButton;
	private UITexture m_pTextureBack;
	private UISprite m_pSpriteFade;
	private UISprite m_pSpriteWhite;
	private UIPanel[] m_pPanelBack = new UIPanel[6];
	private UILabel[] m_pLabelText = new UILabel[6];
	private List<IntroData> m_pListIntro;
	/// <summary>
	/// Step at which each intro closes: the first intro plays steps 0 and 1, the second, which
	/// starts at step 3, plays steps 3 and 4.
	/// </summary>
	private int[] m_iEndPageNumber = new int[]
	{
		2, 
		5
	};
	/// <summary>
	/// The background fade-out and page advance in Update start only once both flags are set.
	/// </summary>
	private bool m_bBackComplete;
	private bool m_bTextComplete;
	private bool m_bNextSceneMode;
	private float m_fBackTimer;
	private float m_fTextTimer;
	private float m_fScrollTimer;
	private float m_fFadeTimer;
	private int m_iTextCount;
	/// <summary>
	/// Updates left before this UI removes itself; a value of 2 removes it on the second Update
	/// after being set, and clicks are ignored meanwhile.
	/// </summary>
	private int m_iCloseCount;
	/// <summary>
	/// Set when CloseUI changes scene; every later Update returns at once.
	/// </summary>
	private bool m_iCloseMode;
	/// <summary>
	/// Chapter texture, cached so it is fetched only until one has been found.
	/// </summary>
	private UITextureInfo pTexInfo;
	private string[,] m_sFileName = new string[,]
	{
		{
			"Intro1A",
			"Intro1B"
		},
		{
			"Intro2A",
			"Intro2B"
		},
		{
			"Intro3",
			null
		},
		{
			"Intro4",
			null
		},
		{
			"Intro5",
			null
		}
	};
	private static bool m_bForceMode = false;
	private ESoundStep m_eSoundStep;
	private float m_fPlayTime;

	/// <summary>
	/// Callback from AddUI once CloseUI has created MapStartUI: shows it, hides the map selection
	/// and starts the two-update countdown that removes this UI.
	/// </summary>
	public void OnMapStartUI(UIBase pUI, int iSel)
	{
		MapStartUI mapStartUI = pUI as MapStartUI;
		if (mapStartUI == null)
		{
			return;
		}
		UIManager.Instance().m_pReplayInfo.Init();
		mapStartUI.SetActive(true);
		MapSelUI mapSelUI = (MapSelUI)UIManager.Instance().GetUI("MapSelUI");
		if (mapSelUI != null)
		{
			mapSelUI.SetActive(false);
		}
		this.m_iCloseCount = 2;
	}

	/// <summary>
	/// Replaces any previous page effect with the prefab for the given page number, parented under
	/// the 'IntorImg' object at the origin with a zoom of 360.
	/// </summary>
	public void LoadEffect(int iIndex)
	{
		if (this.m_pObjectPlayEffect != null)
		{
			UnityEngine.Object.Destroy(this.m_pObjectPlayEffect);
		}
		GameObject prefab = UnityEngine.Resources.Load("ui/common/intro/introImg/intro" + iIndex, typeof(GameObject)) as GameObject;
		if (prefab != null)
		{
			this.m_pObjectPlayEffect = UnityEngine.Object.Instantiate<GameObject>(prefab);
			Animator animator = this.m_pObjectPlayEffect.GetComponentInChildren<Animator>();
			this.SetParent(this.m_pObjectPlayEffect, this.m_pObjectImage);
			this.SetXY(this.m_pObjectPlayEffect, 0f, 0f);
			this.SetZoom(this.m_pObjectPlayEffect, 360f, 360f, 1f);
		}
	}

	/// <summary>
	/// Collects page objects, labels and sprites by name and hides the labels and most sprites
	/// before choosing the mode. The first branch runs while tutorial bit 4 is unset and the second
	/// while bit 64 is unset, and each is also taken when TutorialManager forces its stage;
	/// otherwise a chapter page is shown.
	/// </summary>
	public override void Create()
	{
		base.Create();
		Transform[] transforms = this.m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < transforms.Length; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				if (transforms[i].name == "Intor" + (j + 1))
				{
					this.m_pObjectIntro[j] = transforms[i].gameObject;
					UILabel[] labels = this.m_pObjectIntro[j].GetComponentsInChildren<UILabel>(true);
					for (int k = 0; k < labels.Length; k++)
					{
						if (labels[k].name == "IntroLabel" + (j + 1))
						{
							this.m_pLabelText[j] = labels[k];
						}
					}
				}
				else if (transforms[i].name == "Chapter")
				{
					this.m_pObjectIntro[5] = transforms[i].gameObject;
					UIPanel[] panels = this.m_pObjectIntro[5].GetComponentsInChildren<UIPanel>(true);
					for (int l = 0; l < panels.Length; l++)
					{
						if (panels[l].name == "ImgPanel")
						{
							this.m_pPanelBack[5] = panels[l];
							UITexture[] textures = this.m_pPanelBack[5].GetComponentsInChildren<UITexture>(true);
							for (int m = 0; m < textures.Length; m++)
							{
								if (textures[m].name == "ChapterImg")
								{
									this.m_pTextureBack = textures[m];
								}
							}
						}
					}
					UILabel[] chapterLabels = this.m_pObjectIntro[5].GetComponentsInChildren<UILabel>(true);
					for (int n = 0; n < chapterLabels.Length; n++)
					{
						if (chapterLabels[n].name == "IntroLabel1")
						{
							this.m_pLabelText[5] = chapterLabels[n];
						}
					}
				}
			}
			if (transforms[i].name == "Panel")
			{
				this.m_pObjectButton = transforms[i].gameObject;
			}
			else if (transforms[i].name == "IntorImg")
			{
				this.m_pObjectImage = transforms[i].gameObject;
			}
		}
		UISprite[] sprites = this.m_pParent.GetComponentsInChildren<UISprite>(true);
		for (int s = 0; s < sprites.Length; s++)
		{
			if (sprites[s].name == "BlackSprite")
			{
				this.m_pSpriteFade = sprites[s];
			}
			else if (sprites[s].name == "WhiteSprite")
			{
				this.m_pSpriteWhite = sprites[s];
			}
			else if (sprites[s].name == "BgSprite")
			{
				base.SetColor(sprites[s], new Color32(0, 0, 0, 255));
			}
			else if (sprites[s].name != "Background")
			{
				// Sprites other than the fade, white, background and 'Background' sprites start as
				// transparent white.
				base.SetColor(sprites[s], new Color32(255, 255, 255, 0));
			}
		}
		UILabel[] allLabels = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int u = 0; u < allLabels.Length; u++)
		{
			// Every label starts transparent; UpdateIntro raises only the current one's alpha.
			base.SetColor(allLabels[u], new Color32(255, 255, 255, 0));
		}
		if (TutorialManager.m_eForceTutorialType == ETutorialType.ETutorialType_Stage0 || (JCNetworkManager.Instance.m_Tutorial & 4) == 0)
		{
			// Opaque black cover; UpdateIntro lowers its alpha as m_iAlphaBack rises, revealing
			// the page beneath.
			base.SetColor(this.m_pSpriteFade, new Color(0f, 0f, 0f, 1f));
			for (int i = 0; i < 6; i++)
			{
				this.m_pObjectIntro[i].SetActive(false);
			}
			this.m_pObjectIntro[this.m_iStep].SetActive(true);
			this.m_iIndex = INDEX_INTRO1;
			this.m_iStep = 0;
			string strID = "intro_open" + (this.m_iStep + 1);
			this.m_pListIntro = DataManager.Instance().LoadIntroDS(strID, JCNetworkManager.Instance.m_eCurrStory);
			this.m_iAlphaBack = 0;
			this.LoadEffect(this.m_iStep + 1);
			SoundManager.Instance().SetBGMVolume(0.8f);
			SoundManager.Instance().PlayBGM("INTRO");
		}
		else if (TutorialManager.m_eForceTutorialType == ETutorialType.ETutorialType_Stage1 || (JCNetworkManager.Instance.m_Tutorial & 64) == 0)
		{
			GameObject background = GameObject.Find("Background_13_object");
			this.SetActive(background, false);
			// Transparent white fade sprite; white mode 1 in Update brings it to full white before
			// page 3 is revealed.
			base.SetColor(this.m_pSpriteFade, new Color(1f, 1f, 1f, 0f));
			base.SetActive(this.m_pSpriteFade, true);
			base.SetActive(this.m_pObjectButton, false);
			for (int i = 0; i < 6; i++)
			{
				this.m_pObjectIntro[i].SetActive(false);
			}
			this.m_bWhiteMode1 = true;
			this.m_bWhiteMode2 = false;
			this.m_fFadeTimer = Time.time;
			this.m_iIndex = INDEX_INTRO2;
			// The second intro starts at page 3, which loads data 'intro_open4', and runs through
			// page 4.
			this.m_iStep = 3;
			string strID = "intro_open" + (this.m_iStep + 1);
			this.m_pListIntro = DataManager.Instance().LoadIntroDS(strID, JCNetworkManager.Instance.m_eCurrStory);
			SoundManager.Instance().PlayBGM("INTRO");
		}
		else
		{
			int theme = 0;
			// The theme comes from the first stage whose index matches the selected stage; if none
			// matches, theme stays 0.
			foreach (StageInfo stageInfo in DataManager.Instance().GetStageDic().Values)
			{
				if (stageInfo.m_Index == JCNetworkManager.Instance.GetSelStage())
				{
					theme = stageInfo.m_Theme;
					break;
				}
			}
			base.SetColor(this.m_pSpriteFade, new Color32(0, 0, 0, 255));
			// Themes 2 to 12 map one-to-one onto the chapter indices; any other theme leaves
			// m_iIndex as it was.
			switch (theme)
			{
			case 2:
				this.m_iIndex = INDEX_CHAPTER2;
				break;
			case 3:
				this.m_iIndex = INDEX_CHAPTER3;
				break;
			case 4:
				this.m_iIndex = INDEX_CHAPTER4;
				break;
			case 5:
				this.m_iIndex = INDEX_CHAPTER5;
				break;
			case 6:
				this.m_iIndex = INDEX_CHAPTER6;
				break;
			case 7:
				this.m_iIndex = INDEX_CHAPTER7;
				break;
			case 8:
				this.m_iIndex = INDEX_CHAPTER8;
				break;
			case 9:
				this.m_iIndex = INDEX_CHAPTER9;
				break;
			case 10:
				this.m_iIndex = INDEX_CHAPTER10;
				break;
			case 11:
				this.m_iIndex = INDEX_CHAPTER11;
				break;
			case 12:
				this.m_iIndex = INDEX_CHAPTER12;
				break;
			}
			for (int i = 0; i < 6; i++)
			{
				this.m_pObjectIntro[i].SetActive(false);
			}
			this.m_pObjectIntro[5].SetActive(true);
			// For example, theme 5 loads data 'intro_ch5' and later texture 'chapter/5'.
			string strID = "intro_ch" + this.m_iIndex;
			this.m_pListIntro = DataManager.Instance().LoadIntroDS(strID, JCNetworkManager.Instance.m_eCurrStory);
			this.m_iStep = 0;
		}
		// Timers start here, so the first background fade-in is measured from creation.
		this.m_fBackTimer = Time.time;
		this.m_fScrollTimer = Time.time;
		this.m_bBackComplete = false;
		this.m_bTextComplete = false;
		this.m_bNextSceneMode = false;
		this.m_iTextCount = 0;
	}

	/// <summary>
	/// Stops narration and leaves by mode: the first intro starts tutorial stage 1 in the game
	/// scene, the second returns to the lobby with no stage selected, and a chapter shows
	/// MapStartUI. Only the chapter path sets m_iCloseCount; the intro paths set m_iCloseMode so
	/// Update stops.
	/// </summary>
	public override bool CloseUI()
	{
		SoundManager.Instance().StopStory();
		switch (this.m_iIndex)
		{
		case INDEX_INTRO1:
		{
			SoundManager.Instance().SetBGMVolume(1f);
			JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Tutorial;
			JCNetworkManager.Instance.SetSelStage(1);
			// The map name for the loading scene comes from the tutorial stage just selected.
			TutorialStageIfno tutorialStageInfo = DataManager.Instance().GetTutorialStageInfo(JCNetworkManager.Instance.GetSelStage());
			LoadingScene loadingScene = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
			if (loadingScene != null)
			{
				loadingScene.SetMapString(tutorialStageInfo.m_StageMapName);
			}
			SceneManager.Instance().ChangeScene(SceneType.EScene_Game);
			this.m_iCloseMode = true;
			break;
		}
		case INDEX_INTRO2:
			TutorialManager.ExecutePreEvent();
			UIManager.Instance().m_pReplayInfo.Init();
			JCNetworkManager.Instance.SetSelStage(-1);
			SceneManager.Instance().ChangeScene(SceneType.EScene_Lobby);
			this.m_iCloseMode = true;
			break;
		default:
		{
			// If MapStartUI does not exist yet, OnMapStartUI finishes the work once it has been
			// created.
			UIBase mapStartUI = UIManager.Instance().GetUI("MapStartUI");
			if (mapStartUI == null)
			{
				UIManager.Instance().AddUI("MapStartUI", new UICallback(this.OnMapStartUI), 0);
			}
			else
			{
				mapStartUI.SetActive(true);
				this.m_iCloseCount = 2;
			}
			break;
		}
		}
		SoundManager.Instance().ReleaseStory();
		Resources.UnloadUnusedAssets();
		return true;
	}

	public override bool Update()
	{
		if (this.m_iCloseMode)
		{
			return false;
		}
		GameScene gameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		GameUI gameUI = (GameUI)UIManager.Instance().GetUI("GameUI");
		// Keeps a running battle paused while the intro is shown over it.
		if (gameScene != null && gameUI != null)
		{
			gameScene.PauseGameBattle();
		}
		// Countdown frames do nothing else, so no page logic runs after a close has been
		// scheduled.
		if (this.m_iCloseCount > 0)
		{
			this.m_iCloseCount--;
			if (this.m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("IntroUI");
			}
			return false;
		}
		if (this.m_bWhiteMode1)
		{
			// Both white phases last one second, with the ratio running from 0 to 1 after
			// m_fFadeTimer.
			float fadeRatio = (Time.time - this.m_fFadeTimer) / 1f;
			if (fadeRatio >= 1f)
			{
				// At full white the 'empty' scene starts loading and page 3 with its effect is
				// switched on under the white cover.
				UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("empty");
				fadeRatio = 1f;
				// Restarting the back timer here means a second has already passed when white mode
				// 2 ends, so the background then shows fully at once.
				this.m_fBackTimer = Time.time;
				this.m_fFadeTimer = Time.time;
				this.m_bWhiteMode1 = false;
				this.m_bWhiteMode2 = true;
				for (int i = 0; i < 6; i++)
				{
					this.m_pObjectIntro[i].SetActive(false);
				}
				this.m_pObjectIntro[this.m_iStep].SetActive(true);
				base.SetColor(this.m_pSpriteFade, new Color(1f, 1f, 1f, fadeRatio));
				this.LoadEffect(this.m_iStep + 1);
				return false;
			}
			base.SetColor(this.m_pSpriteFade, new Color(1f, 1f, 1f, fadeRatio));
			return true;
		}
		else if (this.m_bWhiteMode2)
		{
			float fadeRatio = (Time.time - this.m_fFadeTimer) / 1f;
			if (fadeRatio >= 1f)
			{
				fadeRatio = 1f;
				this.m_bWhiteMode1 = false;
				this.m_bWhiteMode2 = false;
				base.SetActive(this.m_pObjectButton, true);
				base.SetColor(this.m_pSpriteFade, new Color(1f, 1f, 1f, 1f - fadeRatio));
				TutorialManager.Close();
				return false;
			}
			base.SetColor(this.m_pSpriteFade, new Color(1f, 1f, 1f, 1f - fadeRatio));
			return true;
		}
		else
		{
			// Per-page phase machine: Load fades the background in over one second, Loading waits
			// for the clip and Play shows the text. Once both flags are set, the else branch fades
			// the background out instead.
			if (!this.m_bBackComplete || !this.m_bTextComplete)
			{
				switch (this.m_eSoundStep)
				{
				case ESoundStep.Load:
				{
					float backRatio = (Time.time - this.m_fBackTimer) / 1f;
					if (backRatio >= 1f)
					{
						backRatio = 1f;
					}
					this.m_iAlphaBack = (int)(255f * backRatio);
					// The clamp above makes the ratio exactly 1 when the fade-in ends, so the
					// first entry's clip starts once the background is opaque.
					if (backRatio == 1f)
					{
						this.m_iAlphaBack = 255;
						if (!this.m_bBackComplete)
						{
							this.m_fTextTimer = Time.time;
							this.m_bBackComplete = true;
							SoundManager.Instance().PlayStory(1, JCNetworkManager.Instance.m_eCurrStory, this.m_pListIntro[this.m_iTextCount].m_sAudioID);
							this.m_eSoundStep = ESoundStep.Loading;
						}
					}
					break;
				}
				case ESoundStep.Loading:
					if (!SoundManager.Instance().IsLoadingStory())
					{
						// Text time is the clip length plus 1.5 seconds; for example, a 6 s clip
						// gives 7.5 s.
						this.m_fPlayTime = SoundManager.Instance().GetStoryTime() + 1.5f;
						this.m_eSoundStep = ESoundStep.Play;
					}
					break;
				case ESoundStep.Play:
					if (this.m_bBackComplete)
					{
						if (this.m_pListIntro.Count == 0)
						{
							this.CloseUI();
							return false;
						}
						// Text alpha ramps up over the first 10% of the time, holds at full and
						// ramps down over the last 10%. With 7.5 s it rises during 0 to 0.75 s,
						// stays full until 6.75 s and falls to 0 at 7.5 s; at ratio 0.05 the alpha
						// is 127.
						float textRatio = (Time.time - this.m_fTextTimer) / this.m_fPlayTime;
						if (textRatio >= 1f)
						{
							textRatio = 1f;
						}
						if (textRatio < 0.1f)
						{
							this.m_iAlphaText = (int)(255f * textRatio * 10f);
						}
						else if (textRatio >= 0.1f && textRatio < 0.9f)
						{
							this.m_iAlphaText = 255;
						}
						else
						{
							this.m_iAlphaText = (int)(255f * (1f - textRatio) * 10f);
							// The int cast reaches 0 slightly before ratio 1, once (1 - ratio) *
							// 2550 drops below 1; that moves to the next entry and restarts its
							// timer.
							if (this.m_iAlphaText <= 0)
							{
								this.m_iAlphaText = 0;
								this.m_iTextCount++;
								this.m_fTextTimer = Time.time;
								// After the last entry the text is complete, and restarting the
								// back timer starts the fade-out from this moment.
								if (this.m_iTextCount >= this.m_pListIntro.Count)
								{
									this.m_bTextComplete = true;
									if (this.m_bBackComplete && this.m_bTextComplete)
									{
										this.m_fBackTimer = Time.time;
									}
								}
								else
								{
									// Otherwise the next entry's clip loads, and Loading then sets
									// the play time for it.
									SoundManager.Instance().PlayStory(1, JCNetworkManager.Instance.m_eCurrStory, this.m_pListIntro[this.m_iTextCount].m_sAudioID);
									this.m_eSoundStep = ESoundStep.Loading;
								}
							}
						}
					}
					break;
				case ESoundStep.End:
					break;
				}
			}
			else
			{
				// Fades the background out over one second, then resets all page state for the
				// next page.
				float backRatio = (Time.time - this.m_fBackTimer) / 1f;
				if (backRatio >= 1f)
				{
					backRatio = 1f;
				}
				this.m_iAlphaBack = (int)(255f * (1f - backRatio));
				if (backRatio == 1f)
				{
					this.m_iAlphaBack = 0;
					this.m_fBackTimer = Time.time;
					this.m_fScrollTimer = Time.time;
					this.m_bBackComplete = false;
					this.m_bTextComplete = false;
					this.m_bNextSceneMode = false;
					this.m_iTextCount = 0;
					this.m_iStep++;
					// Intro modes move on until m_iEndPageNumber is reached, while a chapter has
					// one page and closes. For example, when the first intro finishes step 1,
					// m_iStep becomes 2, which equals its end page, so CloseUI runs.
					if (this.m_iIndex == INDEX_INTRO1 || this.m_iIndex == INDEX_INTRO2)
					{
						if (this.m_iEndPageNumber[this.m_iIndex] <= this.m_iStep)
						{
							this.CloseUI();
							return false;
						}
						for (int i = 0; i < 6; i++)
						{
							this.m_pObjectIntro[i].SetActive(false);
						}
						this.m_pObjectIntro[this.m_iStep].SetActive(true);
						string strID = "intro_open" + (this.m_iStep + 1);
						this.m_pListIntro = DataManager.Instance().LoadIntroDS(strID, JCNetworkManager.Instance.m_eCurrStory);
						this.LoadEffect(this.m_iStep + 1);
						// Load restarts the background fade-in for the new page.
						this.m_eSoundStep = ESoundStep.Load;
					}
					else
					{
						this.CloseUI();
						return false;
					}
				}
			}
			return this.UpdateIntro();
		}
	}

	/// <summary>
	/// Applies the current alphas and text each frame. On intro pages the black cover's alpha is
	/// the inverse of m_iAlphaBack, so 64 gives a cover alpha of 191. Chapter pages fade only their
	/// label, and once the loading scene is gone they hide MapStartUI and fetch the chapter
	/// texture.
	/// </summary>
	private bool UpdateIntro()
	{
		if (this.m_iIndex < INDEX_CHAPTER2)
		{
			base.SetColor(this.m_pSpriteFade, new Color32(0, 0, 0, (byte)(255 - this.m_iAlphaBack)));
			base.SetColor(this.m_pLabelText[this.m_iStep], new Color32(255, 255, 255, (byte)this.m_iAlphaText));
		}
		else
		{
			base.SetColor(this.m_pLabelText[5], new Color32(255, 255, 255, (byte)this.m_iAlphaText));
			if (!SceneManager.Instance().IsNowScene(SceneType.EScene_Loading))
			{
				UIBase mapStartUI = UIManager.Instance().GetUI("MapStartUI");
				if (mapStartUI != null && mapStartUI.GetActive())
				{
					mapStartUI.SetActive(false);
				}
				// Retried every frame until GetUITex returns a texture.
				if (this.pTexInfo == null)
				{
					string texName = "chapter/" + this.m_iIndex;
					this.pTexInfo = UIManager.Instance().GetUITex(texName);
					if (this.pTexInfo != null)
					{
						this.m_pTextureBack.SetCustomTexture(this.pTexInfo);
					}
				}
			}
		}
		// Past the last entry the label keeps its previous text while it fades out.
		if (this.m_iTextCount >= this.m_pListIntro.Count)
		{
			return true;
		}
		string gameText = DataManager.Instance().GetGameText(this.m_pListIntro[this.m_iTextCount].m_sTextID);
		if (!string.IsNullOrEmpty(gameText))
		{
			// '[MyName]' is replaced by the player's nickname; null or empty text goes to the
			// label as it is.
			gameText = gameText.Replace("[MyName]", JCNetworkManager.Instance.GetNickName());
		}
		if (this.m_iIndex < INDEX_CHAPTER2)
		{
			this.m_pLabelText[this.m_iStep].text = gameText;
		}
		else
		{
			this.m_pLabelText[5].text = gameText;
		}
		return true;
	}

	/// <summary>
	/// Skip closes at any time. Next acts only while the current entry is fully shown (alpha 255)
	/// and the page is not finished, and it advances exactly as the end of a text fade-out does in
	/// Update.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (gs == null)
		{
			return;
		}
		// Ignored while the countdown to removal runs.
		if (this.m_iCloseCount > 0)
		{
			return;
		}
		if (gs.name == "SkipButton")
		{
			this.CloseUI();
		}
		else if (gs.name == "NextButton" && !((this.m_bBackComplete && this.m_bTextComplete) || this.m_iAlphaText < 255))
		{
			this.m_iAlphaText = 0;
			this.m_iTextCount++;
			this.m_fTextTimer = Time.time;
			if (this.m_iTextCount >= this.m_pListIntro.Count)
			{
				this.m_bTextComplete = true;
				if (this.m_bBackComplete && this.m_bTextComplete)
				{
					this.m_fBackTimer = Time.time;
				}
			}
			else
			{
				SoundManager.Instance().PlayStory(1, JCNetworkManager.Instance.m_eCurrStory, this.m_pListIntro[this.m_iTextCount].m_sAudioID);
				this.m_eSoundStep = ESoundStep.Loading;
			}
		}
	}
}
