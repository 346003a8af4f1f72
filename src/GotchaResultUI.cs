/*
 * Shows the result of a random-box draw: each drawn item gets a hidden clone of a template card,
 * the cards fly from a start point into a five-column grid, then flip to reveal the item, and
 * finally the close, rebuy and retry buttons appear. Create runs first and halts Update;
 * SetItemInfos is then called once per item, and UISettingFinish lays out the grid and starts the
 * animation. Update drives a screen phase (m_nState 0, 1, then 2) over each card's own state, and
 * pauses whenever a character or special-equipment popup opens.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-card animation record; m_nState walks 0 to 5: waiting to spawn, flying to the grid, pausing,
/// flipping, revealing, done.
/// </summary>
public class GotchaResultItem
{
	public int m_iItemID;
	public int m_iItemCount;

	/// <summary>
	/// 3D points for the card effect, set by UISettingFinish; the flight interpolates from start to
	/// target.
	/// </summary>
	public Vector3 m_vecStartPosition;
	public Vector3 m_vecTagetPosition;
	/// <summary>
	/// Depth reused when the card's 2D position is converted for the reveal spark.
	/// </summary>
	public float m_fZ;
	public GameObject m_Eff;
	public GameObject m_pHeroFx;
	public GameObject m_pItem;

	/// <summary>
	/// Countdown in seconds for the current step; m_fGoalTime keeps its starting value so the
	/// flight can compute progress.
	/// </summary>
	public float m_fCurrentTime;
	public float m_fGoalTime;
	public int m_nState;
};

public class GotchaResultUI : UIBase
{
	public GameObject m_pOriginalItem;

	/// <summary>
	/// Cards in draw order; the index decides the grid slot and the reveal order.
	/// </summary>
	List<GotchaResultItem>	m_lstItem = new List<GotchaResultItem>();
	/// <summary>
	/// Frames left before the screen removes itself; zero means no close is pending, and any
	/// positive value blocks further clicks.
	/// </summary>
	int						m_nRemoveCount;

	/// <summary>
	/// Parallel lists handed to SummonCharacterUI: unit IDs and, per unit, whether its info view is
	/// shown.
	/// </summary>
	List<int>				m_lstSummonUnitID = new List<int>();
	List<bool>				m_lstSummonUnitInfoView = new List<bool>();

	/// <summary>
	/// Seconds CheckUnit waits before acting without a click; reset to 1 in Create.
	/// </summary>
	public float			m_fGotchResultRecvTime;

	public UIPanel			m_pPanel;

	public UIButton			m_pCloseButton;
	public UIButton			m_pReBuyButton;
	public UIButton			m_pRetryButton;

	/// <summary>
	/// Static, so the value is shared across instances and must be set before Create lays out the
	/// buttons.
	/// </summary>
	static bool				m_bRepickable = false;

	Camera					m_pCamera;
	Camera					m_p2DUpCamera;

	/// <summary>
	/// Screen phase: 0 cards flying, 1 cards flipping, 2 finished with buttons shown; CloseButton
	/// ignores clicks below 2.
	/// </summary>
	int						m_nState;
	public float			m_fMainCurrentTime;

	Vector3					m_pStarting3DPostion;

	/// <summary>
	/// While true Update skips the animation; set by Create, cleared by UISettingFinish, set again
	/// when a popup opens.
	/// </summary>
	public bool				m_bUpdateStop = false;

	public UISprite			m_pBackImg;
	/// <summary>
	/// Alpha authored on the background, restored by the fade in Update.
	/// </summary>
	float					m_fDefaultBgAlpha;

	/// <summary>
	/// Set by the retry path so that closing skips handing control back to GotchaUI.
	/// </summary>
	private	bool			m_bRetryMode = false;

	static public void SetRepickable(bool bRepickable)
	{
		m_bRepickable = bRepickable;
	}

	/// <summary>
	/// The prefab must contain children named ItemButton1, CloseButton, ReBuyButton, RetryButton,
	/// Panel and BackImg; each found widget is used below without a null check.
	/// </summary>
	public override void Create()
	{
		base.Create();

		if(m_pParent == null)
			return;

		PriceData priceData = GetPriceData();

		Camera[] cameras = m_pParent.GetComponentsInChildren<Camera>();
		// The first camera under the parent is used for every 2D-to-3D conversion in
		// UISettingFinish.
		m_pCamera = cameras[0];

		UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>();
		for(int i = 0; i < buttons.Length; i++)
		{
			if(buttons[i].name == "ItemButton1")
			{
				m_pOriginalItem = buttons[i].gameObject;
			}
			else if(buttons[i].name == "CloseButton")
			{
				m_pCloseButton = buttons[i];
			}
			else if(buttons[i].name == "ReBuyButton")
			{
				m_pReBuyButton = buttons[i];
			}
			else if(buttons[i].name == "RetryButton")
			{
				m_pRetryButton = buttons[i];
			}
		}

		// The template card stays hidden; SetItemInfos clones it for each drawn item.
		m_pOriginalItem.SetActive(false);

		UIPanel[] panels = m_pParent.GetComponentsInChildren<UIPanel>(true);
		for(int i = 0; i < panels.Length; i++)
		{
			if(panels[i].name == "Panel")
			{
				m_pPanel = panels[i];

				break;
			}
		}

		UISprite[] Spirtes = m_pParent.GetComponentsInChildren<UISprite>(true);
		for(int i = 0; i < Spirtes.Length; i++)
		{
			if(Spirtes[i].name == "BackImg")
			{
				m_pBackImg = Spirtes[i];
				
			}
			else if(Spirtes[i].name == "KeyIconSprite")
			{
				if(priceData != null)
				{
					// On the first draw, when the price is paid in item 3794 and the player holds
					// at most one, the secondary price type is shown; the rebuy label below uses
					// the same rule for the amount.
					if(IsFirstGatcha())
					{
						if((priceData.GetType() == 3794) &&
							(JCNetworkManager.Instance.GetItemCount(3794) <= 1))
						{
							UIBase.SetPaySprite(Spirtes[i],priceData.GetType2() );
						}
						else
						{
							UIBase.SetPaySprite(Spirtes[i],priceData.GetType() );
						}
					}
					else
					{
						UIBase.SetPaySprite(Spirtes[i] ,priceData.GetType() );
					}
				}
			}
		}

		UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < labels.Length; i++)
		{
			// Both buttons hold a child named CountLabel, so the parent's name tells them apart.
			if(labels[i].name == "CountLabel" && labels[i].transform.parent.name == "ReBuyButton")
			{
				if(priceData != null)
				{
					if(IsFirstGatcha())
					{
						if((priceData.GetType() == 3794) &&
							(JCNetworkManager.Instance.GetItemCount(3794) <= 1))
						{
							labels[i].text = priceData.GetAmount2().ToString();
						}
						else
						{
							labels[i].text = priceData.GetAmount().ToString();
						}
					}
					else
					{
						labels[i].text = priceData.GetAmount().ToString();
					}

				}
			}
			else if(labels[i].name == "CountLabel" && labels[i].transform.parent.name == "RetryButton")
			{
				
				PriceData price = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RetrySummon, 0);
				labels[i].text = price.GetAmount().ToString();

			}
		}

		// The background starts transparent and Update fades it back to this alpha.
		m_fDefaultBgAlpha	= m_pBackImg.alpha;
		m_pBackImg.alpha = 0.0f;

		m_pPanel.gameObject.SetActive(true);

		// All buttons stay hidden until every card is revealed in Update_State_1.
		m_pCloseButton.gameObject.SetActive(false);
		m_pReBuyButton.gameObject.SetActive(false);
		m_pRetryButton.gameObject.SetActive(false);


		GotchaUI pGotcha = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
		if(pGotcha != null)
		{
			// Mileage mode moves only Close; repickable on the first draw pairs Retry and Close;
			// repickable afterwards keeps the prefab layout; otherwise ReBuy and Close are paired.
			if(pGotcha.IsMileageMode())
			{
				//마일리지일때


				m_pCloseButton.transform.localPosition = new Vector2(640.0f,m_pCloseButton.transform.localPosition.y);
			}
			else if(m_bRepickable)
			{
				if(IsFirstGatcha() == true)
				{
					m_pRetryButton.transform.localPosition = new Vector2(543.0f, m_pRetryButton.transform.localPosition.y);
					m_pCloseButton.transform.localPosition = new Vector2(737.0f,m_pCloseButton.transform.localPosition.y);
				}

			}
			else
			{
				m_pReBuyButton.transform.localPosition = new Vector2(543.0f,m_pReBuyButton.transform.localPosition.y);
				m_pCloseButton.transform.localPosition = new Vector2(737.0f,m_pCloseButton.transform.localPosition.y);
			}
		}
		
		m_lstSummonUnitID.Clear();
		m_lstSummonUnitInfoView.Clear();
		m_lstItem.Clear();

		m_fGotchResultRecvTime = 1.0f;

		// The animation stays halted until UISettingFinish has placed the cards.
		m_bUpdateStop = true;
	}

	/// <summary>
	/// Phase 0: spawns card effects one after another and flies each into its slot; once no card is
	/// waiting or in flight, the screen moves to phase 1.
	/// </summary>
	void Update_State_0()
	{
		bool bStateFinish = true;
		for(int i = 0; i < m_lstItem.Count; i++)
		{
			GotchaResultItem pGotchItem = m_lstItem[i];
			if(pGotchItem.m_nState != 0)
				continue;

			bStateFinish = false;

			// Only the first waiting card is ticked each frame, and the break holds later cards
			// back, so each card's 0.1 s delay starts after the previous card spawned.
			if(pGotchItem.m_fCurrentTime > 0.0f)
			{
				pGotchItem.m_fCurrentTime -= Time.deltaTime;
				break;
			}
			else
			{
				// Spawn: the idle card effect appears at the start point and gets a 0.1 s flight.
				EffectData pEffecData = EffectManager.Instance().GetEffectData("SHOP_CARD_IDLE");
				pGotchItem.m_Eff = (GameObject)Object.Instantiate(pEffecData.m_pEffectData);
				pGotchItem.m_Eff.transform.localPosition = pGotchItem.m_vecStartPosition;

				pGotchItem.m_fCurrentTime = 0.1f;
				pGotchItem.m_fGoalTime = pGotchItem.m_fCurrentTime;

				pGotchItem.m_nState++;
			}
		}

		// Remaining time runs from goal down to zero, so the position goes from start to target;
		// halfway, t/goal is 0.5 and the card sits midway.
		for(int i = 0; i < m_lstItem.Count; i++)
		{
			GotchaResultItem pGotchItem = m_lstItem[i];

			if(pGotchItem.m_nState != 1)
				continue;

			// Landing snaps to the exact target and arms a 0.1 s pause before the flip.
			if(pGotchItem.m_fCurrentTime <= 0.0f)
			{
				pGotchItem.m_fCurrentTime = 0.1f;
				pGotchItem.m_fGoalTime = pGotchItem.m_fCurrentTime;

				pGotchItem.m_Eff.transform.localPosition = pGotchItem.m_vecTagetPosition;

				pGotchItem.m_nState++;
				continue;
			}
			else
			{
				pGotchItem.m_Eff.transform.localPosition = pGotchItem.m_vecTagetPosition - (pGotchItem.m_vecTagetPosition - pGotchItem.m_vecStartPosition) * pGotchItem.m_fCurrentTime / pGotchItem.m_fGoalTime;
				pGotchItem.m_fCurrentTime -= Time.deltaTime;
				bStateFinish = false;
				continue;
			}
		}

		// Stays true only if no card was waiting or still in flight this frame.
		if(bStateFinish == true)
		{
			m_nState++;
		}
	}
	/// <summary>
	/// Phase 1: reveals cards in list order. Each return ends the frame at the card that is busy,
	/// so a card's pause, flip and reveal run before later cards move on; cards in state 5 fall
	/// through the switch.
	/// </summary>
	void Update_State_1()
	{
		bool	bStateFinish = true;
		bool	bBreak = false;
		for(int i = 0; i < m_lstItem.Count; i++)
		{
			// A popup opened for an earlier card stops the loop until m_bUpdateStop is cleared.
			if(m_bUpdateStop == true)
				return;

			GotchaResultItem pGotchItem = m_lstItem[i];
			switch(pGotchItem.m_nState)
			{
				case 2:
				{
					bStateFinish = false;

					if(pGotchItem.m_fCurrentTime <= 0.0f)
					{
						pGotchItem.m_nState++;

						// A character with a count of 999 or more opens SummonCharacterUI without
						// the info view; a count equal to its tier's m_ChangeCount opens it with
						// the info view. Equipment with EquipmentDivision 1 opens SpecialEquipUI.
						// The card is already in state 3, so it flips once updating resumes.
						CharacterData	pCharacterData = DataManager.Instance().GetCharacterData(pGotchItem.m_iItemID);
						if(pCharacterData != null)
						{
							UpRareCharacterRequirement pRequirement = DataManager.Instance().GetCharacterUpRareRequirement(pCharacterData.iTear);
							if(pRequirement != null)
							{
								if(pGotchItem.m_iItemCount >= 999)
								{
									m_lstSummonUnitID.Clear();
									m_lstSummonUnitID.Add(m_lstItem[i].m_iItemID);

									m_lstSummonUnitInfoView.Clear();
									m_lstSummonUnitInfoView.Add(false);

									// UI 처리
									UIManager.Instance().AddUI("SummonCharacterUI", SummonCharacterUI_Callback);
									m_bUpdateStop = true;

									return;
								}
								else if(pGotchItem.m_iItemCount == pRequirement.m_ChangeCount)
								{
									m_lstSummonUnitID.Clear();
									m_lstSummonUnitID.Add(m_lstItem[i].m_iItemID);

									m_lstSummonUnitInfoView.Clear();
									m_lstSummonUnitInfoView.Add(true);

									UIManager.Instance().AddUI("SummonCharacterUI", SummonCharacterUI_Callback);
									m_bUpdateStop = true;

									return;
								}
							}
						}
						else
						{
							ItemEquipData pItemEquipData = DataManager.Instance().GetItemEquipData(pGotchItem.m_iItemID);
							if(pItemEquipData != null && pItemEquipData.EquipmentDivision == 1)
							{
								m_lstSummonUnitID.Clear();
								m_lstSummonUnitID.Add(m_lstItem[i].m_iItemID);

								// UI 처리
								UIManager.Instance().AddUI("SpecialEquipUI", SpecialEquipUI_Callback);
								m_bUpdateStop = true;

								return;
							}
						}
					}
					else
					{
						pGotchItem.m_fCurrentTime -= Time.deltaTime;
						bBreak = true;
						return;
					}
				}
				break;
				// Flip: plays the effect and sound, hides the card effect and arms a 0.15 s wait
				// before the item is shown; returning keeps later cards still this frame.
				case 3:
				{
					EffectManager.Instance().PlayEffect("SHOP_CARD_FLIP", pGotchItem.m_Eff.transform.localPosition, 0.0f, 1.0f);
					SoundManager.Instance().PlayEffect("GOTCHA_OPENCARD");

					pGotchItem.m_Eff.gameObject.SetActive(false);
					pGotchItem.m_fCurrentTime = 0.15f;
					pGotchItem.m_fGoalTime = pGotchItem.m_fCurrentTime;
					pGotchItem.m_nState++;
					return;
				}
				case 4:
				{
					bStateFinish = false;

					if(pGotchItem.m_fCurrentTime <= 0.0f)
					{
						// The item's 2D position, with the stored depth, goes through the 2D
						// camera so the spark plays on the item.
						Vector3	vecPos = pGotchItem.m_pItem.gameObject.transform.localPosition;
						vecPos.z = pGotchItem.m_fZ;

						vecPos = D3DPoint(m_p2DUpCamera, vecPos);
						EffectManager.Instance().PlayEffect("SHOP_CARD_FLIP_SPARK", vecPos, 0.0f, 1.0f);

						Object.Destroy(pGotchItem.m_Eff);
						pGotchItem.m_Eff = null;

						pGotchItem.m_pItem.gameObject.SetActive(true);
						pGotchItem.m_fCurrentTime = 0.0f;
						pGotchItem.m_nState++;

						ItemBase pItemBase = DataManager.Instance().GetItemData(pGotchItem.m_iItemID);
						ItemEquipData	pEqipData = DataManager.Instance().GetItemEquipData(pGotchItem.m_iItemID);
						// HeroFx lights for item group 1 with a count of 999 or more, or for
						// equipment with EquipmentDivision 1.
						bool		bHeroFxActive = false;

						if(pItemBase.iItemGroup == 1 && pGotchItem.m_iItemCount >= 999)
							bHeroFxActive = true;

						if(pEqipData != null && pEqipData.EquipmentDivision == 1)
							bHeroFxActive = true;

						pGotchItem.m_pHeroFx.SetActive(bHeroFxActive);
					}
					else
					{
						pGotchItem.m_fCurrentTime -= Time.deltaTime;
						return;
					}
				}
				break;
			}

			if(bBreak == true)
				break;
		}

		// Reached only when no card is in states 2 to 4; an empty list finishes at once.
		if(bStateFinish == true)
		{
			m_nState = 2;

			m_pCloseButton.gameObject.SetActive(true);

			GotchaUI pGotchUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");

			if(pGotchUI != null)
			{
				//재추첨중.
				if(pGotchUI.GetFreeGotchSelectState() == true)
				{
					if(pGotchUI.IsMileageMode() == true)
					{
						//마일리지일때
						m_pReBuyButton.gameObject.SetActive(false);
					}
					else
					{
						m_pReBuyButton.gameObject.SetActive(true);
						SetEnabled(m_pReBuyButton, false, true);
					}
				}
				else
				{
					if(pGotchUI.IsMileageMode() == true)
					{
						//마일리지일때
						m_pReBuyButton.gameObject.SetActive(false);
					}
					else
					{
						m_pReBuyButton.gameObject.SetActive(true);
						SetEnabled(m_pReBuyButton, true, true);
					}
				}

				// When repickable outside mileage mode, Retry appears and this overrides the ReBuy
				// visibility above: hidden on the first draw, shown otherwise.
				if(m_bRepickable && !pGotchUI.IsMileageMode())
				{
					m_pRetryButton.gameObject.SetActive(true);

					// 첫뽑시 버튼 변경
					if(IsFirstGatcha() == true)
					{
						m_pReBuyButton.gameObject.SetActive(false);
					}
					else
					{
						m_pReBuyButton.gameObject.SetActive(true);
					}
				}
				else
				{
					m_pRetryButton.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Returns false only on the frame the screen removes itself.
	/// </summary>
	public override bool Update()
	{
		
		// Close countdown: after five frames, piece textures and unused assets are released, the
		// screen removes itself, and GotchaUI is notified unless retry mode is on.
		if(m_nRemoveCount > 0)
		{
			m_nRemoveCount--;
			if(m_nRemoveCount <= 0)
			{
				UIManager.Instance().ClearPieceTexture();
				Resources.UnloadUnusedAssets();

				UIManager.Instance().RemoveUI("GotchaResultUI");

				if(m_bRetryMode == false)
				{
					GotchaUI pUI = UIManager.Instance().GetUI("GotchaUI") as GotchaUI;
					if(pUI != null)
					{
						pUI.OnReleseGotchaResultUI();
					}
				}

				return false;
			}
		}

		if(m_bUpdateStop)
			return true;

		// Fade-in over 1.5 s: with a default alpha of 0.8 each frame adds 0.8 * dt / 1.5, reaching
		// 0.8 after 1.5 s, then it is clamped.
		m_pBackImg.alpha += m_fDefaultBgAlpha * Time.deltaTime / 1.5f;
		if(m_pBackImg.alpha >= m_fDefaultBgAlpha)
			m_pBackImg.alpha = m_fDefaultBgAlpha;
		
		// Phase 2 has no case, so a finished screen only fades and waits for input.
		switch(m_nState)
		{
			case 0:		Update_State_0();		break;
			case 1:		Update_State_1();		break;
		}

		return true;
	}

	/// <summary>
	/// Runs once SummonCharacterUI exists; passes the pending IDs and info flags and keeps the
	/// animation halted.
	/// </summary>
	public void SummonCharacterUI_Callback(UIBase pUI, int iSel)
	{
		((SummonCharacterUI)(pUI)).UnitIDSetting(m_lstSummonUnitID.ToArray(), m_lstSummonUnitInfoView.ToArray());
		m_bUpdateStop = true;
	}

	public void SpecialEquipUI_Callback(UIBase pUI, int iSel)
	{
		((SpecialEquipUI)((pUI))).UnitIDSetting(m_lstSummonUnitID.ToArray());
		m_bUpdateStop = true;
	}

	/// <summary>
	/// After a click or once the timer runs out, every character with a count of 999 or more goes
	/// into one SummonCharacterUI and the result is true; with none, a click removes this screen
	/// and returns false while an expiry returns true. Before either, false.
	/// </summary>
	public bool CheckUnit(bool bClick)
	{
		m_fGotchResultRecvTime -= Time.deltaTime;
		if(bClick == true || m_fGotchResultRecvTime <= 0.0f)
		{
			m_lstSummonUnitID.Clear();
			m_lstSummonUnitInfoView.Clear();

			for(int i = 0; i < m_lstItem.Count; i++)
			{
				CharacterData	pCharacterData = DataManager.Instance().GetCharacterData(m_lstItem[i].m_iItemID);
				if(pCharacterData != null && m_lstItem[i].m_iItemCount >= 999)
				{
					m_lstSummonUnitID.Add(m_lstItem[i].m_iItemID);
					m_lstSummonUnitInfoView.Add(true);
				}
			}

			if(m_lstSummonUnitID.Count > 0)
			{
				// UI 처리
				UIManager.Instance().AddUI("SummonCharacterUI", SummonCharacterUI_Callback);
				return true;
			}
			else
			{
				if(bClick == true)
				{
					UIManager.Instance().RemoveUI("GotchaResultUI");
					return false;
				}
			}

			return true;
		}

		return false;
    }

	/// <summary>
	/// Clicks are ignored once a close countdown has started.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if(gs == null)
			return;

		if(m_nRemoveCount > 0)
			return;

		if(gs.name == "CloseButton")
		{
			CloseButton();
		}
		else if(gs.name == "ReBuyButton")
		{
			// For repickable draws the first card's item ID is sent as the pick, and the rebuy
			// runs only after the reply carries error code 0.
			if(m_bRepickable == true)
			{
				JCNetworkManager.Instance.SendRandomBoxPickCharacterReq((short sError) =>
				{
					if(sError == 0)
					{
						GotchaUI pUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
						if(pUI != null)
						{
							pUI.UpdateMileageInfo();

							pUI.SendFirstRandomBoxTutorial();
						}

						ReBuyGotcha();
					}
				}, GetRandomBoxType(), m_lstItem[0].m_iItemID);
			}
			else
			{
				ReBuyGotcha();
			}

		}
		else if(gs.name == "RetryButton")
		{
			RetryButton();
		}
	}
	public void RetryButton()
	{
		int gemCount = JCNetworkManager.Instance.GetRetryGotchaTicketCount();

		PriceData createItemData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_UnEquipment, 0);


		// First draw: after confirmation GotchaUI resets its draw data and this screen closes in
		// retry mode, so Release and Update skip the hand-back to GotchaUI. Later draws open a
		// payment popup for item 3446 only if IsBuyCheck passes.
		if(IsFirstGatcha())
		{
			UIManager.Instance().OpenPopup(new PopupCallBack((bool bOk) =>
				{
					if(bOk == true)
					{
						GotchaUI pGotchaUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");

						if(pGotchaUI == null)
						{
							return;
						}

						//상위창 처리
						pGotchaUI.SetGotchaDataSetting();

						SetRetryMode(true);

						CloseUI();
					}
				}), null,DataManager.Instance().GetGameText("PurchaseUI_FirstRetrySummon"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);

		}
		else
		{
			if(UIManager.Instance().IsBuyCheck(3446, 1, true) == true)
			{
				UIManager.Instance().OpenPopup(new PopupCallBack((bool bOk) =>
				{
					return;
				}), null, DataManager.Instance().GetGameText("PurchaseUI_RetrySummonBu"), ePopupType.ePopup_Payment, ePopupButtonType.eOKCancel, 3446, 1);	
			}
		}

	}

	/// <summary>
	/// Acts only once all cards are revealed; for repickable draws the first card is sent as the
	/// pick without waiting for the reply, then the five-frame countdown in Update closes the
	/// screen.
	/// </summary>
	public void CloseButton()
	{
		if(m_nState < 2)
			return;

		if(m_bRepickable == true)
		{
			JCNetworkManager.Instance.SendRandomBoxPickCharacterReq((short sError) =>
				{
					if(sError == 0)
					{
						GotchaUI pUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
						if(pUI != null)
						{
							pUI.UpdateMileageInfo();
							pUI.SendFirstRandomBoxTutorial();
						}
					}
				}, GetRandomBoxType(), m_lstItem[0].m_iItemID);
		}

		m_nRemoveCount = 5;
	}

	/// <summary>
	/// True while the bit with value 2 in m_Tutorial is clear.
	/// </summary>
	public bool IsFirstGatcha()
	{
		if((JCNetworkManager.Instance.m_Tutorial & 2) == 0)
		{
			return true;
		}

		return false;
	}

	public void ItemActive()
	{

	}



	public void SetItemPostion()
	{

	}

	/// <summary>
	/// Must run after every SetItemInfos call: converts the spawn point and each slot to 3D through
	/// m_pCamera, then starts phase 0.
	/// </summary>
	public void UISettingFinish(Vector3 pPos, Camera pCamera)
	{
		// First position를 해상도에 맞게 변경
		m_pStarting3DPostion = D3DPoint(m_pCamera, pPos);
		m_p2DUpCamera = pCamera;

		// 변경된 위치를 Setting
		for(int i = 0; i < m_lstItem.Count; i++)
		{
			GotchaResultItem pGotchItem = m_lstItem[i];
			
			// Five columns 160 apart from x 320, rows 180 apart from y -240; card 7 is column 2,
			// row 1, at (640, -420).
			int		nXStart = i % 5;
			int		nYStart = i / 5;

			float	nX = 640.0f - 320.0f + (nXStart * 160.0f);
			float	nY = -240.0f - (180 * nYStart);

			Vector3 dest_v3 = D3DPoint(m_pCamera, new Vector3(nX, nY, pPos.z));

			// A lone card keeps the template's position instead of grid slot 0; its target is
			// recomputed below.
			if(m_lstItem.Count != 1)
				pGotchItem.m_pItem.gameObject.transform.localPosition = new Vector3(nX, nY, 0.0f);

			pGotchItem.m_vecTagetPosition = dest_v3;
			pGotchItem.m_vecStartPosition = m_pStarting3DPostion;
			pGotchItem.m_fZ = pPos.z;
		}

		if(m_lstItem.Count == 1)
		{
			GotchaResultItem pGotchItem = m_lstItem[0];

			Vector3	dest_v3 = D3DPoint(m_pCamera, new Vector3(pGotchItem.m_pItem.gameObject.transform.localPosition.x, pGotchItem.m_pItem.gameObject.transform.localPosition.y, pPos.z));
			pGotchItem.m_pItem.transform.localPosition = new Vector3(pGotchItem.m_pItem.gameObject.transform.localPosition.x, pGotchItem.m_pItem.gameObject.transform.localPosition.y, 0.0f);

			pGotchItem.m_vecTagetPosition = dest_v3;
		}

		m_nState = 0;
		m_fMainCurrentTime = 0.15f;
		m_bUpdateStop = false;
	}

	/// <summary>
	/// Adds one card; counts of zero or below are ignored. Start and target are only placeholders
	/// until UISettingFinish sets them.
	/// </summary>
	public void SetItemInfos(int iItemID, int iItemCount)
	{
		if(iItemCount <= 0)
			return;

		GotchaResultItem pGotchItem = new GotchaResultItem();

		pGotchItem.m_iItemID		= iItemID;
		pGotchItem.m_iItemCount		= iItemCount;

		pGotchItem.m_pItem = (GameObject)Object.Instantiate(m_pOriginalItem);
		pGotchItem.m_pItem.name = "ItemButton" + (m_lstItem.Count + 1);
		pGotchItem.m_pItem.transform.parent = m_pOriginalItem.transform.parent;
		pGotchItem.m_pItem.transform.localScale = m_pOriginalItem.transform.localScale;

		pGotchItem.m_pItem.transform.localPosition = m_pOriginalItem.transform.localPosition;
		pGotchItem.m_vecStartPosition = m_pOriginalItem.transform.localPosition;
		pGotchItem.m_vecTagetPosition = pGotchItem.m_vecStartPosition;

		// 0.1 s delay before this card's effect spawns in phase 0.
		pGotchItem.m_fCurrentTime = 0.1f;
		pGotchItem.m_fGoalTime = pGotchItem.m_fCurrentTime;

		m_lstItem.Add(pGotchItem);

		// Status Setting
		ItemBase pItemInstance = DataManager.Instance().GetItemData(iItemID);
		
		CharacterData characterData = pItemInstance as CharacterData;

		if(characterData != null)
		{
			// Characters show their starting rarity on the icon; other items pass zero.
			SetIconUI(characterData, pGotchItem.m_pItem, 0, 0, characterData.iStartRare, iItemCount, 1);			
		}
		else
		{
			SetIconUI(pItemInstance, pGotchItem.m_pItem, 0, 0, 0, iItemCount, 1);
		}


		SetIconTip(pItemInstance.iID, pGotchItem.m_pItem, iItemCount);

		// Hidden until its reveal in phase 1.
		pGotchItem.m_pItem.gameObject.SetActive(false);

		UILabel[] labels = pGotchItem.m_pItem.GetComponentsInChildren<UILabel>(true);
		for(int j = 0; j < labels.Length; j++)
		{
			if(labels[j].name == "NameLabel")
			{
				labels[j].text = pItemInstance.GetItemColorName();
				break;
			}
		}

		Transform[] transforms = pGotchItem.m_pItem.GetComponentsInChildren<Transform>(true);
		for(int j = 0; j < transforms.Length; j++)
		{
			if(transforms[j].name == "HeroFx")
			{
				pGotchItem.m_pHeroFx = transforms[j].gameObject;
				pGotchItem.m_pHeroFx.transform.localPosition = new Vector3(pGotchItem.m_pHeroFx.transform.localPosition.x, pGotchItem.m_pHeroFx.transform.localPosition.y, 1000.0f);
				break;
			}
		}
	}

	/// <summary>
	/// A repeated close during the countdown is absorbed; the countdown starts only once the close
	/// button is visible, after all cards are revealed.
	/// </summary>
	public override bool CloseUI()
	{
		if(m_nRemoveCount > 0)
			return true;

		if(m_pCloseButton != null && m_pCloseButton.gameObject.activeSelf)
			m_nRemoveCount = 5;

		return base.CloseUI();
	}
	/// <summary>
	/// Maps GotchaUI's box type and open type to a price; Free counts as a single open for Normal
	/// and Premium boxes only. Other combinations, or no GotchaUI, give null, and Create then
	/// leaves the price widgets unchanged.
	/// </summary>
	public PriceData GetPriceData()
	{
		PriceData pPriceData = null;

		GotchaUI pUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
		if(pUI != null)
		{
			switch(pUI.GetRandomBoxType())
			{
			case ERandomBoxType.ERandomBoxType_Character:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxCharacterOne, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxCharacterTen, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Equipment:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEquipmentOne, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEquipmentTen, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Normal:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal || pUI.GetOpenType() == EOpenType.EOpenType_Free)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxNormalOne, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxNormalTen, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Premium:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal || pUI.GetOpenType() == EOpenType.EOpenType_Free)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxPremiumOne, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxPremiumTen, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Event_1:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent1One, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent1Ten, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Event_2:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent2One, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent2Ten, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Event_3:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent3One, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent3Ten, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Event_4:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent4One, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent4Ten, 0);
				break;
			case ERandomBoxType.ERandomBoxType_Event_5:
				if(pUI.GetOpenType() == EOpenType.EOpenType_Normal)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent5One, 0);
				else if(pUI.GetOpenType() == EOpenType.EOpenType_Bundle)
					pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent5Ten, 0);
				break;
			}
		}

		return pPriceData;
	}

	/// <summary>
	/// Falls back to Normal when GotchaUI is not open.
	/// </summary>
	public ERandomBoxType GetRandomBoxType()
	{
		GotchaUI pUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");

		if(pUI == null)
		{
			return ERandomBoxType.ERandomBoxType_Normal;
		}
		else
		{
			return pUI.GetRandomBoxType();
		}
	}

	/// <summary>
	/// Leaves the rebuy to GotchaUI; does nothing if it is not open.
	/// </summary>
	public void ReBuyGotcha()
	{
		GotchaUI pUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");

		if(pUI == null)
			return;


		pUI.SetGotchaRetry();
	}

	/// <summary>
	/// Unless in retry mode, GotchaUI's gacha effect is set back to RETURN before the base release.
	/// </summary>
	public override void Release()
	{
		GotchaUI pUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
		if(m_bRetryMode == false && pUI != null)
		{
			//리턴상태로 변경
			pUI.SetGachaEffectState(GotchaUI.GachaEffectState.RETURN);
		}

		base.Release();
	}
	public void SetRetryMode(bool State)
	{
		m_bRetryMode = State;
	}
}
