/*
 * Plays the summon reveal for one or more characters in turn, and also holds a small helper for
 * press-and-hold repeats. UnitIDSetting stores the character IDs and shows the first through
 * ViewSettingUnit, which builds a GameUnit model, fills class, rarity and name, and advances
 * m_nSelectID. Each frame, Update plays the unit's victory animation, activates it, then brings in
 * two effects in sequence. A mouse-up calls NextHero, which shows the next ID or, past the last
 * one, tears the popup down and notifies other screens. ItemCurrentPush tracks one pressed icon
 * and reports timed repeats while the pointer stays near the press point.
 */
using UnityEngine;

public class SummonCharacterUI : UIBase 
{
	private ModeStart	m_pModeStart = new ModeStart();

	protected GameUnit	m_pUnit;

	/// <summary>
	/// These are parallel arrays: m_bInfoView[i] says whether the info panel shows for
	/// m_nCharacterID[i], so bInfo must be at least as long as nID.
	/// </summary>
	private int[] m_nCharacterID;
	public  bool[] m_bInfoView;

	/// <summary>
	/// Index of the next character to show. ViewSettingUnit increments it after displaying one.
	/// </summary>
	private int m_nSelectID;

	private CharacterData m_pClientData;

	private Transform m_pPanel;

	private UI2DEffect	m_pEffectA;
	private UI2DEffect	m_pEffectB;

	/// <summary>
	/// The moment the reveal effects start counting from, where 0 means not started. It is set when
	/// the unit becomes active, or at once when no model could be built.
	/// </summary>
	private float m_fStatrTime = 0.0f;
	private float m_fStatrTimeEff = 0.0f;

	public GameObject	m_pInfo;

	public GameObject	m_pObjectTimeLine;

	public UILabel		m_pInfoLabel;

	/// <summary>
	/// m_fCreatetime is set only in Create, so the 0.9 s wait in Update counts from popup creation
	/// for every character. m_fViewSettingTime holds the setup time of the current character and is
	/// reset to 0 once its model is loaded.
	/// </summary>
	public float		m_fCreatetime = 0.0f;
	public float		m_fViewSettingTime = 0.0f;

	public static bool  m_bVisible = false;

	public static bool IsVisible()
	{
		return m_bVisible;
	}

	public override void Create()
	{
		base.Create();

		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);

		for (int i = 0; i < pTransform.Length; ++i)
		{
			Transform pObj = pTransform[i];
			if (pObj.name == "Info")
			{
				m_pInfo = pObj.gameObject;
				m_pPanel = m_pInfo.transform.parent;
			}
			else if (pTransform[i].name == "InfoLabel")
			{
				m_pInfoLabel = pObj.GetComponent<UILabel>();
			}
			else if (pTransform[i].name == "TwoButtons")
			{
				m_pObjectTimeLine = pObj.gameObject;
				m_pObjectTimeLine.gameObject.SetActive(false);
			}
			else if (pTransform[i].name == "ShareButton")
			{
				pTransform[i].gameObject.SetActive(false);
			}
		}

