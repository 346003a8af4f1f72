using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every screen. UIManager makes a screen with new, hands it the instantiated prefab
/// (SetParentUI), then calls Create, PostCreate, Update each frame while it is active, the tap
/// handlers for taps under its root, and Release before it destroys the root. A plain class: a
/// screen is no component, it only owns its root object m_pParent.
/// </summary>
public class UIBase
{
	public GameObject m_pParent = null;
	public string m_strUIPanelName = string.Empty;
	public float m_fCameraDepth = 0.0f;
	public bool m_bWaitServer = false;

	// Tip windows of the screen that shows tips (ALLBG in the lobby, GameUI in battle).
	public GameObject m_pTipNormal = null;
	public GameObject m_pTipLarge = null;
	public GameObject m_pButtonTipSkill = null;

	protected bool m_bActive = true;
	protected bool m_bHideStart = false;
	protected TextureLoadState m_TextureLoadState = TextureLoadState.Complete;
	protected UIBase m_pTipBaseUI = null;

	// Lobby sub-menus that are shown (SetView / IsSetView).
	protected static Dictionary<string, bool> m_ViewDic = new Dictionary<string, bool>();

	public virtual void Create() { }

	/// <summary>
	/// Runs after the buttons are wired: every label gets the font of its font slot.
	/// </summary>
	public virtual void PostCreate()
	{
		if (m_pParent == null) return;

		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pLabels.Length; i++)
		{
			UIFont pFont = UIManager.Instance().GetUIFont(pLabels[i].eRefType);
			if (pFont != null) pLabels[i].font = pFont;
		}
	}

	public virtual void InitUI() { }

	/// <summary>
	/// Returning false stops UIManager updating further screens this frame.
	/// </summary>
	public virtual bool Update() { return true; }

	public virtual void Release() { }

	/// <summary>
	/// A screen that names its class (GetClassName) is removed by that name; the others close
	/// themselves.
	/// </summary>
	public virtual bool CloseUI()
	{
		string strName = GetClassName();
		if (!string.IsNullOrEmpty(strName)) UIManager.Instance().RemoveUI(strName);
		return true;
	}

	public virtual bool IsPossibleClose() { return true; }

	protected virtual string GetClassName() { return string.Empty; }

	public virtual void OnClick(GameObject gs) { }
	public virtual void OnPress(GameObject gs) { }
	public virtual void OnRelease(GameObject gs) { }
	public virtual void OnActivate(GameObject gs) { }
	public virtual void OnMouseOver(GameObject gs) { }
	public virtual void OnMouseOut(GameObject gs) { }
	public virtual void OnSelect(string selString) { }
	public virtual void OnSubmit(string inputString) { }

	public void SetParentUI(GameObject pParent)
	{
		m_pParent = pParent;
		m_bActive = (pParent == null) || pParent.activeSelf;
	}

	public GameObject GetParentUI()
	{
		return m_pParent;
	}

	public Transform GetRootTransform()
	{
		if (m_pParent == null) return null;
		return m_pParent.transform.root;
	}

	public virtual void SetActive(bool bActive)
	{
		m_bActive = bActive;
		if (m_pParent != null) m_pParent.SetActive(bActive);
	}

	public bool GetActive()
	{
		if (m_pParent != null) return m_pParent.activeSelf;
		return m_bActive;
	}

	// ---- engine helpers the screens call unqualified
	protected static void Destroy(Object pObj)
	{
		Object.Destroy(pObj);
	}

	protected static Object Instantiate(Object pObj)
	{
		return Object.Instantiate(pObj);
	}

	protected static void print(object message)
	{
		Debug.Log(message);
	}

	// ---- widgets
	/// <summary>
	/// The object named strName under the screen (searched at any depth, inactive ones too; else
	/// by path from the root).
	/// </summary>
	protected GameObject FindChild(string strName)
	{
		return FindChild(m_pParent, strName);
	}

	/// <summary>
	/// The widget named strName anywhere under pRoot (inactive ones too), else pRoot's child at
	/// that path.
	/// </summary>
	protected static GameObject FindChild(GameObject pRoot, string strName)
	{
		if (pRoot == null) return null;
		Transform[] pChildren = pRoot.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pChildren.Length; i++)
		{
			if (pChildren[i] != pRoot.transform && pChildren[i].name == strName) return pChildren[i].gameObject;
		}
		Transform t = pRoot.transform.Find(strName);
		return t != null ? t.gameObject : null;
	}

	protected static T FindChild<T>(GameObject pRoot, string strName) where T : Component
	{
		GameObject pObj = FindChild(pRoot, strName);
		return pObj != null ? pObj.GetComponent<T>() : null;
	}

	/// <summary>
	/// The widget named strName under pRoot if the prefab has one (nothing is made for a missing
	/// one).
	/// </summary>
	protected static GameObject FindExistingChild(GameObject pRoot, string strName)
	{
		if (pRoot == null) return null;
		Transform[] pChildren = pRoot.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pChildren.Length; i++)
		{
			if (pChildren[i] != pRoot.transform && pChildren[i].name == strName) return pChildren[i].gameObject;
		}
		return null;
	}

	protected T FindChild<T>(string strName) where T : Component
	{
		GameObject pObj = FindChild(strName);
		return pObj != null ? pObj.GetComponent<T>() : null;
	}

	public void SetActive(GameObject pObj, bool bActive)
	{
		if (pObj == null) return;
		pObj.SetActive(bActive);
	}

	public void SetActive(Component pCom, bool bActive)
	{
		if (pCom == null) return;
		pCom.gameObject.SetActive(bActive);
	}

	/// <summary>
	/// A disabled button takes no taps and shows its disabled colour.
	/// </summary>
	public void SetEnabled(UIButton pButton, bool bEnabled = true, bool saveButton = false)
	{
		if (pButton == null) return;
		pButton.EnableButton(bEnabled);
		if (saveButton == true) pButton.UpdateColor(bEnabled, true);
	}

	public void SetDisable(UIButton pButton, bool bDisable)
	{
		SetEnabled(pButton, !bDisable);
	}

	/// <summary>
	/// A widget takes the colour; anything else (a button) tints every widget under it.
	/// </summary>
	public void SetColor(Component pCom, Color color)
	{
		if (pCom == null) return;
		UIWidget pWidget = pCom as UIWidget;
		if (pWidget != null)
		{
			pWidget.color = color;
			return;
		}
		UIWidget[] pWidgets = pCom.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < pWidgets.Length; i++) pWidgets[i].color = color;
	}

	public void SetXY(GameObject pObj, float fX, float fY)
	{
		if (pObj == null) return;
		pObj.transform.localPosition = new Vector3(fX, fY, pObj.transform.localPosition.z);
	}

	public void SetXY(Component pCom, float fX, float fY)
	{
		if (pCom == null) return;
		SetXY(pCom.gameObject, fX, fY);
	}

	public void SetZoom(GameObject pObj, float fX, float fY, float fZ)
	{
		if (pObj == null) return;
		pObj.transform.localScale = new Vector3(fX, fY, fZ);
	}

	/// <summary>
	/// Moves pChild under pParent, keeping its local placement.
	/// </summary>
	public void SetParent(GameObject pChild, GameObject pParent)
	{
		if (pChild == null || pParent == null) return;
		Vector3 vPos = pChild.transform.localPosition;
		Vector3 vScale = pChild.transform.localScale;
		pChild.transform.parent = pParent.transform;
		pChild.transform.localPosition = vPos;
		pChild.transform.localScale = vScale;
	}

	/// <summary>
	/// A copy of pSource under pParent, with the same name, place and scale.
	/// </summary>
	public GameObject CopyObject(GameObject pSource, GameObject pParent)
	{
		if (pSource == null) return null;
		GameObject pNew = Object.Instantiate(pSource) as GameObject;
		pNew.name = pSource.name;
		pNew.SetActive(pSource.activeSelf);
		SetParent(pNew, pParent);
		pNew.transform.localPosition = pSource.transform.localPosition;
		pNew.transform.localScale = pSource.transform.localScale;
		return pNew;
	}

	public UIButton CopyButton(UIButton pSource, GameObject pParent)
	{
		if (pSource == null) return null;
		GameObject pNew = CopyObject(pSource.gameObject, pParent);
		UIManager.Instance().SettingUIPannel(pNew);
		return pNew.GetComponent<UIButton>();
	}

	public bool IsParentName(Transform pTrans, string strName)
	{
		for (Transform t = pTrans; t != null; t = t.parent)
		{
			if (t.name == strName) return true;
		}
		return false;
	}

	/// <summary>
	/// Position of pObj summed up its parents to (not including) the one named strParentName.
	/// </summary>
	public Vector3 GetUIPos(GameObject pObj, string strParentName)
	{
		Vector3 vPos = Vector3.zero;
		if (pObj == null) return vPos;

		for (Transform t = pObj.transform; t != null; t = t.parent)
		{
			if (t.name == strParentName) break;
			vPos += t.localPosition;
		}
		return vPos;
	}

	/// <summary>
	/// Position of pObj summed up to its root, root excluded.
	/// </summary>
	public Vector3 GetAbsoluteXY(GameObject pObj)
	{
		Vector3 vPos = Vector3.zero;
		if (pObj == null) return vPos;

		for (Transform t = pObj.transform; t != null && t.parent != null; t = t.parent)
		{
			vPos += t.localPosition;
		}
		return vPos;
	}

	/// <summary>
	/// A world point seen by pCamera, as a position on the 1280 x 720 screen layout (0,0 in the
	/// middle).
	/// </summary>
	public Vector3 D2DPoint(Camera pCamera, Vector3 vWorld)
	{
		if (pCamera == null) return Vector3.zero;
		Vector3 v = pCamera.WorldToScreenPoint(vWorld);
		return new Vector3(v.x / Screen.width * 1280.0f - 640.0f, v.y / Screen.height * 720.0f - 360.0f, 0.0f);
	}

	/// <summary>
	/// The reverse of D2DPoint: a layout position (z the distance from the camera) as a world
	/// point.
	/// </summary>
	public Vector3 D3DPoint(Camera pCamera, Vector3 vPos)
	{
		if (pCamera == null) return Vector3.zero;
		Vector3 v = new Vector3((vPos.x + 640.0f) / 1280.0f * Screen.width, (vPos.y + 360.0f) / 720.0f * Screen.height, vPos.z);
		return pCamera.ScreenToWorldPoint(v);
	}

	public void RefreshUIPanels()
	{
		if (m_pParent == null) return;
		UIPanel[] pPanels = m_pParent.GetComponentsInChildren<UIPanel>(true);
		for (int i = 0; i < pPanels.Length; i++)
		{
			if (pPanels[i].enabled == false) continue;
			pPanels[i].enabled = false;
			pPanels[i].enabled = true;
		}
	}

	/// <summary>
	/// Complete once every texture of the screen has been loaded.
	/// </summary>
	public void TextureRefresh()
	{
		m_TextureLoadState = TextureLoadState.Complete;
		if (m_pParent == null) return;

		UITexture[] pTextures = m_pParent.GetComponentsInChildren<UITexture>(true);
		for (int i = 0; i < pTextures.Length; i++)
		{
			if (pTextures[i].m_pCustomTex != null && pTextures[i].m_pCustomTex.IsLoad() == false && pTextures[i].m_pCustomTex.GetLoadFail() == false)
			{
				m_TextureLoadState = TextureLoadState.Wait;
				return;
			}
		}
	}

	/// <summary>
	/// Plays the hide motion of every fade of the screen; IsHideUI is true once they are done.
	/// </summary>
	public void HideUI()
	{
		m_bHideStart = true;
		if (m_pParent == null) return;
		UIFade[] pFades = m_pParent.GetComponentsInChildren<UIFade>(true);
		for (int i = 0; i < pFades.Length; i++)
		{
			pFades[i].Hide();
		}
	}

	public bool IsHideUI()
	{
		if (m_bHideStart == false) return false;
		if (m_pParent == null) return true;
		UIFade[] pFades = m_pParent.GetComponentsInChildren<UIFade>(true);
		for (int i = 0; i < pFades.Length; i++)
		{
			if (pFades[i].IsCompleted() == false) return false;
		}
		return true;
	}

	// ---- shared view state
	public static void SetView(string strName, bool bView)
	{
		m_ViewDic[strName] = bView;
	}

	public static bool IsSetView(string strName)
	{
		bool bView;
		return m_ViewDic.TryGetValue(strName, out bView) && bView;
	}

	public static string GetIconPath(int iIconID)
	{
		return "unit/icon_" + string.Format("{0:0000}", iIconID);
	}

	/// <summary>
	/// The static SetNewIcon, called on a screen (this.SetNewIcon / pUI.SetNewIcon); callers use
	/// both forms, and an instance receiver only sees this overload.
	/// </summary>
	public void SetNewIcon(GameObject pObj, string strNewName, bool bNew, bool bOnScreen = true)
	{
		UIBase.SetNewIcon(pObj, strNewName, bNew);
	}

	/// <summary>
	/// The child named strNewName of pObj shows while bNew.
	/// </summary>
	public static void SetNewIcon(GameObject pObj, string strNewName, bool bNew)
	{
		if (pObj == null) return;
		bool bFound = false;
		Transform[] pChildren = pObj.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pChildren.Length; i++)
		{
			if (pChildren[i].name == strNewName)
			{
				pChildren[i].gameObject.SetActive(bNew);
				bFound = true;
			}
		}
		if (bFound == false)
		{
			Transform pMark = pObj.transform.Find(strNewName);
			if (pMark != null) pMark.gameObject.SetActive(bNew);
		}
	}

	/// <summary>
	/// The currency icon of a price.
	/// </summary>
	public static void SetPaySprite(UISprite pSprite, int iPayType)
	{
		if (pSprite == null) return;

		if (iPayType == (int)ECurrencyType.eCash || iPayType == (int)ECurrencyType.eCASH_OWN || iPayType == 2005 || iPayType == 2279)
			pSprite.spriteName = "GemIcon";
		else if (iPayType == (int)ECurrencyType.eGold || iPayType == 2004 || iPayType == 2278)
			pSprite.spriteName = "GoldIcon";
		else if (iPayType == 2006)
			pSprite.spriteName = "FriendIcon";
		else if (iPayType == (int)ECurrencyType.eCompass)
			pSprite.spriteName = "ExploreCoinIcon";
		else
			pSprite.spriteName = "PayIcon" + iPayType;
	}

	/// <summary>
	/// Puts the language suffix (as the 2D effects use it) on a sprite name, replacing an earlier
	/// one.
	/// </summary>
	public void SpriteNameLocalLanguage(UISprite pSprite)
	{
		if (pSprite == null || pSprite.spriteName == null) return;

		string strName = pSprite.spriteName;
		string[] aLang = { "_kor", "_eng", "_jpn", "_chi", "_twn", "_tha", "_fra", "_deu" };
		for (int i = 0; i < aLang.Length; i++)
		{
			if (strName.EndsWith(aLang[i])) strName = strName.Substring(0, strName.Length - aLang[i].Length);
		}

		switch (DataManager.Instance().m_eLanguageType)
		{
		case ELanguageType.ELanguageType_Korea: strName += "_kor"; break;
		case ELanguageType.ELanguageType_Japan: strName += "_jpn"; break;
		case ELanguageType.ELanguageType_China: strName += "_chi"; break;
		case ELanguageType.ELanguageType_Taiwan: strName += "_twn"; break;
		case ELanguageType.ELanguageType_Thailand: strName += "_tha"; break;
		case ELanguageType.ELanguageType_France: strName += "_fra"; break;
		case ELanguageType.ELanguageType_Germany: strName += "_deu"; break;
		default: strName += "_eng"; break;
		}
		pSprite.spriteName = strName;
	}

	/// <summary>
	/// The first text goes into pLabel; every further text into a copy of it one line lower. The
	/// copies are added to lstLabels (the caller destroys them).
	/// </summary>
	public void SettingLabelLines(UILabel pLabel, List<UILabel> lstLabels, List<string> lstText)
	{
		if (pLabel == null || lstText == null) return;

		pLabel.text = lstText.Count > 0 ? lstText[0] : string.Empty;

		float fLine = pLabel.lineHeight > 0 ? pLabel.lineHeight : pLabel.transform.localScale.y;
		Vector3 vPos = pLabel.transform.localPosition;
		for (int i = 1; i < lstText.Count; i++)
		{
			vPos.y -= fLine * pLabel.relativeSize.y;
			GameObject pNew = CopyObject(pLabel.gameObject, pLabel.transform.parent.gameObject);
			UILabel pNewLabel = pNew.GetComponent<UILabel>();
			pNewLabel.text = lstText[i];
			pNew.transform.localPosition = vPos;
			if (lstLabels != null) lstLabels.Add(pNewLabel);
			pLabel = pNewLabel;
		}
	}

	// ---- bars
	/// <summary>
	/// Fills pSprite to fPercent (above 1 counts whole levels, see UIProgress); bSmooth moves there
	/// by fSpeed each step.
	/// </summary>
	public void SetProgress(bool bLevelUp, UISprite pSprite, float fPercent, bool bSmooth = true, float fSpeed = 0.02f)
	{
		if (pSprite == null) return;

		UIProgress pProgress = pSprite.gameObject.GetComponent<UIProgress>();
		if (pProgress == null) pProgress = pSprite.gameObject.AddComponent<UIProgress>();
		pProgress.SetPosition(bLevelUp, pSprite, fPercent, bSmooth, fSpeed);
	}

	/// <summary>
	/// A hero's experience bar: from the fill at the earlier level and exp to the fill at the new
	/// ones, a gained level counting 1.
	/// </summary>
	public void SetCharExpProgress(UISprite pSprite, int iBeforeLevel, int iBeforeExp, int iLevel, int iExp, bool bSmooth = false)
	{
		if (pSprite == null) return;

		float fBefore = GetExpPercent(iBeforeLevel, iBeforeExp);
		float fAfter = GetExpPercent(iLevel, iExp) + (iLevel - iBeforeLevel);

		SetProgress(false, pSprite, fBefore, false);
		if (bSmooth == true)
			SetProgress(iLevel > iBeforeLevel, pSprite, fAfter, true, 0.05f);
		else
			SetProgress(false, pSprite, fAfter - (iLevel - iBeforeLevel), false);
	}

	float GetExpPercent(int iLevel, int iExp)
	{
		CharacterExpData pExp = DataManager.Instance().GetCharacterExpData(iLevel);
		if (pExp == null || pExp.iNextExp <= pExp.iBeginExp) return 1.0f;
		return Mathf.Clamp01((float)(iExp - pExp.iBeginExp) / (float)(pExp.iNextExp - pExp.iBeginExp));
	}

	// ---- item and hero icons
	public bool SetIconUI(int iTID, GameObject pUI, int iLevel = 0, int iGrade = 0, int iRare = 0, int iCount = 0, int iCostumeID = 1, Shader pChangeShader = null, float fAlpha = 1.0f, bool bPiece = false, float fRareSize = 16f)
	{
		return SetIconUI(DataManager.Instance().GetItemData(iTID), pUI, iLevel, iGrade, iRare, iCount, iCostumeID, pChangeShader, fAlpha, bPiece, fRareSize);
	}

	public bool SetIconUI(ItemBase pData, GameObject pUI, int iLevel = 0, int iGrade = 0, int iRare = 0, int iCount = 0, int iCostumeID = 1, Shader pChangeShader = null, float fAlpha = 1.0f, bool bPiece = false, float fRareSize = 16f)
	{
		return UIManager.Instance().SetIconUI(pData, pUI, iLevel, iGrade, iRare, iCount, iCostumeID, pChangeShader, fAlpha, bPiece, fRareSize);
	}

	/// <summary>
	/// An item icon that shows the item's tip when held (bTip).
	/// </summary>
	public void SetItemUI(GameObject pObj, int iTID, int iCount, bool bTip)
	{
		SetIconUI(iTID, pObj, 0, 0, 0, iCount, 1);
		if (bTip == true) SetIconTip(iTID, pObj, iCount);
	}

	public void SetHeroIcon(GameObject pObj, int iTID, int iGrade, int iRare, int iLevel)
	{
		if (pObj == null) return;
		CharacterData pData = DataManager.Instance().GetCharacterData(iTID);
		if (pData == null)
		{
			pObj.SetActive(false);
			return;
		}
		// A count of 999 draws the whole hero (frame by grade, stars by rarity).
		UIManager.Instance().SetIconUI(pData, pObj, iLevel, iGrade, iRare, 999);
	}

	/// <summary>
	/// A party slot of eSlotType holding pData (empty when null); a banned hero shows "BanImg".
	/// </summary>
	public void SetUnitSlot(EPlaySlotType eSlotType, GameObject pObj, JCItemCharacter pData, bool bBan)
	{
		if (pObj == null) return;
		if (pData == null)
		{
			SetSlotInfo(pObj, 0, 0, 0, 0, 0, -1, -1);
		}
		else if (eSlotType == EPlaySlotType.EPlaySlotType_Conquest)
		{
			SetSlotInfo(pObj, pData.m_TID, 0, pData.m_Level, pData.m_Grade, pData.m_Rare, pData.m_ConquestHP, pData.m_ConquestSP);
		}
		else
		{
			SetSlotInfo(pObj, pData.m_TID, 0, pData.m_Level, pData.m_Grade, pData.m_Rare, -1, -1);
		}
		SetNewIcon(pObj, "BanImg", pData != null && bBan);
	}

	/// <summary>
	/// A slot of another player's hero; bHP shows its HP and SP bars (percent).
	/// </summary>
	public void SetUnitSlot(GameObject pObj, DB_CHARACTER_DATA pData, int iHP, int iSP, bool bHP)
	{
		if (pObj == null) return;
		SetSlotInfo(pObj, pData.m_TID, 0, pData.m_Level, pData.m_Grade, pData.m_Rare, bHP ? iHP : -1, bHP ? iSP : -1);
	}

	public void SetUnitSlot(GameObject pObj, DB_CHARACTER_DATA pData, JUnitSlot.Value eValue, UnitSlotSetter.eMode eMode)
	{
		if (pObj == null) return;
		SetSlotInfo(pObj, pData.m_TID, 0, pData.m_Level, pData.m_Grade, pData.m_Rare, -1, -1);
	}

	/// <summary>
	/// An enemy slot: monster iTID (0 for none) drawn with display iDisplayID, "BossImg" for a
	/// boss, HP and SP bars when iHP or iSP is set.
	/// </summary>
	public void SetEnemySlot(EPlaySlotType eSlotType, GameObject pObj, int iTID, int iBoss, int iDisplayID, int iRare, int iGrade, int iLevel, int iHP, int iSP)
	{
		if (pObj == null) return;
		SetSlotInfo(pObj, iTID, iDisplayID, iLevel, iGrade, iRare, (iHP > 0 || iSP > 0) ? iHP : -1, (iHP > 0 || iSP > 0) ? iSP : -1);
		SetNewIcon(pObj, "BossImg", iTID != 0 && iBoss != 0);
	}

	/// <summary>
	/// Fills a hero slot by name: portrait "ItemCard", "LevelLabel", stars "RareImg", frame
	/// "BoxSprite", bars "HPSprite"/"SPSprite" (percent, hidden when below 0). iTID 0 empties it.
	/// </summary>
	void SetSlotInfo(GameObject pObj, int iTID, int iDisplayID, int iLevel, int iGrade, int iRare, int iHP, int iSP)
	{
		CharacterData pCharData = iTID != 0 ? DataManager.Instance().GetCharacterData(iTID) : null;

		UITexture[] pTextures = pObj.GetComponentsInChildren<UITexture>(true);
		for (int i = 0; i < pTextures.Length; i++)
		{
			if (pTextures[i].name != "ItemCard") continue;
			UITextureInfo pTexInfo = null;
			if (pCharData != null)
			{
				int iIcon = iDisplayID > 0 ? pCharData.iIconID * 10 + iDisplayID : pCharData.iIconID;
				pTexInfo = UIManager.Instance().GetUITex(GetIconPath(iIcon));
			}
			if (pTexInfo != null)
			{
				pTextures[i].gameObject.SetActive(true);
				pTextures[i].SetCustomTexture(pTexInfo);
			}
			else
			{
				pTextures[i].gameObject.SetActive(false);
			}
		}

		UILabel[] pLabels = pObj.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pLabels.Length; i++)
		{
			if (pLabels[i].name == "LevelLabel")
				pLabels[i].text = pCharData != null ? DataManager.Instance().GetGameText("Word_LV") + iLevel : " ";
		}

		UISprite[] pSprites = pObj.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < pSprites.Length; i++)
		{
			if (pSprites[i].name == "RareImg")
			{
				pSprites[i].gameObject.SetActive(pCharData != null);
				if (pCharData != null)
				{
					pSprites[i].spriteName = "StarSmall" + DataManager.Instance().GetCharRare(iTID, iRare);
					pSprites[i].MakePixelPerfect();
				}
			}
			else if (pSprites[i].name == "BoxSprite")
			{
				if (pCharData != null) pSprites[i].spriteName = "HeroIcon" + iGrade;
			}
			else if (pSprites[i].name == "HPSprite")
			{
				pSprites[i].gameObject.SetActive(pCharData != null && iHP >= 0);
				if (pCharData != null && iHP >= 0) SetProgress(false, pSprites[i], iHP / 100.0f, false);
			}
			else if (pSprites[i].name == "SPSprite")
			{
				pSprites[i].gameObject.SetActive(pCharData != null && iSP >= 0);
				if (pCharData != null && iSP >= 0) SetProgress(false, pSprites[i], iSP / 100.0f, false);
			}
		}
	}

	/// <summary>
	/// Power in the digit sprites (most significant first), each showing its digit plus
	/// strPostfix; unused digits are hidden.
	/// </summary>
	public void SetPowerLabel(UISprite[] pSprites, int iPower, string strPostfix)
	{
		if (pSprites == null || iPower < 0) return;

		string strPower = iPower.ToString();
		if (strPower.Length > pSprites.Length) strPower = strPower.Substring(strPower.Length - pSprites.Length);

		float fX = 0.0f;
		for (int i = 0; i < pSprites.Length; i++)
		{
			if (pSprites[i] == null) continue;
			if (i >= strPower.Length)
			{
				pSprites[i].gameObject.SetActive(false);
				continue;
			}
			pSprites[i].gameObject.SetActive(true);
			pSprites[i].bMakePixelPerfect = true;
			pSprites[i].spriteName = strPower[i] + strPostfix;
			pSprites[i].MakePixelPerfect();
			pSprites[i].transform.localPosition = new Vector3(fX, pSprites[i].transform.localPosition.y, pSprites[i].transform.localPosition.z);
			fX += pSprites[i].transform.localScale.x;
		}
	}

	/// <summary>
	/// Power in the sprites "Number1".."Number6" under pObj.
	/// </summary>
	public void SetPowerLabel(GameObject pObj, int iPower)
	{
		if (pObj == null) return;
		UISprite[] pNumbers = new UISprite[6];
		UISprite[] pSprites = pObj.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < pSprites.Length; i++)
		{
			for (int j = 0; j < pNumbers.Length; j++)
			{
				if (pSprites[i].name == "Number" + (j + 1)) pNumbers[j] = pSprites[i];
			}
		}
		SetPowerLabel(pNumbers, iPower, string.Empty);
	}

	// ---- tips
	/// <summary>
	/// The screen whose tip windows show this screen's tips: the one set by SetTipBaseUI, this
	/// screen when it has its own, otherwise GameUI in battle or ALLBG.
	/// </summary>
	public UIBase GetTipBaseUI()
	{
		if (m_pTipBaseUI != null) return m_pTipBaseUI;
		if (m_pTipNormal != null) return this;
		UIBase pUI = UIManager.Instance().GetUI("GameUI");
		if (pUI == null) pUI = UIManager.Instance().GetUI("ALLBG");
		return pUI != null ? pUI : this;
	}

	public void SetTipBaseUI(UIBase pUI)
	{
		m_pTipBaseUI = pUI;
	}

	public bool IsTip()
	{
		return UITip.IsVisible() || TooTip_SkillInfo.IsVisible();
	}

	/// <summary>
	/// Moves the tip windows of the tip screen under pAnchor.
	/// </summary>
	public void SetTipParentAnchor(GameObject pAnchor)
	{
		UIBase pBase = GetTipBaseUI();
		SetParent(pBase.m_pTipNormal, pAnchor);
		SetParent(pBase.m_pTipLarge, pAnchor);
		SetParent(pBase.m_pButtonTipSkill, pAnchor);
	}

	UITip AddTip(GameObject pObj, int iType, float fx, float fy, float fDelay)
	{
		UITip pTip = pObj.GetComponent<UITip>();
		if (pTip == null) pTip = pObj.AddComponent<UITip>();
		pTip.SetParent(GetTipBaseUI());
		pTip.m_iType = iType;
		pTip.m_pObject = pObj;
		pTip.m_fButtonX = fx;
		pTip.m_fButtonY = fy;
		pTip.m_fButtonWidth = pObj.transform.localScale.x;
		pTip.m_fButtonHeight = pObj.transform.localScale.y;
		pTip.m_fTipDelay = fDelay;
		pTip.m_sTime = string.Empty;
		for (int i = 0; i < pTip.m_sStat.Length; i++) pTip.m_sStat[i] = string.Empty;
		return pTip;
	}

	/// <summary>
	/// A help tip (title and text) on the button named strButtonName of this screen.
	/// </summary>
	public void SetTip(string strButtonName, string strName, string strDesc, float fx = 0.0f, float fy = 0.0f, float fDelay = 0.5f)
	{
		if (m_pParent == null) return;
		Transform[] pChildren = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pChildren.Length; i++)
		{
			if (pChildren[i].name == strButtonName) SetTip(pChildren[i].gameObject, strName, strDesc, fx, fy, fDelay);
		}
	}

	public void SetTip(GameObject pObj, string strName, string strDesc, float fx = 0.0f, float fy = 0.0f, float fDelay = 0.5f)
	{
		if (pObj == null) return;
		UITip pTip = AddTip(pObj, UITip.TYPE_HELP, fx, fy, fDelay);
		pTip.m_sName = strName;
		pTip.m_sDesc = strDesc;
	}

	/// <summary>
	/// An item tip: name, description and the item's stats.
	/// </summary>
	public void SetTip(GameObject pObj, ItemBase pItem, float fx = 0.0f, float fy = 0.0f, float fDelay = 0.5f)
	{
		if (pObj == null || pItem == null) return;
		UITip pTip = AddTip(pObj, UITip.TYPE_ITEM, fx, fy, fDelay);
		pTip.m_sName = pItem.GetItemColorName();
		pTip.m_sDesc = pItem.pItemDescription;
	}

	/// <summary>
	/// A skill tip (level iLevel) in the skill tip window of the tip screen.
	/// </summary>
	public void SetTip(GameObject pObj, SkillData pSkill, int iLevel, bool bLevel, float fx = 0.0f, float fy = 0.0f, float fDelay = 0.5f)
	{
		if (pObj == null) return;
		TooTip_SkillInfo pToolTip = pObj.GetComponent<TooTip_SkillInfo>();
		if (pToolTip == null) pToolTip = pObj.AddComponent<TooTip_SkillInfo>();
		pToolTip.Create(GetTipBaseUI().m_pButtonTipSkill);
		pToolTip.SetTip(pObj, pSkill, iLevel, bLevel, fx, fy, false, fDelay);
	}

	public SkillData GetSkillDataInTip(GameObject pObj)
	{
		if (pObj == null) return null;
		TooTip_SkillInfo[] pTips = pObj.GetComponents<TooTip_SkillInfo>();
		return pTips.Length > 0 ? pTips[0].GetSkillData() : null;
	}

	/// <summary>
	/// The tip of item iTID on pObj (iCount shown after the name when above 0).
	/// </summary>
	public void SetIconTip(int iTID, GameObject pObj, int iCount = 0, float fDelay = 0.5f)
	{
		if (pObj == null) return;
		ItemBase pItem = DataManager.Instance().GetItemData(iTID);
		if (pItem == null) return;
		SetTip(pObj, pItem, 0.0f, 0.0f, fDelay);
		if (iCount > 0)
		{
			UITip pTip = pObj.GetComponent<UITip>();
			pTip.m_sName = pTip.m_sName + " x" + iCount;
		}
	}
}
