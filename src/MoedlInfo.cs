/*
 * Reads one model's settings from an XML node: its folder, base model file, three bone names,
 * named animation groups and numbered display parts. It then asks the ModelManager singleton to
 * load part, weapon and animation assets, and preloads the effects, sounds and skill cameras that
 * animation events name. Load runs first because it sizes the clone array, and in asset-bundle
 * mode the per-slot arrays, from the highest display ID. GenerateBasicModel later builds one
 * hidden default model and attaches the loaded clips to it, with m_bIsAddAnis recording which
 * clips are attached. Clones are copies, one per display ID, that RemoveCloneData releases, and
 * RemoveDefaultModel resets the default model and its flags.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ModelInfo
{
    public bool m_bTryAccess;

    public ModelAssetData m_pCVAsset;
    public ModelAssetData[] m_pAssetObjs;
	public GameObject[] m_pCVAssetObjs;
	public bool[] m_bUnLoads;
	public bool[] m_bAccess;

    protected ModelCloneData[] m_pClones;

    public string m_pStrFile;

    protected string strBasicModel;
    protected string strFolder;

    public string strTopBone;
    public string strMiddleBone;
    public string strBottomBone;

    protected Dictionary<eAniGroupType, AniGroupInfo> AniGroupDic = new Dictionary<eAniGroupType, AniGroupInfo>();
    protected Dictionary<int, ModelDisplayInfo> DisplayInfoDic = new Dictionary<int, ModelDisplayInfo>();

    protected GameObject m_pDefaultModel;
	/// <summary>
	/// Clip name for each eAniType. LoadAniGroup fills it, and when several groups define the same
	/// type the last one read wins. GenerateBasicModel replaces an entry with the loaded clip's own
	/// name.
	/// </summary>
	public string[] m_AniClipNames = new string[(int)eAniType.eAni_Max];
	/// <summary>
	/// Set once a clip has been added to the default model's Animation component. Every prepare and
	/// generate method skips flagged entries, and RemoveDefaultModel clears the flags.
	/// </summary>
	public bool[] m_bIsAddAnis = new bool[(int)eAniType.eAni_Max];
    /// <summary>
    /// Chooses which clips other than Casting and Attack get handled. Such a clip is handled only
    /// when ModelManager.IsBasicAni gives the same value as this flag.
    /// </summary>
    public bool m_bBasicAniLoad = true;
	public int m_iModelUseCount;

    public ModelInfo()
    {
    }

	public void Load(XmlNode NodeElement)
	{
		if (NodeElement == null)
			return;

		// Children are matched by element name, and unknown names are ignored. For Folder, Model
		// and the bone names, a later duplicate overwrites an earlier one.
		for (int i = 0; i < NodeElement.ChildNodes.Count; ++i)
		{
			if (NodeElement.ChildNodes[i].Name == "Folder")
			{
				SetFolder(NodeElement.ChildNodes[i].InnerText);
			}
			if (NodeElement.ChildNodes[i].Name == "Model")
			{
				SetBasicModel(NodeElement.ChildNodes[i].InnerText);
			}
			if (NodeElement.ChildNodes[i].Name == "TopBone")
			{
				strTopBone = NodeElement.ChildNodes[i].InnerText;
			}
			if (NodeElement.ChildNodes[i].Name == "MiddleBone")
			{
				strMiddleBone = NodeElement.ChildNodes[i].InnerText;
			}
			if (NodeElement.ChildNodes[i].Name == "BottomBone")
			{
				strBottomBone = NodeElement.ChildNodes[i].InnerText;
			}
			if (NodeElement.ChildNodes[i].Name == "AniGroup")
			{
				XmlElement AniGroupElement = (XmlElement)NodeElement.ChildNodes[i];

				if (AniGroupElement.HasAttribute("Name"))
				{
					LoadAniGroup(AniGroupElement.GetAttribute("Name"), NodeElement.ChildNodes[i].ChildNodes);
				}
			}
			if (NodeElement.ChildNodes[i].Name == "Part")
			{
				XmlElement PartElement = (XmlElement)NodeElement.ChildNodes[i];

				if (PartElement.HasAttribute("ID"))
				{
					int iDisplayID;
					// A Part with a non-numeric ID is skipped. Because AddModelDisplayInfo returns
					// null for an ID that already exists, only the first Part with a given ID is
					// loaded.
					if (!int.TryParse(PartElement.GetAttribute("ID"), out iDisplayID))
						continue;

					ModelDisplayInfo pDisplayInfo = AddModelDisplayInfo(iDisplayID);
					if (pDisplayInfo == null)
						continue;
					pDisplayInfo.Load(iDisplayID, NodeElement.ChildNodes[i].ChildNodes);
					
					float fScale;
					// Scale is optional and is applied after the part's children are loaded. A
					// missing or unparsable value leaves the display info's scale untouched.
					if(PartElement.HasAttribute("Scale") && float.TryParse(PartElement.GetAttribute("Scale"), out fScale))
					{
						pDisplayInfo.SetScale(fScale);
					}
				}
			}

        }

		// Finds the largest display ID, or 0 if there are none or all are negative. For example,
		// IDs 1, 2 and 5 give 5: the clone array gets length 5 and the slot arrays length 8.
		int iDisplayCount = 0;
		foreach (int iDisplayID in DisplayInfoDic.Keys)
		{
			if (iDisplayID > iDisplayCount)
				iDisplayCount = iDisplayID;
		}

		if(DataManager.bLoadAssetBundle)
		{
			// The extra 3 covers the last argument PrepareLoadData passes, iDisplayID + 2. With a
			// largest ID of 5 that argument reaches 7, the top index of a length-8 array.
			m_bUnLoads = new bool[iDisplayCount + 3];
			m_bAccess = new bool[iDisplayCount + 3];
			m_pAssetObjs = new ModelAssetData[iDisplayCount + 3];
		}
		
		// Clone slots are indexed by display ID minus one, so this array has no extra room.
		m_pClones = new ModelCloneData[iDisplayCount];
    }

    public void MakeCloneData(GameObject pObj, int iDisplayID, Dictionary<eModelPartType, PartInfo> ModelDic, Dictionary<eWeaponType, WeaponPartInfo> WeaponDic)
    {
        if (pObj == null || ModelDic == null || WeaponDic == null || m_pClones == null)
            return;

        // Display IDs start at 1: ID 1 uses slot 0, and ID 0 or anything above the largest ID
        // found by Load is rejected.
        iDisplayID--;

        if (iDisplayID < 0 || iDisplayID >= m_pClones.Length)
            return;

        if (m_pClones[iDisplayID] != null)
            return;

        m_pClones[iDisplayID] = new ModelCloneData();
        m_pClones[iDisplayID].m_pDraw = GameObject.Instantiate(pObj) as GameObject;
		m_pClones[iDisplayID].m_pDraw.SetActive(false);
		m_pClones[iDisplayID].m_pDraw.name = "Clone_" + m_pStrFile +"_"+ (iDisplayID + 1);
		
		foreach (PartInfo pInfo in ModelDic.Values)
		{
			PartInfo newPart = new PartInfo();
			newPart.m_ePartType = pInfo.m_ePartType;
			newPart.m_ModelName = pInfo.m_ModelName;
			newPart.m_pLinkData = pInfo.m_pLinkData;
			newPart.m_OriginShader = pInfo.m_OriginShader;
			m_pClones[iDisplayID].m_ModelDic.Add(newPart.m_ePartType, newPart);
		}
		
		foreach (WeaponPartInfo pInfo in WeaponDic.Values)
		{
			WeaponPartInfo newPart = new WeaponPartInfo();
			
			newPart.m_eWeaponType = pInfo.m_eWeaponType;
			newPart.m_OriginShader = pInfo.m_OriginShader;
			newPart.m_pLinkData = pInfo.m_pLinkData;
			newPart.m_fScale = pInfo.m_fScale;
			newPart.m_AttachBiped = pInfo.m_AttachBiped;
			newPart.m_ModelName = pInfo.m_ModelName;
			m_pClones[iDisplayID].m_WeaponDic.Add(newPart.m_eWeaponType, newPart);
		}
    }

    /// <summary>
    /// Uses the same 1-based mapping as MakeCloneData. It returns null for an out-of-range ID or an
    /// empty slot.
    /// </summary>
    public ModelCloneData GetCloneData(int iDisplayID)
    {
        iDisplayID--;
        if (iDisplayID < 0 || iDisplayID >= m_pClones.Length || m_pClones[iDisplayID] == null)
            return null;

        return m_pClones[iDisplayID];
    }

    /// <summary>
    /// Destroys each clone's drawn object, clears its dictionaries and empties its slot. The array
    /// keeps its length, so MakeCloneData can fill the slots again.
    /// </summary>
    public void RemoveCloneData()
    {
        if (m_pClones == null)
            return;

        for (int i = 0; i < m_pClones.Length; ++i)
        {
            if (m_pClones[i] == null)
                continue;

            if (m_pClones[i].m_pDraw != null)
                GameObject.Destroy(m_pClones[i].m_pDraw);

            m_pClones[i].m_ModelDic.Clear();
            m_pClones[i].m_WeaponDic.Clear();
            m_pClones[i] = null;
        }
    }

    /// <summary>
    /// The group type comes from its name. AddAniGroup returns null for an out-of-range or already
    /// present group, so a repeated group's second block is ignored entirely.
    /// </summary>
    protected void LoadAniGroup(string strAniGroup, XmlNodeList NodeList)
    {
        if (NodeList == null)
            return;

        eAniGroupType eAniGroup = ModelManager.GetAniGroupTypeFromStr(strAniGroup);

        AniGroupInfo ag = AddAniGroup(eAniGroup);
        if (ag == null)
            return;

        for (int i = 0; i < NodeList.Count; ++i)
        {
            if (NodeList[i].Name != "Ani")
                continue;

            XmlElement ListElement = (XmlElement)NodeList[i];

            if (!ListElement.HasAttribute("Name"))
                continue;

            string key = ListElement.GetAttribute("Name");
            eAniType aniType = ModelManager.GetAniTypeFromStr(key);
            // Only Ani children whose Name resolves to a real type are stored. The clip name is
            // the element's inner text, written both into the group and into the shared
            // m_AniClipNames.
            if (aniType != eAniType.eAni_Max)
            {
                ag.SetAni(aniType, ListElement.InnerText);
				m_AniClipNames[(int)aniType] = ListElement.InnerText;
            }
        }
    }

    /// <summary>
    /// Returns an empty string when the group was never added.
    /// </summary>
    public string GetAni(eAniGroupType eGroup, eAniType eType)
    {
        AniGroupInfo ag = GetAniGroup(eGroup);
        if (ag == null)
            return string.Empty;

        return ag.GetAni(eType);
    }

    public AniGroupInfo GetAniGroup(eAniGroupType eGroup)
    {
        if (eGroup < 0 || eGroup >= eAniGroupType.eAniGroup_Max)
            return null;

        AniGroupInfo ag;
        if (!AniGroupDic.TryGetValue(eGroup, out ag))
            return null;

        return ag;
    }

    public AniGroupInfo AddAniGroup(eAniGroupType eGroup)
    {
        if (eGroup < 0 || eGroup >= eAniGroupType.eAniGroup_Max)
            return null;

        // Returns null for a duplicate, which callers such as LoadAniGroup treat as "skip".
        if (GetAniGroup(eGroup) != null)
            return null;

        AniGroupInfo ag = new AniGroupInfo();

        AniGroupDic.Add(eGroup, ag);

        return ag;
    }

    public int GetModelDisplayCount()
    {
        return DisplayInfoDic.Count;
    }

    /// <summary>
    /// Returns the key found at position iCount while enumerating the dictionary, not the iCount-th
    /// smallest ID. It returns -1 when iCount is negative or not less than the entry count.
    /// </summary>
    public int GetModelDisplayID(int iCount)
    {
        int iIdx = 0;
        foreach (int iKey in DisplayInfoDic.Keys)
        {
            if (iIdx == iCount)
            {
                return iKey;
            }
            iIdx++;
        }
        return -1;
    }

    public ModelDisplayInfo GetModelDisplayInfo(int iType)
    {
        ModelDisplayInfo Info;
        if (!DisplayInfoDic.TryGetValue(iType, out Info))
            return null;

        return Info;
    }

    public ModelDisplayInfo AddModelDisplayInfo(int iType)
    {
        ModelDisplayInfo pInfo = GetModelDisplayInfo(iType);

        if (pInfo != null)
            return null;

        pInfo = new ModelDisplayInfo();

        DisplayInfoDic.Add(iType, pInfo);

        return pInfo;
    }

    /// <summary>
    /// Removing an entry does not shrink the clone or slot arrays that Load sized.
    /// </summary>
    public void RemoveModelDisplayInfo(int iType)
    {
        ModelDisplayInfo pInfo;
        if (DisplayInfoDic.TryGetValue(iType, out pInfo))
        {
            DisplayInfoDic.Remove(iType);
        }
    }

    public string GetFolder()
    {
        return strFolder;
    }

    public void SetFolder(string Folder)
    {
        strFolder = Folder;
    }

    public string GetBasicModel()
    {
        return strBasicModel;
    }

    public void SetBasicModel(string BasicModel)
    {
        strBasicModel = BasicModel;
    }

    /// <summary>
    /// Requests each part file named by the display entry, passing iDisplayID + 2 as the last
    /// argument. Only part index 0 falls back: when it has no file, the base model is requested as
    /// a biped with 0 instead.
    /// </summary>
    public void PrepareLoadData(int iDisplayID)
    {
        ModelManager pManager = ModelManager.Instance();

        if (pManager == null)
            return;

        ModelDisplayInfo pDisplayInfo = GetModelDisplayInfo(iDisplayID);

        if (pDisplayInfo == null)
            return;

        ModelLoadData loadData = null;

        for (int i = 0; i < (int)eModelPartType.eModelPart_Max; ++i)
        {
            string strFile = pDisplayInfo.GetPart((eModelPartType)i);
            if (strFile != null)
            {
				pManager.GetModelData(strFile, strFolder, eLoadType.eLoadModel, false, this, iDisplayID+2);
			}
            else if(i == 0)
            {
                loadData = pManager.GetModelData(strBasicModel, strFolder, eLoadType.eLoadBiped, false, this, 0);
            }
        }
		
        // Requests both weapon entries the display info returns, for true and for false, whenever
        // they exist.
        WeaponInfo weapon = pDisplayInfo.GetWeaponInfo(true);
        if (weapon != null)
        {
            pManager.GetModelData(weapon.strFile, strFolder, eLoadType.eLoadWeapon, false, this, iDisplayID + 2);
        }
        weapon = pDisplayInfo.GetWeaponInfo(false);
        if (weapon != null)
        {
            pManager.GetModelData(weapon.strFile, strFolder, eLoadType.eLoadWeapon, false, this, iDisplayID + 2);
        }
    }
	
	/// <summary>
	/// Handles only Casting and Attack, requesting each clip that is named and not yet attached
	/// with 0 as the last argument.
	/// </summary>
	public void PrepareBasicAniLoad()
	{
		ModelManager pManager = ModelManager.Instance();
		int iDisplayID = 0;
		for (int i = 0; i < (int)eAniType.eAni_Max; ++i)
		{
			switch(i)
			{
				case (int)eAniType.eAni_Casting:
				case (int)eAniType.eAni_Attack:
					break;

				default:
					continue;
			}
			
			if(m_bIsAddAnis[i])
				continue;

			if(string.IsNullOrEmpty(m_AniClipNames[i]))
				continue;
			
			ModelManager.Instance().GetModelData(m_AniClipNames[i].ToLower() , strFolder, eLoadType.eLoadAni, false, this, iDisplayID);
		}
	}
	
	/// <summary>
	/// Stores the mode flag, then requests every clip that is named and not yet attached. Casting
	/// and Attack always use base type 0. Any other clip is requested only when IsBasicAni matches
	/// the flag, using 1 in basic mode and 2 otherwise. For example, with the flag false, a clip
	/// whose IsBasicAni is true is skipped, and one whose IsBasicAni is false is requested with 2.
	/// </summary>
	public void PrepareLoadAniData(bool bLoadBasicModel)
	{
		m_bBasicAniLoad = bLoadBasicModel;
		
        int iBaseType = 0;

		ModelManager pManager = ModelManager.Instance();
		
        for (int i = 0; i < (int)eAniType.eAni_Max; ++i)
        {
			switch(i)
			{
				case (int)eAniType.eAni_Casting:
				case (int)eAniType.eAni_Attack:
					iBaseType = 0;
					break;
				
				default:
					if (m_bBasicAniLoad != pManager.IsBasicAni(i))
						continue;
					
					if (m_bBasicAniLoad)
					{
						iBaseType = 1;
					}
					else
					{
						iBaseType = 2;
					}							
					break;
			}
			
			if(m_bIsAddAnis[i])
				continue;

			if(string.IsNullOrEmpty(m_AniClipNames[i]))
				continue;
			
			ModelManager.Instance().GetModelData(m_AniClipNames[i].ToLower() , strFolder, eLoadType.eLoadAni, false, this, iBaseType);
		}			
	}

	/// <summary>
	/// Walks the same clip set as PrepareLoadAniData, looking up each clip's events by its entry in
	/// GameModelDraw.PlayAniNames, and preloads what the events refer to.
	/// </summary>
	public void PrepareDataDefAni(int iDisplayID)
	{
		ModelDisplayInfo pDisplayInfo = GetModelDisplayInfo(iDisplayID);

		if (pDisplayInfo == null)
			return;

		ModelManager pModelManager = ModelManager.Instance();
		SoundManager pSoundManager = SoundManager.Instance();
		EffectManager pEffectManager = EffectManager.Instance();

		for (int i = 0; i < (int)eAniType.eAni_Max; ++i)
		{
		
			switch(i)
			{
				case (int)eAniType.eAni_Casting:
				case (int)eAniType.eAni_Attack:
					break;
				
				default:
					if (m_bBasicAniLoad != pModelManager.IsBasicAni(i))
						continue;
					break;
			}
			
			AniEventInfo eventinfo = AniEventManager.Instance().GetEvent(this, GameModelDraw.PlayAniNames[i]);

			if (eventinfo == null)
				continue;

			for (int eventcount = 0; eventcount < eventinfo.GetEventCount(); ++eventcount)
			{
				EventParam pEventParam = eventinfo.GetEventAni(eventcount);

				if (pEventParam == null)
					continue;

				if (pEventParam.m_eEventType == eAniEventType.eEvent_Effect)
				{
					if (pDisplayInfo == null)
					{
						pEffectManager.GetEffectData(pEventParam.m_StrParam);
						continue;
					}
					
					// The display entry may map an effect name to a replacement. When it has none,
					// the event's own string is loaded.
					string tempEffect = pDisplayInfo.Geteffect(pEventParam.m_StrParam);

					if (string.IsNullOrEmpty(tempEffect))
						tempEffect = pEventParam.m_StrParam;

						pEffectManager.GetEffectData(tempEffect);
				}
				else if (pEventParam.m_eEventType == eAniEventType.eEvent_Sound)
				{
					SoundManager SM = SoundManager.Instance();
					SM.GetSound(pEventParam.m_StrParam);
				}
				else if (pEventParam.m_eEventType == eAniEventType.eEvent_SummonSkillBack)
				{
					if( false == string.IsNullOrEmpty(pEventParam.m_StrParam) )
					{
						// The skill camera is requested twice, once with false and once with true.
						ModelManager.Instance().GetSkillCameraLoad(pEventParam.m_StrParam, false);
						ModelManager.Instance().GetSkillCameraLoad(pEventParam.m_StrParam, true);
					}
				}
			}
		}
	}
    public GameObject GetBasicObj()
    {
        return m_pDefaultModel;
    }

    /// <summary>
    /// Creates the default model only once: placed at Vector3.one with no rotation, kept across
    /// scene loads, and given an Animation component if it lacks one. Casting and Attack are always
    /// processed. Other clips are processed only when their base type, chosen as in
    /// PrepareLoadAniData, equals iValue.
    /// </summary>
    public void GenerateBasicModel(GameObject pBiped, int iValue)
    {
        if (pBiped == null)
            return;

        if (m_pDefaultModel == null)
        {
			m_pDefaultModel = GameObject.Instantiate(pBiped , Vector3.one, Quaternion.Euler(Vector3.zero)) as GameObject;
			m_pDefaultModel.name = "Def_" + GetFolder();
			
			GameObject.DontDestroyOnLoad(m_pDefaultModel);
			
			if(m_pDefaultModel.GetComponent("Animation") == null)
			{
				m_pDefaultModel.AddComponent(typeof(Animation));
			}
        }

		ModelLoadData modelData;
        string strDefaultFolder = GetFolder();

        int iBaseType = 0;
		ModelManager pModelManager = ModelManager.Instance();
        Animation pAnimationComponent = m_pDefaultModel.GetComponent<Animation>();

        for (int i = 0; i < (int)eAniType.eAni_Max; ++i)
        {
			switch(i)
			{
				case (int)eAniType.eAni_Casting:
				case (int)eAniType.eAni_Attack:
					iBaseType = 0;
					break;
				
				default:
					if (m_bBasicAniLoad != pModelManager.IsBasicAni(i))
						continue;
						
					if (m_bBasicAniLoad)
					{
						iBaseType = 1;
					}
					else
					{
						iBaseType = 2;
					}
					
					if (iBaseType != iValue)
						continue;
					
					break;
			}
			
			if (m_bIsAddAnis[i])
				continue;

			if(string.IsNullOrEmpty(m_AniClipNames[i]))
				continue;
			
			modelData = ModelManager.Instance().GetModelData(m_AniClipNames[i].ToLower() , strDefaultFolder, eLoadType.eLoadAni, true, this, iBaseType);
			
			if (modelData == null)
				continue;
			
			// A clip whose data has not finished loading stays unflagged, so a later call tries it
			// again.
			if (!modelData.IsLoadLinkObj())
			{
				continue;
			}
			
			AnimationClip tempClip = modelData.GetLinkAnimClip();
			// From here on the stored name is the clip's own name, which is the name it is
			// registered under in the Animation component.
			m_AniClipNames[i] = tempClip.name;
			
			if (pAnimationComponent != null && pAnimationComponent.GetClip(tempClip.name) == null)
				pAnimationComponent.AddClip( tempClip , tempClip.name );
			
			m_bIsAddAnis[i] = true;
        }

        // The model is hidden at the end of every call, whether or not any clip was added.
        m_pDefaultModel.SetActive(false);
    }
    
	/// <summary>
	/// Destroys the default model, clears every attached flag and restores basic mode. Clip names
	/// changed by GenerateBasicModel stay changed.
	/// </summary>
	public void RemoveDefaultModel()
	{
        if (m_pDefaultModel != null)
        {
		    GameObject.DestroyObject(m_pDefaultModel);
		    m_pDefaultModel = null;
		}
		
		for (int i = 0; i < (int)eAniType.eAni_Max; ++i)
		{
			m_bIsAddAnis[i] = false;
		}

		m_bBasicAniLoad = true;
	}
}

/// <summary>
/// Plain holder for a shader name, a colour, start and end bias values and a time value, with no
/// behaviour of its own.
/// </summary>
public class ChangeShaderInfo
{
	public string ChangeShaderName;
	public Color ChangeColor;
	public float fStartBias;
	public float fEndBias;
	public float fChangetime;

	public ChangeShaderInfo()
	{
	}
}