		m_fCreatetime = Time.realtimeSinceStartup;
	}

	public override void OnClick(GameObject gs)
	{
	}

	public override bool Update()
	{
		if(m_pUnit != null)
		{
			// These branches run only once the unit's model exists; until then the fallback below
			// applies.
			if (m_pUnit.GetDraw().GetOwnwerModel() != null)
			{
				if(m_pUnit.GetActive() == false)
				{
					if (m_pUnit.GetDraw().IsPlayAnimation() == false)
						m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Victory, false, false, 0.2f);
					else
					{
						// Victory replays until 0.9 s after creation. After that, SetActiveCount
						// is called each frame until the unit reports active, which starts the
						// effect timer.
						if(Time.realtimeSinceStartup - m_fCreatetime > 0.9f)
						{
							m_pUnit.SetActiveCount();

							if (m_pUnit.GetActive() == true)
							{
								m_fStatrTime = Time.realtimeSinceStartup;
							}
						}
					}
				}
				else if (m_pUnit.GetDraw().IsPlayAnimation() == false)
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, true, 1.0f);
				m_fViewSettingTime = 0.0f;
			}
			else if(m_fViewSettingTime != 0.0f &&
				Time.realtimeSinceStartup - m_fViewSettingTime > 1.5f && m_fStatrTime == 0.0f)
			{
				// Reached only while the model is missing: once 1.5 s have passed since setup with
				// no start time set, the effect timer starts anyway.
				m_fStatrTime = Time.realtimeSinceStartup;
			}
			m_pUnit.Update();
		}

		// Effect A appears 0.3 s after the start time, and effect B appears after 1 s of frame
		// time once A reports a linked effect. ViewSettingUnit clears neither effect, so each is
		// created once per popup.
		if (m_pEffectA == null && m_fStatrTime > 0.0f && Time.realtimeSinceStartup - m_fStatrTime > 0.3f)
		{
			m_pEffectA = UIManager.Instance().Create2DEffect("FxHeroSummonA", false);
			if (m_pEffectA != null)
			{
				UIManager.Instance().SetUI2DEffectPos(m_pEffectA,
					new Vector3((float)m_pPanel.transform.position.x + UIManager.Get2DEffectPosX(640),
								(float)m_pPanel.transform.position.y + UIManager.Get2DEffectPosY(80),
								1.0f));
			}
		}

		if (m_pEffectA != null && m_pEffectA.m_pLinkEffect != null)
		{
			m_fStatrTimeEff += Time.deltaTime;
			if (m_fStatrTimeEff >= 1.0f && m_pEffectB == null)
			{
				m_pEffectB = UIManager.Instance().Create2DEffect("FxHeroSummonB", true);
				if(m_pEffectB != null)
				{
					UIManager.Instance().SetUI2DEffectPos(m_pEffectB,
						new Vector3((float)m_pPanel.transform.position.x + UIManager.Get2DEffectPosX(640),
									(float)m_pPanel.transform.position.y + UIManager.Get2DEffectPosY(80),
									1.0f));
				}
			}
		}
		
		// Taps before effect B exists are absorbed by NextHero returning true. Once B exists,
		// Update returns false for the tapping frame.
		if (Input.GetMouseButtonUp(0))
		{
			return NextHero();
		}

		return true;
	}

	public void UnitIDSetting(int nID, bool bInfo)
	{
		m_nCharacterID = new int[1];
		m_nCharacterID[0] = nID;

		m_bInfoView = new bool[1];
		m_bInfoView[0] = bInfo;

		m_nSelectID = 0;

		ViewSettingUnit(DataManager.Instance().GetCharacterData(m_nCharacterID[m_nSelectID]), m_bInfoView[m_nSelectID]);
	}

	public void UnitIDSetting(int[] nID, bool[] bInfo)
	{
		// An empty or null list closes the popup at once and frees any unit already built.
		if(nID == null || nID.Length <= 0)
		{
			UIManager.Instance().RemoveUI("SummonCharacterUI");
			if (m_pUnit != null)
			{
				m_pUnit.Release();
				m_pUnit = null;
			}
			return;
		}

		m_nCharacterID = nID;

		m_nSelectID = 0;

		m_bInfoView = bInfo;

		ViewSettingUnit(DataManager.Instance().GetCharacterData(m_nCharacterID[m_nSelectID]), m_bInfoView[m_nSelectID]);
	}

	public override void Release()
	{
		// Resets m_bUpdateStop and m_bSummonUI on whichever result screens are open.
		GotchaResultUI pUI = (GotchaResultUI)UIManager.Instance().GetUI("GotchaResultUI");
		if (pUI != null)
		{
			pUI.m_bUpdateStop = false;
		}

		AcceptAllUI pUI_Accept = (AcceptAllUI)UIManager.Instance().GetUI("AcceptAllUI");
		if (pUI_Accept != null)
		{
			pUI_Accept.m_bSummonUI = false;
		}

		PackageResultUI pUI_Package = (PackageResultUI)UIManager.Instance().GetUI("PackageResultUI");
		if (pUI_Package != null)
		{
			pUI_Package.m_bSummonUI = false;
		}

		VipAccepAlltUI pUI_Vip = (VipAccepAlltUI)UIManager.Instance().GetUI("VipAccepAlltUI");
		if (pUI_Vip != null)
		{
			pUI_Vip.m_bSummonUI = false;
		}

		if (TutorialManager.IsVisible())
		{
			GotchaUI pUIGacha = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
			if(pUIGacha != null)
				pUIGacha.TutorialShowEffect();
		}
		
		base.Release();
	}

	public bool NextHero()
	{
		if(m_pEffectB == null)
			return true;

		// m_nSelectID already points past the shown character. With three IDs, setup shows index 0
		// and leaves 1, the next two accepted taps show indexes 1 and 2, and the third finds 3 >=
		// 3 and closes.
		if(m_nSelectID >= m_nCharacterID.Length)
		{
			HeroUI pUI = (HeroUI)UIManager.Instance().GetUI("HeroUI");
			if(pUI != null)
			{
				pUI.m_bServerWait = false;
				pUI.RefreshUnitSlot();
			}
			
			UIManager.Instance().RemoveUI("SummonCharacterUI");
			if (m_pUnit != null)
			{
				m_pUnit.Release();
			}
			if (m_pEffectA != null)
			{
				UIManager.Instance().Destroy2DEffect(m_pEffectA);
			}
			if (m_pEffectB != null)
			{
				UIManager.Instance().Destroy2DEffect(m_pEffectB);
			}
			m_bVisible = false;

			GotchaResultUI pGotchaResultUI = (GotchaResultUI)UIManager.Instance().GetUI("GotchaResultUI");
			if (pGotchaResultUI != null)
			{
				TutorialManager.ExecuteGotcha(pGotchaResultUI);
			}
		}
		else
		{
			ViewSettingUnit(DataManager.Instance().GetCharacterData(m_nCharacterID[m_nSelectID]), m_bInfoView[m_nSelectID]);
		}

		return false;
	}

	public void ViewSettingUnit(CharacterData pData, bool bInfo)
	{
		// Missing character data returns before m_nSelectID advances, so the same index is tried
		// again on the next tap.
		if (pData == null)
		{
			return;
		}

		m_pClientData = pData;

		// Only one unit exists at a time, so the previous character's unit is released before the
		// next is built.
		if (m_pUnit != null)
		{
			m_pUnit.Release();
			m_pUnit = null;
		}

		ModelInfo pInfo = ModelManager.Instance().GetModel(m_pClientData.pResoureceFileName);
		if (pInfo != null)
		{
			// The model's animation, display and default-animation data are prepared for
			// iDisplayID before the unit builds its draw data from the character ID.
			pInfo.PrepareLoadAniData(true);
			pInfo.PrepareLoadData(m_pClientData.iDisplayID);
			pInfo.PrepareDataDefAni(m_pClientData.iDisplayID);
		
			m_pUnit = new GameUnit();
			m_pUnit.Create();
			m_pUnit.SetSoundPlayType("SUMMONS");
			m_pUnit.CreateModelDrawData(m_pClientData.iID);
			m_pUnit.SetPosition(6.3f, 38.0f, 0);
			m_pUnit.SetRotation(180);
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Victory, false, false, 0.2f);
			// The unit starts inactive and hidden, and Update activates it after the victory
			// animation.
			m_pUnit.GetDraw().SetActive(false);
			m_pUnit.SetActive(false);
		}

		UISprite[] pSpriteAll = m_pParent.gameObject.GetComponentsInChildren<UISprite>(true);
		if (pSpriteAll == null)
			return;

		for (int i = 0; i < pSpriteAll.Length; ++i)
		{
			if (pSpriteAll[i].name == "CharacterClass")
			{
				// An unlisted job type leaves the sprite name as it was.
				if (m_pClientData.iJobType == (int)BalanceDefine.eJobType.eJobType_Warrior)
					pSpriteAll[i].spriteName = "NameClassWarrior";
				else if (m_pClientData.iJobType == (int)BalanceDefine.eJobType.eJobType_Crusader)
					pSpriteAll[i].spriteName = "NameClassCrusader";
				else if (m_pClientData.iJobType == (int)BalanceDefine.eJobType.eJobType_Assassin)
					pSpriteAll[i].spriteName = "NameClassAssassin";
				else if (m_pClientData.iJobType == (int)BalanceDefine.eJobType.eJobType_Sorcerer)
					pSpriteAll[i].spriteName = "NameClassSorcerer";
				else if (m_pClientData.iJobType == (int)BalanceDefine.eJobType.eJobType_Priest)
					pSpriteAll[i].spriteName = "NameClassPriest";

				pSpriteAll[i].bMakePixelPerfect = true;
				pSpriteAll[i].MakePixelPerfect();
			}
			else if (pSpriteAll[i].name == "CharacterRare")
			{
				int iRare = DataManager.Instance().GetCharRare(pData.iID);
				// Rarity picks the star sprite: for example, rarity 4 gives StarLarge4.
				pSpriteAll[i].spriteName = "StarLarge" + iRare;
				pSpriteAll[i].MakePixelPerfect();
			}
		}

		UILabel[] pLabelAll = m_pParent.gameObject.GetComponentsInChildren<UILabel>(true);
		if (pLabelAll == null)
			return;
		for (int i = 0; i < pLabelAll.Length; ++i)
		{
			if (pLabelAll[i].name == "NameLabel")
				pLabelAll[i].text = m_pClientData.GetItemColorName();
		}

		m_nSelectID++;

		SoundManager.Instance().PlayEffect("summoncharacter");

		if (bInfo == true)
			m_pInfo.SetActive(true);
		else
			m_pInfo.SetActive(false);

		// With a unit, the effect timer waits for Update to activate it. Without one, the timer
		// starts now so the effects still play.
		if (m_pUnit != null)
			m_fStatrTime = 0.0f;
		else
			m_fStatrTime = Time.realtimeSinceStartup;

		m_fViewSettingTime = Time.realtimeSinceStartup;
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("SummonCharacterUI");
		if (m_pUnit != null)
			m_pUnit.Release();

		if (m_pEffectA != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pEffectA);
		}
		if (m_pEffectB != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pEffectB);
		}

		m_bVisible = false;

		// The model resource is unloaded unless some stage slot holds a character whose TID equals
		// the last shown character's ID. Only the last shown character's model is considered.
		bool bRelasae = true;

		int iSlot = JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_Stage);
		
		for(int i = 0; i < iSlot; ++i)
		{
			JCItemCharacter pChar = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, i);
			if(pChar != null)
			{
				if (m_pClientData.iID == pChar.m_TID)
					bRelasae = false;
			}
		}

		if (bRelasae)
			ModelManager.Instance().RemoveModel(m_pClientData.pResoureceFileName);

		return true;
	}
}

