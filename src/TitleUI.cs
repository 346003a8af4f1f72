/*
 * Drives the title screen shown while files are patched. Create looks up the named panel, door,
 * progress sprite and labels under m_pParent, shows the version, attaches a FilePatchManager,
 * stops power saving and calls SetFrame(2); Release reverses the power-saving and frame settings.
 * SetPercent receives patch progress: it fills the progress sprite, sets m_bPatchEnd at 100,
 * starts the door animation and after a countdown turns on a widget. Update plays the title music,
 * runs down the door timer and polls until game text has been read, then advances the patch
 * manager once.
 */
using UnityEngine;

//! 타이틀UI
public class TitleUI : UIBase
{
	protected UISprite m_pPatchPercentSprite;	//!< 패치 퍼센트
	protected UILabel m_pPatchFileLabel;		//!< 파일 라벨
	protected UILabel m_pVersionLabel;			//!< 버젼 라벨
	protected bool m_bPatchEnd;					//!< 패치 종료
	protected bool m_bCheckReadGameText;		//!< 게임 텍스트 읽기 체크

	protected GameObject m_pOpenDoor;		//!< 꾸그레등에도 쓰일 문오픈 오브젝트

	public float m_fOpenTime;		//!< 문 오픈시간
	public bool m_bOpenDoor;		//!< 문이 열렸는지

	protected UIPanel m_pPanel;
	/// <summary>
	/// Set once the widget is on, which stops the countdown in SetPercent.
	/// </summary>
	protected bool bNaverWidget;
	/// <summary>
	/// Counts SetPercent calls: starting at 15, it reaches -1 after the 16th call, so the 17th call
	/// turns the widget on unless the time ran out first.
	/// </summary>
	protected int iNaverWidegetFrame = 15;
	protected float fNaverWidegetTime = 1.5f;

	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;

		UIPanel[] pPanel = m_pParent.GetComponentsInChildren<UIPanel>();

		if (pPanel == null)
			return;

		for (int i=0; i<pPanel.Length; ++i)
		{
			// If several panels are named "Panel", the last one found is kept.
			if (pPanel[i].name == "Panel")
				m_pPanel = pPanel[i];
		}

		// Passing true includes inactive children, so the door and country objects are found even
		// while hidden.
		Transform[] oTransform = m_pParent.GetComponentsInChildren<Transform>(true);

		for( int i =0 ; i< oTransform.Length ; ++i )
		{
			if( oTransform[i].name == "door_ani")
			{
				m_pOpenDoor = oTransform[i].gameObject;
			}
			else if(oTransform[i].name == "Country_Cmm")
			{
				oTransform[i].gameObject.SetActive(false);
			}
			else if(oTransform[i].name == "Country_Jpn")
			{
				oTransform[i].gameObject.SetActive(true);
			}
		}

		UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>();

		if (pSprite == null)
			return;

		for (int i=0; i<pSprite.Length; ++i)
		{
			if (pSprite[i].name == "LoadingPercent")
			{
				m_pPatchPercentSprite = pSprite[i];
				// Stays hidden until SetPercent reports more than 1 percent.
				m_pPatchPercentSprite.transform.gameObject.SetActive(false);
			}
		}

		UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>();

		if (pLabel == null)
			return;

		string strBundleVersion = PlugInNegative.getInstance().GetBundleVersion();
		int iMajor, iMinor, iBuild;
		DataManager.Instance().GetBuildVersion(strBundleVersion, out	iMajor,out	iMinor,out	iBuild);
		for (int i=0; i<pLabel.Length; ++i)
		{
			if (pLabel[i].name == "Label")
			{
				m_pPatchFileLabel = pLabel[i];
				m_pPatchFileLabel.text = string.Empty;
			}
			else if(pLabel[i].name == "VersionLabel")
			{
				m_pVersionLabel = pLabel[i];
				// The prefix is joined to the version with no space.
				m_pVersionLabel.text ="Version"+ strBundleVersion;
				if( FilePatchManager.IsDev() )
					m_pVersionLabel.text ="Dev Version"+ strBundleVersion;
			}
		}


