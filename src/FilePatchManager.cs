/*
 * Brings the device's patch files in line with the server's file lists for the eMainPatch or
 * eCVPatch set, one step per request across many frames. NextStep advances m_eNowPatchStep and
 * starts one download coroutine or server request; that request stores text in m_PatchStrs or
 * bytes in m_DownBytes and sets m_eDownState, and Update reacts to that state on later frames by
 * calling NextStep again, opening a failure popup, or writing the downloaded file. ProcCheckUpdate
 * compares the client and server lists, collects the entries whose versions differ and, usually
 * after a popup, downloads them one at a time, extracting zip entries on a worker thread. After
 * each file the local version list is rewritten. Once every file is done, EndFilePatch sets
 * ePatchEnd, where Update paces further data and asset loading and reports progress to the title
 * or file-update UI.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using System.Security;
using System.Threading;

using UnityEngine;

/// <summary>
/// Holds one patch run at a time. The lists, counters and progress text live on the instance, while
/// the patch kind and the two auto-patch flags are static, so a newly added component starts with
/// the kind and flags left by the previous run.
/// </summary>
public class FilePatchManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and returned by Instance(); stays null until a component has woken.
    /// </summary>
    private static FilePatchManager m_Instance = null;

    /// <summary>
    /// Counts this instance's Awake calls. The count is per instance, so each new component takes
    /// over as the manager: TitleUI, LoginScene and FileUpdateUI add a fresh one to run a patch kind.
    /// </summary>
    private int m_iCreateCount = 0;

    // 현재 패치하려는 파일 종류
    public static ePatchFileKind m_ePatchFileKind = ePatchFileKind.eMainPatch;
    /// <summary>
    /// Set when the user accepts a main patch. While true, an eCVPatch run that finds changes with
    /// the title UI shown and m_bOtherAutoPatch set starts downloading without a prompt, and a
    /// cancelled CV prompt ends the patch instead of quitting.
    /// </summary>
    public static bool m_bMainPatchProcessing = false;  // 메인에셋 처리중
    /// <summary>
    /// Set by ProcCheckUpdate during an eCVPatch run when a local CV list text is already held, and
    /// only ever set to true in this file; it selects the no-prompt or plain-prompt paths for CV
    /// patches.
    /// </summary>
    public static bool m_bOtherAutoPatch = false;
    /// <summary>
    /// Created by NextStep when PatchVersionCheck.IsChecked() is false; Update polls its Update()
    /// every frame of eReadPatchCleaner until it returns true.
    /// </summary>
    PatchVersionCheck clPatchVersionCheck = null;       // 리소스 정리 체크

    public static FilePatchManager Instance()
    {
        return m_Instance;
    }

    public static bool IsDev()
    {
        if (JCLoginNetworkManager.m_ServerIP.IndexOf("lanrozo") >= 0)
            return true;
        return false;
    }

    /// <summary>
    /// Both maps are keyed by the entry's relative path. The server map is filled from the server
    /// list text and the client map from the device's version list; a repeated path overwrites the
    /// earlier entry's version and size in place.
    /// </summary>
    protected Dictionary<string, PatchFileInfo> m_ServerPatchList = new Dictionary<string, PatchFileInfo>();
    protected Dictionary<string, PatchFileInfo> m_ClientPatchList = new Dictionary<string, PatchFileInfo>();

    /// <summary>
    /// Entries whose version differs from the client's, downloaded in order using m_iNowPatchCount
    /// as the index.
    /// </summary>
    protected List<PatchFileInfo> m_pNeedPatchs = new List<PatchFileInfo>();
    /// <summary>
    /// Unchanged entries plus every entry whose path starts with "version"; they are written into
    /// the local list text when the user accepts the patch.
    /// </summary>
    protected List<PatchFileInfo> m_pCompletePatchs = new List<PatchFileInfo>();


    /// <summary>
    /// Set on the main thread just before the unzip thread starts and read by that thread; the
    /// archive is written to and extracted into the persistent data folder.
    /// </summary>
    protected string m_PatchFolder = null;
    protected string m_PatchFile = null;

    /// <summary>
    /// True from the start of extraction until the archive is deleted; the READY branch of Update
    /// only reports unzip progress while it is set.
    /// </summary>
    protected bool m_bUnZipProcess = false;

    /// <summary>
    /// Server entry count after each list comparison, and the number of list entries handled so far
    /// (complete entries plus one per finished download).
    /// </summary>
    int m_iPatchFileCount = 0;
    int m_iNowPathFileCount = 0;

    /// <summary>
    /// Shared percentage: download progress during PROGRESS, unzip progress while extracting, and
    /// DS-file progress at ePatchEnd, where LoadAssets also reads it.
    /// </summary>
    int m_iPatchPercent = 0;
    /// <summary>
    /// Entry count of the archive being extracted, used as the denominator of unzip progress.
    /// </summary>
    int m_unzipfileCount = 0;
    /// <summary>
    /// Written by the worker thread: 0 while extracting, and the code treats 1 as success; any
    /// other result sets DOWNFAIL.
    /// </summary>
    int m_unzipResult = 0;
    /// <summary>
    /// One-element arrays handed to the decompressor so the worker thread can report progress
    /// through a shared reference; Update divides slot 0 by m_unzipfileCount.
    /// </summary>
    int[] m_unzipprogress = new int[1];
    /// <summary>
    /// Seconds Update waits after a successful extraction before deleting the archive; the worker
    /// thread sets 0.5, which at 60 frames per second is about 30 frames.
    /// </summary>
    float m_fResultWaittime = 1.0f;
    int[] m_unzipprogress2 = new int[1];

    /// <summary>
    /// Set when CheckDSFileVersion finds a version mismatch and cleared by EndFilePatch; reported
    /// through IsRetryPatch.
    /// </summary>
    protected bool m_bRetryPatch = false;

    /// <summary>
    /// Non-null only while a coroutine's load is running; the coroutine disposes and clears it when
    /// done, and Update handles a success only after that.
    /// </summary>
    protected FilePatchData m_FilePatchWWW = null;
    /// <summary>
    /// Path of the most recent request, printed when a file patch fails.
    /// </summary>
    protected string m_PatchFileName = null;

    /// <summary>
    /// Handshake between the download code and Update: PROGRESS while loading, DOWNSUCCESS or
    /// DOWNFAIL when finished, READY when idle or extracting.
    /// </summary>
    protected eFileDownLoadState m_eDownState = eFileDownLoadState.READY;
    /// <summary>
    /// Payload of the last successful download outside the list-reading steps; WritePatchFile
    /// writes it to disk and refuses a null or empty array.
    /// </summary>
    protected byte[] m_DownBytes = null;

    protected float m_fBeginDonwTime = 0.0f;
    protected float m_fBeginDownProgress = 0.0f;

    protected int m_iNowPatchCount = 0;

    const int CHECKRETRYGETFILECOUNT = 10;
    const float RETRYPATCHSTARTTIME = 1.0f;

    private string m_NowPatchString = string.Empty;
    private string m_TotalPatchString = string.Empty;

    /// <summary>
    /// Set whenever at least one file needs downloading or RetryPatch runs; when still false at
    /// EndFilePatch, DataManager is told to disregard the game text.
    /// </summary>
    protected bool m_bChangeGameTextFile = false;

    /// <summary>
    /// Accumulated text of the local version list, one entry per line, written to disk after each
    /// finished download; ClearPatchList does not reset it.
    /// </summary>
    protected string m_DownLoadfileList = string.Empty;
    protected float m_fFileDownWaitTime = 7.0f;

    /// <summary>
    /// One text slot per ePatchListStr value; a null or empty slot makes ReadPatchList add nothing.
    /// </summary>
    public string[] m_PatchStrs = new string[5];

    private bool m_bZipReDownLoad = false;
    private bool m_bNonCheckZipReDownLoad = false;


    /// <summary>
    /// Slot names for m_PatchStrs; eCount equals the array length and also serves as the "no slot"
    /// marker when a finished download is routed.
    /// </summary>
    public enum ePatchListStr
    {
        eClient_ZIPV = 0,
        eServer_ZIPV,
        eClient_V,
        eServerV,
        eClientConfig,
        eCount
    }

    /// <summary>
    /// Current step of the state machine in NextStep; ePatchEnd means the file patch is over and
    /// Update moves on to DS and asset loading.
    /// </summary>
    public ePatchStep m_eNowPatchStep = ePatchStep.ePatchStepNone;

    /// <summary>
    /// Non-zero after a failed or errored server list request; it blocks the DS loading done at
    /// ePatchEnd.
    /// </summary>
    public int m_iError = 0;

    /// <summary>
    /// Number of LoadAssets stages already run, so each stage runs at most once per component.
    /// </summary>
    protected int m_iLoadAssetFiles = 0;
    /// <summary>
    /// Frames to wait before acting on DOWNSUCCESS; NextStep sets it to 2.
    /// </summary>
    protected int m_iDownLoadFileDelay = 0;
    protected const int FAILED_MAX = 10;
    protected int m_iFailedCount = 0;

    /// <summary>
    /// Total bytes of the entries to download and bytes of downloads already finished; together
    /// they drive the "x MB / y MB" text.
    /// </summary>
    protected long m_lTotalPatchSize = 0;
    protected long m_lNowPatchSize = 0;

    /// <summary>
    /// The first Awake of this component keeps its object across scene loads and makes it the
    /// static instance; if the same component were woken again its object would be destroyed
    /// instead.
    /// </summary>
    void Awake()
    {
        if (m_iCreateCount == 0)
        {
            DontDestroyOnLoad(this.gameObject);
            m_Instance = this;

            m_NowPatchString = string.Empty;
            m_TotalPatchString = string.Empty;
        }
        else
        {
            Destroy(this.gameObject);
        }
            
        ++m_iCreateCount;
    }

    void Start()
    {

    }


    /// <summary>
    /// Runs every frame: finds the title UI under either of its two names and the file-update UI,
    /// acts on the current step and download state, then pushes percent and text to the title UI if
    /// present, otherwise to the file-update UI.
    /// </summary>
    void Update()
    {
        TitleUI pUI = UIManager.Instance().GetUI("TitleUI") as TitleUI;
        if (pUI == null)
            pUI = UIManager.Instance().GetUI("TitleSmallSizeUI") as TitleUI;

        FileUpdateUI pFileUpdateUI = UIManager.Instance().GetUI("FileUpdateUI") as FileUpdateUI;
        // After the patch, an eCVPatch run reads one DS file per frame until DataManager reports
        // the load clear, unless an error was recorded.
        if (m_eNowPatchStep == ePatchStep.ePatchEnd)
        {
            if (pUI != null && m_iError == 0 && DataManager.Instance() != null)
            {
                if (DataManager.Instance().IsLoadClear() == false && m_ePatchFileKind == ePatchFileKind.eCVPatch)
                {
                    bool bNextDS = true;
                    // Progress assumes 88 DS files; for example, 44 files read gives (44 / 88) *
                    // 100 = 50 percent.
                    m_iPatchPercent = (int)((DataManager.Instance().m_iNowReadDSFile / 88.0f) * 100.0f); 

                    // Asset stages start only past 10 percent, and DS reading pauses on any frame
                    // where AssetManager has not finished loading.
                    if (DataManager.bLoadAssetBundle == true && m_iPatchPercent > 10)
                    {
                        LoadAssets();

                        if (AssetManager.Instance().IsLoadComplete() == false)
                            bNextDS = false;
                    }

                   if (bNextDS == true)
                        DataManager.Instance().UpdateReadDSFile();
                }
            }

            // Forced back to READY each frame at ePatchEnd so none of the download branches below
            // run again.
            m_eDownState = eFileDownLoadState.READY;
        }

        if (m_eDownState == eFileDownLoadState.DOWNSUCCESS)
        {
            // With a delay of 2, the first success frame drops it to 1 and returns, the second
            // drops it to 0 and continues, so success is handled no earlier than the second frame.
            if (m_iDownLoadFileDelay > 0)
                --m_iDownLoadFileDelay;

            if (m_iDownLoadFileDelay > 0)
                return;

            // Returns while a load object still exists unless it is finished and carries an error
            // text; normally success is handled only after the coroutine has disposed and cleared
            // it.
            if (m_FilePatchWWW != null)
            {
                if (m_FilePatchWWW.isDone == false || string.IsNullOrEmpty(m_FilePatchWWW.error))
                    return;
            }


            if (m_eNowPatchStep == ePatchStep.eReadClientConnectConfig)
            {
                if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                {
                    // Only a main patch parses the connection config; a CV patch advances without
                    // reading it.
                    DataManager.Instance().ReadClientConnectionInfo(m_PatchStrs[4]);
                }
                else
                {

                }
                
                NextStep();
            }
            else if (m_eNowPatchStep == ePatchStep.eReadClientFileVersion)
            {
                NextStep();
            }
            else if (m_eNowPatchStep == ePatchStep.eReadServerFileVersion)
            {
                // A main patch gets its server list through OnServerFilePatchList, which calls
                // NextStep itself, so nothing happens here for that kind.
                if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                {
                }
                else
                {
                    NextStep();
                }
            }
            else if (m_eNowPatchStep == ePatchStep.eReadClientZipVersion)
            {
                NextStep();
            }
            else if (m_eNowPatchStep == ePatchStep.eReadServerZipVersion)
            {
                NextStep();
            }
            else if (m_eNowPatchStep == ePatchStep.eDownLoadClientFile)
            {
                NextStep();
            }
            else if (m_eNowPatchStep == ePatchStep.eFilePatch || m_eNowPatchStep == ePatchStep.eZipFilePatch)
            {
                if (m_FilePatchWWW == null)
                {
                    // A write failure becomes DOWNFAIL, which on the next frame opens the failure
                    // popup for the same list index.
                    if (WritePatchFile(m_pNeedPatchs[m_iNowPatchCount].strPath) == false)
                    {
                        Debug.LogError("m_eDownState = eFileDownLoadState.DOWNFAIL");
                        m_eDownState = eFileDownLoadState.DOWNFAIL;
                        return;
                    }

                    // A plain file is finished once written, so it is recorded in the local list
                    // and the next download starts.
                    if (m_eNowPatchStep == ePatchStep.eFilePatch)
                    {
                        NextFileDownProcess();
                    }
                    else
                    {
                        // The archive is extracted on a worker thread; switching to READY hands
                        // progress tracking and completion to the READY branch below.
                        m_bUnZipProcess = true;
                        m_eDownState = eFileDownLoadState.READY;

                        m_PatchFolder = Application.persistentDataPath;
                        m_PatchFile = m_pNeedPatchs[m_iNowPatchCount].strPath;
                        m_unzipResult = 0;

                        Thread decompress = new Thread(new ThreadStart(UnZipFile));
                        decompress.Priority = System.Threading.ThreadPriority.Normal;
                        decompress.Start();
                    }
                }
            }
        }
        else if (m_eDownState == eFileDownLoadState.PROGRESS)
        {
            if (m_FilePatchWWW != null)
            {
                // Download progress for the current file as a whole percent.
                m_iPatchPercent = (int)(m_FilePatchWWW.progress * 100.0f);

                if (m_eNowPatchStep == ePatchStep.eFilePatch || m_eNowPatchStep == ePatchStep.eZipFilePatch)
                {
                    if (m_pNeedPatchs != null && m_pNeedPatchs.Count > m_iNowPatchCount && m_iNowPatchCount >= 0 && m_pNeedPatchs[m_iNowPatchCount] != null)
                    {
                        //	Downloading file... ({0}%)
                        string strText = DataManager.Instance().GetGameText("DownLoading");
                        if (strText == null)
                        { strText = "Downloading file...({0}%)"; }

                        // Shown bytes are finished bytes plus the current file's share; for
                        // example, 1 MB finished plus a 2 MB file at 50 percent gives 2 MB, and
                        // with 4 MB in total the text reads "2.0MB / 4.0MB " followed by 50
                        // percent.
                        long Count = m_lNowPatchSize;
                        float fPercent = ((float)m_iPatchPercent * 0.01f);
                        Count += (long)(m_pNeedPatchs[m_iNowPatchCount].lSize * fPercent);

                        // Totals of at least 1 MB (1048576 bytes) are shown in MB, smaller ones in
                        // KB.
                        if (m_lTotalPatchSize >= 1024 * 1024)
                        {
                            m_TotalPatchString = string.Format("{0:F1}MB / {1:F1}MB ", ((double)Count / (1024.0 * 1024.0)), ((double)m_lTotalPatchSize / (1024.0 * 1024.0)));
                        }
                        else
                        {
                            m_TotalPatchString = string.Format("{0:F1}KB / {1:F1}KB ", ((double)Count / 1024.0), ((double)m_lTotalPatchSize / 1024.0));
                        }

                        // Dividing by the total only when it is positive avoids a division by
                        // zero.
                        if (m_lTotalPatchSize > 0)
                            m_NowPatchString = m_TotalPatchString + string.Format(strText, Count * 100 / m_lTotalPatchSize);
                        else
                            m_NowPatchString = m_TotalPatchString + string.Format(strText, Count * 100);
                    }
                }
            }
        }
        else if (m_eDownState == eFileDownLoadState.DOWNFAIL)
        {
            // Failing to read a local list or the server zip list is not fatal; the step moves on
            // with whatever text that slot holds. A failed main server file list is not handled
            // here.
            if (m_eNowPatchStep == ePatchStep.eReadClientConnectConfig || m_eNowPatchStep == ePatchStep.eReadClientFileVersion || m_eNowPatchStep == ePatchStep.eReadClientZipVersion || m_eNowPatchStep == ePatchStep.eReadServerZipVersion)
            {
                NextStep();
            }
            else if (m_eNowPatchStep == ePatchStep.eFilePatch || m_eNowPatchStep == ePatchStep.eZipFilePatch)
            {
               
                if (string.IsNullOrEmpty(m_PatchFileName) == false)
                {
                    MonoBehaviour.print("File Patch Fail: " + m_PatchFileName);
                }

                // Resetting to READY before the popup keeps this branch from opening another popup
                // each frame; OK in the popup retries the same index through ReqFilePatchFail.
                m_eDownState = eFileDownLoadState.READY;
                UIManager.Instance().OpenPopup(new PopupCallBack(ReqFilePatchFail), null, DataManager.Instance().GetGameText("AppUpdate_Filedown_Fail"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            }
        }
        else if (m_eDownState == eFileDownLoadState.READY)
        {
            if (m_eNowPatchStep == ePatchStep.eReadPatchCleaner)
            {
                //	리소스 파일 정리중 
                m_NowPatchString = DataManager.Instance().GetGameText("CleanupResources");
                if (m_NowPatchString == null)
                    m_NowPatchString = "리소스 파일 정리중(NonGameTextID)";

                // Stays at this step until the version check reports that it has finished.
                if (clPatchVersionCheck != null)
                {
                    if (clPatchVersionCheck.Update() == true)
                    {
                        NextStep();
                    }
                }
            }
            else if (m_eNowPatchStep == ePatchStep.eZipFilePatch)
            {
                if (m_bUnZipProcess)
                {
                    //	Decompressing file...({0}%)
                    string strText = DataManager.Instance().GetGameText("Decompressing");
                    if (strText == null)
                    { strText = "Decompressing file...({0}%)"; }

                    // The current archive counts as fully downloaded while extracting, so the byte
                    // part of the text stays fixed and only the percent bar moves.
                    long Count = m_lNowPatchSize;
                    float fPercent = 1.0f;
                    Count += (long)(m_pNeedPatchs[m_iNowPatchCount].lSize * fPercent);

                    if (m_lTotalPatchSize > 0)
                        m_NowPatchString = m_TotalPatchString + string.Format(strText, Count * 100 / m_lTotalPatchSize);
                    else
                        m_NowPatchString = m_TotalPatchString + string.Format(strText, Count * 100);


                    if (m_unzipResult == 1)
                    {
                        m_iPatchPercent = 100;

                        // Waits out m_fResultWaittime, then deletes the archive and records the
                        // entry, which either starts the next download or ends the zip phase.
                        if (m_fResultWaittime > 0.0f)
                            m_fResultWaittime -= Time.deltaTime;

                        if (m_fResultWaittime <= 0.0f)
                        {
                            FileInfo oFile = null;
                            oFile = new FileInfo(m_PatchFolder + "/" + m_PatchFile);

                            if (oFile.Exists)
                            {
                                oFile.Delete();
                            }
                            m_bUnZipProcess = false;

                            NextFileDownProcess();
                        }
                    }
                    else
                    {
                        // Extraction percent from entries done over entries in the archive; for
                        // example, 30 of 120 entries gives 25 percent.
                        m_iPatchPercent = (int)(((float)m_unzipprogress[0] / (float)m_unzipfileCount) * 100.0f);
                    }

                    
                }

            }

        }

        if (pUI != null)
        {
            // The percent bar is updated only during downloads and after the patch; the text is
            // always updated.
            if (m_eNowPatchStep == ePatchStep.eFilePatch || m_eNowPatchStep == ePatchStep.eZipFilePatch || m_eNowPatchStep == ePatchStep.ePatchEnd)
                pUI.SetPercent(m_iPatchPercent, m_eNowPatchStep);

            pUI.SetTextLabel(m_NowPatchString);
        }
        else if (pFileUpdateUI != null)
        {
            if (m_eNowPatchStep == ePatchStep.eFilePatch || m_eNowPatchStep == ePatchStep.eZipFilePatch || m_eNowPatchStep == ePatchStep.ePatchEnd)
                pFileUpdateUI.SetPercent(m_iPatchPercent, m_eNowPatchStep);

            // Once the patch has ended and DataManager reports the load clear, the file-update UI
            // shows the completion text.
            if (Instance().IsAssetLoadEnd() && Instance().IsPatchEnd())
            {
                m_NowPatchString = DataManager.Instance().GetGameText("Patch_Complete_Text");
            }

            pFileUpdateUI.SetText(m_NowPatchString);

        }
    }

    /// <summary>
    /// Runs staged one-time loads tied to the DS progress percent. Each 10 percent unlocks one more
    /// stage, and stages from m_iLoadAssetFiles up to percent / 10 - 1 run now; for example, at 35
    /// percent with none done, stages 0, 1 and 2 run, and at 100 percent all ten have run. Percent
    /// values past 109 reach indexes with no case, so nothing more happens.
    /// </summary>
    void LoadAssets()
    {
        int iLoadCount = (m_iPatchPercent / 10);

        for (int i = m_iLoadAssetFiles; i < iLoadCount; ++i)
        {
            switch (i)
            {
                case 0:
                    EffectManager.Instance().MakeFirstEffect();
                    break;
                case 1:
                    UIManager.Instance().MakeFirstEffect();
                    break;
                case 2:
                    UIManager.Instance().LoadTexBundle("charitem");
                    break;
                case 3:
                    UIManager.Instance().LoadTexBundle("equip");
                    break;
                case 4:
                    UIManager.Instance().LoadTexBundle("item");
                    break;
                case 5:
                    UIManager.Instance().LoadTexBundle("itemetc");
                    break;
                case 6:
                    UIManager.Instance().LoadTexBundle("skill");
                    break;
                case 7:
                    UIManager.Instance().LoadTexBundle("unit");
                    break;
                case 8:
                    SoundManager.Instance().LoadEffectSound();
                    break;
                case 9:
                    SoundManager.Instance().LoadCommentSound();
                    break;
            }
        }

        m_iLoadAssetFiles = iLoadCount;
    }

    // 리소스 체크 
    public void ProcCheckUpdate(ePatchStep eStep)
    {
        // Compares the client and server lists for eStep and decides how to proceed; a step other
        // than the two patch steps returns with nothing read. Entries are added to whatever the
        // maps and lists already hold, so the zip paths call ClearPatchList before re-entering.
        m_eDownState = eFileDownLoadState.READY;

        if (eStep == ePatchStep.eFilePatch)
        {
            // File patching compares the device's version list against the server file list; zip
            // patching compares the zip lists.
            ReadPatchList(false, m_PatchStrs[(int)ePatchListStr.eClient_V]);
            ReadPatchList(true, m_PatchStrs[(int)ePatchListStr.eServerV]);
        }
        else if (eStep == ePatchStep.eZipFilePatch)
        {
            ReadPatchList(false, m_PatchStrs[(int)ePatchListStr.eClient_ZIPV]);
            ReadPatchList(true, m_PatchStrs[(int)ePatchListStr.eServer_ZIPV]);
        }
        else
        {
            return;
        }

        // For an eCVPatch run, having either local CV list text turns on the no-prompt path used
        // when the main patch is already running.
        if (m_ePatchFileKind == ePatchFileKind.eCVPatch)
        {
            if (m_PatchStrs[(int)ePatchListStr.eClient_V] != null || m_PatchStrs[(int)ePatchListStr.eClient_ZIPV] != null)
            {
                m_bOtherAutoPatch = true;
            }
        }

        m_eNowPatchStep = eStep;

        long iAssetCompleteFile = 0;
        long iAssetNeedFile = 0;

        long iCompleteFile = 0;
        long iNeedfile = 0;

        foreach (PatchFileInfo pPatchFileInfo in m_ServerPatchList.Values)
        {
            // A path starting with "version" (IndexOf returns 0) goes straight to the complete
            // list and adds nothing to any size sum; for example "version_x.json" is skipped,
            // while "a/version.json" is compared like any other entry.
            if(pPatchFileInfo.strPath.IndexOf("version") == 0)
            { //version file not patch
                m_pCompletePatchs.Add(pPatchFileInfo);
            }
            else
            {
                // Sums the size of every compared ".asset" entry, changed or not, for the zip
                // re-download check below.
                if (pPatchFileInfo.strPath.IndexOf(".asset") >= 0)
                    iAssetCompleteFile += pPatchFileInfo.lSize;

                iCompleteFile += pPatchFileInfo.lSize;

                PatchFileInfo pOldPatchFileInfo;
                // A client entry with the same version marks the file complete; a missing client
                // entry or any different version, lower or higher, marks it needed.
                if (m_ClientPatchList.TryGetValue(pPatchFileInfo.strPath, out pOldPatchFileInfo))
                {
                    if (pOldPatchFileInfo.lVersion == pPatchFileInfo.lVersion)
                    {
                        m_pCompletePatchs.Add(pPatchFileInfo);
                        continue;
                    }
                }

                if (pPatchFileInfo.strPath.IndexOf(".asset") >= 0)
                    iAssetNeedFile += pPatchFileInfo.lSize;

                iNeedfile += pPatchFileInfo.lSize;

                m_pNeedPatchs.Add(pPatchFileInfo);

                m_bChangeGameTextFile = true;
            }
        }

        string strMessage = string.Empty;

        if (m_pNeedPatchs.Count > 0)
        {
            if (GetFilePatchProc() == false)
            {
                EndFilePatch();
                return;
            }

            // Adds the needed sizes onto the running total; ClearPatchList is what resets it.
            for (int i = 0; i < m_pNeedPatchs.Count; i++)
            {
                m_lTotalPatchSize += m_pNeedPatchs[i].lSize;
            }

            bool bReqFilePatchFuncCall = false;

            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                // The first time a main patch reaches file patching, it checks whether so many
                // assets changed that fetching the zip archives would be preferable; the flag
                // keeps this check to one time.
                if (eStep == ePatchStep.eFilePatch && m_bNonCheckZipReDownLoad == false)
                {
                    m_bNonCheckZipReDownLoad = true;

                    bool bReDown = false;

                    // Integer math: with 900 MB of asset entries and 601 MB of them changed, 900 *
                    // 2 / 3 = 600 is below 601, so the zip archives are fetched again.
                    if (((iAssetCompleteFile * 2) / 3) < iAssetNeedFile)
                        bReDown = true;

                    if (bReDown == true)
                    {
                        ClearPatchList();
                        m_bZipReDownLoad = true;

                        // With the client zip list cleared, the zip comparison finds no local
                        // entries, so every zip archive is needed.
                        m_PatchStrs[(int)ePatchListStr.eClient_ZIPV] = null;
                        ProcCheckUpdate(ePatchStep.eZipFilePatch);

                        return;
                    }
                }

                if (eStep == ePatchStep.eFilePatch)
                    strMessage = string.Format("{0}\n\n{1} {2:0.0}MB",
                        DataManager.Instance().GetGameText("ReqDataUpdate"),
                        "File Size :", ((float)iNeedfile / 1048576.0f));
                else
                    strMessage = string.Format("{0}\n\n{1} {2:0.0}MB",
                        DataManager.Instance().GetGameText("ReqDataUpdate"),
                        "ZipFile Size :", ((float)iNeedfile / 1048576.0f));

                // Main patch asks OK or Cancel; OK starts downloading through ReqFilePatchFunc,
                // Cancel quits on mobile.
                UIManager.Instance().OpenPopup(new PopupCallBack(ReqFilePatchFunc), new UICallback(OnFilePatchUI), strMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
            }
            else
            {
                TitleUI pUI = UIManager.Instance().GetUI("TitleUI") as TitleUI;
                if (pUI == null)
                    pUI = UIManager.Instance().GetUI("TitleSmallSizeUI") as TitleUI;

                if (pUI != null)
                {
                    // For an eCVPatch run with the title UI: with no local CV list it prompts only
                    // when m_bCVDataQuest is false and otherwise ends the patch; with a local list
                    // it starts without asking during a main patch, and prompts otherwise.
                    if (m_bOtherAutoPatch == false)
                    {
                        if (DataManager.Instance().m_bCVDataQuest == false)
                        {
                            if (eStep == ePatchStep.eFilePatch)
                                strMessage = string.Format("{0}\n\n{1} {2:0.0}MB", DataManager.Instance().GetGameText("CharVoice_Patch_Text"), "File Size :", ((float)iNeedfile / 1048576.0f));
                            else
                                strMessage = string.Format("{0}\n\n{1} {2:0.0}MB", DataManager.Instance().GetGameText("CharVoice_Patch_Text"), "ZipFile Size :", ((float)iNeedfile / 1048576.0f));

                            UIManager.Instance().OpenPopup(new PopupCallBack(ReqFilePatchFunc), null, strMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
                        }
                        else
                        {
                            EndFilePatch();
                        }
                    }
                    else if (m_bMainPatchProcessing == true)
                    {
                        bReqFilePatchFuncCall = true;
                    }
                    else
                    {
                        if (eStep == ePatchStep.eFilePatch)
                            strMessage = string.Format("{0}\n\n{1} {2:0.0}MB",
                                DataManager.Instance().GetGameText("ReqDataUpdate"),
                                "File Size :", ((float)iNeedfile / 1048576.0f));
                        else
                            strMessage = string.Format("{0}\n\n{1} {2:0.0}MB",
                                DataManager.Instance().GetGameText("ReqDataUpdate"),
                                "ZipFile Size :", ((float)iNeedfile / 1048576.0f));

                        UIManager.Instance().OpenPopup(new PopupCallBack(ReqFilePatchFunc), new UICallback(OnFilePatchUI), strMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
                    }
                }
                else
                {
                    if (eStep == ePatchStep.eFilePatch)
                        strMessage = string.Format("{0}\n\n{1} {2:0.0}MB",
                            DataManager.Instance().GetGameText("ReqDataUpdate"),
                            "File Size :", ((float)iNeedfile / 1048576.0f));
                    else
                        strMessage = string.Format("{0}\n\n{1} {2:0.0}MB",
                            DataManager.Instance().GetGameText("ReqDataUpdate"),
                            "ZipFile Size :", ((float)iNeedfile / 1048576.0f));

                    UIManager.Instance().OpenPopup(new PopupCallBack(ReqFilePatchFunc), null, strMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
                }
            }

            // Started only after the branch above has finished building its message, so all needed
            // entries are already listed.
            if (bReqFilePatchFuncCall == true)
            {
                ReqFilePatchFunc(true);
            }
        }
        else
        {
            // With nothing to download, the file patch ends. With the zip archives up to date, the
            // server's baseline list is fetched instead, and NextStep later saves it as the
            // device's list and runs the file comparison against it.
            if (eStep == ePatchStep.eFilePatch)
            {
                EndFilePatch();
            }
            else
            {
                ClearPatchList();          

                m_eNowPatchStep = ePatchStep.eDownLoadClientFile;

                if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                {
                    StartCoroutine(DownLoadDataFile("mainzip/oriversion.json", true));
                }
                else
                {
                    StartCoroutine(DownLoadDataFile("cvzip/oriversion_cv.json", true));
                }
            }
            
        }
    }

    /// <summary>
    /// Popup setup callback; it switches the popup to its file-patch layout and does nothing when
    /// the UI is missing.
    /// </summary>
    public void OnFilePatchUI(UIBase pUI, int iSel)
    {
        if (pUI == null)
            return;
        PopupUI pPopup = (PopupUI)pUI;
        if (pPopup == null)
            return;

        pPopup.SetFilePatch();
    }

    /// <summary>
    /// Quits only on Android and iOS; on other platforms the call does nothing.
    /// </summary>
    public void ApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Popup callback: OK clears the lists and rechecks the zip archives, anything else quits on
    /// mobile.
    /// </summary>
    public void ZipReDownLoad(bool bOK)
    {
        UIManager.Instance().RemoveUI("PopupUI");
        {
            if (bOK == true)
            {
                ClearPatchList();
                m_bZipReDownLoad = true;
                ProcCheckUpdate(ePatchStep.eZipFilePatch);
            }
            else
            {
                ApplicationQuit();
            }
        }
    }

    /// <summary>
    /// Popup answer for the download prompt; it is also called directly with true for the no-prompt
    /// path.
    /// </summary>
    public void ReqFilePatchFunc(bool bOK)
    {
        TitleUI pUI = UIManager.Instance().GetUI("TitleUI") as TitleUI;
        if (pUI == null)
            pUI = UIManager.Instance().GetUI("TitleSmallSizeUI") as TitleUI;

        if (bOK)
        {
            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                m_bMainPatchProcessing = true;
            }

            // Puts the unchanged entries into the local list text without writing the file yet;
            // the first finished download writes them together with itself. The index is reset
            // before NextStep so the first needed entry is fetched.
            m_iNowPathFileCount = m_pCompletePatchs.Count;
            SaveClientFile(m_pCompletePatchs, 0, m_pCompletePatchs.Count, false);
            m_iNowPatchCount = 0;

            NextStep();
            
        }
        else
        {
            // Cancelling a main patch quits on mobile. Cancelling a CV patch quits only when no
            // main patch runs, m_bCVDataQuest is set and the title UI is shown; otherwise the
            // patch ends and the file-update UI closes.
            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                ApplicationQuit();
            }
            else
            {
                if (m_bMainPatchProcessing == false && DataManager.Instance().m_bCVDataQuest == true && pUI != null)
                {
                    ApplicationQuit();
                }
                else
                {
                    EndFilePatch();

                    FileUpdateUI pFileUpdateUI = UIManager.Instance().GetUI("FileUpdateUI") as FileUpdateUI;
                    if (pFileUpdateUI != null)
                    {
                        UIManager.Instance().RemoveUI("FileUpdateUI");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finishes the file patch: clears the retry flag and percent, sets ePatchEnd so Update starts
    /// DS loading, and drops the needed list; the complete list and maps stay as they are.
    /// </summary>
    public void EndFilePatch()
    {
        m_bRetryPatch = false;

        m_iPatchPercent = 0;
        m_NowPatchString = DataManager.Instance().GetGameText("LoadConfig");

        if(m_bChangeGameTextFile == false)
        {
            DataManager.Instance().DisregardGameText();
        }

        m_eNowPatchStep = ePatchStep.ePatchEnd;

        // The CV sound data is reset so it loads again from the patched files.
        if (m_ePatchFileKind == ePatchFileKind.eCVPatch && SoundManager.Instance() != null)
        {
            SoundManager.Instance().CVNotLoadDataReset();
        }

        FileUpdateUI pFileUpdateUI = UIManager.Instance().GetUI("FileUpdateUI") as FileUpdateUI;
        if (pFileUpdateUI != null && DataManager.bLoadAssetBundle == true)
        {
            SoundManager.Instance().LoadCommentSound();
        }

        m_pNeedPatchs.Clear();
    }

    /// <summary>
    /// Failure popup answer: OK calls NextStep at the same index, so the failed file is downloaded
    /// again; anything else quits on mobile.
    /// </summary>
    public void ReqFilePatchFail(bool bOK)
    {
        if (bOK)
        {
            NextStep();
        }
        else
        {
            ApplicationQuit();
        }
    }

    /// <summary>
    /// Parses list text with one JSON object per line, for example { "P" : "a/b.asset", "V" : "3",
    /// "S" : "1024" }, and adds each usable entry to the server or client map.
    /// </summary>
    void ReadPatchList(bool bServerList, string strText)
    {
        if (string.IsNullOrEmpty(strText))
            return;

        JCJson pJson = new JCJson();

        // Splitting on both line-break characters accepts the "\r"-ended lines that SaveClientFile
        // writes as well as "\n" or "\r\n" text.
        string[] sv = strText.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < sv.Length; i++)
        {
            if (string.IsNullOrEmpty(sv[i]))
                continue;

            pJson.Parse(sv[i]);

            // Lines with a non-empty "A" or "I" value are skipped and never become entries.
            if (string.IsNullOrEmpty(pJson.Find("A")) == false || string.IsNullOrEmpty(pJson.Find("I")) == false)
                continue;

            string strPath = pJson.Find("P");
            string strVersion = pJson.Find("V");

            string strSize = pJson.Find("S");

            if (string.IsNullOrEmpty(strPath) == false && string.IsNullOrEmpty(strVersion) == false)
            {
                long lVersion = 0;
                long lSize = 0;
                
                // A missing or malformed size counts as 0; the entry is kept.
                if(long.TryParse(strSize, out lSize) == false)
                    lSize = 0;

                // An entry is kept only when its version parses as a long; otherwise the line is
                // dropped without a message.
                if (long.TryParse(strVersion, out lVersion))
                    AddPatchInfo(bServerList, lVersion, strPath, lSize);
            }
        }
    }

    /// <summary>
    /// Returns the map entry for pPath, updating version and size when the path exists and creating
    /// it otherwise, so each path occurs only once per map.
    /// </summary>
    PatchFileInfo AddPatchInfo(bool bServerList, long lVersion, string pPath, long lSize)
    {
        PatchFileInfo pPatchFileInfo = null;

        if (bServerList)
        {
            if (m_ServerPatchList.TryGetValue(pPath, out pPatchFileInfo))
            {
                pPatchFileInfo.lVersion = lVersion;

                pPatchFileInfo.lSize = lSize;
                return pPatchFileInfo;
            }
        }
        else
        {
            if (m_ClientPatchList.TryGetValue(pPath, out pPatchFileInfo))
            {
                pPatchFileInfo.lVersion = lVersion;

                pPatchFileInfo.lSize = lSize;
                return pPatchFileInfo;
            }
        }

        pPatchFileInfo = new PatchFileInfo();
        pPatchFileInfo.lVersion = lVersion;
        pPatchFileInfo.strPath = pPath;
        pPatchFileInfo.lSize = lSize;

        if (bServerList)
        {
            m_ServerPatchList.Add(pPath, pPatchFileInfo);
        }
        else
        {
            m_ClientPatchList.Add(pPath, pPatchFileInfo);
        }

        return pPatchFileInfo;
    }

    /// <summary>
    /// Builds a download address by appending a fixed folder segment and the file name to
    /// DataManager's server app path; it adds no separator before the segment.
    /// </summary>
    public static string GetFileServerPath(string filename)
    {
        string strUrl = string.Empty;

        strUrl = DataManager.Instance().m_ServerAppPath;
        strUrl += "jpn/";
        strUrl += filename;
        return strUrl;
    }

    /// <summary>
    /// Writes m_DownBytes to the persistent data folder under the entry's relative path, creating
    /// folders and replacing an existing file; any failure prints a message and returns false.
    /// </summary>
    bool WritePatchFile(string PathFile)
    {
        if (string.IsNullOrEmpty(PathFile) || m_DownBytes == null || m_DownBytes.Length <= 0)
            return false;

        string strFile = Application.persistentDataPath + "/" + PathFile;

        // A path that resolves outside the persistent data folder, for example one containing
        // "../", is refused before anything is created or deleted.
        if (IsInsideFolder(Application.persistentDataPath, strFile) == false)
        {
            MonoBehaviour.print("Invalid Patch Path: " + PathFile);
            return false;
        }

        string folder = Path.GetDirectoryName(strFile);
        try
        {
            DirectoryInfo oDir = new DirectoryInfo(folder);
            if (oDir.Exists == false)
            {
                oDir.Create();
            }
        }
        catch (Exception e)
        {
            MonoBehaviour.print("CreateDirectory Fail: " + e.Message + " " + folder);
            return false;
        }

        try
        {
            FileInfo oFile = null;
            oFile = new FileInfo(strFile);

            if (oFile.Exists)
            {
                oFile.Delete();
            }
        }
        catch (Exception e)
        {
            MonoBehaviour.print("Delete File: " + e.Message + " " + strFile);
            return false;
        }

        try
        {
            // The writer's Close also closes the stream, so the Dispose after it has nothing left
            // to release.
            FileStream f = File.Open(strFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            if(f != null)
            {
                BinaryWriter oWriter = new BinaryWriter(f);

                oWriter.Write(m_DownBytes);
                oWriter.Close();
                f.Dispose();
            }
        }
        catch (Exception e)
        {
            MonoBehaviour.print("WrieAllBytes: " + e.Message + " " + strFile);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks that a path, once made absolute, lies under the base folder; any exception from path
    /// resolution counts as outside.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        try
        {
            // The trailing separator makes the prefix test exact: with base "/data/app", the file
            // "/data/appx/f" fails because "/data/app/" is not its prefix.
            string strBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string strFull = Path.GetFullPath(path);
            return strFull.StartsWith(strBase, StringComparison.Ordinal);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Records the finished entry, then either starts the next download or closes the phase. The
    /// entry is added to the client map and appended to the local list file, so a restart sees it
    /// as done.
    /// </summary>
    bool NextFileDownProcess()
    {
        PatchFileInfo pPatchFileInfo = AddPatchInfo(false, m_pNeedPatchs[m_iNowPatchCount].lVersion, m_pNeedPatchs[m_iNowPatchCount].strPath, m_pNeedPatchs[m_iNowPatchCount].lSize);
        // Start and end are the same index, and SaveClientFile's loop is inclusive, so exactly one
        // entry is appended.
        SaveClientFile(m_pNeedPatchs, m_iNowPatchCount, m_iNowPatchCount, true);

        m_lNowPatchSize += m_pNeedPatchs[m_iNowPatchCount].lSize;

        ++m_iNowPatchCount;
        ++m_iNowPathFileCount;
        // After the last needed entry, the zip phase fetches the baseline list, as in
        // ProcCheckUpdate's no-change case, while the file phase ends the patch.
        if (m_iNowPatchCount >= m_pNeedPatchs.Count)
        {
            if (m_eNowPatchStep == ePatchStep.eZipFilePatch)
            {
                ClearPatchList();

                m_eNowPatchStep = ePatchStep.eDownLoadClientFile;

                if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                {
                    // A finished main zip phase also rules out a second zip re-download check in
                    // this run and records the zip patch as complete with DataManager.
                    m_bNonCheckZipReDownLoad = true;
                    DataManager.Instance().SaveZipPatchFile(eLoadZipPatchFile.LoadComplete);
                }

                if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                {
                    StartCoroutine(DownLoadDataFile("mainzip/oriversion.json", true));
                }
                else
                {
                    StartCoroutine(DownLoadDataFile("cvzip/oriversion_cv.json", true));
                }
            }
            else
            {
                EndFilePatch();
            }
        }
        else
        {
            NextStep();
        }

        return true;
    }

    /// <summary>
    /// Runs on a worker thread: reads the archive's entry list to get its count, extracts it into
    /// the same folder with progress written into the shared arrays, and reports the result through
    /// fields the main thread polls.
    /// </summary>
    void UnZipFile()
    {
        string pUnZipHeadInfo = lzip.getFileInfo(m_PatchFolder + "/" + m_PatchFile, m_PatchFolder, null).ToString();

        if (lzip.ninfo != null)
        {
            m_unzipfileCount = lzip.ninfo.Count;
        }        

        m_unzipResult = lzip.decompress_File(m_PatchFolder + "/" + m_PatchFile, m_PatchFolder, m_unzipprogress, null, m_unzipprogress2);

        m_fResultWaittime = 0.5f;

        // A failed extraction sets DOWNFAIL, which Update turns into the failure popup; retrying
        // downloads the archive again at the same index.
        if (m_unzipResult != 1)
        {
            m_eDownState = eFileDownLoadState.DOWNFAIL;
        }
    }

    /// <summary>
    /// Appends entries iStart to iEnd inclusive, capped at the list length, to the local list text,
    /// and writes the whole text to disk when bSave is true. A null list or an invalid range adds
    /// nothing.
    /// </summary>
    void SaveClientFile(List<PatchFileInfo> pSaveList, int iStart, int iEnd, bool bSave)
    {
        if (pSaveList == null)
            return;

        if (iStart > iEnd || iStart < 0)
        {
            return;
        }

        // Reserves about 128 characters per entry on top of the existing text.
        StringBuilder oText = new StringBuilder(m_DownLoadfileList, m_DownLoadfileList.Length + ((iEnd - iStart) * 128));

        // The cap at pSaveList.Count lets ReqFilePatchFunc pass Count as the end index: with 5
        // entries, indexes 0 to 4 are written.
        for (int i = iStart; i <= iEnd && i < pSaveList.Count; ++i)
        {
            oText.Append("{ \"P\" : \"");
            oText.Append(pSaveList[i].strPath);
            oText.Append("\", ");

            oText.Append("\"V\" : \"");
            oText.Append(pSaveList[i].lVersion);
            oText.Append("\", ");

            oText.Append("\"S\" : \"");
            oText.Append(pSaveList[i].lSize);
            // Each entry ends in "\r" so ReadPatchList can split the saved text back into lines.
            oText.Append("\" }\r");
        }

        m_DownLoadfileList = oText.ToString();

        if (bSave)
        {
            try
            {
                string strPath = string.Empty;
                if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                {
                    strPath = Application.persistentDataPath + "/version.json";
                }
                else
                {
                    strPath = Application.persistentDataPath + "/version_cv.json";
                }

                // The file name depends on both kind and step: version.json or version_cv.json for
                // file patching, version_zip.json or version_zip_cv.json for zip patching. Write
                // errors are swallowed.
                if (m_eNowPatchStep == ePatchStep.eZipFilePatch)
                {
                    if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                    {
                        strPath = Application.persistentDataPath + "/version_zip.json";
                    }
                    else
                    {
                        strPath = Application.persistentDataPath + "/version_zip_cv.json";
                    }
                }

                FileStream pFileStream = new FileStream(strPath, FileMode.Create, FileAccess.Write);
                StreamWriter customerWriter = new StreamWriter(pFileStream);
                customerWriter.WriteLine(m_DownLoadfileList);

                customerWriter.Close();
                pFileStream.Close();
            }
            catch
            { }
        }
    }

    /// <summary>
    /// True as soon as the file patch has ended, even before the DS data has loaded.
    /// </summary>
    public bool IsAssetLoadEnd()
    {
        if (m_eNowPatchStep == ePatchStep.ePatchEnd)
            return true;
        return false;
    }

    /// <summary>
    /// True only when the file patch has ended and DataManager also reports its load clear.
    /// </summary>
    public bool IsPatchEnd()
    {
        if (m_eNowPatchStep == ePatchStep.ePatchEnd && DataManager.Instance().IsLoadClear() == true)
            return true;
        return false;
    }

    /// <summary>
    /// Callback for the main server list request: on success it reads the server config, keeps the
    /// response as the server file list and advances, and on error it records the code and shows a
    /// popup that quits.
    /// </summary>
    public void OnServerFilePatchList(short Error)
    {
        //	파일 목록을 읽고있습니다.
        m_NowPatchString = DataManager.Instance().GetGameText("ReadServerVersionF");

        try
        {
            if (Error == 0)
            {
                DataManager.Instance().ReadServerConfig(JCLoginNetworkManager.Instance.GetResponseString());
                m_PatchStrs[((int)ePatchListStr.eServerV)] = JCLoginNetworkManager.Instance.GetResponseString();
            }
            else
                m_iError = Error;
        }
        catch
        {
            m_iError = 1;
        }
        if (m_iError == 0)
        {
            m_eDownState = eFileDownLoadState.DOWNSUCCESS;
            
            // When DataManager asks for an app update, the update popup opens and the step stays
            // at READY, so the patch goes no further.
            if (DataManager.Instance().m_bAppUpdate)
            {   //	업데이트에 문제가 있어 
                //	앱스토어에서 다운로드를 해주세요.
                UIManager.Instance().OpenPopup(JCNetworkSocket.AppUpdateFunc, JCNetworkSocket.AppUpdatePopupUISetting, DataManager.Instance().GetGameText("AppUpdate_Req"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
                m_eDownState = eFileDownLoadState.READY;
            }
            else
            {
                NextStep();
            }
        }
        else
        {
            //	점검 중입니다.
            UIManager.Instance().OpenPopup(new PopupCallBack(AppStartFail), null, DataManager.Instance().GetGameText("Inspection"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            m_eDownState = eFileDownLoadState.READY;

            // DOWNFAIL at this step matches no branch in Update, so the run waits on the popup,
            // whose answer quits.
            m_eDownState = eFileDownLoadState.DOWNFAIL;
        }
    }

    /// <summary>
    /// Called by the maintenance popup; it quits without checking the platform.
    /// </summary>
    public void AppStartFail(bool bOK)
    {
        //	점검 중입니다.
        Application.Quit();
    }

    /// <summary>
    /// Advances the state machine one step and starts that step's request; each finished request
    /// leads back here through Update or a callback. After any step it sets the two-frame success
    /// delay.
    /// </summary>
    public void NextStep()
    {
        if (m_eNowPatchStep == ePatchStep.ePatchStepNone)
        {
            // The resource cleanup step runs only until PatchVersionCheck reports that it has been
            // checked, and is skipped after that.
            if (PatchVersionCheck.IsChecked() == false)
            {
                m_eNowPatchStep = ePatchStep.eReadPatchCleaner;
                clPatchVersionCheck = new PatchVersionCheck(this);
            }
            else
            {
                m_eNowPatchStep = ePatchStep.eReadClientConnectConfig;
                StartCoroutine(DownLoadDataFile("loginconfig.json", false, true));
            }
        }
        else if (m_eNowPatchStep == ePatchStep.eReadPatchCleaner)
        {
            m_eNowPatchStep = ePatchStep.eReadClientConnectConfig;
            StartCoroutine(DownLoadDataFile("loginconfig.json", false, true));
        }
        else if (m_eNowPatchStep == ePatchStep.eReadClientConnectConfig)
        {
            m_eNowPatchStep = ePatchStep.eReadClientFileVersion;

            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                StartCoroutine(DownLoadMainVersionFile("version.json"));
            }
            else
            {
                StartCoroutine(DownLoadMainVersionFile("version_cv.json"));
            }
        }
        else if (m_eNowPatchStep == ePatchStep.eReadClientFileVersion)
        {
            // A main patch asks the login server for its file list; a CV patch downloads
            // version_cv.json with the server flag set.
            m_eNowPatchStep = ePatchStep.eReadServerFileVersion;

            m_eDownState = eFileDownLoadState.PROGRESS;

            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                JCLoginNetworkManager.Instance.SendPatchReq(new JCCallbackFunc(OnServerFilePatchList));
            }
            else
            {
                StartCoroutine(DownLoadDataFile("version_cv.json", true));
            }
        }
        else if (m_eNowPatchStep == ePatchStep.eReadServerFileVersion)
        {
            m_eNowPatchStep = ePatchStep.eReadClientZipVersion;
            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                StartCoroutine(DownLoadDataFile("version_zip.json", false));
            }
            else
            {
                StartCoroutine(DownLoadDataFile("version_zip_cv.json", false));
            }
        }
        else if (m_eNowPatchStep == ePatchStep.eReadClientZipVersion)
        {
            m_eNowPatchStep = ePatchStep.eReadServerZipVersion;

            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                StartCoroutine(DownLoadDataFile("mainzip/version.json", true));
            }
            else
            {
                StartCoroutine(DownLoadDataFile("cvzip/version.json", true));
            }
        }
        else if (m_eNowPatchStep == ePatchStep.eReadServerZipVersion)
        {
            // Zip patching is the default. File patching is used when a local version list text
            // exists and, on iOS, also only when the zip patch state is not LoadNeed, so a device
            // with no list starts with the archives.
            ePatchStep eCheckPatch = ePatchStep.eZipFilePatch;

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (DataManager.Instance().m_eLoadZipPatchFile != eLoadZipPatchFile.LoadNeed && string.IsNullOrEmpty(m_PatchStrs[(int)ePatchListStr.eClient_V]) == false)
                    eCheckPatch = ePatchStep.eFilePatch;
            }
            else
            {
                if (string.IsNullOrEmpty(m_PatchStrs[(int)ePatchListStr.eClient_V]) == false)
                    eCheckPatch = ePatchStep.eFilePatch;
            }

            ProcCheckUpdate(eCheckPatch);

            m_iPatchFileCount = m_ServerPatchList.Count;
        }
        else if (m_eNowPatchStep == ePatchStep.eDownLoadClientFile)
        {
            string strPath = string.Empty;
            if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
            {
                strPath = Application.persistentDataPath + "/version.json";
            }
            else
            {
                strPath = Application.persistentDataPath + "/version_cv.json";
            }

            FileStream pFileStream = new FileStream(strPath, FileMode.Create, FileAccess.Write);
            StreamWriter customerWriter = new StreamWriter(pFileStream);
            customerWriter.Write(m_PatchStrs[(int)ePatchListStr.eClient_V]);

            customerWriter.Close();
            pFileStream.Close();

            ProcCheckUpdate(ePatchStep.eFilePatch);

            m_iPatchFileCount = m_ServerPatchList.Count;
        }
        else if (m_eNowPatchStep == ePatchStep.eFilePatch || m_eNowPatchStep == ePatchStep.eZipFilePatch)
        {
            // Starts the download of the current needed entry from the patch, main-zip or CV-zip
            // folder, refreshing the progress text first. An index out of range or a null entry
            // sets DOWNFAIL.
            if (m_pNeedPatchs != null && m_pNeedPatchs.Count > m_iNowPatchCount && m_iNowPatchCount >= 0 && m_pNeedPatchs[m_iNowPatchCount] != null)
            {
                //	Downloading file... ({0}%)
                string strText = DataManager.Instance().GetGameText("DownLoading");
                if (strText == null)
                    strText = "Downloading file...({0}%)";

                long Count = m_lNowPatchSize;
                float fPercent = ((float)m_iPatchPercent * 0.01f);
                // The current file's share is added only while a load is still running; between
                // files the text shows finished bytes only.
                if (m_FilePatchWWW != null)
                    Count += (long)(m_pNeedPatchs[m_iNowPatchCount].lSize * fPercent);

                if (m_lTotalPatchSize >= 1024 * 1024)
                {
                    m_TotalPatchString = string.Format("{0:F1}MB / {1:F1}MB ", ((double)Count / (1024.0 * 1024.0)), ((double)m_lTotalPatchSize / (1024.0 * 1024.0)));
                }
                else
                {
                    m_TotalPatchString = string.Format("{0:F1}KB / {1:F1}KB ", ((double)Count / 1024.0), ((double)m_lTotalPatchSize / 1024.0));
                }

                if (m_lTotalPatchSize > 0)
                    m_NowPatchString = m_TotalPatchString + string.Format(strText, Count * 100 / m_lTotalPatchSize);
                else
                    m_NowPatchString = m_TotalPatchString + string.Format(strText, Count * 100);

                string strFilePatch = null;
                if (m_eNowPatchStep == ePatchStep.eFilePatch)
                {
                    strFilePatch = "patch/" + m_pNeedPatchs[m_iNowPatchCount].strPath;
                }
                else if (m_eNowPatchStep == ePatchStep.eZipFilePatch)
                {
                    if (m_ePatchFileKind == ePatchFileKind.eMainPatch)
                    {
                        strFilePatch = "mainzip/" + m_pNeedPatchs[m_iNowPatchCount].strPath;
                    }
                    else
                    {
                        strFilePatch = "cvzip/" + m_pNeedPatchs[m_iNowPatchCount].strPath;
                    }
                }

                StartCoroutine(DownLoadDataFile(strFilePatch, true));
            }
            else
            {
                Debug.LogError("m_eDownState = eFileDownLoadState.DOWNFAIL");
                m_eDownState = eFileDownLoadState.DOWNFAIL;
            }
        }

        m_iDownLoadFileDelay = 2;
    }

    /// <summary>
    /// Stops running download coroutines so none of them writes state after the component is
    /// disabled.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }


    /// <summary>
    /// Loads a device version list with the server flag off. It sets PROGRESS, waits for the load
    /// to finish, then stores the text in the m_PatchStrs slot for the current step, or the bytes
    /// in m_DownBytes outside the list steps, and sets DOWNSUCCESS or DOWNFAIL.
    /// </summary>
    IEnumerator DownLoadMainVersionFile(string strPath)
    {
        DataManager.Instance().SetFrame(2);
        DataManager.Log(strPath + " Down ing");
        m_FilePatchWWW = null;

        m_eDownState = eFileDownLoadState.PROGRESS;
        m_DownBytes = null;
        m_fBeginDownProgress = 0.0f;

        m_PatchFileName = strPath;
        m_fBeginDonwTime = Time.realtimeSinceStartup;

        AssetLoad pAssetLoad = new AssetLoad(this, strPath, false, UnityEngine.ThreadPriority.Normal, false);

        
        m_FilePatchWWW = new FilePatchData();
        m_FilePatchWWW.pAssetData = pAssetLoad;


        while (pAssetLoad.IsDone() == false)
        {
            yield return null;
        }

        bool bFail = false;
        try
        {
            // Success needs a finished load, no error message and a non-empty payload; an empty
            // file counts as a failure.
            if (m_FilePatchWWW != null && m_FilePatchWWW.isDone && string.IsNullOrEmpty(pAssetLoad.ErrMessage()) && m_FilePatchWWW.bytes.Length > 0)
            {
                m_eDownState = eFileDownLoadState.DOWNSUCCESS;

                if (m_eNowPatchStep == ePatchStep.eReadClientConnectConfig || m_eNowPatchStep == ePatchStep.eReadClientFileVersion || m_eNowPatchStep == ePatchStep.eReadServerFileVersion || m_eNowPatchStep == ePatchStep.eReadClientZipVersion || m_eNowPatchStep == ePatchStep.eReadServerZipVersion || m_eNowPatchStep == ePatchStep.eDownLoadClientFile)
                {
                    ePatchListStr iPatchListStr = ePatchListStr.eCount;

                    if (m_eNowPatchStep == ePatchStep.eReadClientFileVersion || m_eNowPatchStep == ePatchStep.eDownLoadClientFile)
                    {
                        iPatchListStr = ePatchListStr.eClient_V;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadServerFileVersion)
                    {
                        iPatchListStr = ePatchListStr.eServerV;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadClientZipVersion)
                    {
                        iPatchListStr = ePatchListStr.eClient_ZIPV;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadServerZipVersion)
                    {
                        iPatchListStr = ePatchListStr.eServer_ZIPV;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadClientConnectConfig)
                    {
                        iPatchListStr = ePatchListStr.eClientConfig;
                    }

                    // eCount means the step has no slot, so nothing is stored.
                    if (iPatchListStr != ePatchListStr.eCount)
                    {
                        m_PatchStrs[((int)iPatchListStr)] = m_FilePatchWWW.text;
                    }
                }
                else
                {
                    m_DownBytes = m_FilePatchWWW.bytes;
                }

                DataManager.Log(strPath + " DownLoad Complet");
            }
            else
            {
                if (m_FilePatchWWW != null)
                    bFail = true;
                MonoBehaviour.print(strPath + " Not Down (" + (m_FilePatchWWW != null ? m_FilePatchWWW.error : "NULL") + ")");
            }
        }
        catch (Exception e)
        {
            if (m_FilePatchWWW != null)
                bFail = true;
            MonoBehaviour.print(e);
        }

        // Disposing and clearing the load object here is what lets Update act on DOWNSUCCESS on
        // its next frame.
        if (m_FilePatchWWW != null)
        {
            try
            {
                m_FilePatchWWW.Dispose();
            }
            catch
            { }
            m_FilePatchWWW = null;
        }

        pAssetLoad.Dispose();

        // Failure is only reported when a load object existed; DOWNFAIL is set after disposal so
        // Update never sees a half-finished load.
        if (bFail)
        {
            m_eDownState = eFileDownLoadState.DOWNFAIL;
        }
    }

    /// <summary>
    /// Same flow as DownLoadMainVersionFile, but the server and save flags are passed through to
    /// AssetLoad; used for the config, server lists, baseline lists and every patch download.
    /// </summary>
    IEnumerator DownLoadDataFile(string strPath, bool bServer, bool bSaveData = false)
    {
        DataManager.Instance().SetFrame(2);
        DataManager.Log(strPath + " Down ing");

        m_eDownState = eFileDownLoadState.PROGRESS;

        m_PatchFileName = strPath;
        m_fBeginDonwTime = Time.realtimeSinceStartup;
        m_fBeginDownProgress = 0.0f;

        m_DownBytes = null;

        AssetLoad pAssetLoad = new AssetLoad(this, strPath, bServer, UnityEngine.ThreadPriority.Normal, bSaveData);

        m_FilePatchWWW = new FilePatchData();
        m_FilePatchWWW.pAssetData = pAssetLoad;


        while (pAssetLoad.IsDone() == false)
        {
            yield return null;
        }

        bool bFail = false;
        try
        {
            if (m_FilePatchWWW != null && m_FilePatchWWW.isDone && string.IsNullOrEmpty(pAssetLoad.ErrMessage()) && m_FilePatchWWW.bytes.Length > 0)
            {
                m_eDownState = eFileDownLoadState.DOWNSUCCESS;

                if (m_eNowPatchStep == ePatchStep.eReadClientConnectConfig || m_eNowPatchStep == ePatchStep.eReadClientFileVersion || m_eNowPatchStep == ePatchStep.eReadServerFileVersion || m_eNowPatchStep == ePatchStep.eReadClientZipVersion || m_eNowPatchStep == ePatchStep.eReadServerZipVersion || m_eNowPatchStep == ePatchStep.eDownLoadClientFile)
                {
                    ePatchListStr iPatchListStr = ePatchListStr.eCount;

                    if (m_eNowPatchStep == ePatchStep.eReadClientFileVersion || m_eNowPatchStep == ePatchStep.eDownLoadClientFile)
                    {
                        iPatchListStr = ePatchListStr.eClient_V;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadServerFileVersion)
                    {
                        iPatchListStr = ePatchListStr.eServerV;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadClientZipVersion)
                    {
                        iPatchListStr = ePatchListStr.eClient_ZIPV;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadServerZipVersion)
                    {
                        iPatchListStr = ePatchListStr.eServer_ZIPV;
                    }
                    else if (m_eNowPatchStep == ePatchStep.eReadClientConnectConfig)
                    {
                        iPatchListStr = ePatchListStr.eClientConfig;
                    }

                    if (iPatchListStr != ePatchListStr.eCount)
                    {
                        m_PatchStrs[((int)iPatchListStr)] = m_FilePatchWWW.text;
                    }
                }
                else
                {
                    m_DownBytes = m_FilePatchWWW.bytes;
                }

                DataManager.Log(strPath + " DownLoad Complet");
            }
            else
            {
                if(m_FilePatchWWW != null)
                    bFail = true;
                MonoBehaviour.print(strPath + " Not Down (" + (m_FilePatchWWW != null ? m_FilePatchWWW.error : "NULL") + ")");
            }
        }
        catch (Exception e)
        {
            if (m_FilePatchWWW != null)
                bFail = true;
            MonoBehaviour.print(e);
        }

        if (m_FilePatchWWW != null)
        {
            try
            {
                m_FilePatchWWW.Dispose();
            }
            catch
            { }
            m_FilePatchWWW = null;
        }

        pAssetLoad.Dispose();

        if (bFail)
        {
            m_eDownState = eFileDownLoadState.DOWNFAIL;
        }
    }

    /// <summary>
    /// Resets byte and index counters and empties both maps and both entry lists before a fresh
    /// comparison; the local list text and the zip flags are kept.
    /// </summary>
    public void ClearPatchList()
    {
        m_lNowPatchSize = 0;


        m_iNowPatchCount = 0;
        m_iNowPathFileCount = 0;


        m_ClientPatchList.Clear();
        m_ServerPatchList.Clear();
        m_pNeedPatchs.Clear();
        m_pCompletePatchs.Clear();

        m_lTotalPatchSize = 0;
    }

    /// <summary>
    /// Checks a data file's version against the server list: true when the server does not list it
    /// or the versions match. On a mismatch it adds the server size to the total, sets the client
    /// entry's version to lVersion when one exists and flags a retry, then returns false.
    /// </summary>
    public bool CheckDSFileVersion(string strFile, long lVersion)
    {
        PatchFileInfo pPatchFileInfo = null;
        if (m_ServerPatchList.TryGetValue(strFile, out pPatchFileInfo) == false)
        {
            return true;
        }
        if (pPatchFileInfo.lVersion != lVersion)
        {
            m_lTotalPatchSize += pPatchFileInfo.lSize;

            if (m_ClientPatchList.TryGetValue(strFile, out pPatchFileInfo))
            {
                pPatchFileInfo.lVersion = lVersion;
                m_bRetryPatch = true;
            }

            return false;
        }
        else
        {
            return true;
        }
    }

    public bool IsRetryPatch()
    {
        return m_bRetryPatch;
    }

    /// <summary>
    /// Marks the game text as changed and runs the file comparison again without clearing the
    /// lists.
    /// </summary>
    public void RetryPatch()
    {
        m_bChangeGameTextFile = true;

        m_eDownState = eFileDownLoadState.READY;

        ProcCheckUpdate(ePatchStep.eFilePatch);
    }

    public bool GetFilePatchProc()
    {
        if (DataManager.bLoadAssetBundle == true)
        {
            return true;
        }

        return true;
    }
}