class ItemCurrentPush
{
	/// <summary>
	/// Counts repeats fired since the last OnPress or pointer change. OnRelease keeps the count, so
	/// OnClick can still see it.
	/// </summary>
	private int		m_iPressGapCount = 0;

	private float	m_fPressCurrentTime = 0.0f;

	private GameObject	m_pPressIcon;

	private Vector3		m_pPressPosition = new Vector3();

	/// <summary>
	/// Delay before the next repeat: 0.5 s for the first, then 0.1 s after that.
	/// </summary>
	private float		m_fPressGapTime = PRESSGAPTIMEDEFAULT;

	const float PRESSGAPTIMEDEFAULT = 0.5f;

	public GameObject GetPressIcon()
	{
		return m_pPressIcon;
	}

	public void InitPressSlot()
	{
		m_pPressIcon = null;
		m_fPressGapTime = PRESSGAPTIMEDEFAULT;
		m_fPressCurrentTime = 0.0f;
	}

	public void OnMouseOver(GameObject gs)
	{
		if (m_pPressIcon == null)
			return;

		if (gs != m_pPressIcon)
		{
			InitPressSlot();
			m_iPressGapCount = 0;
		}
	}

	public bool OnClick(GameObject gs)
	{
		// A press that already produced repeats is not also treated as a click.
		if (m_iPressGapCount > 0)
			return false;

		return true;
	}

	public void OnPress(GameObject gs)
	{
		InitPressSlot();
		m_iPressGapCount = 0;

		m_pPressIcon = gs;
		m_pPressPosition.Set(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
	}

	public void OnRelease()
	{
		InitPressSlot();
	}

	public bool IsCurrentPush()
	{
		if (m_pPressIcon == null)
			return false;


		// Moving the pointer more than 15 units from the press point cancels the hold.
		if (Vector3.Distance(Input.mousePosition, m_pPressPosition) > 15f)
		{
			InitPressSlot();
			return false;
		}


		return true;
	}

	public bool Update()
	{
		if (m_pPressIcon == null)
			return false;

		// Time accumulates only on frames that do not fire. The first repeat comes about 0.5 s
		// after OnPress, then one roughly every 0.1 s, each returning true once.
		if (m_fPressCurrentTime >= m_fPressGapTime)
		{
			m_fPressCurrentTime = 0.0f;
			m_fPressGapTime = 0.1f;

			++m_iPressGapCount;
			return true;
		}
		m_fPressCurrentTime += Time.deltaTime;

		return false;
	}
}