		// Update reaches this component through FilePatchManager.Instance() and returns false
		// until it exists.
		m_pParent.gameObject.AddComponent<FilePatchManager>();
		UIManager.InitLetterBox();	// 패치가 들어가는 페이즈는 레터박스 초기화
		GameProcessSetting.getInstance().PowersavingStop();
		DataManager.Instance().SetFrame(2);

	}

	//!< 문오픈
	public void OpenDoor()
	{
		if (m_bOpenDoor)
			return;

		m_bOpenDoor = true;
		// Counted down by Update.
		m_fOpenTime	= 0.5f;

		if( m_pOpenDoor != null)
		{
			
			Animator oAnimator = m_pOpenDoor.GetComponent<Animator>();
			if( oAnimator != null)
			{
				oAnimator.enabled =true;
				SoundManager.Instance().PlayEffect("TITLEANI01", false);
			}
		}

	}

	//! 릴리즈
	public override void Release()
	{
		base.Release();
		GameProcessSetting.getInstance().PowersavingStart();
		DataManager.Instance().DefaultFrame(-1);
	}

	//! 퍼센트 설정
	public void SetPercent(int iPercent, ePatchStep eStep)
	{
		if( iNaverWidegetFrame < 0 || fNaverWidegetTime < 0)
		{
			if(!bNaverWidget)
			{
				DataManager.Instance().NaverCafeWidget(true);
				bNaverWidget= true;
			}
		}


		if(!bNaverWidget)
		{
			--iNaverWidegetFrame;
			fNaverWidegetTime -= Time.deltaTime;
		}


		// This check runs before clamping, so any value of 80 or more at the end step opens the
		// door.
		if( iPercent >= 80 && eStep == ePatchStep.ePatchEnd )
			OpenDoor();

		if (iPercent < 0)
			iPercent = 0;
		else if (iPercent >= 100)
		{
			iPercent = 100;
			m_bPatchEnd = true;
		}

		if (m_pPatchPercentSprite == null)
			return;

		// At 0 or 1 percent the bar is hidden; at 45 the bar is filled to 0.45.
		if( iPercent>1)
		{
			if( 953* (iPercent * 0.01f) == 0 )
				m_pPatchPercentSprite.transform.gameObject.SetActive(false);
			else
			{
				m_pPatchPercentSprite.transform.gameObject.SetActive(true);
				m_pPatchPercentSprite.type = UISprite.Type.Filled;
				m_pPatchPercentSprite.fillDirection = UISprite.FillDirection.Horizontal;
				m_pPatchPercentSprite.fillAmount = (float)iPercent / 100.0f;
			}
				
		}
		else
			m_pPatchPercentSprite.transform.gameObject.SetActive(false);
	}

	public void SetTextLabel(string strText)
	{
		if( m_pPatchFileLabel != null)
			m_pPatchFileLabel.text = strText;
	}

	//! 갱신
	public override bool Update()
	{

		FilePatchManager pFilePatchManager = FilePatchManager.Instance();
		if( pFilePatchManager == null)
			return false;

		if( SoundManager.Instance().IsPlayBgm() == false)
			SoundManager.Instance().PlayBGM("TITLE_JPN");

		if (m_fOpenTime > 0)
		{
			m_fOpenTime -= Time.deltaTime;
		}

		// Polled each frame; NextStep runs only once because the flag stays true afterwards.
		if( m_bCheckReadGameText == false)
		{
			m_bCheckReadGameText = DataManager.Instance().CheckReadGameText();

			//다 체크가 되었으면 다음페이즈로넘어간다.
			if( m_bCheckReadGameText == true)
			{
				pFilePatchManager.NextStep();
			}
			return true;
		}

		return true;
	}

	//!< 보이게하기
	public override void SetActive(bool bActive)
	{
		// Toggles only the "Panel" found in Create, not the whole parent.
		m_pPanel.gameObject.SetActive(bActive);
	}
}
