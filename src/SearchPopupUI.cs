/*
 * Shows the search animation after an exploration search: over two seconds the sprite turns a full
 * circle and the gauge grows to its original width. When time is up, it plays an effect and sound
 * matching eNowSeach in JCNetworkManager.Instance.m_pExploreSearchData. Once the effect has ended,
 * it opens SearchStartUI for an enemy or pirate, or ExploreRewardUI for a reward. m_bNextUiMaking
 * pauses Update until that UI's callback clears it, after which the popup removes itself and stops
 * its search sound.
 */
using UnityEngine;

public class SearchPopupUI : UIBase
{
	private const float fMaxExploreTime = 2.0f;

	private UIPanel m_pSearchPanel;								///< 우주선 판넬

	private UISprite m_pSearchSprite;							///< 우주선 이미지

	private UISprite m_pSearchProgress;							///< 프로그래스바

	/// <summary>
	/// Starting x scale of the gauge, taken in Create as its full width.
	/// </summary>
	float m_fSearchProgressWidth;								///< 프로그래스바 길이

	float m_fExploreTime;										///< 탐색 시간 sec

	int m_iSearchIndex;											///< 탐사 지역 인덱스

	/// <summary>
	/// Counts Update calls after the result effect has ended: step 1 opens the next UI, and from
	/// step 3 on, once m_bNextUiMaking is clear, the popup removes itself.
	/// </summary>
	int m_iCloseStep;											///< 나가기 체크 변수

	UI2DEffect m_pSearchEffect;

	public AudioSource m_pPlaySound;

	/// <summary>
	/// True while the next UI is being added; Update returns at once until that UI's callback
	/// clears it.
	/// </summary>
	bool m_bNextUiMaking;
	
	public override void Create()
	{
		base.Create();

		// 자식 UI 들을 가져온다
		UIPanel[] pPanelData = m_pParent.GetComponentsInChildren<UIPanel>();

		int i = 0;
		// 체크 후 셋팅
		for (i = 0; i < pPanelData.Length; ++i)
		{
			if(pPanelData[i].name == "SearchPanel")
			{
				m_pSearchPanel = pPanelData[i];
				break;	
			}
		}

		// 자식 UI 들을 가져온다
		UISprite[] pSpriteData = m_pParent.GetComponentsInChildren<UISprite>();

		for (i = 0; i < pSpriteData.Length; ++i)
		{
			if(pSpriteData[i].name == "SearchSprite")
			{
				m_pSearchSprite = pSpriteData[i];
			}
			else if(pSpriteData[i].name == "SearchGaugeBar")
			{
				m_pSearchProgress = pSpriteData[i];
				m_fSearchProgressWidth = m_pSearchProgress.transform.localScale.x;
				m_pSearchProgress.gameObject.SetActive(false);
			}
		}

		// The top menu is hidden for the animation and shown again at close step 1.
		AllBGUI pAllBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (pAllBGUI != null)
		{
			pAllBGUI.SetActiveTopMenu(false);
		}

		m_pPlaySound = SoundManager.Instance().PlayEffect("EXPLORE_SEARCH", false);

		m_bNextUiMaking = false;
	}

