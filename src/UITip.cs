/// <summary>
/// Shows a fading tooltip while its object is pressed and held. OnPress alternates between arming a
/// hold, which records the pointer and the time, and requesting a close. Once the hold outlasts
/// m_fTipDelay, Update calls Put every frame; it closes the tooltip when the pointer drifts beyond
/// m_fTouchSize or a close is requested. Put builds the tooltip once from the parent UIBase's
/// normal or large tip object, fills it in and places it, then raises its alpha over a quarter
/// second. The static visibility and close flags are shared by every instance.
/// </summary>
class UITip : UnityEngine.MonoBehaviour
{
    public const int TYPE_HELP 		= 0;
		public const int TYPE_SKILL 	= 1;
		public const int TYPE_ITEM 		= 2;

	/// <summary>
	/// Static, so a press on one instance clears it for all, and a close requested by any instance
	/// hides every open tooltip on the next Update.
	/// </summary>
	private static bool m_bCloseStart = false;

		/// <summary>
		/// Set by Put and cleared by whichever instance closes its tooltip.
		/// </summary>
		public static bool m_bVisible = false;
		private UIBase	pBGUI;
		private UIBase	m_pUI;
		private UnityEngine.GameObject m_pToolTip;
		private UISprite m_pSpriteBack;
		private UILabel m_pLabelName;
		private UILabel m_pLabelTime;
		private UILabel m_pLabelDesc;
		private UILabel m_pLabelNext;
		/// <summary>
		/// The help tip fills only index 0; the large tip fills up to five.
		/// </summary>
		private UILabel[]	m_pLabelStat	= new UILabel[5];
		public string[]		m_sStat			= new string[5];
		private UnityEngine.Color m_pColorName;
		private UnityEngine.Color m_pColorNext;
		private UnityEngine.Color m_pColorTime;
		private UnityEngine.Color m_pColorStat;
		private int m_pAlpha;
		private float m_fTimer;
		public UnityEngine.GameObject m_pObject;
		/// <summary>
		/// 0 when idle, 1 between the arming press and the next OnPress.
		/// </summary>
		private int m_iTipPressCount = 0;
		private float m_fTipTimer = 0;
		public UnityEngine.Vector3 m_pVectorPush;
		/// <summary>
		/// Pointer drift, in screen pixels, allowed before the tooltip closes; Start rescales it.
		/// </summary>
		private float m_fTouchSize = 32;

		public float m_fx;
		public float m_fy;
		public float m_fTipDelay;
		public float m_fButtonX;
		public float m_fButtonY;
		public float m_fButtonWidth;
		public float m_fButtonHeight;
		public int m_iType;
		public string m_sName;
		public string m_sTime;
		public string m_sDesc;

		public static bool IsVisible()
		{
			return m_bVisible;
		}

		public void SetParent(UIBase pUI)
		{
			m_pUI = pUI;
		}

