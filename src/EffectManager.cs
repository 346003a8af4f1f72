/*
 * Keeps a registry of effect, trail and projectile-curve definitions keyed by ID, loads effect
 * prefabs on demand, and spawns them as tracked instances. Without asset bundles, each prefab is
 * requested from AssetManager and arrives later in EffectLoadCallback; with bundles, prefabs are
 * loaded at once from a neutral bundle and a language bundle that MakeFirstEffect must have
 * delivered first. PlayEffect returns an EffectElement straight away, and Update instantiates it
 * once its data is loaded. Access flags support a sweep: SetLoadFlagAllDisable, then GetEffectData
 * for each effect still needed, then DeleteEffectNoneUse drops the other prefabs.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using LitJson;
using System.Xml;

class EffectManager : MonoBehaviour
{
	/// <summary>
	/// Counts Awake calls across every instance; only the first instance survives, and the count
	/// never goes back to zero.
	/// </summary>
	static protected int m_iCreateCount = 0;

	/// <summary>
	/// Assigned in Start rather than Awake, so Instance() returns null until the first Start has
	/// run.
	/// </summary>
	static EffectManager m_Instance = null;

	/// <summary>
	/// One entry per effect ID, holding the path, the language flag, the loaded prefab and the
	/// load/access flags that GetEffectData and the sweep methods read.
	/// </summary>
	protected Dictionary<string, EffectData>			m_EffectDataDic = new Dictionary<string, EffectData>();
	protected Dictionary<string, TrailElement>			m_TrailDataDic = new Dictionary<string, TrailElement>();
	protected Dictionary<string, ProjectileBezierCurveElement> m_ProjectileCurveDic = new Dictionary<string, ProjectileBezierCurveElement>();

	/// <summary>
	/// Elements that are waiting to be instantiated and live instances alike; Update walks this
	/// every frame.
	/// </summary>
	protected List<EffectElement>						m_pEffectElementList = new List<EffectElement>();
	/// <summary>
	/// Hit events queued by ArriveSkill; GetEventSkillID takes each one out exactly once.
	/// </summary>
	protected List<SkillHitEventInfo>					m_SkillEvents = new List<SkillHitEventInfo>();

	public static int DMGADDCOUNT = 64;

	protected bool m_bPlayEffect = false;
	protected bool m_bPlayBGM = false;

	protected AssetBundle m_pNoneEffect = null;
	protected AssetBundle m_pLangEffect = null;

	protected string m_pLangeEffectFilename = null;

	public static EffectManager Instance()
	{
		return m_Instance;
	}

	/// <summary>
	/// The first instance persists across scene loads, and any later instance destroys its own
	/// GameObject.
	/// </summary>
	void Awake()
	{
		if(m_iCreateCount == 0)
			DontDestroyOnLoad(this.gameObject);
		else
			Destroy(this.gameObject);

		m_iCreateCount++;
	}
	// Use this for initialization
	void Start () 
	{
		m_Instance = this;
	}

	public void MakeFirstEffect()
	{
		// The value 0 comes back as nValue in EffectLoadCallback and selects the neutral bundle
		// field; MakeLanguageEffect passes 1 for the language bundle.
		AssetManager.Instance().Add("TEffect_NONE", "effect/effect_none", EffectLoadCallback, 0, AssetManager.eLoadType.eAssetOnly, false );
		MakeLanguageEffect();
	}
	public void MakeLanguageEffect()
	{
		string LangCode = string.Empty;
		switch (DataManager.Instance().m_eLanguageType)
		{
		case ELanguageType.ELanguageType_Korea:
			LangCode = "kor";
			break;
		case ELanguageType.ELanguageType_English:
			LangCode = "eng";
			break;
		case ELanguageType.ELanguageType_Japan:
			LangCode = "jpn";
			break;
		case ELanguageType.ELanguageType_Taiwan:
			LangCode = "twn";
			break;
		case ELanguageType.ELanguageType_China:
			LangCode = "chi";
			break;
		case ELanguageType.ELanguageType_Thailand:
			LangCode = "tha";
			break;
		case ELanguageType.ELanguageType_France:
			LangCode = "fra";
			break;
		case ELanguageType.ELanguageType_Germany:
			LangCode = "deu";
			break;
		default:
			LangCode = "eng";
			break;
		}
		// Languages without a case fall back to "eng", so the request becomes, e.g.,
		// "effect/effect_eng".
		AssetManager.Instance().Add("TEffect_LANG", "effect/effect_" + LangCode, EffectLoadCallback, 1, AssetManager.eLoadType.eAssetOnly, false );
	}

	// Update is called once per frame
	void Update () 
	{
		int i = 0;
		// RemoveAt followed by i++ skips the element that shifts into slot i; that element is
		// examined on the next frame instead.
		for(i = 0; i < m_pEffectElementList.Count; i++)
		{
			// A pending element is dropped if it has no data, or instantiated once its data
			// reports loaded. A created element is dropped when its instance is gone, because a
			// destroyed GameObject compares equal to null in Unity.
			if(m_pEffectElementList[i].m_bCreate == false)
			{
				if(m_pEffectElementList[i].m_pLinkData == null)
					m_pEffectElementList.RemoveAt(i);
				else if(m_pEffectElementList[i].m_pLinkData.m_bLoad == true)
					CreateEffect(m_pEffectElementList[i]);
			}
			else
			{
				if(m_pEffectElementList[i].m_pEffectLink == null)
					m_pEffectElementList.RemoveAt(i);
			}
		}
	}

	public EffectData AddEffectData(string pID, string pPath, int iLocal, bool bLoad)
	{
		EffectData pData = null;
		// A duplicate ID returns null and keeps the first registration.
		if(m_EffectDataDic.TryGetValue(pID, out pData) == true)
			return null;

		// Without bundles, the path gets an "effect/" prefix; with bundles, only the asset name
		// after the last '/' is kept. For example, "fx/hit/spark" becomes "spark", and a path with
		// no '/' is kept whole because LastIndexOf returns -1.
		if(DataManager.bLoadAssetBundle == false)
		{
			pPath = "effect/" + pPath;
		}
		else
		{
			int iIdx = pPath.LastIndexOf("/");
			pPath = pPath.Substring(iIdx+1, pPath.Length - (iIdx+1));
		}


		pData = new EffectData();
		pData.m_EffectFileName = pID;
		pData.m_StrFile = pPath.ToLower();
		pData.m_iLocal = iLocal;
		pData.m_pEffectData = null;

		m_EffectDataDic.Add(pID, pData);
		return pData;
	}

	/// <summary>
	/// Returns null for an unknown ID. Otherwise it loads the prefab lazily the first time it is
	/// needed, or re-marks an already loaded entry as accessed for the sweep.
	/// </summary>
	public EffectData GetEffectData(string pID)
	{
		EffectData pData = null;
		if(m_EffectDataDic.TryGetValue(pID, out pData) == false)
			return null;

		if(pData != null && pData.m_pEffectData == null)
		{
			if(pData.m_bAccess == false)
			{
				string pPath = pData.m_StrFile;
				// Entries marked local get the language suffix, so "spark" with Japanese selected
				// becomes "spark_jpn".
				if(pData.m_iLocal == 1)
				{
					switch (DataManager.Instance().m_eLanguageType)
					{
					case ELanguageType.ELanguageType_Korea:	pPath += "_kor";	break;
					case ELanguageType.ELanguageType_English:	pPath += "_eng";	break;
					case ELanguageType.ELanguageType_Japan:	pPath += "_jpn";	break;
					case ELanguageType.ELanguageType_China:	pPath += "_chi";	break;
					case ELanguageType.ELanguageType_Taiwan:	pPath += "_twn";	break;
					case ELanguageType.ELanguageType_Thailand:	pPath += "_tha";	break;
					case ELanguageType.ELanguageType_France:	pPath += "_fra";	break;
					case ELanguageType.ELanguageType_Germany:	pPath += "_deu";	break;
					default:
						Debug.LogError("NotFindLangage, GetEffectData() : " + DataManager.Instance().m_eLanguageType.ToString());
						pPath += "_eng";
						break;
					}
				}

				// This starts an asynchronous load. m_bAccess is set here so the load is not
				// requested again, but m_bLoad only becomes true in EffectLoadCallback.
				if(DataManager.bLoadAssetBundle == false)
				{
					// 언어를 붙혔으면 어쩔 수 없이 언어별로 읽어야 한다.

					AssetManager.Instance().Add(pID, pPath, EffectLoadCallback, 0, AssetManager.eLoadType.eMainAsset, false);
					pData.m_bAccess = true;
				}
				else
				{
					// This is a synchronous bundle lookup and needs m_pNoneEffect or m_pLangEffect
					// to have been delivered already.
					if(pData.m_iLocal == 0)
						pData.m_pEffectData = m_pNoneEffect.LoadAsset(pPath, typeof(GameObject)) as GameObject;
					else
						pData.m_pEffectData = m_pLangEffect.LoadAsset(pPath, typeof(GameObject)) as GameObject;

					// If the lookup fails, it retries with the "_eng" suffix in the language
					// bundle. If that also fails, the access flag stays false, so every later call
					// tries again.
					if(pData.m_pEffectData == null)
					{
						// 한가지 언어로 제작을 시작했는 데, 해당 언어가 없으면 eng로 다시 제작한다.
						pPath = pData.m_StrFile;
						pPath += "_eng";
						pData.m_pEffectData = m_pLangEffect.LoadAsset(pPath, typeof(GameObject)) as GameObject;
					}

					if(pData.m_pEffectData != null)
					{
						pData.m_bLoad = true; 
						pData.m_bAccess = true;

						PreLoadEffectSideData(pData.m_pEffectData);
					}
				}
			}
		}
		else if(pData != null && pData.m_pEffectData != null)
		{
			pData.m_bLoad = true; 
			pData.m_bAccess = true;
		}

		return pData;
	}

	/// <summary>
	/// Without bundles, pID names the EffectData to fill, and IDs not in the dictionary are
	/// ignored. With bundles, nValue chooses which bundle field receives the object.
	/// </summary>
	public void EffectLoadCallback(UnityEngine.Object pObj, string pID, string pFilename, int nValue)
	{
		if(DataManager.bLoadAssetBundle == false)
		{
			EffectData pData;
			if(m_EffectDataDic.TryGetValue(pID, out pData) == true)
			{
				if(pObj != null)
				{ 
					try
					{
						pData.m_pEffectData = pObj as GameObject;
						if(pData.m_pEffectData == null)
							DataManager.LogError("Effect Load Fail(Casting Fail)" + pFilename + " " + pObj.GetType().ToString());

						// Set even when the cast leaves a null prefab; CreateEffect still refuses
						// to instantiate a null prefab.
						pData.m_bLoad = true;

						PreLoadEffectSideData(pData.m_pEffectData);
					}
					catch
					{
						DataManager.LogError("Effect Load Fail(try-catch)" + pFilename);
					}
				} 
				else
				{
					DataManager.LogError("Effect Load Fail" + pFilename);
				}
			}
		}
		else
		{
			if(nValue == 0)
				m_pNoneEffect = pObj as AssetBundle;
			else
			{
				m_pLangEffect = pObj as AssetBundle;
				// Remembered so ReLoadLanguageEffect can unload exactly this bundle.
				m_pLangeEffectFilename = pFilename;
			}
		}
	}

	/// <summary>
	/// Warms up, ahead of time, the sounds and nested effects that the prefab's components
	/// (including those on inactive children) will ask for. A nested GetEffectData can call back
	/// into this method, but a cycle ends because the referring entry already holds its prefab and
	/// hits the already-loaded branch.
	/// </summary>
	public void PreLoadEffectSideData(GameObject pEffect)
	{
		if(pEffect == null)
			return;

		int i = 0;
		// 사운드
		Eff_PlaySound[] pPlaySound = pEffect.GetComponentsInChildren<Eff_PlaySound>(true);
		if(pPlaySound != null)
		{
			for(i = 0; i < pPlaySound.Length; i++)
			{
				SoundManager.Instance().GetSound(pPlaySound[i].m_SoundID);
			}
		}
		// 이펙트
		Eff_MoveTarget[] pMoveTarget = pEffect.GetComponentsInChildren<Eff_MoveTarget>(true);
		if(pMoveTarget != null)
		{
			for(i = 0; i < pMoveTarget.Length; i++)
			{
				if(!string.IsNullOrEmpty(pMoveTarget[i].m_strArriveEffect))
					GetEffectData(pMoveTarget[i].m_strArriveEffect);
			}
		}

		Eff_Chain[] pChain = pEffect.GetComponentsInChildren<Eff_Chain>(true);
		if(pChain != null)
		{
			for(i = 0; i < pChain.Length; i++)
			{
				if(!string.IsNullOrEmpty(pChain[i].m_strElementID))
					GetEffectData(pChain[i].m_strElementID);
			}
		}
	}


	/// <summary>
	/// A duplicate ID returns null. The path gets a "Common/" prefix, and the colour values are
	/// stored as passed (LoadTrailList supplies them in the 0–1 range).
	/// </summary>
	public TrailElement AddTrailData(string pID, string pPath, float fR, float fG, float fB, float fA)
	{
		TrailElement pTrail = null;
		if(m_TrailDataDic.TryGetValue(pID, out pTrail) == true)
			return null;

		pPath = "Common/" + pPath;

		pTrail = new TrailElement();
		pTrail.strID = pID;
		pTrail.strPath = pPath;
		pTrail.fR = fR;
		pTrail.fG = fG;
		pTrail.fB = fB;
		pTrail.fA = fA;

		m_TrailDataDic.Add(pID, pTrail);
		return pTrail;
	}
	public TrailElement GetTrail(string pID)
	{
		TrailElement pTrail = null;
		if(m_TrailDataDic.TryGetValue(pID, out pTrail) == true)
			return pTrail;

		return null;
	}

	/// <summary>
	/// Expects a root whose "Projectile" children carry an ID and hold "Curve" children with X, Y
	/// and Z. A Curve missing any axis is skipped, an unparsable value becomes 0, and a projectile
	/// with no valid Curve is not registered. A repeated ID makes Dictionary.Add throw.
	/// </summary>
	public void LoadProjectileCurve(string txt)
	{
		if(string.IsNullOrEmpty(txt))
			return;
		XmlDocument xmlDoc = new XmlDocument();
		// A null resolver stops the XML loader from fetching external resources such as DTDs.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new StringReader(txt));

		XmlNode rootNode = xmlDoc.DocumentElement;
		ProjectileBezierCurveElement pElement = null;

		int i = 0;
		int j = 0;

		for(i = 0; i < rootNode.ChildNodes.Count; i++)
		{
			if(rootNode.ChildNodes[i].Name == "Projectile"){
				XmlElement element = (XmlElement)rootNode.ChildNodes[i];
				if(element.HasAttribute("ID")){
					string strID = element.GetAttribute("ID");

					pElement = new ProjectileBezierCurveElement();

					for(j = 0; j < rootNode.ChildNodes[i].ChildNodes.Count; j++)
					{
						if(rootNode.ChildNodes[i].ChildNodes[j].Name != "Curve")
							continue;

						element = (XmlElement)rootNode.ChildNodes[i].ChildNodes[j];
						if(!element.HasAttribute("X") || !element.HasAttribute("Y") || !element.HasAttribute("Z"))
							continue;

						string strTemp1 = element.GetAttribute("X");
						string strTemp2 = element.GetAttribute("Y");
						string strTemp3 = element.GetAttribute("Z");

						float fTemp1 = 0.0f;
						float fTemp2 = 0.0f;
						float fTemp3 = 0.0f;

						float.TryParse(strTemp1, out fTemp1);
						float.TryParse(strTemp2, out fTemp2);
						float.TryParse(strTemp3, out fTemp3);
						
						pElement.m_CurveList.Add(new Vector3(fTemp1, fTemp2, fTemp3));
					}

					if(pElement.m_CurveList.Count > 0)
						m_ProjectileCurveDic.Add(strID, pElement);

					pElement = null;
				}
			}
		}

	}

	public ProjectileBezierCurveElement GetProjectileCurve(string strID)
	{
		ProjectileBezierCurveElement pCurve = null;
		if(m_ProjectileCurveDic.TryGetValue(strID, out pCurve) == true)
			return pCurve;

		return null;
	}

	/// <summary>
	/// Destroys only the instance; Update removes the element from the list once its link reads as
	/// null.
	/// </summary>
	public void DestroyEffect(EffectElement pEffect)
	{
		if(pEffect == null)
			return;

		if(pEffect.m_pEffectLink != null)
			DestroyObject(pEffect.m_pEffectLink);
	}

	/// <summary>
	/// Returns null for an unknown ID. Otherwise the element is always tracked: it is created now
	/// if its data is loaded, or by Update later. Only a Y rotation is taken here.
	/// </summary>
	public EffectElement PlayEffect(string pID, Vector3 vPos, float fRot, float fScale = 1.0f)
	{
		EffectData pData = GetEffectData(pID);
		if(pData == null)
			return null;

		EffectElement pElement = new EffectElement();
		pElement.m_pLinkData = pData;
		pElement.m_vPos = vPos;
		pElement.m_fScale = fScale;
		pElement.m_vRot = new Vector3(0.0f, fRot, 0.0f);

		if(pElement.m_pLinkData.m_bLoad == true)
			CreateEffect(pElement);

		m_pEffectElementList.Add(pElement);

		return pElement;
	}
	public void SetEffectInfo(EffectElement pElement, Vector3 vPos, float fRot)
	{
		SetEffectInfo(pElement, vPos, new Vector3(0.0f, fRot, 0.0f));
	}
	/// <summary>
	/// The scale is applied only to a live instance and is not stored, so an element created later
	/// uses its m_fScale instead.
	/// </summary>
	public void SetEffectInfo(EffectElement pElement, Vector3 vPos, Vector3 vRot, Vector3 vScale)
	{
		if(pElement == null)
			return;

		pElement.m_vPos = vPos;
		pElement.m_vRot = vRot;

		if(pElement.m_pEffectLink != null)
		{
			pElement.m_pEffectLink.transform.localPosition = vPos;
			pElement.m_pEffectLink.transform.localEulerAngles = vRot;
			pElement.m_pEffectLink.transform.localScale = vScale;
		}
	}
	/// <summary>
	/// Stores position and rotation so a later CreateEffect applies them, and updates a live
	/// instance immediately; the scale is left untouched.
	/// </summary>
	public void SetEffectInfo(EffectElement pElement, Vector3 vPos, Vector3 vRot)
	{
		if(pElement == null)
			return;

		pElement.m_vPos = vPos;
		pElement.m_vRot = vRot;

		if(pElement.m_pEffectLink != null)
		{
			pElement.m_pEffectLink.transform.localPosition = vPos;
			pElement.m_pEffectLink.transform.localEulerAngles = vRot;
		}
	}

	public void SetEffectAttachTrans(EffectElement pElement, Transform pRef)
	{
		SetEffectAttachTrans(pElement, pRef, Vector3.zero);
	}

	/// <summary>
	/// Stores the attachment on the element so CreateEffect can apply it again after a delayed
	/// instantiation.
	/// </summary>
	public void SetEffectAttachTrans(EffectElement pElement, Transform pRef, Vector3 vOffset)
	{
		if(pElement == null)
			return;

		pElement.m_bLinfEffect = true;
		pElement.m_pRefTransForm = pRef;
		pElement.m_vRefOffset = vOffset;
		if(pElement.m_pEffectLink != null)
			GameModelDraw.AttachTransform(pElement.m_pRefTransForm, pElement.m_pEffectLink.transform, pElement.m_vRefOffset);
	}

	public void CreateEffect(EffectElement pEffectElement)
	{
		if(pEffectElement == null)
			return;

		// Does nothing unless the data is loaded and actually holds a prefab.
		if(pEffectElement.m_pLinkData == null || pEffectElement.m_pLinkData.m_bLoad == false || pEffectElement.m_pLinkData.m_pEffectData == null )
			return;

		EffectData pData = pEffectElement.m_pLinkData;
		float fScale = pEffectElement.m_fScale;
		
		pEffectElement.m_pEffectLink = (GameObject)GameObject.Instantiate(pData.m_pEffectData);
		if(pEffectElement.m_pEffectLink == null)
			return;

		// 회전을 셋팅한다. ( 특별한 게 아니면 m_vRot 값으로 들어가 있다. )
		Vector3 vEulerAngles;
		// An Eff_FixedRotation component on the prefab overrides the requested rotation.
		Eff_FixedRotation pFixedRotation = pEffectElement.m_pEffectLink.GetComponent<Eff_FixedRotation>();
		if(pFixedRotation != null)
			vEulerAngles = pFixedRotation.vEulerAngles;
		else
			vEulerAngles = pEffectElement.m_vRot;

		pEffectElement.m_pEffectLink.AddComponent<WEffect>();
		pEffectElement.m_bCreate = true;

		pEffectElement.m_pEffectLink.transform.localScale = new Vector3(fScale, fScale, fScale);
		pEffectElement.m_pEffectLink.transform.localEulerAngles = vEulerAngles;
		pEffectElement.m_pEffectLink.transform.localPosition = pEffectElement.m_vPos;

		// Partitcle System에 스케일을 적용한다.
		ParticleSystem[] pParticle = pEffectElement.m_pEffectLink.GetComponentsInChildren<ParticleSystem>();
		if(pParticle != null)
		{
			for (int i = 0; i < pParticle.Length; ++i)
			{
				var pSystem = pParticle[i];
				var main = pSystem.main;
				var size = main.startSize.constant;
				main.startSize = size * fScale;
				var speed = main.startSpeed.constant;
				main.startSpeed = speed * fScale;
			}
		}

		// 좌표에 맞춰 Trail을 초기화 해준다.
		TrailRenderer[] pTrail = pEffectElement.m_pEffectLink.GetComponentsInChildren<TrailRenderer>();
		if(pTrail != null && pTrail.Length > 0)
		{			
			for(int i = 0; i < pTrail.Length; ++i)
			{	
				if(pTrail[i] == null)
					continue;
				pTrail[i].Clear();
			}
		}

		// Applied last so the attachment overrides the local position set above.
		if(pEffectElement.m_bLinfEffect && pEffectElement.m_pRefTransForm != null)
		{
			SetEffectAttachTrans(pEffectElement, pEffectElement.m_pRefTransForm, pEffectElement.m_vRefOffset);
		}
	}


	/// <summary>
	/// The delay is capped at 0.5, so 1.2 is stored as 0.5.
	/// </summary>
	public void ArriveSkill(int iEventSkillID, int iMaxCount, float fAfterTime)
	{
		SkillHitEventInfo pSKillEvent = new SkillHitEventInfo();
		pSKillEvent.iEventID = iEventSkillID;
		pSKillEvent.iMaxCount = iMaxCount;
		pSKillEvent.fAfterTime = fAfterTime;
		// 최대 스킬 이벤트 시간 지정...
		if(pSKillEvent.fAfterTime > 0.5f)
			pSKillEvent.fAfterTime = 0.5f;
		m_SkillEvents.Add(pSKillEvent);
	}

	/// <summary>
	/// Removes and returns the earliest queued event with this ID, or returns null when none is
	/// queued.
	/// </summary>
	public SkillHitEventInfo GetEventSkillID(int iEventSkillID)
	{
		int i = 0;
		for(i = 0; i < m_SkillEvents.Count; i++ )
		{
			if(m_SkillEvents[i].iEventID == iEventSkillID)
			{
				SkillHitEventInfo pSKillEvent = m_SkillEvents[i];
				m_SkillEvents.RemoveAt(i);
				return pSKillEvent;
			}
		}
		return null;
	}

	/// <summary>
	/// Reads LitJson tokens and expects ID, PATH and Local, each followed by a string value, to
	/// come in that order within one loop pass. Each pass starts with empty values. For example, ID
	/// "a", PATH "p", Local "1" registers "a" as a local effect; an entry missing ID or PATH is
	/// skipped.
	/// </summary>
	public void LoadEffectList(string txt)
	{
		if(string.IsNullOrEmpty(txt))
			return;

		JsonReader reader = new JsonReader(txt);

		while(reader.Read())
		{
			string strID = string.Empty;
			string strPath = string.Empty;

			int iLocal = 0;

			// 필수정보
			// 1. ID
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "ID")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
					strID = reader.Value.ToString();
				if(!reader.Read())
					break;
			}
			// 2. PATH
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "PATH")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
					strPath = reader.Value.ToString();
				if(!reader.Read())
					break;
			}
			// 3. Local -> 다국어 구분용...
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "Local")
			{
				if(!reader.Read())
					break;
				// No extra Read after Local, because the loop's own Read moves on to the next
				// token.
				if(reader.Token.ToString() == "String")
				{
					if(int.TryParse(reader.Value.ToString(), out iLocal) == false)
						iLocal = 0;
				}
			}
			if(strID != string.Empty && strPath != string.Empty)
			{
				AddEffectData(strID, strPath, iLocal, false);			
			}
		}

		reader.Close();
	}

	/// <summary>
	/// Parsed like LoadEffectList but needs all six of ID, PATH, R, G, B and A, in that order, as
	/// strings. Each colour is divided by 255 and clamped to 0–1, so "128" gives about 0.502 and
	/// "300" gives 1. An unparsable number becomes 0 but still counts as present.
	/// </summary>
	public void LoadTrailList(string txt)
	{
		if(string.IsNullOrEmpty(txt))
			return;

		JsonReader reader = new JsonReader(txt);

		while(reader.Read())
		{
			string strID = string.Empty;
			string strPath = string.Empty;
			string strR = string.Empty;
			string strG = string.Empty;
			string strB = string.Empty;
			string strA = string.Empty;

			float fR = 0.0f;
			float fG = 0.0f;
			float fB = 0.0f;
			float fA = 0.0f;

			// 필수정보
			// 1. ID
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "ID")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
					strID = reader.Value.ToString();
				if(!reader.Read())
					break;
			}
			// 2. PATH
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "PATH")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
					strPath = reader.Value.ToString();
				if(!reader.Read())
					break;
			}

			// R
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "R")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
				{
					strR = reader.Value.ToString();
					float.TryParse(strR, out fR);
					fR = fR / 255.0f;
					if(fR > 1.0f)
						fR = 1.0f;
					else if(fR < 0.0f)
						fR = 0.0f;
				}
				if(!reader.Read())
					break;
			}
			// G
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "G")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
				{
					strG = reader.Value.ToString();
					float.TryParse(strG, out fG);
					fG = fG / 255.0f;
					if(fG > 1.0f)
						fG = 1.0f;
					else if(fG < 0.0f)
						fG = 0.0f;
				}
				if(!reader.Read())
					break;
			}
			// B
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "B")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
				{
					strB = reader.Value.ToString();
					float.TryParse(strB, out fB);
					fB = fB / 255.0f;
					if(fB > 1.0f)
						fB = 1.0f;
					else if(fB < 0.0f)
						fB = 0.0f;
				}
				if(!reader.Read())
					break;
			}
			// A
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "A")
			{
				if(!reader.Read())
					break;
				if(reader.Token.ToString() == "String")
				{
					strA = reader.Value.ToString();
					float.TryParse(strA, out fA);
					fA = fA / 255.0f;
					if(fA > 1.0f)
						fA = 1.0f;
					else if(fA < 0.0f)
						fA = 0.0f;
				}
				if(!reader.Read())
					break;
			}

			if(strID != string.Empty && strPath != string.Empty
				&& strR != string.Empty && strG != string.Empty && strB != string.Empty && strA != string.Empty)
			{
				AddTrailData(strID, strPath, fR, fG, fB, fA);
			}
		}

		reader.Close();
	}

	// 이펙트를 체크하는 리스트를 세팅한다.
	public void SetLoadFlagAllDisable()
	{
		foreach(EffectData pData in m_EffectDataDic.Values)
		{
			if(pData == null)
				continue;

			pData.m_bAccess = false;
		}
	}
	// 로드 안된 이펙트를 삭제 한다.
	public void DeleteEffectNoneUse()
	{
		foreach(EffectData pData in m_EffectDataDic.Values)
		{
			if(pData == null)
				continue;

			// 현재 이펙트가 로드되지 않은 이펙트는 모두 초기화 시킨다.
			if(pData.m_pEffectData != null && pData.m_bAccess == false)
			{
				pData.m_pEffectData = null;
				pData.m_bAccess = false;
				pData.m_bLoad = false;
			}
		}

		int iCount = m_pEffectElementList.Count;
		if(iCount > 0)
			m_pEffectElementList.RemoveRange(0, iCount);
	}

	/// <summary>
	/// Same reset as DeleteEffectNoneUse, but limited to language-specific entries and leaving the
	/// element list alone.
	/// </summary>
	protected void RemoveLocalEffects()
	{
		foreach(EffectData pData in m_EffectDataDic.Values)
		{
			if(pData == null)
				continue;

			// 현재 이펙트가 사용되지 않는 Local 이펙트는 모두 삭제 처리한다.
			if(pData.m_pEffectData != null && pData.m_bAccess == false && pData.m_iLocal == 1 )
			{
				pData.m_pEffectData = null;
				pData.m_bAccess = false;
				pData.m_bLoad = false;
			}
		}
	}

	/// <summary>
	/// Unused local entries are reset. In bundle mode, the old language bundle is then removed by
	/// its stored filename and the current language's bundle is requested; m_pLangEffect changes
	/// only when the callback arrives.
	/// </summary>
	public void ReLoadLanguageEffect()
	{
		RemoveLocalEffects();
		if(DataManager.bLoadAssetBundle == true)
		{
			AssetManager.Instance().RemoveData(m_pLangeEffectFilename);
			MakeLanguageEffect();
		}
	}
}
