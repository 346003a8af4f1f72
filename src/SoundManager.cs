/*
 * Keeps one persistent audio player for the game. A JSON sound list registers SoundData entries by
 * lowercased ID, and GetSound loads each clip on first request, from Resources or from asset
 * bundles depending on DataManager.bLoadAssetBundle. Playback runs over a fixed table of MAX_SOUND
 * AudioSource slots created on demand: slot 0 holds music, slots from 1 up serve effects, and the
 * last slot also carries story voice clips. While a clip is still loading, the requested SoundData
 * is parked in its slot, and SoundLoadCallback starts it once the clip arrives. Numbered takes
 * named ID_1, ID_2 and so on live in a second dictionary so effects can pick a random take, and
 * Update restarts stopped music, frees finished slots and resets per-frame counters.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Size of every slot table; index 0 is the music slot and index MAX_SOUND - 1 is also used for
    /// story playback.
    /// </summary>
    protected static int MAX_SOUND = 32;
    /// <summary>
    /// Counts Awake calls across all instances so only the first manager survives scene loads.
    /// </summary>
    protected static int m_iCreateCount = 0;

    /// <summary>
    /// Set in Start, so Instance() returns null until the surviving manager's Start has run.
    /// </summary>
    private static SoundManager m_Instance = null;

    /// <summary>
    /// Switch gating PlayEffect and PlayStory; changed through SetEffectEnalbe, while the BGM
    /// switch below is changed through SetBGMEnalbe.
    /// </summary>
    [SerializeField]
    protected bool m_bPlayEffect = true;
    [SerializeField] 
    protected bool m_bPlayBGM = true;

    /// <summary>
    /// Kept between 0 and 1 when set through SetBGMVolume or SetEffectVolume; slot 0 uses the
    /// first, every other slot the second.
    /// </summary>
    public float m_fBGMVolume = 1;
    public float m_fEffectVolume = 1;

    /// <summary>
    /// Sounds registered by LoadSoundList, keyed by lowercased ID.
    /// </summary>
    protected Dictionary<string, SoundData> m_AudioDic = new Dictionary<string, SoundData>();
    /// <summary>
    /// Numbered takes (ID_1, ID_2, ...) found next to a base sound; GetAudio searches here after
    /// m_AudioDic.
    /// </summary>
    protected Dictionary<string, SoundData> m_AudioRandomDic = new Dictionary<string, SoundData>();

    /// <summary>
    /// One AudioSource per slot, added to this GameObject the first time that slot is used.
    /// </summary>
    private AudioSource[] m_pAudioSources = new AudioSource[MAX_SOUND];
    /// <summary>
    /// Sound reserved in a slot; SoundLoadCallback starts every slot holding the loaded SoundData,
    /// and Update frees a slot once its loaded clip has stopped.
    /// </summary>
    private SoundData[] m_pAudioSounds = new SoundData[MAX_SOUND];

    /// <summary>
    /// ID last started in each slot, matched by StopEffect(string).
    /// </summary>
    private string[] m_pPlaySoundIds = new string[MAX_SOUND];

    /// <summary>
    /// Music ID to keep playing; Update restarts it whenever slot 0 stops, and StopBGM empties it.
    /// </summary>
    string m_CurrentBGM = string.Empty ;

    public SoundData m_pNowLoadSound = null;

    /// <summary>
    /// Bundles used in asset-bundle mode: SE sounds stay silent until SeLoadCallback sets the
    /// first, ADD sounds until CommentLoadCallback sets the second.
    /// </summary>
    private AssetBundle m_pSoundEffectBundle;
    private AssetBundle m_pSoundCommentBundle;

    /// <summary>
    /// IDs started by PlayEffect since the last Update and how many times each, kept index-aligned;
    /// Update clears both lists.
    /// </summary>
    public List<string> m_PlayFrameSoundLists = new List<string>();
    public List<int> m_PlayFrameSoundCountLists = new List<int>();

    /// <summary>
    /// Most starts of one effect ID allowed between two Updates of this component.
    /// </summary>
    public int SOUNDMAXDUPLICATECOUNT = 2;

    /// <summary>
    /// CV sounds requested before their model's voice bundle exists, keyed by ID; CallbackCV serves
    /// and removes them.
    /// </summary>
    public Dictionary<string, SoundData> m_pWaitCVList = new Dictionary<string,SoundData>();
    /// <summary>
    /// ADD sounds whose numbered takes still need registering when the comment bundle arrives.
    /// </summary>
    public List<SoundData> m_pAddList = new List<SoundData>();

    public static SoundManager Instance()
    {
        return m_Instance;
    }

    /// <summary>
    /// The first instance marks itself persistent and any later one destroys its own GameObject.
    /// The counter rises in both cases and never falls, so once the first is gone no new manager is
    /// kept.
    /// </summary>
    void Awake()
    {
        if (m_iCreateCount == 0)
        {
            GameObject.DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        m_iCreateCount++;
    }
    // Use this for initialization
    void Start()
    {
        m_Instance = this;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

	/// <summary>
	/// Drops all registrations and pending ADD entries; slots, music state and the CV wait list are
	/// left as they are.
	/// </summary>
	public void SoundListDataClear()
	{
		m_AudioDic.Clear ();
		m_AudioRandomDic.Clear ();
		m_pAddList.Clear ();
	}

    /// <summary>
    /// Registers a sound without loading it; returns null when the ID already exists in either
    /// dictionary, which also keeps Dictionary.Add from throwing on a duplicate key. Random selects
    /// the take dictionary, and the clip stays null until GetSound or a loader callback assigns it.
    /// </summary>
    public SoundData LoadSound(string pID, string sFileName, eSoundType eType, bool Random = false)
    {
        SoundData pData = null;
        if (GetAudio(pID, out pData) == true)
        {
            return null;
        }

        pData = new SoundData();
        pData.eType = eType;
        pData.strFile = sFileName;
        pData.strID = pID;

        if (pData.pClip != null)
        {
            print("Load Sound Success = " + pData.pClip.name);
        }
        if (Random == false)
        {
            m_AudioDic.Add(pID, pData);
        }
        else
        {
            m_AudioRandomDic.Add(pID, pData);
        }

		// ADD entries are remembered so CommentLoadCallback can register their takes from the
		// comment bundle.
		if (eType == eSoundType.ADD)
		{
			m_pAddList.Add (pData);
		}
        return pData;
    }

    /// <summary>
    /// Looks up the lowercased ID and, on the first request for an entry without a clip, starts
    /// loading it by type. The entry comes back right away, possibly still without a clip, and
    /// callers park it in a slot until SoundLoadCallback fills it; unknown IDs give null.
    /// </summary>
    public SoundData GetSound(string pID)
    {
        pID = pID.ToLower();
        SoundData pData = null;
        if (GetAudio(pID, out pData) == false)
        {
            return null;
        }

        // m_bLoad marks the entry as used, so ReleaseSoundNoneUse keeps it, and blocks repeat
        // loads until CVNotLoadDataReset or SetLoadFlagAllDisable clears it. A load that finds
        // nothing, such as an SE requested before the effect bundle exists, is therefore not
        // retried until then.
        bool bWasLoad = pData.m_bLoad;

        pData.m_bLoad = true;
        if (pData.pClip == null && bWasLoad == false)
        {
            // The first seven characters of the file name give the model folder, so a shorter name
            // makes Substring throw.
            if (pData.eType == eSoundType.NPC)
            {
                if (DataManager.bLoadAssetBundle == false)
                {
                    SoundLoadCallback(Resources.Load("unit/character/" + pData.strFile.Substring(0, 7) + "/" + pData.strFile), pID, string.Empty, 0);
                }
                else
                {
                    // In bundle mode the clip comes from the model's first asset object; nothing
                    // loads if the model or that object is missing.
                    ModelInfo Model = ModelManager.Instance().GetModel(pData.strFile.Substring(0, 7));
                    if (Model != null)
                    {
                        if (Model.m_pAssetObjs[0] != null)
                        {
                            SoundLoadCallback(Model.m_pAssetObjs[0].GetObj(pData.strFile, typeof(AudioClip)), pID, string.Empty, 0);
                        }
                    }
                }
            }
            else if (pData.eType == eSoundType.CV)
            {
                // The localized CV path suffix from DataManager goes after the model folder or
                // bundle name.
                string CVPath = DataManager.Instance().GetLocalSoundCVPath();
                if (DataManager.bLoadAssetBundle == false)
                {
                    SoundLoadCallback(Resources.Load("unit/cv/" + pData.strFile.Substring(0, 7) + CVPath + "/" + pData.strFile), pID, string.Empty, 0);
                    // Also registers and loads numbered takes from the same folder, such as ID_1
                    // and ID_2.
                    LoadSoundRandom("unit/cv/" + pData.strFile.Substring(0, 7) + CVPath + "/", pID, eSoundType.CV);
                }
                else
                {
                    // Here the model is taken from the ID rather than from the file name.
                    string strModelID = pID.Substring(0, 7).ToLower();
                    ModelInfo Model = ModelManager.Instance().GetModel(strModelID);
                    if (Model != null && Model.m_pCVAsset != null)
                    {
                        SoundLoadCallback(Model.m_pCVAsset.GetObj(pData.strFile, typeof(AudioClip)), pID, string.Empty, 0);

                        
                        LoadSoundRandom(Model.m_pCVAsset.m_pObjs, pID, eSoundType.CV);
                    }
                    else
                    {

                        // Without the model's voice bundle, the entry waits in m_pWaitCVList (once
                        // per ID) and the bundle is requested; CallbackCV then assigns clips to
                        // every waiting entry of that model.
                        SoundData pWaitData = null;
                        if (m_pWaitCVList.TryGetValue(pID, out pWaitData) == false)
                        {
                            m_pWaitCVList.Add(pID, pData);
                        }
                        AssetManager.Instance().Add(strModelID + CVPath, "cv/" + strModelID + CVPath, new AccestCallback(CallbackCV), 0, AssetManager.eLoadType.eAssetOnly);
                    }
				}
			}
			else if (pData.eType == eSoundType.ADD)
			{
				string CVPath = DataManager.Instance().GetLocalSoundCVPath();

                if (DataManager.bLoadAssetBundle == false)
                {
                    Object pAdd = Resources.Load("unit/cv/comment" + CVPath + "/" + pData.strFile);
                    SoundLoadCallback(pAdd, pID, string.Empty, 0);

                    // When numbered takes exist, the returned entry becomes the ID_1 take instead
                    // of the base entry.
                    if (LoadSoundRandom("unit/cv/comment" + CVPath + "/", pID, eSoundType.ADD) == true)
                    {
                        GetAudio(pID + "_1", out pData);
                    }
                }
                else
                {
                    if (m_pSoundCommentBundle != null)
                    {
                        SoundLoadCallback(m_pSoundCommentBundle.LoadAsset(pData.strFile), pID, string.Empty, 0);
                    }
                }
			}
			else if(pData.eType == eSoundType.SE)
			{
                if (DataManager.bLoadAssetBundle == false)
                {
                    Object pEffect = Resources.Load("sound/" + pData.strFile);
                    SoundLoadCallback(pEffect, pID, string.Empty, 0);
                }
                else
                {
                    if (m_pSoundEffectBundle != null)
                    {
                        // The bundle holds assets by bare name, so the folder part is cut:
                        // "ui/click" gives "click", and with no slash LastIndexOf is -1 and the
                        // whole name is kept.
                        int iIndex = pData.strFile.LastIndexOf("/");

                        string file = pData.strFile.Substring(iIndex + 1, pData.strFile.Length - (iIndex + 1));
                        SoundLoadCallback(m_pSoundEffectBundle.LoadAsset(file), pID, string.Empty, 0);
                    }
                }
			}
			else if(pData.eType == eSoundType.BGM)
			{
                // Music always loads asynchronously through AssetManager, which calls
                // SoundLoadCallback with the ID; STORY entries match no branch and load nothing
                // here.
                AssetManager.Instance().Add(pID, "sound/" + pData.strFile, new AccestCallback(SoundLoadCallback), 0, AssetManager.eLoadType.eLoadBGMSound);        
			}
        }

        return pData;
    }

    /// <summary>
    /// Counts consecutive takes ID_1, ID_2, ... in m_AudioRandomDic, stopping at the first gap, and
    /// returns a random number from 1 to that count, or 0 when there are none. With _1, _2 and _3
    /// registered, Random.Range(1, 4) yields 1, 2 or 3; with only _1 and _3, the count is 1.
    /// </summary>
    public int RandomPlay(string pID)
    {
        pID = pID.ToLower();
        SoundData pData = null;

        int iCount = 0;

        while (true)
        {
            string strRandomSoundName = GetRandomIDName(pID, iCount + 1);
            if (!m_AudioRandomDic.TryGetValue(strRandomSoundName, out pData))
            {
                break;
            }
            ++iCount;
        }

        if (iCount == 0)
        {
            return 0;
        }
        int iRandomID = Random.Range(1, iCount + 1);

        return iRandomID;
    }

    /// <summary>
    /// Lets CV entries whose clip never arrived be requested again by the next GetSound.
    /// </summary>
    public void CVNotLoadDataReset()
    {
        foreach (SoundData Sound in m_AudioDic.Values)
        {
            if (Sound.eType == eSoundType.CV)
            {
                if (Sound.pClip == null)
                {
                    Sound.m_bLoad = false;
                }
            }
        }
    }

    /// <summary>
    /// AssetManager callback for a voice bundle: stores all its objects on the model so later
    /// GetSound calls read them directly, then serves every waiting CV entry whose ID shares the
    /// first seven characters.
    /// </summary>
    public void CallbackCV(Object pObj, string pID, string pFilename, int iValue)
    {
        if (pObj == null)
        {
            return;
        }

        string strModelID = pID.Substring(0, 7).ToLower();
        ModelInfo Model = ModelManager.Instance().GetModel(strModelID);
        if (Model == null)
        {
            return;
        }

        AssetBundle pAsset = pObj as AssetBundle;

        Model.m_pCVAsset = new ModelAssetData();
        Model.m_pCVAsset.m_pObjs = pAsset.LoadAllAssets();


        List<string> DataList = new List<string>();
        string substrID = pID.Substring(0, 7).ToLower();

        foreach (SoundData Data in m_pWaitCVList.Values)
        {
            if (Data.strID.Substring(0, 7).ToLower() == substrID)
            {
                SoundLoadCallback(Model.m_pCVAsset.GetObj(Data.strFile, typeof(AudioClip)), Data.strID.ToLower(), string.Empty, 0);
                DataList.Add(Data.strID);
                LoadSoundRandom(Model.m_pCVAsset.m_pObjs, Data.strFile, eSoundType.CV);
            }
        }
        // Removal happens after the foreach, because changing a Dictionary while enumerating it
        // throws.
        for (int i = 0; i < DataList.Count; ++i)
        {
            m_pWaitCVList.Remove(DataList[i]);
        }
       
        DataList.Clear();

        AssetManager.Instance().RemoveData(pFilename);
    }

    /// <summary>
    /// Shared loader callback: attaches the object as the clip of the registered ID, then starts
    /// every slot whose parked SoundData is this entry. Null objects and unregistered IDs are
    /// ignored, and an object that is not an AudioClip leaves pClip null.
    /// </summary>
    public void SoundLoadCallback(Object pObj, string pID, string pFilename, int iValue)
    {
        if (pObj == null)
        {
            return;
        }

        SoundData pData = null;
        if (GetAudio(pID, out pData) == false)
        {
            return;
        }

        pData.pClip = pObj as AudioClip;

        int index = 0;

        index = 0;
        while (index < MAX_SOUND)
        {
            // The entry stays in the slot after it starts; Update clears it once the now loaded
            // clip finishes.
            if (m_pAudioSounds[index] == pData && m_pAudioSources[index] != null)
            {
                if (pObj == null)
                {
                    m_pAudioSounds[index] = null;
                    continue;
                }

                m_pAudioSources[index].clip = pData.pClip;
                m_pAudioSources[index].Play();

                // Slot 0 is music and takes the BGM volume; every other slot takes the effect
                // volume.
                if (index == 0)
                {
                    m_pAudioSources[index].volume = m_fBGMVolume;
                }
                else
                {
                    m_pAudioSources[index].volume = m_fEffectVolume;
                }
            }
            ++index;
        }
    }

    void DestroySound(string pID)
    {
    }
    // Update is called once per frame
    void Update()
    {
        // Music restarts whenever slot 0 has stopped; while its clip is still loading, PlayBGM
        // only parks it again each frame, since GetSound does not request it a second time.
        if (m_bPlayBGM == true)
        {
            if (m_CurrentBGM != string.Empty)
            {
                if (m_pAudioSources[0] != null
                    && m_pAudioSources[0].isPlaying == false)
                {
                    PlayBGM(m_CurrentBGM);
                }
            }
        }
        int index;

        index = 1;
        // Effect and story slots whose loaded clip has finished are freed; slots still waiting for
        // a clip are kept.
        while (index < MAX_SOUND)
        {
            if (m_pAudioSources[index] != null)
            {
                if (m_pAudioSounds[index] != null && m_pAudioSounds[index].pClip != null)
                {
                    if (m_pAudioSources[index].isPlaying == false)
                    {
                        m_pAudioSources[index].clip = null;
                        m_pAudioSounds[index] = null;
                    }
                }
            }
            ++index;
        }
        // Resetting here makes SOUNDMAXDUPLICATECOUNT a limit per frame.
        if (m_PlayFrameSoundLists.Count > 0)
            m_PlayFrameSoundLists.Clear();
        if (m_PlayFrameSoundCountLists.Count > 0)
            m_PlayFrameSoundCountLists.Clear();
        
        // Story loading counts as over after three seconds even if OnStoryPlay never arrives.
        if(m_bLoadingStory == true )
        {
            if(Time.time - m_fStoryTimer > 3.0f )
            {
                m_bLoadingStory = false;
            }
        }
    }
    public bool IsDiffBGM(string strBGM)
    {
        if (m_CurrentBGM != strBGM)
            return true;
        return false;
    }
    /// <summary>
    /// The ID is stored before the enable check so a disabled manager can resume it later through
    /// SetBGMEnalbe. Only BGM-type entries play; a loaded clip replaces slot 0 and loops, otherwise
    /// the entry is parked in slot 0 for SoundLoadCallback.
    /// </summary>
    public void PlayBGM(string pID)
    {
        m_CurrentBGM = pID;

        if (m_bPlayBGM == false)
        {
            return;
        }
        SoundData pData = GetSound(pID);
        if (pData == null || pData.eType != eSoundType.BGM)
        {
            return;
        }

        if (m_pAudioSources[0] == null)
        {
            m_pAudioSources[0] = gameObject.AddComponent<AudioSource>();
        }

        if (pData.pClip != null)
        {
            m_pAudioSounds[0] = null;
            m_pAudioSources[0].Stop();
            m_pAudioSources[0].loop = true;
            m_pAudioSources[0].clip = pData.pClip;
            m_pAudioSources[0].Play();
            m_pAudioSources[0].volume = m_fBGMVolume;
        }
        else
        {
            m_pAudioSounds[0] = pData;
        }
    }

    /// <summary>
    /// Take naming used throughout: ("hit", 2) gives "hit_2".
    /// </summary>
    string GetRandomIDName(string pID, int Value)
    {
        string IDName = pID + "_" + Value;

        return IDName;
    }

    /// <summary>
    /// Returns a random registered take of the ID, or the ID unchanged when it has none.
    /// </summary>
    string GetRandomSoundName(string pID)
    {
        int iValue = RandomPlay(pID);
        if (iValue != 0)
        {
            pID = GetRandomIDName(pID, iValue);
			Debug.Log (pID.ToString ());
        }
        return pID;
    }
    /// <summary>
    /// Starts a non-music sound in a free slot and returns that slot's AudioSource. It returns null
    /// when effects are off, the ID is empty or unknown, the per-frame limit is reached, or every
    /// slot is busy. A random take replaces the base ID first, so the limit and the stored stop ID
    /// apply to the chosen take.
    /// </summary>
    public AudioSource PlayEffect(string pID, bool bLoop = false)
    {
        if (m_bPlayEffect == false)
        {
            return null;
        }
        if (pID == null || pID == string.Empty)
        {
            return null;
        }
        pID = GetRandomSoundName(pID);

        SoundData pData = GetSound(pID);
        if (pData == null || pData.eType == eSoundType.BGM)
        {
            return null;
        }
      
        // With SOUNDMAXDUPLICATECOUNT at 2, the first call adds a count of 1, the second raises it
        // to 2, and a third in the same frame returns null. The count rises even when no slot
        // turns out to be free.
        bool bExistPlayed = false;
        for (int i = 0; i < m_PlayFrameSoundLists.Count; ++i)
        {
            if (m_PlayFrameSoundLists[i] == pID)
            {
                if (SOUNDMAXDUPLICATECOUNT > m_PlayFrameSoundCountLists[i])
                {
                    bExistPlayed = true;
                    m_PlayFrameSoundCountLists[i]++;
                }
                else
                {
                    return null;
                }

                break;
            }
        }
        if (bExistPlayed == false)
        {
            m_PlayFrameSoundLists.Add(pID);
            m_PlayFrameSoundCountLists.Add(1);
        }
        // Slot 0 is never used for effects. A slot is free when its source is not playing and it
        // holds no sound still waiting for its clip.
        for (int i = 1; i < MAX_SOUND; ++i)
        {
            if (m_pAudioSources[i] != null && m_pAudioSources[i].isPlaying == true)
            {
                continue;
            }
            if (m_pAudioSounds[i] != null && m_pAudioSounds[i].pClip == null)
            {
                continue;
            }
            if (m_pAudioSources[i] == null)
            {
                m_pAudioSources[i] = gameObject.AddComponent<AudioSource>();
            }

            if (pData.pClip != null)
            {
                m_pAudioSources[i].loop = bLoop;
                m_pAudioSources[i].clip = pData.pClip;
                m_pAudioSources[i].Play();
                m_pAudioSources[i].volume = m_fEffectVolume;
            }
            else
            {
                // Not loaded yet: the slot is reserved, and the returned source plays only once
                // SoundLoadCallback delivers the clip.
                m_pAudioSources[i].loop = bLoop;
                m_pAudioSounds[i] = pData;
            }
            m_pPlaySoundIds[i] = pData.strID;

            return m_pAudioSources[i];
        }
        return null;        
    }

    /// <summary>
    /// Emptying m_CurrentBGM keeps Update from restarting the music.
    /// </summary>
    public void StopBGM()
    {
        if (m_pAudioSources[0] == null)
        {
            return;
        }
        m_pAudioSources[0].Stop();
        m_pAudioSounds[0] = null;
        m_CurrentBGM = string.Empty;
    }

    /// <summary>
    /// Acts only while music plays; muting lowers the volume to 0.01 rather than 0, and unmuting
    /// restores m_fBGMVolume. A later PlayBGM with a loaded clip also resets the volume.
    /// </summary>
    public void SetBgmMute(bool bMute)
    {
        if (m_pAudioSources[0] != null)
        {
            if (m_pAudioSources[0].isPlaying == true)
            {
                if (bMute == true)
                {
                    m_pAudioSources[0].volume = 0.01f;
                }
                else
                {
                    m_pAudioSources[0].volume = m_fBGMVolume;
                }
            }
        }
    }

    /// <summary>
    /// Stops playing slots whose recorded ID equals the lowercased ID or contains it followed by an
    /// underscore, so StopEffect("hit") also stops "hit_2". Slots still waiting for a clip are not
    /// playing and are skipped.
    /// </summary>
    public void StopEffect(string strID)
    {
        if (string.IsNullOrEmpty(strID))
        {
            return;
        }
        int index = 1;
        index = 1;
        while (index < MAX_SOUND)
        {
            if (m_pAudioSources[index] == null || m_pAudioSources[index].isPlaying == false)
            {
                ++index;
                continue;
            }
            if (string.IsNullOrEmpty(m_pPlaySoundIds[index]) == true)
            {
                ++index;
                continue;
            }
            if (m_pPlaySoundIds[index] == strID.ToLower())
            {
                m_pAudioSources[index].Stop();
                m_pAudioSounds[index] = null;
                ++index;
                continue;
            }
            if (m_pPlaySoundIds[index].IndexOf(strID.ToLower() + "_") >= 0)
            {
                m_pAudioSources[index].Stop();
                m_pAudioSounds[index] = null;
                ++index;
                continue;
            }
            ++index;
        }
    }

    /// <summary>
    /// Finds the slot that owns this source among slots 1 and up, stops it and clears its parked
    /// sound; the music source is never matched.
    /// </summary>
    public void StopEffect(AudioSource pSource)
    {
        if (pSource == null)
        {
            return;
        }

        int index = 1;
        index = 1;
        while (index < MAX_SOUND)
        {
            if (m_pAudioSources[index] == null || m_pAudioSources[index] != pSource)
            {
                ++index;
                continue;
            }
            if (m_pAudioSources[index].isPlaying == true)
            {
                m_pAudioSources[index].Stop();
                m_pAudioSources[index].clip = null;
            }
            m_pAudioSounds[index] = null;
            return;
        }
    }

    /// <summary>
    /// Covers slots 1 to MAX_SOUND - 1, including the story slot, and drops sounds waiting for
    /// clips.
    /// </summary>
    public void StopAllEffect()
    {
        int index = 1;
        index = 1;
        while (index < MAX_SOUND)
        {
            if (m_pAudioSources[index] != null)
            {
                if (m_pAudioSources[index].isPlaying == true)
                {
                    m_pAudioSources[index].Stop();
                    m_pAudioSources[index].clip = null;
                }
            }
            m_pAudioSounds[index] = null;
            ++index;
        }

    }

    public bool IsBgmEnable()
    {
        return m_bPlayBGM;
    }

    public bool IsPlayBgm()
    {
        if (m_pAudioSources[0] == null)
        {
            return false;
        }

        return m_pAudioSources[0].isPlaying;
    }

    /// <summary>
    /// Disabling stops the music but restores m_CurrentBGM, which StopBGM empties, so that enabling
    /// later resumes it.
    /// </summary>
    public void SetBGMEnalbe(bool bEnable)
    {
        if (bEnable == false)
        {
            string strBGM = m_CurrentBGM;
            StopBGM();
            m_CurrentBGM = strBGM;
        }
        else
        {
            if (m_bPlayBGM == false)
            {
                if (m_CurrentBGM != null && m_CurrentBGM != string.Empty)
                {
                    // The flag must be true before PlayBGM runs, because PlayBGM returns early
                    // while BGM is off.
                    m_bPlayBGM = true;
                    PlayBGM(m_CurrentBGM);

                }
            }
        }
        m_bPlayBGM = bEnable;
    }

    public bool IsEffectEnable()
    {
        return m_bPlayEffect;
    }

    /// <summary>
    /// Disabling also stops the story slot, since StopAllEffect covers it.
    /// </summary>
    public void SetEffectEnalbe(bool bEnable)
    {
        if (bEnable == false)
        {
            StopAllEffect();
        }
        m_bPlayEffect = bEnable;
    }

    /// <summary>
    /// Replaces all registrations with entries from a JSON text read token by token with LitJson.
    /// Each entry must give ID and then PATH, optionally followed by TYPE; a missing or unknown
    /// TYPE means SE. CV entries are skipped unless the persistent cv folder exists or sounds load
    /// from Resources.
    /// </summary>
    public void LoadSoundList(string txt)
    {
        if (string.IsNullOrEmpty(txt))
        {
            return;
        }

		bool bLoadCV = false;

		string strCVFolder = DataManager.PathForPersistentDataPath("cv", true);
		//폴더 체크 
		if (System.IO.Directory.Exists(strCVFolder) || DataManager.bLoadAssetBundle == false)
		{
			bLoadCV =true;
		}

        SoundListDataClear();
        JsonReader reader = new JsonReader(txt);
        while (reader.Read())
        {
            // These reset on every pass, so ID and PATH must both be read within one pass of the
            // loop.
            string m_fileName = string.Empty;
            string m_path = string.Empty;
            eSoundType pType = eSoundType.SE;

			if (reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "ID")
			{
                if (reader.Read() == false)
                {
                    break;
                }

				if (reader.Token.ToString() == "String")
				{
					m_fileName = reader.Value.ToString().ToLower();
				}

                // One more read after the ID value lands on the next property name, so the PATH
                // check below sees it in the same pass.
                if (reader.Read() == false)
                {
                    break;
                }
			}

            if (reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "PATH")
            {
                if (reader.Read() == false)
                {
                    break;
                }

                if (reader.Token.ToString() == "String")
                {
                    m_path = reader.Value.ToString();
                }

				// The token after the PATH value is consumed here even when it is not TYPE.
				if (reader.Read() == true)
				{
					if (reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "TYPE")
					{
						if (reader.Read() == false)
						{
							break;
						}

						if (reader.Token.ToString() == "String")
						{
							if (reader.Value.ToString() == "BGM")
							{
								pType = eSoundType.BGM;
							}
							else if (reader.Value.ToString() == "NPC")
							{
								pType = eSoundType.NPC;
							}
							else if (reader.Value.ToString() == "CV")
							{
								pType = eSoundType.CV;
							}
							else if (reader.Value.ToString() == "ADD")
							{
								pType = eSoundType.ADD;
							}
							else if (reader.Value.ToString() == "STORY")
							{
								pType = eSoundType.STORY;
							}
						}
					}
				}
            }

            // For {"ID":"Hit","PATH":"se/hit"} this registers "hit" with file "se/hit" as SE; the
            // ID is lowercased and the path is not.
            if (m_fileName != string.Empty && m_path != string.Empty)
            {
				if (pType == eSoundType.CV && bLoadCV == false)
				{
					continue;
				}
                LoadSound(m_fileName, m_path, pType);
            }
        }

        reader.Close();
    }

    /// <summary>
    /// Marks every registered sound as unused and drops waiting CV requests. Sounds requested
    /// through GetSound afterwards are marked again, and ReleaseSoundNoneUse then frees the rest;
    /// take entries are not touched.
    /// </summary>
    public void SetLoadFlagAllDisable()
    {
        foreach (SoundData pData in m_AudioDic.Values)
        {
            if (pData == null)
            {
                continue;
            }
            pData.m_bLoad = false;
        }
        m_pWaitCVList.Clear();
    }

    /// <summary>
    /// Releases the clips of m_AudioDic entries not requested since the last SetLoadFlagAllDisable
    /// and asks AssetManager to drop their sound/ path. It then clears parked sounds from idle
    /// effect slots.
    /// </summary>
    public void ReleaseSoundNoneUse()
    {
        foreach (SoundData pData in m_AudioDic.Values)
        {
            if (pData == null)
            {
                continue;
            }
            if (pData.pClip != null && pData.m_bLoad == false)
            {
                pData.pClip = null;
                pData.m_bLoad = false;

                AssetManager.Instance().RemoveData("sound/" + pData.strFile);
            }
        }

        int index = 0;
        for (index = 1; index < MAX_SOUND; ++index)
        {
            if (m_pAudioSources[index] != null)
            {
                if (m_pAudioSources[index].isPlaying == true)
                {
                    continue;
                }
            }
            m_pAudioSounds[index] = null;
        }
    }


    /// <summary>
    /// Clamps to 0..1, so 1.5 becomes 1 and -0.2 becomes 0, and applies the value to slot 0 only.
    /// </summary>
    public void SetBGMVolume(float fVolume)
    {
        m_fBGMVolume = fVolume;
        if (m_fBGMVolume < 0)
        {
            m_fBGMVolume = 0;
        }
        else if (m_fBGMVolume > 1)
        {
            m_fBGMVolume = 1;
        }

        if (m_pAudioSources == null)
        {
            return;
        }
        if (m_pAudioSources[0] != null)
        {
            m_pAudioSources[0].volume = m_fBGMVolume;
        }
    }

    /// <summary>
    /// Same clamp, applied to every slot from 1 up, the story slot included.
    /// </summary>
    public void SetEffectVolume(float fVolume)
    {
        m_fEffectVolume = fVolume;
        if (m_fEffectVolume < 0)
        {
            m_fEffectVolume = 0;
        }
        else if (m_fEffectVolume > 1)
        {
            m_fEffectVolume = 1;
        }
        if (m_pAudioSources == null)
        {
            return;
        }
        int index = 1;
        index = 1;
        while (index < MAX_SOUND)
        {
            if (m_pAudioSources[index] != null)
            {
                m_pAudioSources[index].volume = m_fEffectVolume;
            }
            ++index;
        }
    }

    /// <summary>
    /// Requests the effect bundle; in bundle mode, SE sounds load only after SeLoadCallback has
    /// stored it.
    /// </summary>
    public void LoadEffectSound()
    {
        AssetManager.Instance().Add("SE", "sound/effect", new AccestCallback(SeLoadCallback), 0, AssetManager.eLoadType.eAssetOnly);
    }

    public void SeLoadCallback(Object pObj, string pID, string pFilename, int iValue)
    {
        if (pObj == null)
        {
            return;
        }

        AssetBundle pAsset = pObj as AssetBundle;
        m_pSoundEffectBundle = pAsset;
    }


    /// <summary>
    /// Drops the comment bundle and releases unused clips; ADD sounds cannot load again until
    /// LoadCommentSound runs.
    /// </summary>
    public void RemoveCommentSound()
    {
        AssetManager.Instance().RemoveData("cv/comment");
        m_pSoundCommentBundle = null;
        ReleaseSoundNoneUse();
    }

    public void LoadCommentSound()
    {
        AssetManager.Instance().Add("CVCOMMENT", "cv/comment" + DataManager.Instance().GetLocalSoundCVPath(), new AccestCallback(CommentLoadCallback),0, AssetManager.eLoadType.eAssetOnly);
    }
    /// <summary>
    /// Stores the comment bundle and registers the numbered takes of every pending ADD entry from
    /// its assets, then empties the pending list. The ID passed in must have at least seven
    /// characters for the Substring call.
    /// </summary>
    public void CommentLoadCallback(Object pObj, string pID, string pFilename, int iValue)
    {
        if (pObj == null)
        {
            return;
        }

        AssetBundle pAsset = pObj as AssetBundle;

        m_pSoundCommentBundle = pAsset;
        string substrID = pID.Substring(0, 7).ToLower();
        for (int i = 0; i < m_pAddList.Count; ++i)
        {
            LoadSoundRandom(m_pSoundCommentBundle.LoadAllAssets(), m_pAddList[i].strFile, eSoundType.ADD);
        }
        m_pAddList.Clear();
    }

    /// <summary>
    /// Reports true only for a registered CV sound when sounds come from Resources; every other
    /// case returns false.
    /// </summary>
    public bool IsSoundFileCheck(string pID)
    {
        SoundData pData = null;
        if (GetAudio(pID, out pData) == false)
        {
            return false;
        }

        if (pData.eType == eSoundType.CV)
        {
            string CVPath = DataManager.Instance().GetLocalSoundCVPath();
            if (DataManager.bLoadAssetBundle == false)
            {
                return true;
            }
            else
            {
                string strModelID = pID.Substring(0, 7).ToLower();
            }
        }
        return false;

    }

    /// <summary>
    /// Set by PlayStory and cleared by OnStoryPlay, or by Update three seconds after m_fStoryTimer.
    /// </summary>
    bool m_bLoadingStory= false;
    /// <summary>
    /// Asset path of the current story clip, released before the next one loads or in ReleaseStory.
    /// </summary>
    string m_sStoryFileName = string.Empty;

    float m_fStoryTimer = 0;
    public bool IsLoadingStory()
    {
        return m_bLoadingStory;
    }
    /// <summary>
    /// True while a story clip is loading or while the last slot plays anything.
    /// </summary>
    public bool IsPlayStory()
    {
        if( m_bLoadingStory == true)
        {
            return true;
        }

        if (m_pAudioSources[MAX_SOUND - 1] != null && m_pAudioSources[MAX_SOUND - 1].isPlaying == true)
        {
            return true; 
        }
        return false;
    }

    /// <summary>
    /// Needs a source and a clip in the last slot; otherwise this throws.
    /// </summary>
    public float GetStoryTime()
    {
        return m_pAudioSources[MAX_SOUND - 1].clip.length;
    }

    /// <summary>
    /// Loads one story clip for the last slot; the effect switch gates it, and None is ignored.
    /// Episode 3, Comedy, "a01" requests "sound/story/episode3/comical/a01", and types without
    /// their own folder use "global".
    /// </summary>
    public void PlayStory(int iEpsode, eStoryType eType, string sFileName)
    {
        if(IsEffectEnable() == false)
        {
            return;
        }

        if (eType == eStoryType.None)
            return;

        m_bLoadingStory = true;
       
        m_fStoryTimer = Time.time;

        if (string.IsNullOrEmpty(m_sStoryFileName) == false)
        {
            AssetManager.Instance().RemoveData(m_sStoryFileName);
            m_sStoryFileName = string.Empty;
        }
        string strType = "global";
        if(eType == eStoryType.Normal)
        {
            strType = "normal";
        }
        else if (eType == eStoryType.Comedy)
        {
			strType = "comical";
        }
        else if (eType == eStoryType.Sexy)
        {
            strType = "sexy";
        }
        m_sStoryFileName = "sound/story/episode" + iEpsode + "/"+ strType +"/" + sFileName;
        AssetManager.Instance().Add("story", m_sStoryFileName, new AccestCallback(OnStoryPlay), 0, AssetManager.eLoadType.eLoadStory);
    }

    public void StopStory()
    {
        if( m_pAudioSources[MAX_SOUND - 1 ] != null )
        {
            m_pAudioSources[MAX_SOUND - 1].Stop();
        }
    }
    public void ReleaseStory()
    {
        if (string.IsNullOrEmpty(m_sStoryFileName) == false)
        {
            AssetManager.Instance().RemoveData(m_sStoryFileName);
            m_sStoryFileName = string.Empty;
        }
    }
    /// <summary>
    /// Plays the loaded clip once at effect volume in the last slot and tags it "story", so
    /// StopEffect("story") also stops it. A null result only ends the loading state.
    /// </summary>
    public void OnStoryPlay(Object pObj, string pID, string pFilename, int iValue)
    {
        if (pObj == null)
        {
            m_bLoadingStory = false;
            return;
        }

        AudioClip pData = pObj as AudioClip;
        
        if (m_pAudioSources[MAX_SOUND - 1] == null)
        {
            m_pAudioSources[MAX_SOUND - 1] = gameObject.AddComponent<AudioSource>();
        }

        if (pData != null)
        {
            m_pAudioSources[MAX_SOUND - 1].loop = false;
            m_pAudioSources[MAX_SOUND - 1].clip = pData;
            m_pAudioSources[MAX_SOUND - 1].Play();
            m_pAudioSources[MAX_SOUND - 1].volume = m_fEffectVolume;
        }
        m_pPlaySoundIds[MAX_SOUND - 1] = "story";
        m_bLoadingStory = false;
      
    }


    /// <summary>
    /// Looks in registered sounds first, then in takes; keys are compared exactly, so callers
    /// lowercase first.
    /// </summary>
    bool GetAudio(string pID, out SoundData pData)
    {
        if (m_AudioDic.TryGetValue(pID, out pData))
        {
            return true;
        }

        return m_AudioRandomDic.TryGetValue(pID, out pData);
    }


    /// <summary>
    /// Registers bundle assets named BaseName_1, BaseName_2, ... as takes until a number is
    /// missing, matching asset names exactly. If any exist and the base sound is parked in a slot,
    /// that slot is cleared and the _1 take is started through PlayEffect instead.
    /// </summary>
    bool LoadSoundRandom(Object[] pAssetData, string BaseName, eSoundType eType)
    {
        if (pAssetData == null)
        {
            return false;
        }
        int iCount = 0;
        bool bFind = false;
        while (true)
        {
            string pName = BaseName + "_" + (iCount + 1);

            bool bSuccess = false;
            for (int i = 0; i < pAssetData.Length; ++i)
            {
                if (pAssetData[i].name == pName)
                {
                    bSuccess = true;
                    break;
                }
            }

            if (bSuccess == false)
            {
                break;
            }
            bFind = true;
            // Take ID and file name are the same; for one already registered, LoadSound returns
            // null and nothing changes.
            LoadSound(pName, pName, eType, true);
            ++iCount;
        }

        if (bFind == true)
        {
            SoundData pOriginData = null;
            if (GetAudio(BaseName.ToLower(), out pOriginData) == true)
            {
                for (int i = 0; i < MAX_SOUND; ++i)
                {
                    if (m_pAudioSounds[i] == pOriginData)
                    {
                        m_pAudioSources[i].clip = null;
                        m_pAudioSounds[i] = null;

                        PlayEffect(BaseName.ToLower() + "_1", false);
                    }
                }
            }
        }

        return bFind;
    }

    /// <summary>
    /// Drops all takes; sources already playing one keep playing.
    /// </summary>
    public void RemoveRandomSound()
    {
        m_AudioRandomDic.Clear();
    }
    /// <summary>
    /// Resources counterpart: loads Path + ID_1, ID_2, ... until one is missing, registering each
    /// take and attaching its clip at once. Returns whether any was found.
    /// </summary>
    public bool LoadSoundRandom(string Path, string pID, eSoundType eType)
    {
        int iCount = 0;

        while (true)
        {
            string pName = GetRandomIDName(pID, iCount + 1);
            Object pObj = Resources.Load(Path + pName);

            if (pObj == null)
            {
                break;
            }
            LoadSound(pName, pName, eType, true);
            SoundLoadCallback(pObj, pName, string.Empty, 0);
            ++iCount;
        }
        if (iCount == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gives a registered base sound a randomly chosen take: all numbered takes under Path are
    /// loaded and registered with the base type, then one becomes the base entry's clip. With three
    /// takes, Random.Range(0, 3) picks index 0, 1 or 2; the result is false when the base is
    /// unknown or no take exists.
    /// </summary>
    public bool RandomPlay(string Path, string pID)
    {
        SoundData pData = null;
        if (GetAudio(pID, out pData) == false)
        {
            return false;
        }

        List<Object> pObjList = new List<Object>();

        int iCount = 0;
        while (true)
        {
            string pName = GetRandomIDName(pID, iCount + 1);
            Object pObj = Resources.Load(Path + pName);

            if (pObj == null)
            {
                break;
            }
            LoadSound(pName, pName, pData.eType, true);
            pObjList.Add(pObj);
            ++iCount;
        }
        if (pObjList.Count == 0)
        {
            return false;
        }
        int iRandomID = Random.Range(0, pObjList.Count);

        SoundLoadCallback(pObjList[iRandomID], pID, string.Empty, 0);
        return true;
    }
}