	/**
	 * @brief 업데이트
	 */
	public override bool Update()
	{
		if (m_bNextUiMaking)
		{
			return true;
		}

		float fTime = 0.0f;
		m_fExploreTime += UnityEngine.Time.deltaTime;

		// fTime is elapsed time over 2 seconds, clamped to 1: after 1 second it is 0.5, turning
		// the sprite 180 degrees and drawing the gauge at half width.
		if (m_fExploreTime >= fMaxExploreTime)
		{
			fTime = 1.0f;
		}
		else
		{
			fTime = m_fExploreTime / fMaxExploreTime;
		}

		m_pSearchSprite.transform.localEulerAngles = new Vector3(m_pSearchSprite.transform.localEulerAngles.x, 
																m_pSearchSprite.transform.localEulerAngles.y,
																fTime * 360f);

		// The gauge stays hidden while its computed width is 0.
		if (fTime * m_fSearchProgressWidth == 0.0f)
		{
			m_pSearchProgress.gameObject.SetActive(false);
		}
		else
		{
			m_pSearchProgress.gameObject.SetActive(true);
			m_pSearchProgress.transform.localScale = new Vector3(fTime * m_fSearchProgressWidth, m_pSearchProgress.transform.localScale.y, m_pSearchProgress.transform.localScale.z);
		}

		// 시간이 끝났을 경우
		if(fTime >= 1.0f)
		{
			// The result effect is created once, on the first frame the time is up.
			if (null == m_pSearchEffect)
			{
				if (JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy)
				{
					m_pSearchEffect = UIManager.Instance().Create2DEffect("FxSearchEnemy", false);
					SoundManager.Instance().PlayEffect("ENEMYDISCOVERY", false);
				}
				else if (JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
				{
					m_pSearchEffect = UIManager.Instance().Create2DEffect("FxSearchPirate", false);
					SoundManager.Instance().PlayEffect("PIRATEDISCOVERY", false);
				}
				else if (JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchReward)
				{
					m_pSearchEffect = UIManager.Instance().Create2DEffect("FxSearchReward", false);
					SoundManager.Instance().PlayEffect("TREASUREDISCOVERY", false);
				}

				UIManager.Instance().SetUI2DEffectPos(m_pSearchEffect, new Vector3(m_pParent.transform.localPosition.x, m_pParent.transform.localPosition.y, m_pParent.transform.localPosition.z));
			}

			if (null != m_pSearchEffect.m_pLinkEffect)
			{
				if (null != m_pSearchEffect.m_pLinkEffect.m_pObj)
				{
					// 이펙트 타임이 0초가 되면 끝냄
					if (null == m_pSearchEffect || null == m_pSearchEffect.m_pEffect)
					{
						m_iCloseStep++;
						if (1 == m_iCloseStep)
						{
							AllBGUI pAllBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
							if (pAllBGUI != null)
							{
								pAllBGUI.SetActiveTopMenu(true);
							}

							// Enemy and pirate results lead to SearchStartUI, a reward leads to
							// ExploreRewardUI; each sets m_bNextUiMaking so Update pauses until
							// that UI's callback runs.
							if (JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy ||
								JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
							{
								m_bNextUiMaking = true;
								UIManager.Instance().AddUI("SearchStartUI", new UICallback(Callback_SearchStartUI), 0);
							}
							else if (JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchReward)
							{
								m_bNextUiMaking = true;
								UIManager.Instance().AddUI("ExploreRewardUI", new UICallback(Callback_ExploreRewardUI), 0);
							}
						}
						else if (3 <= m_iCloseStep && !m_bNextUiMaking)
						{
							// 해당함수를 예약 해제함
							UIManager.Instance().RemoveUI("SearchPopupUI");

							if (m_pPlaySound != null)
							{
								SoundManager.Instance().StopEffect(m_pPlaySound);
							}
						}
					}
				}
			}

			// Once the time is up, Update returns false on every call, including during the close
			// steps.
			return false;
		}
		
		return true;
	}

	/**
	 * @brief 파괴
	 */
	public override void Release()
	{
		if (m_pSearchEffect != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pSearchEffect);

			// Clearing the reference stops a second Release from destroying the effect again.
			m_pSearchEffect = null;
		}

		base.Release();
	}

	/**
	 * @brief Active
	 */
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
	}

	/**
	 * @brief 버튼 클릭
	 */
	public override void OnClick(GameObject gs)
	{
	}

	/**
	 * @brief 셋팅
	 */
	public void Setting(int iSel)
	{
		// The stored area index is what Callback_SearchStartUI later writes into the shared search
		// data.
		m_iSearchIndex = iSel;
	}

	/***
	 * @brief ExploreRewardUI 정보 콜백
	 */
	public void Callback_ExploreRewardUI(UIBase pUi, int nSel)
	{
		ExploreRewardUI pExploreRewardUI = pUi as ExploreRewardUI;

		if (null == pExploreRewardUI)
			return;

		pExploreRewardUI.SetReward(EExploreReward.E_Search);

		// Clearing the flag lets Update go on to the close steps.
		m_bNextUiMaking = false;
	}

	/***
	 * @brief SearchStartUI 정보 콜백
	 */
	public void Callback_SearchStartUI(UIBase pUI, int nSel)
	{
		SearchStartUI pSearchStartUI = pUI as SearchStartUI;

		if (null == pSearchStartUI)
			return;

		// The area goes into the shared search data and into SearchStartUI, and then the
		// exploration screen is hidden while the search start screen is shown.
		JCNetworkManager.Instance.m_pExploreSearchData.m_iNowSearchArea = m_iSearchIndex;
		pSearchStartUI.SetNowArea(m_iSearchIndex);

		m_bNextUiMaking = false;

		ExploreUI pui = UIManager.Instance().GetUI("ExploreUI") as ExploreUI;
		if (null != pui)
		{
			pui.SetActive(false);
		}
	}
}