		/// <summary>
		/// Precondition: SetParent has been called, since pBGUI is taken from m_pUI and used at
		/// once. m_pObject is also needed when m_fButtonX and m_fButtonY are both 0.
		/// </summary>
		private void Put()
		{
			// Builds and places the tooltip only when none is shown; later calls only advance the
			// fade.
			if (m_pToolTip == null)
			{
				pBGUI = m_pUI;

				// The help type uses the normal tip object and hides the large one.
				if (m_iType == TYPE_HELP)
				{
					pBGUI.SetActive(pBGUI.m_pTipNormal, true);
					pBGUI.SetActive(pBGUI.m_pTipLarge, false);

					m_pToolTip = pBGUI.m_pTipNormal;
				
					// Passing true includes inactive children; if several are named Background,
					// the last one found wins.
					UISprite[] children = m_pToolTip.GetComponentsInChildren<UISprite>(true);

					if (children != null)
					{
						for (int i = 0; i < children.Length; ++i)
						{
							if (children[i].name == "Background")
							{
								m_pSpriteBack = children[i]; 
							}
						}
					}

					UILabel[] children4 = m_pToolTip.GetComponentsInChildren<UILabel>(true);
					if (children4 != null)
					{
						for (int i = 0; i < children4.Length; ++i)
						{
							if (children4[i].name == "NameLabel")
							{
								m_pLabelName = children4[i];
							}
							else if (children4[i].name == "CycleTimeLabel")
							{
								m_pLabelTime = children4[i];
							}		
							else if (children4[i].name == "DescriptionLabel")
							{
								m_pLabelDesc = children4[i];
							}
							else if (children4[i].name == "StatLabel")
							{
								m_pLabelStat[0] = children4[i];
							}
						}
					}

					// Label colors are cached so the fade can rebuild each color with a new alpha.
					m_pColorName = m_pLabelName.color;
					m_pColorTime = m_pLabelTime.color;
					m_pColorStat = m_pLabelStat[0].color;
					
					m_pLabelName.text	= m_sName;
					m_pLabelTime.text	= m_sTime;
					m_pLabelDesc.text	= m_sDesc;
					m_pLabelStat[0].text= m_sStat[0];
		
					// Everything starts fully transparent and fades in later.
					pBGUI.SetColor(m_pSpriteBack, new UnityEngine.Color32(255, 255, 255, 0));
					pBGUI.SetColor(m_pLabelName, new UnityEngine.Color32((byte)(m_pColorName.r * 255), (byte)(m_pColorName.g * 255), (byte)(m_pColorName.b * 255), 0));
					pBGUI.SetColor(m_pLabelTime, new UnityEngine.Color32((byte)(m_pColorTime.r * 255), (byte)(m_pColorTime.g * 255), (byte)(m_pColorTime.b * 255), 0));
					pBGUI.SetColor(m_pLabelDesc, new UnityEngine.Color32(255, 255, 255, 0));
					pBGUI.SetColor(m_pLabelStat[0], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), 0));
				}
				else if (m_iType == TYPE_SKILL || m_iType == TYPE_ITEM)
				{
					// Skills and items share the large tip object, with a next-level label and
					// five stat labels.
					pBGUI.SetActive(pBGUI.m_pTipNormal, false);
					pBGUI.SetActive(pBGUI.m_pTipLarge, true);

					m_pToolTip = pBGUI.m_pTipLarge;

					UISprite[] children = m_pToolTip.GetComponentsInChildren<UISprite>(true);

					if (children != null)
					{
						for (int i = 0; i < children.Length; ++i)
						{
							if (children[i].name == "Background")
							{
								m_pSpriteBack = children[i]; 
							}
						}
					}

					UILabel[] children4 = m_pToolTip.GetComponentsInChildren<UILabel>(true);
					if (children4 != null)
					{
						for (int i = 0; i < children4.Length; ++i)
						{
							if (children4[i].name == "NameLabel")
							{
								m_pLabelName = children4[i];
							}
							else if (children4[i].name == "CycleTimeLabel")
							{
								m_pLabelTime = children4[i];
							}					
							else if (children4[i].name == "NextLevelLabel")
							{
								m_pLabelNext = children4[i];
							}
							else if (children4[i].name == "DescriptionLabel")
							{
								m_pLabelDesc = children4[i];
							}
							else if (children4[i].name == "StatLabel1")
							{
								m_pLabelStat[0] = children4[i];
							}
							else if (children4[i].name == "StatLabel2")
							{
								m_pLabelStat[1] = children4[i];
							}
							else if (children4[i].name == "StatLabel3")
							{
								m_pLabelStat[2] = children4[i];
							}
							else if (children4[i].name == "StatLabel4")
							{
								m_pLabelStat[3] = children4[i];
							}	
							else if (children4[i].name == "StatLabel5")
							{
								m_pLabelStat[4] = children4[i];
							}					
						}
					}

					// The next-level label shows only for skills, and item descriptions get taller
					// lines.
					if (m_iType == TYPE_ITEM)
					{
						pBGUI.SetActive(m_pLabelNext, false);
						m_pLabelDesc.lineHeight = 70;
					}
					else
					{
						pBGUI.SetActive(m_pLabelNext, true);
						m_pLabelDesc.lineHeight = 50;
					}

					
					m_pColorName = m_pLabelName.color;
					m_pColorTime = m_pLabelTime.color;
					m_pColorNext = m_pLabelNext.color;
					m_pColorStat = m_pLabelStat[0].color;

					m_pLabelName.text	= m_sName;
					m_pLabelTime.text	= m_sTime;
					m_pLabelDesc.text	= m_sDesc;
					m_pLabelStat[0].text	= m_sStat[0];
					m_pLabelStat[1].text	= m_sStat[1];
					m_pLabelStat[2].text	= m_sStat[2];
					m_pLabelStat[3].text	= m_sStat[3];
					m_pLabelStat[4].text	= m_sStat[4];

					pBGUI.SetColor(m_pSpriteBack, new UnityEngine.Color32(255, 255, 255, 0));
					pBGUI.SetColor(m_pLabelName, new UnityEngine.Color32((byte)(m_pColorName.r * 255), (byte)(m_pColorName.g * 255), (byte)(m_pColorName.b * 255), 0));
					pBGUI.SetColor(m_pLabelTime, new UnityEngine.Color32((byte)(m_pColorTime.r * 255), (byte)(m_pColorTime.g * 255), (byte)(m_pColorTime.b * 255), 0));
					pBGUI.SetColor(m_pLabelNext, new UnityEngine.Color32((byte)(m_pColorNext.r * 255), (byte)(m_pColorNext.g * 255), (byte)(m_pColorNext.b * 255), 0));
					pBGUI.SetColor(m_pLabelDesc, new UnityEngine.Color32(255, 255, 255, 0));

					pBGUI.SetColor(m_pLabelStat[0], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), 0));
					pBGUI.SetColor(m_pLabelStat[1], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), 0));
					pBGUI.SetColor(m_pLabelStat[2], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), 0));
					pBGUI.SetColor(m_pLabelStat[3], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), 0));
					pBGUI.SetColor(m_pLabelStat[4], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), 0));

					// Background height follows the highest filled stat slot, scanning down from
					// slot 4. Slot i of 1 or more gives 176 + (i+1)*20, so slot 2 gives 236. Slot
					// 0 gives 176, and no filled slot keeps 136.
					m_pSpriteBack.transform.localScale = new UnityEngine.Vector3(506.0f, 136.0f, 1.0f);

					for (int i = 4; i >= 0; --i)
					{
						if (m_sStat[i] != null && m_sStat[i].Length > 0)
						{
							if (i >= 1)
							{
								m_pSpriteBack.transform.localScale = new UnityEngine.Vector3(506.0f, 176.0f + (i+1) * 20.0f, 1.0f);
							}
							else
							{
								m_pSpriteBack.transform.localScale = new UnityEngine.Vector3(506.0f, 176.0f, 1.0f);
							}

							break;
						}
					}
				}

				float x = m_fButtonX;
				float y = m_fButtonY;

				// A zero button position is derived from m_pObject: its local position plus those
				// of its ancestors. The sum stops at the root, or before the ancestor that sits
				// directly under a UIAnchor.
				if (x == 0 && y == 0)
				{
					x = m_pObject.transform.localPosition.x;
					y = m_pObject.transform.localPosition.y;

					UnityEngine.GameObject pObject = m_pObject;

					while (pObject != null)
					{
						if (pObject.transform.parent == null)
							break;

						pObject = pObject.transform.parent.gameObject;
						if (pObject == null || pObject.transform.parent != null && pObject.transform.parent.GetComponent<UIAnchor>() != null)
							break;
						x += pObject.transform.localPosition.x;
						y += pObject.transform.localPosition.y;
					}
					// Negated so that y grows downward; SetXY later receives -m_fy to undo this.
					y = -y;
				}
				// Goes to the right of the button when the background has no room on the left. For
				// example, x 100, button width 80 and background width 506 give m_fx = 100 + 40 +
				// 253 = 393.
				if (x < m_fButtonWidth / 2 + m_pSpriteBack.transform.localScale.x)
				{
					m_fx = x + m_fButtonWidth / 2 + m_pSpriteBack.transform.localScale.x/2;
				}
				else
				{
					m_fx = x - m_fButtonWidth / 2 - m_pSpriteBack.transform.localScale.x/2;
				}

				// Clamped so the background stays between the top and a bottom limit of 700,
				// counting the sprite's vertical border twice.
				if (y < m_pSpriteBack.transform.localScale.y / 2)
				{
						m_fy = m_pSpriteBack.transform.localScale.y / 2;
				}
                else if (y > 700 - (m_pSpriteBack.border.y * 2 + m_pSpriteBack.transform.localScale.y) / 2)
				{
					m_fy = 700 - (m_pSpriteBack.border.y * 2 + m_pSpriteBack.transform.localScale.y) / 2;
				}
				else
				{
					m_fy = y;
					switch (m_iType)
					{
					case TYPE_HELP:
						break;
					case TYPE_SKILL:
						break;
					case TYPE_ITEM:
						// Only in-range item tips shift down, by half the difference between 276
						// and the background height.
						m_fy = m_fy + (276.0f-m_pSpriteBack.transform.localScale.y) / 2;
						break;
					}
				}
				// Capped at 500 while UIManager reports an AcheiveCompleteUI.
				if (m_fy > 500 && UIManager.Instance().GetUI("AcheiveCompleteUI") != null)
				{
					m_fy = 500;
				}

				pBGUI.SetXY(m_pToolTip, m_fx, -m_fy);

				// The fade clock starts when the tooltip is built.
				m_pAlpha = 0;
				m_fTimer = UnityEngine.Time.time;
			}

			// Fades in over 0.25 s: 0.1 s after the build gives 102, and anything past 0.25 s is
			// clamped to 255.
			m_pAlpha = (int)((UnityEngine.Time.time - m_fTimer) / 0.25f * 255);
			if (m_pAlpha < 0)
			{
				m_pAlpha = 0;
			}
			if (m_pAlpha > 255)
			{
				m_pAlpha = 255;
			}
			if (pBGUI != null)
			{
				switch (m_iType)
				{
				case TYPE_HELP:
					pBGUI.SetColor(m_pSpriteBack, new UnityEngine.Color32(255, 255, 255, (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelName, new UnityEngine.Color32((byte)(m_pColorName.r * 255),(byte)(m_pColorName.g * 255), (byte)(m_pColorName.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelTime, new UnityEngine.Color32((byte)(m_pColorTime.r * 255), (byte)(m_pColorTime.g * 255),(byte)(m_pColorTime.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelDesc, new UnityEngine.Color32(255, 255, 255, (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelStat[0], new UnityEngine.Color32((byte)(m_pColorStat.r * 255),(byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), (byte)m_pAlpha));

					break;
				case TYPE_SKILL:
				case TYPE_ITEM:
					pBGUI.SetColor(m_pSpriteBack, new UnityEngine.Color32(255, 255, 255, (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelName, new UnityEngine.Color32((byte)(m_pColorName.r * 255), (byte)(m_pColorName.g * 255), (byte)(m_pColorName.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelTime, new UnityEngine.Color32((byte)(m_pColorTime.r * 255),(byte)(m_pColorTime.g * 255), (byte)(m_pColorTime.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelDesc, new UnityEngine.Color32(255, 255, 255, (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelNext, new UnityEngine.Color32((byte)(m_pColorNext.r * 255), (byte)(m_pColorNext.g * 255), (byte)(m_pColorNext.b * 255), (byte)m_pAlpha));

					pBGUI.SetColor(m_pLabelStat[0], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelStat[1], new UnityEngine.Color32((byte)(m_pColorStat.r * 255),(byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelStat[2], new UnityEngine.Color32((byte)(m_pColorStat.r * 255),(byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelStat[3], new UnityEngine.Color32((byte)(m_pColorStat.r * 255), (byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), (byte)m_pAlpha));
					pBGUI.SetColor(m_pLabelStat[4], new UnityEngine.Color32((byte)(m_pColorStat.r * 255),(byte)(m_pColorStat.g * 255), (byte)(m_pColorStat.b * 255), (byte)m_pAlpha));

					break;
				}
			}
			if (m_pToolTip != null)
			{
				m_bVisible = true;
			}
		}

		private void Start()
		{
			// Touch size scales with DataManager.ScreenWidthRate but never drops below 32.
			m_fTouchSize = 32f * DataManager.ScreenWidthRate;
			if (32 > m_fTouchSize) { m_fTouchSize = 32f; }
		}
		private void OnPress()
		{
            // The first call arms the hold by clearing the close flag and recording the pointer
            // and the time. The next call requests a close and disarms, so calls alternate.
            if (m_iTipPressCount == 0)
			{
                m_bCloseStart = false;
				m_pVectorPush = UnityEngine.Input.mousePosition;
				m_iTipPressCount = 1;
				m_fTipTimer = UnityEngine.Time.time;
			}
			else
			{
				m_bCloseStart = true;
				m_iTipPressCount = 0;
			}
		}

		void Update()
		{
			// Nothing opens or closes while a tutorial is visible.
			if (TutorialManager.IsVisible())
			{
				return;
			}

			// Put runs every frame of the hold once the delay has passed, and that drives the
			// fade.
			if (!m_bCloseStart && m_iTipPressCount == 1 && UnityEngine.Time.time - m_fTipTimer > m_fTipDelay)
			{
				this.Put();
			}

			// Dragging beyond m_fTouchSize from the press point closes a shown tooltip.
			if (m_pToolTip && UnityEngine.Vector3.Distance(UnityEngine.Input.mousePosition, m_pVectorPush) > m_fTouchSize)
			{
				m_bCloseStart = true;
			}

			// Both tip kinds are hidden the same way; clearing m_pToolTip makes the next Put
			// rebuild from scratch.
			if (m_bCloseStart && m_pToolTip && pBGUI != null)
			{
				switch (this.m_iType)
				{
				case TYPE_HELP:
					pBGUI.SetActive(m_pToolTip, false);
					break;
				case TYPE_SKILL:
				case TYPE_ITEM:
					pBGUI.SetActive(m_pToolTip, false);
					break;
				}
				m_bVisible = false;
				m_pToolTip = null;
			}
		}
	}
