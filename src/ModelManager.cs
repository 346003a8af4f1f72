/*
 * Tracks model load requests as ModelLoadData entries that point at per-model ModelInfo
 * descriptions, and loads them from Resources or, when DataManager.bLoadAssetBundle is set, from
 * bundles fetched through AssetManager. GetModelData is the main entry: it reuses or creates an
 * entry, raises use counts, in bundle mode requests the needed slot with ModelLoadCallback as
 * completion, then loads at once or flags Update to start the UpdateModelLoad coroutine. Release
 * has two phases: SetModelCountZero clears counts and marks bundle slots for unload, later
 * GetModelData calls unmark slots still wanted, and DeleteModelCountZero frees the rest. It also
 * parses JSON tables for skill camera paths and shader color changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.IO;
using System.Xml;


/// <summary>
/// 에셋 번들들을 관리 할수 있게 해주는 스크립트 
/// 에셋번들을 (모델 혹은 스킬게임 오브젝트) 로드를 하거나 언로드가 가능하게 해 줌
/// 로드된 오브젝트 수등 총 관리 할수 있게 해주게끔 되어 있음
/// AssetManager에 록화을 먼저 하여 로딩된 에셋 번들 이외에 것을 가지고옴으로서
/// 에셋번들을 사용함에 있어서 용량을 효과적으로 관리할수 있게 해줌
/// DontDestroyOnLoad 으로 항상 관리가 가능함. 
/// </summary>
internal class ModelManager : MonoBehaviour
{
	/// <summary>
	/// Prefix for the Resources path of model info text; LoadModelInfo(string) prepends it to the
	/// model name.
	/// </summary>
	public static string			m_pModelInfoFolder = "unit/modelInfo/";
	/// <summary>
	/// Bundle holding the model info text assets. LoadModelInfoAsset sets it, LoadModelInfo(string)
	/// reads from it in bundle mode, and LoadModelInfo() does nothing once it is non-null.
	/// </summary>
	public AssetBundle				m_ModelInfoBundle = null;
	/// <summary>
	/// UpdateModelLoad skips an entry whose iLoadFailCount equals this value. With 1, an entry is
	/// not retried after its first failure until SetModelCountZero resets fail counts.
	/// </summary>
	protected static int			ITRYLOADCOUNT	= 1;
	
	/// <summary>
	/// Set when a load pass is wanted. m_bTryingLoadModel stays true while UpdateModelLoad runs, so
	/// Update never starts a second pass on top of a running one.
	/// </summary>
	protected	bool				m_bTryLoadModel = false;
	protected	bool				m_bTryingLoadModel = false;
				
	/// <summary>
	/// Both counters go up when a ModelInfo reaches its first use in GetModelData, and
	/// SetModelCountZero resets them to zero.
	/// </summary>
	public		int					m_iMaxLoadCount = 0;
	public		int					m_iRemainLoadCount = 0;

	/// <summary>
	/// Main list scanned by lookups, the load pass and the callback. The second list holds entries
	/// created in bundle mode while a pass is running.
	/// </summary>
	protected	List<ModelLoadData> m_ModelLoadlList = new List<ModelLoadData>();
	protected	List<ModelLoadData> m_AddModelLoadList = new List<ModelLoadData>();
	/// <summary>
	/// Keyed by the model name as passed to LoadModelInfo(string); GetModel lowercases names before
	/// lookup and load.
	/// </summary>
	protected Dictionary<string, ModelInfo>			m_ModelInfoDic = new Dictionary<string, ModelInfo>();        

	/// <summary>
	/// Maps a skill camera ID to a "model/file" path that GetSkillCameraLoad splits at the first
	/// slash.
	/// </summary>
	protected Dictionary<string, string>			m_pSkillCameraDic = new Dictionary<string, string>();
	protected Dictionary<string, ChangeShaderInfo>	m_ChangeShaderdic = new Dictionary<string, ChangeShaderInfo>();

	/// <summary>
	/// Static so it survives scene loads; it counts every ModelManager that has run Awake.
	/// </summary>
	protected static int			m_iCreateCount = 0;
	private static ModelManager m_Instance = null;

	/// <summary>
	/// Returns null until the surviving instance has run Start.
	/// </summary>
	public static ModelManager Instance()
	{
		return m_Instance;		
	}

	#region MONOBEHAVIOR
		
	/// <summary>
	/// Only the first ModelManager persists across scenes; any later one destroys its own
	/// GameObject. The counter rises in both cases, so every later instance is removed.
	/// </summary>
	void Awake()
	{
		if( m_iCreateCount == 0 )
		{
			DontDestroyOnLoad( this.gameObject );			
		}
		else
		{
			Destroy( this.gameObject );
		}
		
		m_iCreateCount++;
	}

	void Start () 
	{	
		// Assigned in Start, not Awake, so code running in another object's Awake cannot rely on
		// Instance() yet.
		m_Instance = this;
	}

	void Update () 
	{ 
		// Both steps run only in Resources mode. In bundle mode, loading is driven by GetModelData
		// and ModelLoadCallback.
		if( !DataManager.bLoadAssetBundle )
		{
			if( m_bTryLoadModel && !m_bTryingLoadModel )
			{
				// Started by name, so StopAllCoroutines in OnDisable can end it.
				StartCoroutine("UpdateModelLoad");
			}
	
			// Merging waits until no pass is running, so the list is not changed under the
			// coroutine's loop. Setting the flag schedules a pass on the next frame.
			if( !m_bTryingLoadModel && m_AddModelLoadList.Count > 0 )
			{
				int i = 0;
				for( i = 0; i < m_AddModelLoadList.Count; ++i )
				{
					m_ModelLoadlList.Add( m_AddModelLoadList[i] );
				}
				m_AddModelLoadList.Clear();
	
			   m_bTryLoadModel = true;
			}
		}
		else
		{
			
		}
	}
	#endregion	

	/// <summary>
	/// Appends a new entry without checking for duplicates; GetModelData searches both lists before
	/// it calls this. In bundle mode, an entry created while a pass runs goes to the pending list
	/// instead.
	/// </summary>
	public ModelLoadData AddModelData( string strName, string strFolder, eLoadType eLType )
	{
		ModelLoadData pNewModel = null;
		pNewModel = new ModelLoadData();

		if( !DataManager.bLoadAssetBundle )
		{
			m_ModelLoadlList.Add( pNewModel );
		}
		else
		{
			if( !m_bTryingLoadModel ) 
				m_ModelLoadlList.Add( pNewModel );
			else 
				m_AddModelLoadList.Add( pNewModel );
		}

		pNewModel.strModelName = strName;
		pNewModel.strModelFolder = strFolder;
		
		pNewModel.bLoadNow = false;
		pNewModel.eLoadDataType = eLType;
		
		return pNewModel;
	}
	
	/// <summary>
	/// In Resources mode, loading is complete when no pass is requested, running or pending. In
	/// bundle mode it is complete when every in-use entry has its linked object or has failed at
	/// least once. Null and unused entries are ignored.
	/// </summary>
	public bool IsLoadComplete()
	{
		if( !DataManager.bLoadAssetBundle )
		{
			if( m_bTryingLoadModel || m_bTryLoadModel || m_AddModelLoadList.Count > 0 )
			{
				return false;
			}
		}
		else
		{
			int i = 0;
			for( i = 0; i < m_ModelLoadlList.Count; ++i )
			{
				if( m_ModelLoadlList[i] == null ) continue;
				if( m_ModelLoadlList[i].iModelUseCount == 0 ) continue;
	
				if( !m_ModelLoadlList[i].IsLoadLinkObj() && m_ModelLoadlList[i].iLoadFailCount == 0 )
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Key is folder plus file name, compared exactly and case-sensitively. For example, folder
	/// "unit/character/abc/" with file "cam" matches "unit/character/abc/cam".
	/// </summary>
	public ModelLoadData GetMoldelLoadList( string str )
	{
		int i = 0;
		for( i = 0; i < m_ModelLoadlList.Count; ++i )
		{
			if( (m_ModelLoadlList[i].strModelFolder + m_ModelLoadlList[i].strModelName) == str )
			{
				return m_ModelLoadlList[i];
			}
		}
		
		return null;
	}

	public ModelLoadData GetAddMoldelLoadList( string str )
	{
		int i = 0;
		for( i = 0; i < m_AddModelLoadList.Count; ++i )
		{
			if( (m_AddModelLoadList[i].strModelFolder + m_AddModelLoadList[i].strModelName) == str )
			{
				return m_AddModelLoadList[i];
			}
		}

		return null;
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Repeats passes over the list until a pass finds nothing left to load. Each pass skips linked
	/// entries, unused entries and entries at the fail limit.
	/// </summary>
	IEnumerator UpdateModelLoad()
	{
		m_bTryingLoadModel = true;

		float fBeginTime = Time.realtimeSinceStartup;

		bool bLoadNow = true;
		while( bLoadNow )
		{
			bLoadNow = false;
			for( int i = 0; i < m_ModelLoadlList.Count; ++i )
			{
				ModelLoadData pModel = m_ModelLoadlList[i];
				if( pModel.IsLoadLinkObj() ) continue;
				if( pModel.iModelUseCount == 0 ) continue;
				if( pModel.iLoadFailCount == ITRYLOADCOUNT ) continue;

				if( DataManager.bLoadAssetBundle )
				{
					// In bundle mode, an entry whose slot asset has not arrived does not call
					// LoadData. If that slot was requested, it keeps the loop going while the
					// asset is awaited.
					if( pModel.pRefInfo != null )
					{
						if( pModel.pRefInfo.m_pAssetObjs[ pModel.iRefCount ] == null )
						{
							if( pModel.pRefInfo.m_bAccess[ pModel.iRefCount ] )
							{
								bLoadNow = true;
							}

							continue;
						}
					}
				}

				bool bLoad = false;
				pModel.LoadData();

				if( pModel.IsLoadLinkObj() )
				{
					bLoad = true;
				}
				else
				{
					// A load that did not link keeps the loop going for another pass.
					bLoadNow = true;
				}

				if( bLoad && !DataManager.bLoadAssetBundle )
				{
					// Time slicing, in Resources mode only: after a successful load, the coroutine
					// yields one frame once more than a second of real time has passed since the
					// start or the last yield. With loads of 0.4 s each, it yields after the third
					// load (1.2 s).
					if( (Time.realtimeSinceStartup - fBeginTime) > 1.0f )
					{
						yield return null;
						fBeginTime = Time.realtimeSinceStartup;
					}
				}
			}
		}
    
		// Clearing both flags lets Update start a new pass when more work is requested.
		m_bTryingLoadModel = false;
		m_bTryLoadModel = false;
	}
	
	/// <summary>
	/// First phase of release. It resets use and fail counts, clears clone data, and in bundle mode
	/// marks every slot for unload. GetModelData clears the mark on each slot requested again, so
	/// DeleteModelCountZero frees only slots that were not requested again.
	/// </summary>
	public void SetModelCountZero()
	{
		int i ;
		for( i = 0; i < m_ModelLoadlList.Count; ++i )
		{
			m_ModelLoadlList[i].iModelUseCount = 0;
			m_ModelLoadlList[i].iLoadFailCount = 0;
		}

		if( DataManager.bLoadAssetBundle )
		{
			foreach( ModelInfo pInfo in m_ModelInfoDic.Values )
			{
				for( i = 0; i < pInfo.m_bUnLoads.Length; ++i )
				{
					pInfo.m_bUnLoads[i] = true;
				}
			}
		}
		
		foreach( ModelInfo pInfo in m_ModelInfoDic.Values )
		{
			if( pInfo == null ) continue;

			pInfo.m_iModelUseCount = 0;
			pInfo.RemoveCloneData();
		}
		
		m_iMaxLoadCount = 0;
		m_iRemainLoadCount = 0;
	}

	/// <summary>
	/// Second phase of release. It drops link data of unused entries, frees bundle slots that are
	/// still marked and loaded, and removes default models from infos with no uses.
	/// </summary>
	public void DeleteModelCountZero()
	{
		int i ;
		for( i = 0; i < m_ModelLoadlList.Count; ++i )
		{
			if( m_ModelLoadlList[i].iModelUseCount == 0 )
			{
				m_ModelLoadlList[i].RemoveLinkData();
			}
		}

		if( DataManager.bLoadAssetBundle )
		{
			foreach( ModelInfo pInfo in m_ModelInfoDic.Values )
			{
				for( i = 0; i < pInfo.m_bUnLoads.Length; ++i )
				{
					if( pInfo.m_bUnLoads[i] && pInfo.m_pAssetObjs[i] != null )
					{
						// The slot is released from AssetManager by the same path GetModelData
						// used to request it. Resetting m_bAccess makes a later GetModelData
						// request that slot again.
						string pFilename = GetModelAssetFile( pInfo, i );
						AssetManager.Instance().RemoveData( pFilename );
						pInfo.m_pAssetObjs[i].m_pObjs = null;
						pInfo.m_pAssetObjs[i] = null;
						pInfo.m_bUnLoads[i] = false;
						pInfo.m_bAccess[i] = false;
					}
				}
				pInfo.m_bTryAccess = false;
			}
		}

		foreach( ModelInfo pInfo in m_ModelInfoDic.Values )
		{
			if( pInfo == null ) continue;
			
			if( pInfo.GetBasicModel() != null && pInfo.m_iModelUseCount == 0 )
			{
				pInfo.RemoveDefaultModel();
			}
		}
	}

	/// <summary>
	/// Unloads one model whatever its use counts are: every entry linked to its info, all loaded
	/// bundle slots, its CV asset and its default model. GetModel loads and registers the info
	/// first if it is not cached; an unknown model is a no-op.
	/// </summary>
	public void RemoveModel( string strModel )
	{
		ModelInfo pInfo = GetModel( strModel );
		if( pInfo == null )
		{
			return;
		}

		int i = 0;
		for( i = 0; i < m_ModelLoadlList.Count; ++i )
		{
			if( m_ModelLoadlList[i].pRefInfo != pInfo ) continue;
			m_ModelLoadlList[i].RemoveLinkData();
		}

		if( DataManager.bLoadAssetBundle )
		{
			for( i = 0; i < pInfo.m_bUnLoads.Length; ++i )
			{
				if( pInfo.m_pAssetObjs[i] != null )
				{
					string pFilename = GetModelAssetFile( pInfo, i );
					AssetManager.Instance().RemoveData( pFilename );
					pInfo.m_pAssetObjs[i].m_pObjs = null;
					pInfo.m_pAssetObjs[i] = null;
					pInfo.m_bUnLoads[i] = false;
					pInfo.m_bAccess[i] = false;
				}
			}
			
			if( pInfo.m_pCVAsset != null )
			{
				string pFilename = GetModelCVFile( pInfo );
				AssetManager.Instance().RemoveData( pFilename );
				pInfo.m_pCVAsset = null;
			}
			pInfo.m_bTryAccess = false;
		}
		
		pInfo.RemoveDefaultModel();
		// Lets Unity free the objects whose references were just dropped.
		Resources.UnloadUnusedAssets();
	}


	/// <summary>
	/// Resolves a skill camera ID to a load of bundle slot 2. Path "abc/cam" gives model "abc",
	/// folder "unit/character/abc/" and file "cam", or "cam_r" when bRight is set. Unknown IDs, and
	/// paths with no slash or a leading slash, return null.
	/// </summary>
	public ModelLoadData GetSkillCameraLoad( string strID, bool bRight = false )
	{
		string strFolderName = null;
		if( !m_pSkillCameraDic.TryGetValue( strID, out strFolderName ) ) return null;

		string strFlder;
		int iIndex = strFolderName.IndexOf( "/" );
		ModelInfo pRefInfo = null;
		if( iIndex > 0 )
		{
			pRefInfo = GetModel( strFolderName.Substring( 0, iIndex ) );
			strFlder = "unit/character/" + strFolderName.Substring( 0, iIndex+1 );
			strFolderName = strFolderName.Substring( iIndex+1 );
			if (bRight)
			strFolderName = strFolderName + "_r";

		}
		else
		{
			return null;
		}

		return GetModelData( strFolderName, strFlder, eLoadType.eLoadSkillCamera, false, pRefInfo, 2 );
	}

	/// <summary>
	/// Finds or creates the entry for folder plus file and counts one more use on the entry and on
	/// pRefInfo. In bundle mode it requests the slot named by iRefCount, then loads the entry now
	/// if its data is available, or flags a load pass.
	/// </summary>
	public ModelLoadData GetModelData( string strFile, string strFolder, eLoadType eLType, bool bLoadNow, ModelInfo pRefInfo, int iRefCount )
	{
		if( pRefInfo == null ) return null;
		ModelLoadData pReturnData = null;
		if( strFolder == string.Empty || strFile == string.Empty ) return null;

		string strFolderFile = strFolder + strFile;
		// Both lists are searched, so one folder and file pair never gets two entries.
		if( (pReturnData = GetMoldelLoadList( strFolder + strFile )) == null )
		{
			if( (pReturnData = GetAddMoldelLoadList( strFolder + strFile )) == null )
			{
				pReturnData = AddModelData( strFile, strFolder, eLType );
				if( pReturnData == null )
				{
					return null;
				}
			}
		}

		pReturnData.iModelUseCount++;
		// Each call overwrites the slot with the latest iRefCount passed in.
		pReturnData.iRefCount = iRefCount;

		if( pRefInfo != null )
		{
			pRefInfo.m_iModelUseCount++;
		}

		if( DataManager.bLoadAssetBundle )
		{
			// Clearing the unload mark keeps this slot alive through DeleteModelCountZero after a
			// SetModelCountZero.
			pRefInfo.m_bUnLoads[iRefCount] = false;
			// 컴포넌트일 때는
			if( iRefCount == 0 )
			{
				// A slot 0 request also keeps slots 1 and 2 if they are loaded.
				if( pRefInfo.m_pAssetObjs[1] != null )
				{
					pRefInfo.m_bUnLoads[1] = false;
				}
				if( pRefInfo.m_pAssetObjs[2] != null )
				{
					pRefInfo.m_bUnLoads[2] = false;
				}
			}
		}

		// An already linked entry returns here with its use counts raised, but skips the bundle
		// request and the load counters.
		if( pReturnData.IsLoadLinkObj() )
		{
			return pReturnData;
		}
		
		pReturnData.pRefInfo = pRefInfo;
		if( DataManager.bLoadAssetBundle )
		{
			string pFilename = GetModelAssetFile( pRefInfo, iRefCount );
			// Each slot is requested only once while m_bAccess is set. ModelLoadCallback clears it
			// on failure, so a later call asks again.
			if( !pRefInfo.m_bAccess[iRefCount] )
			{
				AssetManager.Instance().Add( pRefInfo.m_pStrFile, pFilename, ModelLoadCallback, iRefCount );
				pRefInfo.m_bAccess[iRefCount] = true;
			}

			// In bundle mode this overrides the bLoadNow argument: the entry loads now only if the
			// slot asset is already present; otherwise ModelLoadCallback loads it on arrival.
			if( pReturnData.pRefInfo.m_pAssetObjs[iRefCount] != null )
			{
				bLoadNow = true;
			}
			else
			{
				bLoadNow = false;
			}
		}

		if( pRefInfo.m_iModelUseCount == 1 )
		{
			m_iMaxLoadCount++;
			m_iRemainLoadCount++;
		}

		if( !bLoadNow )
		{
			m_bTryLoadModel = true;
		}
		else
		{
			pReturnData.LoadData();
		}

		return pReturnData;
	}

	/// <summary>
	/// Lookup is case-insensitive because the name is lowercased. On a miss it loads and registers
	/// the info, and returns null if no text asset exists.
	/// </summary>
	public ModelInfo GetModel( string str )
	{
		ModelInfo pInfo = null;
		if( !m_ModelInfoDic.TryGetValue( str.ToLower(), out pInfo ) )
		{
			pInfo = LoadModelInfo( str.ToLower() );
			return pInfo;
		}

		return pInfo;
	}
	/// <summary>
	/// Scans tokens and records a pair only when an "ID" string property is followed directly by a
	/// "PATH" string property, such as {"ID":"s1","PATH":"abc/cam"}. A duplicate ID throws from
	/// Dictionary.Add. Returns false only for null or empty text.
	/// </summary>
	public bool LoadSkillCameraInfo( string txt )
	{
		if(string.IsNullOrEmpty(txt)) return false;
		
		JsonReader reader = new JsonReader(txt);
		while(reader.Read())
		{
			string strID = string.Empty; 
			string strPath = string.Empty;

			// Parse[Name]
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "ID" )
			{
				if( reader.Read() == false ) break;
				if( reader.Token.ToString() == "String" ) strID = reader.Value.ToString();

				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "PATH" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strPath = reader.Value.ToString();
			}

			if( strID != string.Empty && strPath != string.Empty )
			{
				m_pSkillCameraDic.Add( strID, strPath );
			}
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// Same token scan, expecting ID, R, G, B, A, START, END and TIME in that order. All eight must
	/// be JSON strings and non-empty, or the record is dropped.
	/// </summary>
	public bool LoadCharacterShaderInfo( string txt )
	{
		if(string.IsNullOrEmpty(txt)) return false;
		
		JsonReader reader = new JsonReader(txt);
		while(reader.Read())
		{
			string strID = string.Empty; 
			string strR = string.Empty; 
			string strG = string.Empty; 
			string strB = string.Empty;
			string strA = string.Empty; 

			string strStart = string.Empty; 
			string strEnd = string.Empty; 
			string strTime = string.Empty;
			// Parse[Name]
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "ID" )
			{
				if( reader.Read() == false ) break;
				if( reader.Token.ToString() == "String" ) strID = reader.Value.ToString();

				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "R" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strR = reader.Value.ToString();

				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "G" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strG = reader.Value.ToString();

				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "B" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strB = reader.Value.ToString();

				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "A" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strA = reader.Value.ToString();

				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "START" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strStart = reader.Value.ToString();

				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "END" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strEnd = reader.Value.ToString();
				
				if( reader.Read() == false ) break;;
			}
			if( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "TIME" )
			{
				if( reader.Read() == false ) break;;
				if( reader.Token.ToString() == "String" ) strTime = reader.Value.ToString();
			}

			if(  strID != string.Empty && strR != string.Empty && strG != string.Empty && strB != string.Empty && strA != string.Empty &&
				strStart != string.Empty && strEnd != string.Empty && strTime != string.Empty )
			{
				ChangeShaderInfo pInfo = new ChangeShaderInfo();
				float fR, fG, fB, fA;
				float.TryParse( strR, out fR );
				float.TryParse( strG, out fG );
				float.TryParse( strB, out fB );
				float.TryParse( strA, out fA );
				// Channels are 0 to 255 in the data, so "255","128","0","255" gives (1, about
				// 0.502, 0, 1). Unparsable numbers become 0 through TryParse.
				pInfo.ChangeColor = new Color( fR / 255.0f, fG / 255.0f, fB / 255.0f, fA / 255.0f );
				float.TryParse( strStart, out pInfo.fStartBias );
				float.TryParse( strEnd, out pInfo.fEndBias );
				float.TryParse( strTime, out pInfo.fChangetime );
				// A duplicate ID throws from Dictionary.Add.
				m_ChangeShaderdic.Add( strID, pInfo );
			}
		}
		reader.Close();

		return true;
	}

	public ChangeShaderInfo GetChangeShaderInfo( string strID )
	{
		ChangeShaderInfo pInfo;
		if( m_ChangeShaderdic.TryGetValue( strID, out pInfo ) )
		{
			return pInfo;
		}

		return null;
	}

	/// <summary>
	/// Reads the text asset from Resources under m_pModelInfoFolder or from m_ModelInfoBundle by
	/// bare name, then builds the ModelInfo from its XML root. Returns null when the asset is
	/// missing. A repeated name would throw on Add, so callers go through GetModel.
	/// </summary>
	public ModelInfo LoadModelInfo( string strModel )
	{
		string strFileName = m_pModelInfoFolder + strModel;
		TextAsset pAssetTxt = null;

		if( !DataManager.bLoadAssetBundle )
		{
			pAssetTxt = Resources.Load(strFileName, typeof(TextAsset)) as TextAsset;
			if( pAssetTxt == null )
			{
				return null;
			}
		}
		else
		{
			pAssetTxt = ModelManager.Instance().m_ModelInfoBundle.LoadAsset( strModel, typeof(TextAsset) ) as TextAsset;
			if( pAssetTxt == null )
			{
				return null;
			}
		}

		ModelInfo pInfo = new ModelInfo();
		m_ModelInfoDic.Add( strModel, pInfo );
		pInfo.m_pStrFile = strModel;

		string txt = pAssetTxt.ToString();

		XmlDocument doc = new XmlDocument();
		// No XML resolver, so external entities and DTDs are not fetched.
		doc.XmlResolver = null;
		doc.Load( new StringReader( txt ));
		XmlNode node = doc.DocumentElement;
		pInfo.Load( node );

		return pInfo;
	}

	#region STRING
	/// <summary>
	/// Searches the first 24 names and casts the match index to the enum; no match gives eAni_Max.
	/// The two functions below use fixed bounds of 1 and 7 in the same way.
	/// </summary>
	public static eAniType GetAniTypeFromStr( string str )
	{
		int i;
		for (i = 0; i < 24; i++)
		{
			if (GameModelDraw.PlayAniNames[i] == str)
				return (eAniType)i;
		}
		return eAniType.eAni_Max;
	}

	public static eAniGroupType GetAniGroupTypeFromStr( string str )
	{
		int i;
		for (i = 0; i < 1; i++)
		{
			if (GameModelDraw.AniGroupNames[i] == str)
				return (eAniGroupType)i;
		}

		return eAniGroupType.eAni_GroupMax;
	}

	public static eModelPartType GetPartTypeFromStr( string str )
	{
		int i;
		for (i = 0; i < 7; i++)
		{
			if (GameModelDraw.PartNames[i] == str)
				return (eModelPartType)i;
		}
		return eModelPartType.eModelPart_Max;
	}

	public string GetAniStrFromType( eAniType eType )
	{
		// Out-of-range values return an empty string instead of indexing the array.
		if( (int)eType < 0 || (int)eType >= (int)eAniType.eAni_Max ) return string.Empty;

		return GameModelDraw.PlayAniNames[(int)eType];
	}

	public string GetAniGroupStrFromType( eAniGroupType eType )
	{
		if( (int)eType < 0 || (int)eType >= (int)eAniGroupType.eAni_GroupMax ) return string.Empty;
		
		return GameModelDraw.AniGroupNames[(int)eType];
	}
	
	public string GetPartStrFromType( eModelPartType eType )
	{
		if( (int)eType < 0 || (int)eType >= (int)eModelPartType.eModelPart_Max ) return string.Empty;
		
		return GameModelDraw.PartNames[(int)eType];
	}

	#endregion

	#region 로드 함수.
	/// <summary>
	/// Does nothing once the info bundle is loaded; otherwise loads it asynchronously.
	/// </summary>
	public void LoadModelInfo()
	{
		if( m_ModelInfoBundle != null )
		{
			return;
		}
		StartCoroutine( LoadModelInfoAsset() );
	}

	/// <summary>
	/// First tries to get the bundle at once through AssetLoad.LoadAssetBundle; if that fails, it
	/// polls an AssetLoad every frame. On an error the field is set to null, so LoadModelInfo() can
	/// try again.
	/// </summary>
	public IEnumerator LoadModelInfoAsset()
	{
		AssetBundle pAssetBundle = null;
		if( !AssetLoad.LoadAssetBundle( "model/modelinfo.asset", out pAssetBundle ) )
		{
			AssetLoad pAssetLoad = new AssetLoad( this, "model/modelinfo.asset" );
			while( pAssetLoad.IsDone() == false )
			{
				yield return null;
			}
			if( string.IsNullOrEmpty( pAssetLoad.ErrMessage() ) )
			{
				pAssetBundle = pAssetLoad.GetWWWAssetBundle();
			}
			pAssetLoad.Dispose();
		}

		m_ModelInfoBundle = pAssetBundle;
	}

	/// <summary>
	/// Completion for AssetManager requests. pID is the info's m_pStrFile and iValue is the slot.
	/// Success wraps all bundle assets; failure clears m_bAccess. Either way, every waiting entry
	/// for that info and slot then calls LoadData.
	/// </summary>
	public void ModelLoadCallback( UnityEngine.Object pObj, string pID, string pFilename, int iValue )
	{
		ModelInfo pInfo = null;
		if( !m_ModelInfoDic.TryGetValue( pID, out pInfo ) ) return;
		if( pObj != null )
		{
			AssetBundle pAssetBundle = pObj as AssetBundle;
			if( pAssetBundle != null )
			{
				pInfo.m_pAssetObjs[iValue] = new ModelAssetData();
				pInfo.m_pAssetObjs[iValue].m_pObjs = pAssetBundle.LoadAllAssets();
			}
		}
		else
		{
			pInfo.m_bAccess[iValue] = false;
		}

		int i = 0;
		for( i = 0; i < m_ModelLoadlList.Count; ++i )
		{
			if( m_ModelLoadlList[i].pRefInfo != pInfo || m_ModelLoadlList[i].iRefCount != iValue ) continue;
			if( m_ModelLoadlList[i].IsLoadLinkObj() ) continue;
			m_ModelLoadlList[i].LoadData();
		}
		// After a basic animation slot arrives, the basic model entry is requested through
		// GetModelData at slot 0 and built from its linked object, which also counts one more use.
		if( iValue == (int)ASSET_REFTYPE.BASICMODEL || iValue == (int)ASSET_REFTYPE.BASICANIMODEL )
		{
			ModelLoadData pData = GetModelData( pInfo.GetBasicModel(), pInfo.GetFolder(), eLoadType.eLoadBiped, false, pInfo, 0 );
			pInfo.GenerateBasicModel( pData.GetLinkObj(), iValue );
		}
	}

	/// <summary>
	/// Slot paths under "model/&lt;name&gt;/": the three named slots map to base, basicani and
	/// battleani, and any other slot maps to model_N with N equal to the slot minus 2.
	/// </summary>
	public string GetModelAssetFile( ModelInfo pInfo, int iRefCount )
	{
		if( pInfo == null ) return string.Empty;
		
		string strFullName = string.Empty;
		if( iRefCount == (int)ASSET_REFTYPE.BASE )
		{
			strFullName = "model/" + pInfo.m_pStrFile.ToLower() + "/base";
		}
		else if( iRefCount == (int)ASSET_REFTYPE.BASICMODEL )
		{
			strFullName = "model/" + pInfo.m_pStrFile.ToLower() + "/basicani";
		}
		else if( iRefCount == (int)ASSET_REFTYPE.BASICANIMODEL )
		{
			strFullName = "model/" + pInfo.m_pStrFile.ToLower() + "/battleani";
		}
		else
		{
			strFullName = "model/" + pInfo.m_pStrFile.ToLower() + "/model_" + ( iRefCount - 2 );
		}
		return strFullName;
	}

	public string GetModelCVFile( ModelInfo pInfo)
	{
		if( pInfo == null ) return string.Empty;
		// The suffix comes from DataManager, so each locale has its own CV bundle path.
		string strFullName = "cv/" + pInfo.m_pStrFile.ToLower() + DataManager.Instance().GetLocalSoundCVPath();

		return strFullName;
	}

	
	public bool IsBasicAni( int iAniType )
	{
		if( iAniType == (int)ASSET_REFTYPE.BASICMODEL || iAniType == (int)ASSET_REFTYPE.BASICANIMODEL )
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Drops every loaded CV asset and releases it from AssetManager, whatever the load mode.
	/// </summary>
	public void RemoveCV()
    {
        foreach (ModelInfo pInfo in m_ModelInfoDic.Values)
        {
	        if( pInfo.m_pCVAsset == null ) continue;
            string pFilename = GetModelCVFile( pInfo );
			pInfo.m_pCVAsset.m_pObjs = null;
			pInfo.m_pCVAsset = null;
			AssetManager.Instance().RemoveData( pFilename );
        }
    }
	#endregion
}
