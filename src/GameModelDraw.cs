/*
 * Builds and drives one unit's on-screen model. A caller links a ModelInfo and display ID, then
 * CreateModelByScript makes the GameObject, either by copying a cached clone or by loading the
 * biped, parts and weapons through ModelManager or Resources. Position, rotation, scale, active
 * state, shadow and collider are kept in fields, so they can be set before the model exists and
 * are applied when it is built. Animation time is counted here, and Update must be called each
 * frame to advance it, the timed shader change and the afterimages. The part and weapon
 * dictionaries track every instantiated piece until Release drops them with the model.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A unit's model on screen: builds it from its ModelInfo display (biped, parts, weapons, shadow,
/// collider), places, turns and scales it, plays its animations on a clock of its own (clip length,
/// or DEFAULTANILENGTH when a clip is missing, speed, loop, pause, stiff), hands out the animation
/// events of the playing animation, and keeps its shader state (tints, alpha, gray).
/// </summary>
public class GameModelDraw
{
	/// <summary>
	/// Indexed by eAniType value with the "eAni_" prefix removed; GetAniEvent uses these strings as
	/// the event lookup key.
	/// </summary>
	public static string[] PlayAniNames;
	public static string[] PartNames;
	public static string[] AniGroupNames;

	/// <summary>
	/// PlayAnimAction also uses this value, so an animation with no clip still ends after one
	/// second at speed 1.
	/// </summary>
	public static float DEFAULTANILENGTH = 1.0f;		// 클립이 없는 애니메이션의 길이

	public bool m_bInTool;
	public bool m_bChangeShader;

	protected string m_strName = string.Empty;
	protected ModelInfo m_pLinkModelInfo;
	protected int m_iDisplayID = 1;
	protected GameObject m_pOwnerModel;
	protected GameObject m_pShadow;
	/// <summary>
	/// One entry per part type; ChangePart removes the old entry before storing the new one.
	/// </summary>
	protected Dictionary<eModelPartType, PartInfo> m_ModelDic = new Dictionary<eModelPartType, PartInfo>();
	protected Dictionary<eWeaponType, WeaponPartInfo> m_WeaponDic = new Dictionary<eWeaponType, WeaponPartInfo>();
	protected AniEventInfo m_pAniEvent;					// 툴에서 지정한 이벤트

	protected Vector3 m_vPos = Vector3.zero;
	protected Vector3 m_vRot = Vector3.zero;
	protected float m_fScale = 1.0f;
	protected bool m_bActive = true;
	protected bool m_bShadow;
	protected bool m_bShadowEnable = true;
	protected float m_fShadowScale = 1.0f;
	protected float m_fColliderSize;

	// 애니메이션
	protected eAniGroupType m_eAniGroup = eAniGroupType.eAni_GroupBasic;
	/// <summary>
	/// eAni_Max means nothing is playing; RemoveAllAni sets it back, and GetAniEvent returns null
	/// for it.
	/// </summary>
	protected eAniType m_eAniType = eAniType.eAni_Max;
	protected bool m_bPlay;
	protected bool m_bLoop;
	protected bool m_bPause;
	/// <summary>
	/// Seconds into the current animation, advanced by Update at m_fAniSpeed; it is not clamped for
	/// non-looping animations.
	/// </summary>
	protected float m_fAniTime;
	/// <summary>
	/// The value before the last Update, so the pair gives the time span that frame covered; it is
	/// reset to 0 on a loop wrap.
	/// </summary>
	protected float m_fBeforeTime;
	protected float m_fAniLength = 1.0f;
	protected float m_fAniSpeed = 1.0f;
	/// <summary>
	/// While above zero, Update counts this down instead of advancing the animation clock.
	/// </summary>
	protected float m_fStiffTime;

	// 셰이더
	protected string m_strShader = string.Empty;
	/// <summary>
	/// Countdown for a timed shader change; when it reaches zero, Update calls RemoveChangeShader.
	/// </summary>
	protected float m_fShaderTime;
	protected float m_fAlpha = 1.0f;
	protected bool m_bGray;
	protected Color m_RGBColor = Color.white;
	/// <summary>
	/// 0 gives white and 1 gives the full m_RGBColor; see LerpColor.
	/// </summary>
	protected float m_fRGBBias;

	/// <summary>
	/// An afterimage copy of the model, with two countdowns in seconds: one to show it and one to
	/// destroy it.
	/// </summary>
	protected class Bunshin
	{
		public GameObject pObj;
		public float fStartTime;
		public float fEndTime;
	}
	protected List<Bunshin> m_Bunshins = new List<Bunshin>();
	/// <summary>
	/// Created on the first PlayTrail and then reused; Release only forgets it, because it is
	/// destroyed along with the model.
	/// </summary>
	protected GameObject m_pTrail;

	static GameModelDraw()
	{
		// Fills the name tables before any instance or static member is used.
		SetAniNames();
	}

	// 열거형 이름에서 접두어를 뗀 이름표
	protected static string[] MakeNames(System.Type pType, int iCount, string strPrefix)
	{
		string[] strNames = new string[iCount];
		for (int i = 0; i < iCount; i++)
		{
			// Values 0 to iCount - 1 are assumed; a number with no enum member gives an empty
			// string rather than null, and the prefix match ignores case.
			string strName = System.Enum.GetName(pType, i);
			if (strName == null)
				strName = string.Empty;
			else if (strName.StartsWith(strPrefix, System.StringComparison.OrdinalIgnoreCase))
				strName = strName.Substring(strPrefix.Length);
			strNames[i] = strName;
		}
		return strNames;
	}

	public static void SetAniNames()
	{
		// Each table has one entry per value below the _Max member; with the "eAni_Group" prefix,
		// eAni_GroupBasic becomes "Basic".
		PlayAniNames = MakeNames(typeof(eAniType), (int)eAniType.eAni_Max, "eAni_");
		PartNames = MakeNames(typeof(eModelPartType), (int)eModelPartType.eModelPart_Max, "eModelPart");
		AniGroupNames = MakeNames(typeof(eAniGroupType), (int)eAniGroupType.eAniGroup_Max, "eAni_Group");
	}

	// pChild를 pRef에 붙임
	public static void AttachTransform(Transform pRef, Transform pChild, Vector3 vOffset)
	{
		if (pRef == null || pChild == null)
			return;

		// The parent is set first, so the offset and zero rotation that follow are relative to
		// pRef; scale is left alone.
		pChild.parent = pRef;
		pChild.localPosition = vOffset;
		pChild.localEulerAngles = Vector3.zero;
	}

	//=================================================================================
	// 생성
	//=================================================================================
	public void Create(string strFileName)
	{
		// Only stores the name used in object names; SetLinkModelInfo falls back to the info's
		// file only when this was not called.
		m_strName = strFileName;
	}

	public void SetLinkModelInfo(ModelInfo pInfo)
	{
		m_pLinkModelInfo = pInfo;
		if (pInfo != null && string.IsNullOrEmpty(m_strName))
			m_strName = pInfo.m_pStrFile;
	}

	public ModelInfo GetLinkModelInfo()
	{
		return m_pLinkModelInfo;
	}

	public void SetLinkModelDisplayID(int iDisplayID)
	{
		m_iDisplayID = iDisplayID;
	}

	protected ModelDisplayInfo GetDisplayInfo()
	{
		return (m_pLinkModelInfo != null) ? m_pLinkModelInfo.GetModelDisplayInfo(m_iDisplayID) : null;
	}

	protected ModelLoadData GetLoadData(string strFile, string strFolder, eLoadType eType, int iRefCount)
	{
		// Returns null without linked info, a ModelManager or a file name, and LoadObj then falls
		// back to Resources.
		if (m_pLinkModelInfo == null || ModelManager.Instance() == null || string.IsNullOrEmpty(strFile))
			return null;

		return ModelManager.Instance().GetModelData(strFile, strFolder, eType, true, m_pLinkModelInfo, iRefCount);
	}

	protected GameObject LoadObj(string strFile, string strFolder, eLoadType eType)
	{
		ModelLoadData pData = GetLoadData(strFile, strFolder, eType, m_iDisplayID + 2);
		if (pData != null)
			return pData.GetLinkObj();

		if (string.IsNullOrEmpty(strFile))
			return null;

		// Fallback path: the folder and file joined as one Resources path; a missing asset or one
		// that is not a GameObject gives null.
		return Resources.Load(strFolder + strFile) as GameObject;
	}

	/// <summary>
	/// Builds the model of the linked display: a copy of its clone when one was made, otherwise the
	/// biped with its parts and weapons. Without model data the model is an empty object, so the unit
	/// still has a place on the field.
	/// </summary>
	public void CreateModelByScript()
	{
		// Calling this again does nothing until Release clears the model.
		if (m_pOwnerModel != null)
			return;

		// Clone path: the cached copy is instantiated, and each part and weapon entry is pointed
		// at the child of the same name inside the new copy, because the clone's own entries refer
		// to the template. When no child matches, the entry stays with m_bLoadModel false.
		ModelCloneData pClone = (m_pLinkModelInfo != null) ? m_pLinkModelInfo.GetCloneData(m_iDisplayID) : null;
		if (pClone != null && pClone.m_pDraw != null)
		{
			m_pOwnerModel = GameObject.Instantiate(pClone.m_pDraw) as GameObject;
			foreach (PartInfo pInfo in pClone.m_ModelDic.Values)
			{
				PartInfo pPart = new PartInfo();
				pPart.m_ePartType = pInfo.m_ePartType;
				pPart.m_ModelName = pInfo.m_ModelName;
				pPart.m_pLinkData = pInfo.m_pLinkData;
				pPart.m_OriginShader = pInfo.m_OriginShader;
				pPart.m_pLinkModel = FindObj(pInfo.m_ModelName);
				pPart.m_bLoadModel = (pPart.m_pLinkModel != null);
				m_ModelDic[pPart.m_ePartType] = pPart;
			}
			foreach (WeaponPartInfo pInfo in pClone.m_WeaponDic.Values)
			{
				WeaponPartInfo pWeapon = new WeaponPartInfo();
				pWeapon.m_eWeaponType = pInfo.m_eWeaponType;
				pWeapon.m_ModelName = pInfo.m_ModelName;
				pWeapon.m_pLinkData = pInfo.m_pLinkData;
				pWeapon.m_OriginShader = pInfo.m_OriginShader;
				pWeapon.m_fScale = pInfo.m_fScale;
				pWeapon.m_AttachBiped = pInfo.m_AttachBiped;
				pWeapon.m_pLinkModel = FindObj(pInfo.m_ModelName);
				pWeapon.m_bLoadModel = (pWeapon.m_pLinkModel != null);
				m_WeaponDic[pWeapon.m_eWeaponType] = pWeapon;
			}
		}
		else
		{
			// Build path: a missing biped still gives an empty "Model" object, so parts, transform
			// and collider have something to hang on.
			GameObject pBiped = (m_pLinkModelInfo != null) ? m_pLinkModelInfo.GetBasicObj() : null;
			if (pBiped != null)
				m_pOwnerModel = GameObject.Instantiate(pBiped) as GameObject;
			else
				m_pOwnerModel = new GameObject("Model");

			ModelDisplayInfo pDisplay = GetDisplayInfo();
			if (pDisplay != null)
			{
				// GetDisplayInfo only returns non-null when m_pLinkModelInfo is set, so GetFolder
				// below is safe; a null part file means that slot stays empty.
				for (int i = 0; i < (int)eModelPartType.eModelPart_Max; i++)
				{
					string strFile = pDisplay.GetPart((eModelPartType)i);
					if (strFile != null)
						ChangePart((eModelPartType)i, strFile, m_pLinkModelInfo.GetFolder());
				}

				// GetWeaponInfo(true) is taken as the right-hand weapon and false as the left,
				// matching the weapon types passed to AttachWeapon.
				WeaponInfo pWeapon = pDisplay.GetWeaponInfo(true);
				if (pWeapon != null && string.IsNullOrEmpty(pWeapon.strFile) == false)
					AttachWeapon(eWeaponType.eWeaponRightHandWeapon, m_pLinkModelInfo.GetFolder(), pWeapon.strFile, pWeapon.strAttachBone, pWeapon.fScale);
				pWeapon = pDisplay.GetWeaponInfo(false);
				if (pWeapon != null && string.IsNullOrEmpty(pWeapon.strFile) == false)
					AttachWeapon(eWeaponType.eWeaponLeftHandWeapon, m_pLinkModelInfo.GetFolder(), pWeapon.strFile, pWeapon.strAttachBone, pWeapon.fScale);
			}
		}

		// For example, name "knight" with display 2 gives "Model_knight_2".
		m_pOwnerModel.name = "Model_" + m_strName + "_" + m_iDisplayID;
		// Applies a SetActive call made before the model existed.
		m_pOwnerModel.SetActive(m_bActive);
		AddBasicClips();

		// The shadow is only made when EnableShadow(true) was called before creation.
		if (m_bShadow)
		{
			m_pShadow = new GameObject("Shadow");
			m_pShadow.transform.parent = m_pOwnerModel.transform;
			m_pShadow.transform.localPosition = new Vector3(0.0f, 0.01f, 0.0f);
			m_pShadow.transform.localScale = new Vector3(m_fShadowScale, 1.0f, m_fShadowScale);
			m_pShadow.SetActive(m_bShadowEnable);
		}

		// Applies a collider size set before the model existed.
		if (m_fColliderSize > 0.0f)
			SetCollider(m_fColliderSize);

		// Runs last, so position, rotation and scale stored earlier land on the new object.
		ApplyTransform();
	}

	// 기본 모델에 붙은 애니메이션 클립을 옮긴다.
	protected void AddBasicClips()
	{
		// Copies, from the biped prefab's Animation, each clip named in m_AniClipNames that the
		// instance lacks; names already present are skipped, so repeated calls add nothing twice.
		if (m_pLinkModelInfo == null || m_pLinkModelInfo.GetBasicObj() == null)
			return;

		Animation pSrc = m_pLinkModelInfo.GetBasicObj().GetComponent<Animation>();
		if (pSrc == null)
			return;

		Animation pAnim = GetAnimation(true);
		for (int i = 0; i < (int)eAniType.eAni_Max; i++)
		{
			string strClip = m_pLinkModelInfo.m_AniClipNames[i];
			if (string.IsNullOrEmpty(strClip) || pAnim.GetClip(strClip) != null)
				continue;

			AnimationClip pClip = pSrc.GetClip(strClip);
			if (pClip != null)
				pAnim.AddClip(pClip, strClip);
		}
	}

	/// <summary>
	/// With bAdd false it returns null when there is no Animation component, so callers can tell
	/// that no clip can play.
	/// </summary>
	protected Animation GetAnimation(bool bAdd)
	{
		if (m_pOwnerModel == null)
			return null;

		Animation pAnim = m_pOwnerModel.GetComponent<Animation>();
		if (pAnim == null && bAdd)
			pAnim = m_pOwnerModel.AddComponent<Animation>();
		return pAnim;
	}

	protected GameObject FindObj(string strName)
	{
		Transform pTrans = FindTransform(strName);
		return (pTrans != null) ? pTrans.gameObject : null;
	}

	/// <summary>
	/// Stores the current model and part tables in the linked info; later CreateModelByScript calls
	/// for this display copy it instead of loading again.
	/// </summary>
	public void MakeCloneData()
	{
		if (m_pLinkModelInfo == null || m_pOwnerModel == null)
			return;

		m_pLinkModelInfo.MakeCloneData(m_pOwnerModel, m_iDisplayID, m_ModelDic, m_WeaponDic);
	}

	/// <summary>
	/// Parts, weapons, shadow and trail are all parented under the model, so destroying it removes
	/// them; afterwards CreateModelByScript can build again.
	/// </summary>
	public void Release()
	{
		for (int i = 0; i < m_Bunshins.Count; i++)
		{
			if (m_Bunshins[i].pObj != null)
				GameObject.Destroy(m_Bunshins[i].pObj);
		}
		m_Bunshins.Clear();

		if (m_pOwnerModel != null)
			GameObject.Destroy(m_pOwnerModel);

		m_pOwnerModel = null;
		m_pShadow = null;
		m_pTrail = null;
		m_ModelDic.Clear();
		m_WeaponDic.Clear();
	}

	public GameObject GetOwnwerModel()
	{
		return m_pOwnerModel;
	}

	//=================================================================================
	// 파츠, 무기 (툴 포함)
	//=================================================================================
	public void ChangePart(eModelPartType eType, string strFile, string strFolder)
	{
		// Any previous part of this type is destroyed first; a missing model gets an empty root so
		// the part has a parent.
		RemovePart(eType);
		if (m_pOwnerModel == null)
			m_pOwnerModel = new GameObject("Model_" + m_strName);

		PartInfo pPart = new PartInfo();
		pPart.m_ePartType = eType;
		pPart.m_ModelName = strFile;

		GameObject pObj = LoadObj(strFile, strFolder, eLoadType.eLoadModel);
		if (pObj != null)
		{
			pPart.m_pLinkModel = GameObject.Instantiate(pObj) as GameObject;
			pPart.m_pLinkModel.name = strFile;
			AttachTransform(m_pOwnerModel.transform, pPart.m_pLinkModel.transform, Vector3.zero);
			pPart.m_bLoadModel = true;
		}

		// The entry is stored even when loading failed, with a null model and m_bLoadModel false,
		// so the slot still records its file name.
		m_ModelDic[eType] = pPart;
	}

	public void RemovePart(eModelPartType eType)
	{
		PartInfo pPart;
		if (m_ModelDic.TryGetValue(eType, out pPart) == false)
			return;

		if (pPart.m_pLinkModel != null)
			GameObject.Destroy(pPart.m_pLinkModel);
		m_ModelDic.Remove(eType);
	}

	// 기본 메쉬도 다시 읽을 때는 모델째 새로 만든다.
	public void RemoveAllPart(bool bBasicMeshLoad)
	{
		// The keys are copied into a list because RemovePart removes entries from the dictionary
		// while it loops.
		List<eModelPartType> pTypes = new List<eModelPartType>(m_ModelDic.Keys);
		for (int i = 0; i < pTypes.Count; i++)
			RemovePart(pTypes[i]);

		// With bBasicMeshLoad, weapons and the whole model go too, so the next CreateModelByScript
		// starts from scratch.
		if (bBasicMeshLoad)
		{
			List<eWeaponType> pWeapons = new List<eWeaponType>(m_WeaponDic.Keys);
			for (int i = 0; i < pWeapons.Count; i++)
				RemoveWeapon(pWeapons[i]);
			Release();
		}
	}

	public WeaponPartInfo GetWeaponModelPart(eWeaponType eType)
	{
		WeaponPartInfo pWeapon;
		if (m_WeaponDic.TryGetValue(eType, out pWeapon))
			return pWeapon;
		return null;
	}

	public void AttachWeapon(eWeaponType eType, string strFolder, string strFile, string strBone, float fScale)
	{
		// The old weapon is removed even when there is no model, in which case nothing new is
		// attached.
		RemoveWeapon(eType);
		if (m_pOwnerModel == null)
			return;

		WeaponPartInfo pWeapon = new WeaponPartInfo();
		pWeapon.m_eWeaponType = eType;
		pWeapon.m_ModelName = strFile;
		pWeapon.m_AttachBiped = strBone;
		pWeapon.m_fScale = fScale;

		GameObject pObj = LoadObj(strFile, strFolder, eLoadType.eLoadWeapon);
		if (pObj != null)
		{
			pWeapon.m_pLinkModel = GameObject.Instantiate(pObj) as GameObject;
			pWeapon.m_pLinkModel.name = strFile;
			pWeapon.m_bLoadModel = true;
		}

		m_WeaponDic[eType] = pWeapon;
		SetWeaponAttach(pWeapon);
	}

	public void SetWeaponAttach(WeaponPartInfo pWeapon)
	{
		if (pWeapon == null || pWeapon.m_pLinkModel == null || m_pOwnerModel == null)
			return;

		// An empty or unknown bone name attaches the weapon to the model root. Scale is set after
		// attaching because AttachTransform leaves it unchanged.
		Transform pBone = FindTransform(pWeapon.m_AttachBiped);
		pWeapon.m_parentTrans = (pBone != null) ? pBone : m_pOwnerModel.transform;
		AttachTransform(pWeapon.m_parentTrans, pWeapon.m_pLinkModel.transform, Vector3.zero);
		pWeapon.m_pLinkModel.transform.localScale = new Vector3(pWeapon.m_fScale, pWeapon.m_fScale, pWeapon.m_fScale);
	}

	public void RemoveWeapon(eWeaponType eType)
	{
		WeaponPartInfo pWeapon = GetWeaponModelPart(eType);
		if (pWeapon == null)
			return;

		if (pWeapon.m_pLinkModel != null)
			GameObject.Destroy(pWeapon.m_pLinkModel);
		m_WeaponDic.Remove(eType);
	}

	// iWeaponID 0 은 모든 무기, 그 외는 무기 종류 + 1
	public void SetWeaponActive(bool bShow, int iWeaponID)
	{
		foreach (WeaponPartInfo pWeapon in m_WeaponDic.Values)
		{
			// For example, iWeaponID 1 matches only the weapon type whose value is 0.
			if (iWeaponID != 0 && (int)pWeapon.m_eWeaponType != iWeaponID - 1)
				continue;
			if (pWeapon.m_pLinkModel != null)
				pWeapon.m_pLinkModel.SetActive(bShow);
		}
	}

	public string GetModelEffect(string strID)
	{
		ModelDisplayInfo pDisplay = GetDisplayInfo();
		return (pDisplay != null) ? pDisplay.Geteffect(strID) : null;
	}

	//=================================================================================
	// 본
	//=================================================================================
	public Transform FindTransform(string strName)
	{
		if (m_pOwnerModel == null || string.IsNullOrEmpty(strName))
			return null;

		// Includes the root and inactive children, and returns the first name match; it allocates
		// a new array on each call.
		Transform[] pTrans = m_pOwnerModel.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pTrans.Length; i++)
		{
			if (pTrans[i].name == strName)
				return pTrans[i];
		}
		return null;
	}

	public Transform FindAttachBone(BoneType eType)
	{
		if (m_pLinkModelInfo == null)
			return null;

		// Any BoneType other than TopBone or BottomBone gives the middle bone.
		if (eType == BoneType.TopBone)
			return FindTransform(m_pLinkModelInfo.strTopBone);
		if (eType == BoneType.BottomBone)
			return FindTransform(m_pLinkModelInfo.strBottomBone);
		return FindTransform(m_pLinkModelInfo.strMiddleBone);
	}

	//=================================================================================
	// 위치, 회전, 크기
	//=================================================================================
	protected void ApplyTransform()
	{
		if (m_pOwnerModel == null)
			return;

		m_pOwnerModel.transform.localPosition = m_vPos;
		m_pOwnerModel.transform.localEulerAngles = m_vRot;
		m_pOwnerModel.transform.localScale = new Vector3(m_fScale, m_fScale, m_fScale);
	}

	public void SetPosition(float fX, float fY, float fZ)
	{
		m_vPos = new Vector3(fX, fY, fZ);
		if (m_pOwnerModel != null)
			m_pOwnerModel.transform.localPosition = m_vPos;
	}

	public Vector3 GetPosition()
	{
		return m_vPos;
	}

	/// <summary>
	/// Turns about Y only; X and Z become zero.
	/// </summary>
	public void SetRotation(int iRot)
	{
		SetRotation(0.0f, iRot, 0.0f);
	}

	public void SetRotation(float fX, float fY, float fZ)
	{
		m_vRot = new Vector3(fX, fY, fZ);
		if (m_pOwnerModel != null)
			m_pOwnerModel.transform.localEulerAngles = m_vRot;
	}

	/// <summary>
	/// Reports only the Y angle, the one the int overload sets.
	/// </summary>
	public float GetRotation()
	{
		return m_vRot.y;
	}

	public void SetScale(float fScale)
	{
		m_fScale = fScale;
		ApplyTransform();
	}

	// 표시 정보의 크기를 곱한다.
	public void SetScaleAuto(float fScale)
	{
		ModelDisplayInfo pDisplay = GetDisplayInfo();
		// For example, fScale 2 with a display scale of 1.5 sets 3.
		SetScale((pDisplay != null) ? fScale * pDisplay.GetScale() : fScale);
	}

	public float GetScale()
	{
		return m_fScale;
	}

	public void SetActive(bool bActive)
	{
		m_bActive = bActive;
		if (m_pOwnerModel != null)
			m_pOwnerModel.SetActive(bActive);
	}

	public bool GetActive()
	{
		// False without a model, even when m_bActive is true.
		return m_pOwnerModel != null && m_pOwnerModel.activeSelf;
	}

	public void EnableShadow(bool bEnable)
	{
		// Turning the shadow on only takes effect at the next CreateModelByScript; turning it off
		// destroys it now.
		m_bShadow = bEnable;
		if (bEnable == false)
			DestroyShadow();
	}

	public void SetShadowEnable(bool bEnable)
	{
		m_bShadowEnable = bEnable;
		if (m_pShadow != null)
			m_pShadow.SetActive(bEnable);
	}

	public void SetShadowScale(float fScale)
	{
		m_fShadowScale = fScale;
		if (m_pShadow != null)
			m_pShadow.transform.localScale = new Vector3(fScale, 1.0f, fScale);
	}

	public void DestroyShadow()
	{
		if (m_pShadow != null)
			GameObject.Destroy(m_pShadow);
		m_pShadow = null;
	}

	// 충돌 영역 (지름, 1/100 단위)
	public void SetCollider(float fSize)
	{
		m_fColliderSize = fSize;
		if (m_pOwnerModel == null)
			return;

		CapsuleCollider pCollider = m_pOwnerModel.GetComponent<CapsuleCollider>();
		if (pCollider == null)
			pCollider = m_pOwnerModel.AddComponent<CapsuleCollider>();
		// Size 100 gives radius 0.5, a diameter of 1 unit; height 2 centred at y = 1 makes the
		// capsule span y = 0 to 2. An existing collider is reused.
		pCollider.radius = fSize * 0.005f;
		pCollider.height = 2.0f;
		pCollider.center = new Vector3(0.0f, 1.0f, 0.0f);
	}

	//=================================================================================
	// 애니메이션
	//=================================================================================
	public void ChangeAniGroup(eAniGroupType eGroup)
	{
		m_eAniGroup = eGroup;
	}

	public string GetAniName(eAniType eType)
	{
		if (m_pLinkModelInfo == null || eType < 0 || eType >= eAniType.eAni_Max)
			return string.Empty;

		// The current group's clip name comes first and the default table entry second; the result
		// is never null.
		string strName = m_pLinkModelInfo.GetAni(m_eAniGroup, eType);
		if (string.IsNullOrEmpty(strName))
			strName = m_pLinkModelInfo.m_AniClipNames[(int)eType];
		return (strName == null) ? string.Empty : strName;
	}

	public bool IsAniPossible(eAniType eType)
	{
		return string.IsNullOrEmpty(GetAniName(eType)) == false;
	}

	protected AnimationClip GetClip(eAniType eType)
	{
		Animation pAnim = GetAnimation(false);
		string strName = GetAniName(eType);
		if (pAnim == null || string.IsNullOrEmpty(strName))
			return null;
		return pAnim.GetClip(strName);
	}

	public float GetAniTimelength(eAniType eType)
	{
		AnimationClip pClip = GetClip(eType);
		// This is the length at speed 1.
		return (pClip != null) ? pClip.length : DEFAULTANILENGTH;
	}

	/// <summary>
	/// Starts an animation from its first frame. bLoop keeps it playing until another one starts;
	/// otherwise it ends after its length. The blend arguments only matter to a real animator.
	/// </summary>
	public bool PlayAnimAction(eAniType eType, bool bCrossFade, bool bLoop = false, float fFadeTime = 0.0f)
	{
		// Returns true even when no clip exists; then only the internal clock runs, over
		// DEFAULTANILENGTH.
		if (m_pOwnerModel == null || eType < 0 || eType >= eAniType.eAni_Max)
			return false;

		m_eAniType = eType;
		m_bLoop = bLoop;
		m_bPlay = true;
		m_bPause = false;
		m_fAniTime = 0.0f;
		m_fBeforeTime = 0.0f;
		// Speed goes back to 1 here, so SetAnimFrameByTime must be called after this to take
		// effect.
		m_fAniSpeed = 1.0f;
		m_fStiffTime = 0.0f;
		m_fAniLength = GetAniTimelength(eType);

		AnimationClip pClip = GetClip(eType);
		if (pClip != null)
		{
			Animation pAnim = GetAnimation(false);
			pAnim.wrapMode = bLoop ? WrapMode.Loop : WrapMode.Once;
			pAnim.Play(pClip.name);
		}
		return true;
	}

	public eAniType GetAnimType()
	{
		return m_eAniType;
	}

	public bool IsPlayAnimation()
	{
		if (m_bPlay == false)
			return false;
		// A looping animation reports playing until another starts or RemoveAllAni; a non-looping
		// one stops once time reaches its length.
		return m_bLoop || m_fAniTime < m_fAniLength;
	}

	public void Update()
	{
		float fDelta = Time.deltaTime;
		// Saved before advancing, so GetBeforeFrame gives the start of this frame's span.
		m_fBeforeTime = m_fAniTime;

		if (m_fStiffTime > 0.0f)
			m_fStiffTime -= fDelta;
		else if (m_bPlay && m_bPause == false)
		{
			m_fAniTime += fDelta * m_fAniSpeed;
			// For example, length 1.0, time 0.98 and a step of 0.05 gives 1.03, which wraps to
			// 0.03 with the previous time set to 0.
			if (m_bLoop && m_fAniLength > 0.0f && m_fAniTime >= m_fAniLength)
			{
				m_fAniTime -= m_fAniLength;
				m_fBeforeTime = 0.0f;
			}
		}

		// With fTime 0 and no shader info, m_fShaderTime stays 0, so the change lasts until
		// RemoveChangeShader is called.
		if (m_bChangeShader && m_fShaderTime > 0.0f)
		{
			m_fShaderTime -= fDelta;
			if (m_fShaderTime <= 0.0f)
				RemoveChangeShader();
		}

		for (int i = 0; i < m_Bunshins.Count; i++)
		{
			Bunshin pBunshin = m_Bunshins[i];
			pBunshin.fStartTime -= fDelta;
			pBunshin.fEndTime -= fDelta;
			if (pBunshin.pObj != null && pBunshin.fStartTime <= 0.0f && pBunshin.pObj.activeSelf == false)
				pBunshin.pObj.SetActive(true);
			if (pBunshin.fEndTime <= 0.0f)
			{
				if (pBunshin.pObj != null)
					GameObject.Destroy(pBunshin.pObj);
				// i is stepped back after RemoveAt so the element that moved into this index is
				// not skipped.
				m_Bunshins.RemoveAt(i);
				i--;
			}
		}
	}

	public float GetAnimFrame()
	{
		return m_fAniTime;
	}

	public float GetBeforeFrame()
	{
		return m_fBeforeTime;
	}

	public float GetAnimLength()
	{
		return m_fAniLength;
	}

	// 지금 속도로 끝까지 걸리는 시간
	public float GetNowAnimLength()
	{
		// For example, length 2 at speed 4 takes 0.5 seconds; a speed of zero or less returns the
		// length unchanged.
		return (m_fAniSpeed > 0.0f) ? m_fAniLength / m_fAniSpeed : m_fAniLength;
	}

	public float GetAniFramePercent()
	{
		// Clamped to 1, because a non-looping animation's time keeps growing past its length.
		return (m_fAniLength > 0.0f) ? Mathf.Min(1.0f, m_fAniTime / m_fAniLength) : 0.0f;
	}

	public void SetAnimByPercent(float fPercent)
	{
		m_fAniTime = m_fAniLength * Mathf.Clamp01(fPercent);
		// The previous time is set equal too, so the jump does not form an event span.
		m_fBeforeTime = m_fAniTime;
	}

	// 애니메이션이 fTime 초 동안 재생되게 속도를 맞춘다.
	public void SetAnimFrameByTime(float fTime)
	{
		if (fTime > 0.0f)
			m_fAniSpeed = m_fAniLength / fTime;
	}

	public void SetOriginTime()
	{
		m_fAniSpeed = 1.0f;
	}

	public void PauseAnim()
	{
		m_bPause = true;
	}

	public void RePlayAnim()
	{
		m_bPause = false;
	}

	// 타격 경직
	public void PlayStiff(float fTime)
	{
		m_fStiffTime = fTime;
	}

	public void RemoveAllAni()
	{
		m_bPlay = false;
		m_eAniType = eAniType.eAni_Max;
	}

	public void ChangeAnim(eAniType eType, string strFile, string strFolder)
	{
		// Without linked info GetLoadData returns null, so the return below also guards the write
		// to m_pLinkModelInfo.
		ModelLoadData pData = GetLoadData(strFile.ToLower(), strFolder, eLoadType.eLoadAni, 0);
		AnimationClip pClip = (pData != null) ? pData.GetLinkAnimClip() : null;
		Animation pAnim = GetAnimation(true);
		if (pClip == null || pAnim == null)
			return;

		if (pAnim.GetClip(pClip.name) == null)
			pAnim.AddClip(pClip, pClip.name);
		// Writes into the linked ModelInfo's table, which every model linked to that info reads
		// through GetAniName.
		m_pLinkModelInfo.m_AniClipNames[(int)eType] = pClip.name;
	}

	public void RemoveAnim(eAniType eType)
	{
		if (m_pLinkModelInfo != null && eType >= 0 && eType < eAniType.eAni_Max)
			m_pLinkModelInfo.m_AniClipNames[(int)eType] = string.Empty;
		// Stops playback when the removed animation is the current one.
		if (m_eAniType == eType)
			RemoveAllAni();
	}

	public void SetAniEvent(AniEventInfo pInfo)
	{
		m_pAniEvent = pInfo;
	}

	// 재생중 애니메이션의 이벤트 (없으면 빈 이벤트)
	public AniEventInfo GetAniEvent()
	{
		// In the tool, the tool-set event is returned even when it is null; elsewhere a set event
		// overrides the lookup.
		if (m_pAniEvent != null || m_bInTool)
			return m_pAniEvent;

		if (m_eAniType < 0 || m_eAniType >= eAniType.eAni_Max)
			return null;

		// Events are found by linked model info and the prefix-free animation name.
		return AniEventManager.Instance().GetEvent(m_pLinkModelInfo, PlayAniNames[(int)m_eAniType]);
	}

	//=================================================================================
	// 연출
	//=================================================================================
	// 잔상 : fStart 초 뒤에 나타나 fEnd 초 뒤에 사라지는 복사본
	public void AddBunshin(float fRatio, float fStartDistance, float fStartTime, float fEndTime)
	{
		if (m_pOwnerModel == null)
			return;

		Bunshin pBunshin = new Bunshin();
		// The copy includes everything under the model at this moment: parts, weapons and shadow.
		pBunshin.pObj = GameObject.Instantiate(m_pOwnerModel) as GameObject;
		pBunshin.pObj.transform.localPosition = m_pOwnerModel.transform.localPosition + m_pOwnerModel.transform.forward * fStartDistance;
		pBunshin.pObj.SetActive(false);
		pBunshin.fStartTime = fStartTime;
		// Lifetime is the larger of fEndTime and fRatio after the start delay; for example, start
		// 0.1, end 0.3 and ratio 0.2 show it after 0.1 seconds and destroy it after 0.4.
		pBunshin.fEndTime = fStartTime + Mathf.Max(fEndTime, fRatio);
		m_Bunshins.Add(pBunshin);
	}

	// 무기 궤적 켜기(1) 끄기(0)
	public void PlayTrail(int iOn, TrailElement pTrail)
	{
		// Turning off only hides the trail object and keeps it for reuse.
		if (iOn == 0 || pTrail == null)
		{
			if (m_pTrail != null)
				m_pTrail.SetActive(false);
			return;
		}

		if (m_pOwnerModel == null)
			return;

		if (m_pTrail == null)
		{
			m_pTrail = new GameObject("Trail");
			WeaponPartInfo pWeapon = GetWeaponModelPart(eWeaponType.eWeaponRightHandWeapon);
			// The parent is chosen once, at first creation: the right-hand weapon if loaded, else
			// the model root.
			Transform pParent = (pWeapon != null && pWeapon.m_pLinkModel != null) ? pWeapon.m_pLinkModel.transform : m_pOwnerModel.transform;
			AttachTransform(pParent, m_pTrail.transform, Vector3.zero);
		}
		m_pTrail.name = "Trail_" + pTrail.strID;
		m_pTrail.SetActive(true);
	}

	//=================================================================================
	// 셰이더
	//=================================================================================
	// 모델 재질 색
	protected void SetColor(Color pColor)
	{
		if (m_pOwnerModel == null)
			return;
		// Tints every renderer, including inactive ones, through the shader's "_Color" property;
		// Renderer.material gives each renderer its own material instance.
		foreach (Renderer pRenderer in m_pOwnerModel.GetComponentsInChildren<Renderer>(true))
			pRenderer.material.SetColor("_Color", pColor);
	}

	public bool ChangeObjTexture(string strObjName, Texture2D pTex)
	{
		Transform pTrans = FindTransform(strObjName);
		if (pTrans == null || pTex == null)
			return false;

		Renderer pRenderer = pTrans.GetComponent<Renderer>();
		if (pRenderer == null || pRenderer.material == null)
			return false;

		pRenderer.material.mainTexture = pTex;
		return true;
	}

	public void ChangeOriginShader()
	{
		m_bGray = false;
		m_strShader = string.Empty;
		SetColor(new Color(1.0f, 1.0f, 1.0f, m_fAlpha));
	}

	public void ChangeGrayScaleShader()
	{
		m_bGray = true;
		// Gray is a 0.5 tint that keeps the current alpha; SetAlphaBlendAlpha reads m_bGray to
		// keep it.
		SetColor(new Color(0.5f, 0.5f, 0.5f, m_fAlpha));
	}

	public void ChangeAlphaBlendShader()
	{
		SetColor(new Color(1.0f, 1.0f, 1.0f, m_fAlpha));
	}

	public void SetAlphaBlendAlpha(bool bDead, float fAlpha)
	{
		m_fAlpha = fAlpha;
		float fColor = m_bGray ? 0.5f : 1.0f;
		SetColor(new Color(fColor, fColor, fColor, fAlpha));
	}

	protected Color LerpColor(Color pColor, float fBias)
	{
		// Moves each channel from white toward the colour by fBias; for example, (1, 0, 0) with
		// bias 0.5 gives (1, 0.5, 0.5), and bias 0 gives white.
		return new Color(1.0f + (pColor.r - 1.0f) * fBias, 1.0f + (pColor.g - 1.0f) * fBias, 1.0f + (pColor.b - 1.0f) * fBias, m_fAlpha);
	}

	public void ChangeRGBToShader(float fR, float fG, float fB)
	{
		m_RGBColor = new Color(fR, fG, fB, m_fAlpha);
		SetColor(LerpColor(m_RGBColor, m_fRGBBias));
	}

	public void SetRGBToShaderBiasParam(float fBias)
	{
		m_fRGBBias = fBias;
		SetColor(LerpColor(m_RGBColor, m_fRGBBias));
	}

	// 셰이더 정보(색, 시간)로 잠시 바꾼다.
	public void SetChangeShader(string strShader, float fTime, string strParam)
	{
		ChangeShaderInfo pInfo = (ModelManager.Instance() != null) ? ModelManager.Instance().GetChangeShaderInfo(strShader) : null;
		m_strShader = strShader;
		m_bChangeShader = true;
		// A positive fTime wins, then the shader info's change time, else 0.
		m_fShaderTime = (fTime > 0.0f) ? fTime : ((pInfo != null) ? pInfo.fChangetime : 0.0f);
		if (pInfo != null)
			SetColor(pInfo.ChangeColor);
	}

	public void SetAllChangeShader(string strShader, float fTime)
	{
		SetChangeShader(strShader, fTime, null);
	}

	public void RemoveChangeShader()
	{
		m_bChangeShader = false;
		m_fShaderTime = 0.0f;
		// Only restores when a shader name was set; ChangeOriginShader also clears gray and resets
		// the tint to white.
		if (string.IsNullOrEmpty(m_strShader) == false)
			ChangeOriginShader();
	}
}
