/*
 * Runs one battle from setup to result screen. SceneStart finds the main camera and clones an
 * effect camera from it, records the player's starting EXP and levels, creates a new
 * GameBattleManager and spawns the starting units. Each frame, Update sends work to one of three
 * phases: the ready phase (intro camera move and waiting for appearance animations), the running
 * battle (battle manager, units, camera follow, skill events) or the end phase (ending formation,
 * then the result page). All phases share m_GameUnitList, the camera line position and the shake
 * slots, and Time.timeScale is set through InitXGameSpeed and SetBattleDefaultTime.
 * PlaySummonerSkill and EndSummonerSkill hide and then restore the scene, and DestroySceneUI
 * releases what SceneStart built.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameScene : SceneBase
{
    public static float GAMESLOWTIME = 20;

    public Camera m_pMainCamera = null;
    /// <summary>
    /// Effect camera cloned from the main camera in SceneStart. It sits 1000 units further along
    /// local z, renders one depth above the main camera and does not clear, so its view is drawn
    /// over the main view. Every camera update copies the main camera's position and rotation onto
    /// it with that offset.
    /// </summary>
    public Camera m_pEffectCamera = null;
    /// <summary>
    /// Created in SceneStart from both cameras. While its GetDraw() is true, UpdateEndingMove waits
    /// and UpdateCamera skips the ending snap-back, so its zoom takes over from the normal camera
    /// logic.
    /// </summary>
    public GameCameraX m_pGameCameraX = null;
    /// <summary>
    /// Together with the colour below, saved from the main camera in SceneStart so EndSummonerSkill
    /// can undo the black background set by PlaySummonerSkill.
    /// </summary>
    public CameraClearFlags m_pOriginClearFlags = CameraClearFlags.Skybox;
    public Color m_CameraBackgroundColor = Color.black;
    protected bool m_bWaitLeaveBattleMap = false;

    protected GameUI m_pGameUI = null;
    protected DropItemUI m_pDropItemUI = null;
    protected ResultUI m_pGameResultUI = null;
    protected ArenaReadyUI m_pArenaReadyUI = null;
    protected CombineArenaReadyUI m_pCombineArenaReadyUI = null;
    protected GuildWarReadyUI m_pGuildWarReadyUI = null; 

    public bool m_bEndingScene = false;         //전투 끝나서 마무리 씬.
    /// <summary>
    /// EndGame sets this true only on a win. UpdateEndingMove returns early while it is true and
    /// m_bEndingScene is still false. A false value sends every team into the branch that marks the
    /// ending formation as done right away.
    /// </summary>
    public bool m_bStartSceneUnitMove = false;  //유닛 이동.
    /// <summary>
    /// EndGame sets both flags from the time-over argument, and only on a non-win outside the two
    /// arena types. The effect flag is cleared in UpdateGameEnd once FxTimeOver has been shown, so
    /// that effect appears once.
    /// </summary>
    public bool m_bLoseTimeOver = false;
    public bool m_bEffectTimeOver = false;

    protected float m_fSceneEndEventTime = 0.0f;
    protected float m_fCameraFov = 0.0f;
    /// <summary>
    /// Field of view read from the main camera in SceneStart. The arena and guild war intro zooms
    /// out from it and returns to it exactly.
    /// </summary>
    protected float m_fOriginFov = 0.0f;
    protected float m_fTargetFov = 0.0f;
    /// <summary>
    /// Base camera position recorded in SceneStart. Its x is overwritten by m_fLineCameraX each
    /// frame, so y and z stay fixed while x follows the friendly line, and camera shake is added on
    /// top of it.
    /// </summary>
    protected Vector3 m_vOriginLookAt = Vector3.zero;
    protected Vector3 m_vOriginPos = Vector3.zero;
    protected Vector3 m_vTargetLookAt = Vector3.zero;
    protected Vector3 m_vOriginLookAtFildPoint = Vector3.zero;

    public GameObject m_pMapObj = null;

    protected List<GameUnit> m_GameUnitList = new List<GameUnit>();
    protected GameSkillEvent m_pSkillEvent = new GameSkillEvent();

    /// <summary>
    /// The start values below are captured in SceneStart, before any rewards, so the result screen
    /// can compare them with the current values, as GetResultExp does.
    /// </summary>
    protected float m_fGameStartEXPPercent = 0.0f;              //시작전 경험치 퍼센트.
    protected int m_iGameStartLevel = 0;                        //시작전 레벨.
    protected int m_iGameStartEXP = 0;                          //시작전 전체 경험치.
    /// <summary>
    /// One entry per deck slot. Empty slots keep 0.
    /// </summary>
    protected int[] m_iCharacterStartEXP = null;                //시작전 캐릭터 경험치.
    protected int[] m_iCharacterStartLevel = null;              //시작전 캐릭터 레벨.
    protected float m_fGameStartTime = 0.0f;                    //시작 시간.

    /// <summary>
    /// Parallel lists: index i in both lists is one shake, holding its remaining seconds and its
    /// amplitude. PlayCameraShake reuses expired slots, so the lists grow only when every slot is
    /// active at once.
    /// </summary>
    protected List<float> m_fCameraShakes = new List<float>();          //카메라 흔들기.
    protected List<float> m_fCameraShakeAmounts = new List<float>();    //카메라 흔들기.
    
    /// <summary>
    /// Camera x without shake. UpdateCamera moves it toward m_fCameraMoveTargetX, and
    /// GetNowMainCameraX returns it.
    /// </summary>
    protected float m_fLineCameraX = 0;                         //가로.
    protected float m_fMaxLineX = 0;                            //가로 최대.
    /// <summary>
    /// The automatic follow retargets only while m_fLineCameraX is below this bound set by
    /// SetMaxCameraLine, and the target itself is capped at MAX_CAMERAX.
    /// </summary>
    protected float m_fMoveTime = 0.1f;                         //이동 시간.
    protected float m_fCameraMoveSpeed = 3.0f;                  //카메라 이동 속도.
    protected const float MAX_CAMERAX = 26.0f;                  //카메라 최대 위치.

    /// <summary>
    /// Set by PlayCameraMove and cleared when the line reaches its target. While it is set,
    /// UpdateCamera does not pick a new target from unit positions, so a scripted move is not
    /// overridden.
    /// </summary>
    protected bool m_bCmaeraMove = false;                       //카메라 이동중인지...
    protected float m_fCameraMoveTargetX = 0;                   //카메라 이동하면 이동할 타겟.
    /// <summary>
    /// Chooses the phase in Update: false runs the ready intro, true runs UpdateGame. It is set
    /// once the intro time has passed and all appearance animations have ended.
    /// </summary>
    public bool m_bPlayStageReady = false;                      //게임 시작이랑.
    public float m_GameSpeedDefualt = 1.0f;                     //기본 게임 속도.
    /// <summary>
    /// Reset to m_GameSpeedDefualt by InitXGameSpeed. UpdateCameraShake compares Time.timeScale
    /// with this value to decide whether shakes may run.
    /// </summary>
    public float m_GameSpeed = 1.0f;                            //게임속도.

    /// <summary>
    /// Countdown of the intro camera move. 0 means not started yet, a positive value means running,
    /// and a negative value means finished.
    /// </summary>
    public float m_fStartRemainTime = 0;                        //시작 시간이랑
    public float m_fStartCameraMoveTime = 2.0f;                 //카메라 이동 시간
    public float m_fStartCameraMoveDist = 4.0f;                 //카메라 이동 거리.
    /// <summary>
    /// Real time at which no unit was still playing its appearance animation. 0 means not reached
    /// yet.
    /// </summary>
    public float m_fStartAniEndTime = 0;                        //유닛 시작 애니메이션 끝나는 시간.

    protected UI2DEffect m_pStartObject = null;                 //시작 할때 돌아가는 이펙트.
    protected UI2DEffect m_pPhaseMoveEffect = null;             //페이즈 넘어갈때 돌아가는 이펙트.

    /// <summary>
    /// Created anew by every SceneStart and set to null in DestroySceneUI. Update reads it without
    /// a null check, so Update must only run between those two calls.
    /// </summary>
    public GameBattleManager m_pBattleMgr = null;               //배틀 매니져.

    /// <summary>
    /// Kept across battles because SceneStart does not reset it. It holds the player's last
    /// auto-skill choice, which SceneStart may override for some stage types.
    /// </summary>
    protected bool m_bAutoSkill = false;
    /// <summary>
    /// The player's stored double-speed choice. Set2XGameSpeed leaves it unchanged while double
    /// speed is locked.
    /// </summary>
    protected bool m_b2XGameSpeed = false;
    /// <summary>
    /// While false, the speed setters keep Time.timeScale at the default. InitXGameSpeed(true)
    /// enables control when the battle starts.
    /// </summary>
    protected bool m_bTimeControlActive = false;                //게임 속도 조절 활성화 여부.

    protected Light m_pLight = null;                            // 배경이랑 유닛 쉐도우용 라이트.
    protected EPlaySlotType m_NowStageType = EPlaySlotType.EPlaySlotType_Stage;
    protected int m_iNowSlotCount = 0;

    /// <summary>
    /// Set by SetNowPhase and cleared by EndPhaseMove.
    /// </summary>
    protected bool m_bPhaseMove = false;                        //현제 페이즈(스테이지 웨이브)이동중이냐.
    protected int m_iMaxPhase = 0;                              //총 최대 페이즈수.
    protected int m_iNowPhase = 0;                              //지금 페이즈.

    public GameObject m_pSummonScreenObj = null;
    private GameObject m_pSummonScreenObjChild = null; 
    private GameUnit m_pFollowUnit = null;
    /// <summary>
    /// Index 0 holds the friendly side's area marker and index 1 the enemy side's, so each side can
    /// show one marker at a time. m_pSummonSkillUnit records which unit owns each marker.
    /// </summary>
    private EffectElement[] m_pSummonSkillArea = new EffectElement[2]; // 0 : User 1 : Enemy
    private GameUnit[] m_pSummonSkillUnit = new GameUnit[2]; // 0 : User 1 : Enemy
    public bool m_bIsSummonerSkillUse = false; 
    public GameUnitInfo m_pSummonerSkillUnit = null;
    /// <summary>
    /// One instance reused for every summoner skill. PlaySummonerSkill overwrites its skill, level
    /// and target fields before asking the battle manager to fill in the rest.
    /// </summary>
    protected SkillDmgInfo m_pSummonerDmgInfo = new SkillDmgInfo();
    /// <summary>
    /// World effects paused by PlaySummonerSkill. EndSummonerSkill resumes them and then clears the
    /// list.
    /// </summary>
    protected List<GameObject> m_pHideObjs = new List<GameObject>();
    /// <summary>
    /// m_bPauseGame stops Update entirely. m_bPauseBattle is only passed on to the battle manager,
    /// so units and the camera keep updating.
    /// </summary>
    protected bool m_bPauseGame = false;
    protected bool m_bPauseBattle = false;
    /// <summary>
    /// Main camera rotation at scene start. UpdateCamera restores it every frame after the summon
    /// camera may have changed it.
    /// </summary>
    protected Vector3 m_vOriginRot = Vector3.zero;
    
    /// <summary>
    /// Ending-formation state used by UpdateEndingMove. The motion starts when m_bEndingMotionStart
    /// is set, passes the check-stop stage, and is complete when the all-units-near flag is set.
    /// </summary>
    public bool m_bIsEndingMoveAllUnitNear = false;
    public bool m_bVictoryAnimEnd = false;
    public bool m_bAllDead = false;
    public bool m_bIsEndingMoveAllUnitCheckStop = false;
    public bool m_bEndingMotionStart = false;
    public bool m_bEndingMotionPostionsave = false;

    /// <summary>
    /// Set to 1 by PlaySummonerSkill.
    /// </summary>
    public float m_fPlaySkillTimeRate = 0;                      //스킬 시전때 전체 시간 비율.

    private UI2DEffect m_pFastEffect = null;
    private EffectElement m_pRaidSkillEffect = null;
    private UI2DEffect m_pRaid2DEffect = null;

    /// <summary>
    /// Created once in Create rather than per battle, and updated only while the battle runs.
    /// </summary>
    Eff_TreasureBox_Manager m_pTresureBox_Manager = new Eff_TreasureBox_Manager();

    /// <summary>
    /// Row index into DataManager's m_fGameSpeedX table. Set2XGameSpeed switches it between the 1x
    /// and 2x rows.
    /// </summary>
    public int m_iGameSpeedSel = 0;                             //게임 가속 버튼.

    /// <summary>
    /// Theme, stage and phase of the end-of-stage talk, derived from the selected stage number in
    /// UpdateGameEnd.
    /// </summary>
    private int m_iTalkTheme = -1;                              //튜토리얼 테마.
    private int m_iTalkStage = -1;                              //튜토리얼 스테이지.
    private int m_iTalkPhase = -1;                              //튜토리얼 페이즈.

    private float m_fTalkTime = 0;                              //튜토리얼 클리어 관련.

    public bool m_bStageLastTalkMode = false;                   //마지막 튜토리얼. 대사.
    /// <summary>
    /// Decided when the battle starts: true when the selected stage has score 0. It gates the
    /// end-of-stage talk.
    /// </summary>
    private bool m_bTutorialTalkFirstPlay = false;              //튜토리얼 첫 클리어시에만.

    protected int m_iGuildFlagCount = 2;                        //길드 깃발 갯수.
    /// <summary>
    /// Flag units for the guild war types and the world arena. Each one is a GameUnit that does not
    /// belong to m_GameUnitList. m_bChangeGuildFlag[i] turns true once flag i's banner texture has
    /// been applied.
    /// </summary>
    protected GameUnit[] m_pGuildFlag = null;                   //길드 깃발.
    protected bool[] m_bChangeGuildFlag = null;                 //애니메이션 교체여부.

    /// <summary>
    /// True from SendEndGame until OnResultUI receives the result UI. It keeps OpenResultPage from
    /// sending the end request twice.
    /// </summary>
    public bool m_bWaitOpenResultPage = false;

    public GameScene()
    {

    }

    /// <summary>
    /// Sets the scene type and creates the treasure box manager. This happens once per scene
    /// object, while per-battle state is set up in SceneStart.
    /// </summary>
    public override void Create()
    {
        m_eNowScene = SceneType.EScene_Game;
        m_pTresureBox_Manager.Create();
    }

    /// <summary>
    /// Per-frame entry. The end check comes before the ready check, so a battle flagged as ended
    /// goes straight to the end phase.
    /// </summary>
    public override void Update()
    {
        // A paused game skips everything, including GameCameraX and the guild flags.
        if (m_bPauseGame)
            return;

        if (m_pBattleMgr.m_bEndGame)
            UpdateGameEnd();
        else if (false == m_bPlayStageReady)
        {
            // While any ready UI is loaded, the ready phase does not run at all. StartArena,
            // StartWorldArena and StartGuildWar set these fields to null, which lets the intro
            // begin.
            if (m_pArenaReadyUI == null && m_pGuildWarReadyUI == null && m_pCombineArenaReadyUI == null )
            {
                UpdateGameRedady();
            }            
        }                
        else
            UpdateGame();


        // Runs in every phase, so a GameCameraX zoom keeps animating during the intro and the
        // ending.
        if (m_pGameCameraX != null)
        {
            m_pGameCameraX.Update();
        }

        // Guild flags are updated only in the modes where CreateGuildFlag built them.
        if ( DataManager.Instance().IsGuildWarType(m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            UpdateGuildFlag();
        }
    }

    //=================================================================================
    // 게임 레디.
    //=================================================================================
    public void UpdateGameRedady()
    { 
        // The default is the resting position, so once the slide-in ends the camera sits exactly
        // at m_vOriginPos.
        Vector3 vTargetPos = m_vOriginPos;

        float fMoveFrameDis = 5f;

        //값 초기화.
        if (m_fStartRemainTime == 0)
        {
            // Runs on the first frame only, because the countdown is exactly 0 only before it has
            // been set. The world arena plays its start sound and stretches the move time to 100,
            // which keeps the countdown positive while its drop-in runs. The drop-in later sets
            // the countdown to -1 itself.
            if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
            {
                SoundManager.Instance().PlayEffect("COMBINEARENA_START", false);
                m_fStartCameraMoveTime = 100.0f;
            }
            
            // Starting the countdown here also clears the appearance timestamp, so the wait for
            // units below starts fresh.
            m_fStartRemainTime = m_fStartCameraMoveTime;
            m_fStartAniEndTime = 0;

            //시작 이펙트 출력
            if (m_pStartObject == null)
            {
                // The start effect is created only once, because later frames find it non-null. It
                // is destroyed when the battle starts.
                m_pStartObject = UIManager.Instance().Create2DEffect("FxReadyStart", false);
                if (m_pStartObject != null)
                    UIManager.Instance().SetUI2DEffectPos(m_pStartObject, m_pGameUI.GetParentUI().transform.localPosition);
            }
        }

        //유닛 로딩하고 만들어지기 기다림.
        if (m_fStartAniEndTime == 0)
        {
            // Starts true and is cleared by any unit still playing its appearance animation. Units
            // without a draw object do not hold up the start.
            bool bEndAni = true;
            for (int i = 0; i < m_GameUnitList.Count; i++)
            {
                if (m_GameUnitList[i] == null)
                    continue;

                //아직 활성화되지 않은 유닛은 활성화 시킴.
                if (false == m_GameUnitList[i].GetActive())
                {
                    // Units that CreateUnit hid during the ready phase are activated here, one
                    // call per frame while they remain inactive.
                    m_GameUnitList[i].SetActiveCount();
                }

                if (m_GameUnitList[i].GetDraw() != null)
                {
                    if (m_GameUnitList[i].GetDraw().GetAnimType() == eAniType.eAni_Appearance)
                        bEndAni = false;
                }
            }

            if (bEndAni)
            {
                // Stamped in real time, so the 0.8 s wait before GameStart is not affected by
                // Time.timeScale. GameStart runs only when the countdown is at or below 0, this
                // stamp is non-zero and 0.8 s of real time have passed since it.
                m_fStartAniEndTime = Time.realtimeSinceStartup;
            }
        }

        if (m_fStartRemainTime > 0)
        {
            // Counts down in scaled time, unlike the appearance stamp.
            m_fStartRemainTime -= Time.deltaTime;
        }

        //약간 Frame 단위로. 갔다. 돌아오기.
        if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            // Seconds elapsed since the intro began, found as the total move time minus the
            // remaining time.
            float fTempTime = m_fStartCameraMoveTime - m_fStartRemainTime;

            float fMaxFrameMove = 8.799999f;

            //4Frame까지는 쭉 가고. 
            float fMove = fTempTime * fMoveFrameDis;

            //4Frame부터는 느리게 이동.
            if (fMove > fMaxFrameMove)
            {
                // The drop runs at 5 units per second until it has covered 8.799999 units, which
                // takes about 1.76 s. After that the extra time adds fAddTime*5 - fAddTime*1,
                // which is 4 units per second. For example, at 2.26 s elapsed fAddTime is about
                // 0.5, so fMove is about 8.8 + 2.5 - 0.5 = 10.8.
                float fAddTime = fTempTime - (fMaxFrameMove / fMoveFrameDis);

                fMove = fMaxFrameMove + ((fAddTime * fMoveFrameDis) - (fAddTime * 2 * 0.5f));
            }

            //이동중이면.
            if (21.3f - fMove > m_vOriginPos.y)
            {
                // The camera drops from height 21.3 by fMove until it would pass the resting y. It
                // then snaps to the origin, sets the countdown to -1 to end the intro, and
                // restores the normal 2 s move time.
                m_pMainCamera.transform.localPosition = new Vector3(m_vOriginPos.x, 21.3f - fMove, m_vOriginPos.z);
            }
            else
            {
                m_pMainCamera.transform.localPosition = m_vOriginPos;
                m_fStartRemainTime = -1f;
                m_fStartCameraMoveTime = 2.0f;
            }
        }
        else if (false == DataManager.Instance().IsRaidType(m_NowStageType) && m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena && m_NowStageType != EPlaySlotType.EPlaySlotType_ConquestRaid && DataManager.Instance().IsGuildWarType(m_NowStageType) == false)
        {
            //처음에 왼쪽에서 확.. 등장.
            if (m_fStartRemainTime > 0)
            {
                // Slide-in from the left for ordinary stages. The offset is dist*(1 - (T - t)/T),
                // which equals dist*t/T. With the defaults T = 2 and dist = 4, x starts at
                // origin-4, is at origin-2 when t = 1, and reaches the origin as t reaches 0.
                float fTime = m_fStartRemainTime;

                if (fTime < 0)
                    fTime = 0;

                //강제로 0에서 이동 멈추게...
                if (m_fStartRemainTime == 0)
                    m_fStartRemainTime = -0.1f;

                vTargetPos = new Vector3(m_vOriginPos.x - m_fStartCameraMoveDist * (1 - ((m_fStartCameraMoveTime - fTime) / m_fStartCameraMoveTime)), m_vOriginPos.y, m_vOriginPos.z);
            }


            // The base position is written every frame, and the shake is then applied on top of
            // it.
            m_pMainCamera.transform.localPosition = vTargetPos;

            //카메라 흔들기.
            UpdateCameraShake(vTargetPos);
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || DataManager.Instance().IsGuildWarType(m_NowStageType))
        {
            // Arena and guild war zoom from origin FOV + 10 back to the origin FOV as the
            // countdown runs out. For example, with T = 2 and 1 s remaining, fTime is 0.5 and the
            // FOV is origin + 5.
            float fTime = m_fStartRemainTime / m_fStartCameraMoveTime;

            if (fTime > 0)
            {
                m_pMainCamera.fieldOfView = m_fOriginFov + (fTime * 10);
            }
            else
            {
                m_pMainCamera.fieldOfView = m_fOriginFov;
            }
        }
        else if (DataManager.Instance().IsRaidType(m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid)
        {
            // Raids keep the camera at its resting position and only apply shake.
            UpdateCameraShake(m_vOriginPos);
        }

        //시간되고 유닛 다 생겼으면.
        if (m_fStartRemainTime <= 0 && m_fStartAniEndTime != 0 && m_fStartAniEndTime + 0.8f < Time.realtimeSinceStartup)
        {
            //배틀시작.
            m_pBattleMgr.GameStart();

            //시작 비주얼 꺼줌.
            if (m_pStartObject != null)
            {
                UIManager.Instance().Destroy2DEffect(m_pStartObject);
                m_pStartObject = null;
            }

            //max hp/atk에 적용, 면역 기능
            if (DataManager.Instance().IsDungeonType(m_NowStageType) == true)
            {
                // Both dungeon kinds show the immune text once the battle starts.
                m_pGameUI.SetDungeonImmuneString();
            }
            else if (DataManager.Instance().IsDailyDungeonType(m_NowStageType) == true)
            {
                m_pGameUI.SetDungeonImmuneString();
            }

            //InitXGameSpeed.
            InitXGameSpeed(true);

            //검사.
            if (JCNetworkManager.Instance.GetStageScore(JCNetworkManager.Instance.GetSelStage()) == 0)
                m_bTutorialTalkFirstPlay = true;
            else
                m_bTutorialTalkFirstPlay = false;

            // Just before this, InitXGameSpeed(true) enabled speed control and applied the battle
            // speed. From the next frame Update runs UpdateGame instead of this method.
            m_bPlayStageReady = true;
        }

        if (m_pEffectCamera != null)
        {
            // Keeps the effect camera matched to the main camera during the intro, at the same
            // +1000 z offset used everywhere else.
            m_pEffectCamera.gameObject.transform.localPosition = new Vector3(m_pMainCamera.transform.localPosition.x, m_pMainCamera.transform.localPosition.y, m_pMainCamera.transform.localPosition.z + 1000);
            m_pEffectCamera.gameObject.transform.localEulerAngles = m_pMainCamera.gameObject.transform.localEulerAngles;
        }


        // Units and their HP bars update during the intro too, so appearance animations play and
        // can finish.
        UpdateUnit();
        UpdateUnitUI();
    }

    /// <summary>
    /// Counts non-null enemy units that are not dead. It returns 0 for an empty list.
    /// </summary>
    public int GetLifeEnemyNumber()
    {
        int iLifeEnemyNumber = 0;
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i] == null)
                continue;

            if (m_GameUnitList[i].GetEnemy() == true && m_GameUnitList[i].IsDead() == false)
                iLifeEnemyNumber++;
        }

        return iLifeEnemyNumber;
    }

    /// <summary>
    /// End phase, run every frame after the battle manager flags the end. It handles the end
    /// packet, the ending formation and the camera, then decides whether to open the result page or
    /// play the stage's closing talk.
    /// </summary>
    public void UpdateGameEnd()
    {
        m_pBattleMgr.CheckGameEndPacket();

        UpdateEndingMove();

        UpdateCamera();

        // Both flags start true and are cleared by any living unit that fails the condition.
        // m_bAllDead looks only at friendly units, while the local bAllDead below counts living
        // units on both sides.
        m_bVictoryAnimEnd = true;
        m_bAllDead = true;
        
        bool bAllDead = true;

        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i] == null)
                continue;

            m_GameUnitList[i].Update();

            //죽지 않은 유닛들.
            if (m_GameUnitList[i].IsDead() == false)
            {
                if (m_GameUnitList[i].GetEnemy() == false)
                    m_bAllDead = false;

                // The victory animation counts as finished only when every living unit has
                // m_bVictoryAni set and is no longer playing its victory animation.
                if (m_GameUnitList[i].m_bVictoryAni == false || (m_GameUnitList[i].GetDraw() != null && m_GameUnitList[i].GetDraw().GetAnimType() == eAniType.eAni_Victory))
                    m_bVictoryAnimEnd = false;


                // The first living unit with a victory animation triggers the time-over effect and
                // clears the flag, so the effect is created once per battle end.
                if (m_GameUnitList[i].m_bVictoryAni && m_bEffectTimeOver)
                {
                    if (m_NowStageType != EPlaySlotType.EPlaySlotType_ConquestRaid)
                    {
                        UI2DEffect pEffect = UIManager.Instance().Create2DEffect("FxTimeOver");
                        if (pEffect != null)
                            UIManager.Instance().SetUI2DEffectPos(pEffect, m_pGameUI.GetParentUI().transform.localPosition);
                    }
                    
                    m_bEffectTimeOver = false;
                }

                bAllDead = false;
            }
        }

        //서버에서 게임 끝났다고 알려줬는데.. 혹시몰라서.. 버틀맵 강제로 종료 할땐 다 승리 호출이 없어서..
        //튜토리얼 버틀맵 강제 종료시.
        if ((int)m_pBattleMgr.m_eResult == (int)Define.BATTLETYPE.BATTLETYPE_LOSE && m_pBattleMgr.m_bRecvLeavePacket)
        {
            return;
        }
        
        // When no unit on either side is left alive, the result page opens without waiting for
        // ending moves or talk.
        if (bAllDead)
        {
            OpenResultPage();
            return;
        }

        //유닛 앞으로 가고.
        if (m_bIsEndingMoveAllUnitNear && m_bVictoryAnimEnd && IsOpenResultPage() == false)
        {
            bool bOpenTutorialMsg = false;    
        
            //모험인지 검사
            if ((m_NowStageType == EPlaySlotType.EPlaySlotType_Stage || m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) && JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.BaseStage)         
            {
                // Once talk mode is on, later frames leave bOpenTutorialMsg false, so the result
                // page is not opened from this branch while the talk runs.
                if (m_bStageLastTalkMode == false)
                {
                    StageInfo pGameInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
                    SeasonMapType eSeasonMapType = JCNetworkManager.Instance.m_eSeasonMapType;
                    int iMapType = 1;
                    if (eSeasonMapType == SeasonMapType.SeasonTwoMap)
                        iMapType = 2;


                    //최초 클리어일때만..
                    if (m_bAllDead == false && m_bTutorialTalkFirstPlay && m_bLoseTimeOver == false)
                    {
                        int iSel = JCNetworkManager.Instance.GetSelStage();

                        int iClearReult = JCNetworkManager.Instance.GetStageScore(iSel);

                        // Stages come in groups of ten per theme, and themes wrap at 12. iSel 1
                        // gives theme 1, stage 1. iSel 10 gives theme 1, stage 10. iSel 11 gives
                        // theme 2, stage 1. iSel 111 gives (110/10 + 1) % 12 = 0, which becomes 12
                        // just below, with stage 1.
                        m_iTalkTheme = ((iSel - 1) / 10 + 1) % 12;
                        m_iTalkStage = ((iSel - 1) % 10) + 1;

                        // Theme 0 comes only from the modulo wrap and is mapped to 12, so themes
                        // run from 1 to 12.
                        if (m_iTalkTheme == 0)
                            m_iTalkTheme = 12;

                        m_iTalkPhase = 4;

                        m_fTalkTime = Time.time;

                        m_bStageLastTalkMode = true;

                        bOpenTutorialMsg = false;

                        // On the season two map the theme is 12 plus the stage table's theme,
                        // replacing the value computed above.
                        if (iMapType == 2)    //시즌2 면.. 테마 재정리.
                            m_iTalkTheme = 12 + pGameInfo.m_Theme;

                        // When no talk exists for this theme, stage and phase, the result page
                        // opens right away.
                        if (TutorialManager.ExecuteTalk(m_iTalkTheme, m_iTalkStage, m_iTalkPhase) == false)
                        {
                            //대화 없는곳엔.. 최종.
                            bOpenTutorialMsg = true;
                        }
                    }
                    else
                        bOpenTutorialMsg = true;
                }
            }
            else
            {
                // Stage types other than base stage and tutorial open the result page as soon as
                // the units are in place and the victory animations are done.
                bOpenTutorialMsg = true;
            }

        
            if (bOpenTutorialMsg)
            {
                OpenResultPage();
            }
        }



        //모두 끝났으면.. 혹시 모를 데이터들 삭제.
        m_pBattleMgr.UpdateAirBorneOrKnockBack();

        //스킬 이벤트 관리.
        m_pSkillEvent.Update();
    }
    
    /// <summary>
    /// Battle frame. The battle manager updates first so units act on its latest decisions, then
    /// units, camera, HP UI and treasure boxes, and finally skill events.
    /// </summary>
    public void UpdateGame()
    {
        m_pBattleMgr.Update(m_bPauseBattle);
        
        UpdateUnit();

        UpdateCamera();

        UpdateUnitUI();

        m_pTresureBox_Manager.Update();

        // A click on the UI (with no tutorial showing) skips the skill-event update for this
        // frame.
        if (Input.GetMouseButtonDown(0) && TutorialManager.IsVisible() == false && UIManager.Instance().IsNotOverUI() == false)
        {
            return;
        }

        //스킬 이벤트 관리.
        m_pSkillEvent.Update();
    }   
    //유닛이 죽었을때 게임에서 삭제... 클라가 만들었으니까.. 지워줌..
    public void RemoveUnit(int iID)
    {        
        // Releases and removes the first unit with this net ID, then stops searching. Nothing
        // happens when no unit matches.
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i].GetUnitNetID() == iID)
            {
                m_GameUnitList[i].Release();

                m_GameUnitList.RemoveAt(i);

                return;
            }
        }
    }

    public void OnRecvCommandUnit(short sError)
    {

    }

    //미리 만들어둔 카메라로..
    public void AddSummonSkillCamera(string strCamera, GameUnit pObj, bool bRight = false)
    {
        //스킬 카메라 로드.
        ModelLoadData LoadData = ModelManager.Instance().GetSkillCameraLoad(strCamera, bRight);

        // When the mirrored camera for the right side is missing, the non-mirrored one is used
        // instead.
        if (LoadData == null || LoadData.GetLinkObj() == null)
        {
            if (bRight)
                LoadData = ModelManager.Instance().GetSkillCameraLoad(strCamera, false);
        }

        if (LoadData == null)
            return;

        GameObject ModelObj = LoadData.GetLinkObj();

        if (ModelObj == null)
            return;

        // Only one summon camera exists at a time. A camera still playing is destroyed and
        // replaced.
        if (m_pSummonScreenObj != null)
        {
            GameObject.Destroy(m_pSummonScreenObj);
            m_pSummonScreenObj = null;
        }

        m_pSummonScreenObj = GameObject.Instantiate(ModelObj) as GameObject;
        m_pSummonScreenObj.name = "SkillCamera";

        //카메라 좌우 반전을 위해서..
        m_pSummonScreenObjChild = new GameObject();
        // The child is rotated 180° around y. SetSummonerScreenCamera reads this child's world
        // position and rotation, so the animated camera path is applied turned around.
        m_pSummonScreenObjChild.transform.parent = m_pSummonScreenObj.transform;
        m_pSummonScreenObjChild.transform.localPosition = new Vector3(0, 0, 0);
        m_pSummonScreenObjChild.transform.localEulerAngles = new Vector3(0, 180, 0);
        m_pSummonScreenObjChild.transform.localScale = Vector3.one;
        // SetSummonerScreenCamera adds the camera path to this unit's position, so the shot
        // follows the unit.
        m_pFollowUnit = pObj;
    }

    /// <summary>
    /// Resets the ending-formation flags and sets the start flag, so UpdateEndingMove begins again
    /// from its first stage.
    /// </summary>
    public void SetEndingMotion()
    {
        m_bIsEndingMoveAllUnitNear = false;
        m_bIsEndingMoveAllUnitCheckStop = false;
        m_bEndingMotionStart = true;
        m_bEndingMotionPostionsave = false;
    }

    //끝날때 유닛 정렬 움직임.
    public void UpdateEndingMove()
    {
        int iTeamCount = 0;
        int iUnitCount = 0;

        // Nothing happens until EndGame calls SetEndingMotion.
        if (m_bEndingMotionStart == false)
            return;

        // On a win, units wait until EndGame has set m_bEndingScene.
        if (m_bStartSceneUnitMove && m_bEndingScene == false)
            return;

        List<GameTeamInfo> pTeams = m_pBattleMgr.m_pTeams;

        if (m_bIsEndingMoveAllUnitNear == false)
        {
            //카메라 제어.
            if (m_pGameCameraX != null)
            {
                // The formation waits while the GameCameraX zoom is still drawing.
                if (m_pGameCameraX.GetDraw())
                    return;
            }

            Vector3 vTarget = Vector3.zero;
            bool bAllUnitNear = true;
            bool bAllUnitStop = true;
            int iAliveFriendCount = 0;

            // 젠 유닛들은 각자 이펙트의 위치로
            for (iTeamCount = 0; iTeamCount < pTeams.Count; ++iTeamCount)
            {
                // First stage: units still in skill or casting state finish it, and every other
                // living unit is forced to idle. bAllUnitNear is set false for each team, so this
                // stage never completes the motion itself. It only leads to the next stage once no
                // unit was busy.
                if (m_bIsEndingMoveAllUnitCheckStop == false)
                {
                    for (iUnitCount = 0; iUnitCount < pTeams[iTeamCount].m_UnitInfos.Count; ++iUnitCount)
                    {
                        //죽었으면 우짜구...
                        if (pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_iUnitState == (int)UNITSTATE.UNITSTATE_DEAD)
                            continue;

                        if (pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_iUnitState == (int)UNITSTATE.UNITSTATE_SKILL)
                        {
                            pTeams[iTeamCount].m_UnitInfos[iUnitCount].UpdateSkill();
                            bAllUnitStop = false;
                            bAllUnitNear = false;
                        }
                        else if (pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_iUnitState == (int)UNITSTATE.UNITSTATE_CASTING)
                        {
                            pTeams[iTeamCount].m_UnitInfos[iUnitCount].UpdateCasting();
                            bAllUnitStop = false;
                            bAllUnitNear = false;
                        }
                        else
                        {
                            pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_iUnitState = (int)UNITSTATE.UNITSTATE_IDLE;
                        }
                    }

                    // The && conditions bind tighter than ||, so this branch is taken by raids in
                    // the ending scene and by every stage type when m_bStartSceneUnitMove is
                    // false, as after a loss. The formation is then marked complete without moving
                    // anyone.
                    bAllUnitNear = false;
                }
                else if (m_bEndingScene && DataManager.Instance().IsRaidType(m_NowStageType) || m_bStartSceneUnitMove == false)
                {
                    // 레이드 스테이지는 유닛의 턴을 처리하지 않음.
                    bAllUnitNear = true;
                }
                else if (m_bEndingScene && m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid || m_bStartSceneUnitMove == false)
                {
                    // 영지레이드 스테이지는 유닛의 턴을 처리하지 않음.
                    bAllUnitNear = true;
                }
                else
                {
                    // Reached only on a win outside raids. Enemies stop where they are, and each
                    // living friendly unit walks to its saved finish position.
                    for (iUnitCount = 0; iUnitCount < pTeams[iTeamCount].m_UnitInfos.Count; ++iUnitCount)
                    {
                        //죽었으면 우짜구...
                        if (pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_iUnitState == (int)UNITSTATE.UNITSTATE_DEAD)
                            continue;

                        //적이면..
                        if (false == pTeams[iTeamCount].IsFriend((int)eUnitType.UNITTYPE_FRIEND))
                        {
                            // The team-wide IsFriend check decides the side, so every unit in a
                            // non-friendly team is stopped.
                            pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_pControlGameUnit.PlayStop();
                        }
                        else
                        {
                            //끝났을때는.. 움직이기 전에 현제 위치의 턴 정보를 저장함.
                            if (m_bEndingMotionPostionsave == false)
                                pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_pControlGameUnit.SetFinishMoving();
                            
                            // The target is saved from the unit's position by SetFinishMoving on
                            // the first pass only, because m_bEndingMotionPostionsave is set after
                            // the loop. A unit within 0.05 of it in the x-z plane counts as
                            // arrived.
                            vTarget = pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_pControlGameUnit.m_vecFinishMovingPostion;
                                
                            //움직이고 무브가 끝났으면 Idle, 도착안했으면 움직이는중에 턴이 다 돌아간건지..
                            if (Vector2.Distance(new Vector2(pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_fPosX, pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_fPosZ), new Vector2(vTarget.x, vTarget.z)) <= 0.05f)
                            {
                                //0.05이하면 제자리.. 턴도 가능한 상황인지 체크.
                                if (pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_pControlGameUnit.m_UnitTurnInfo.m_bTurn)
                                {
                                    // An arrived unit with a pending turn keeps updating at speed
                                    // 4 until the turn finishes. It holds bAllUnitStop false.
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].UpdateMove(4.0f);
                                    bAllUnitStop = false;
                                }
                                else
                                {
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_pControlGameUnit.PlayStop();
                                }
                            }
                            else
                            {
                                //이동 정보 저장하고... 강제 이동 좌표 계산.
                                {
                                    //강제로 이동세팅 해줌.
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive = true;
                                    // A reserved order with no target unit makes UpdateMove walk
                                    // the unit toward the saved point at speed 4.
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget = (int)eMoveTargetType.MOVETARGET_NONE;
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosX = vTarget.x;
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosZ = vTarget.z;

                                    //이동 처리.
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].UpdateMove(4.0f);
                                }

                                // The distance is checked again after the move. A unit that
                                // arrived this frame stops and turns to 180° so it faces the
                                // camera.
                                if (Vector2.Distance(new Vector2(pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_fPosX, pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_fPosZ), new Vector2(vTarget.x, vTarget.z)) > 0.05f)
                                {
                                    //강제 이동중.. 턴때문에 이동 종료되는 경우.
                                }
                                else
                                {
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_pControlGameUnit.PlayStop();

                                    //강제로 정방 보게..
                                    pTeams[iTeamCount].m_UnitInfos[iUnitCount].m_pControlGameUnit.SetTargetRotation(180);
                                }

                                // Set even when the unit arrived during this frame, so a later
                                // frame must confirm that every unit is in place.
                                bAllUnitNear = false;
                            }

                            // The reserved order is cleared every frame, and the next frame sets
                            // it up again if the unit still has distance to cover.
                            pTeams[iTeamCount].m_UnitInfos[iUnitCount].ResetOrder();
                            iAliveFriendCount++;
                        }
                    }

                    // After the first pass, the finish positions are kept as they are instead of
                    // being saved again.
                    m_bEndingMotionPostionsave = true;
                }
            }

            // The move to the next stage happens only on a frame in which no unit was in skill or
            // casting.
            if (m_bIsEndingMoveAllUnitCheckStop == false && bAllUnitStop)
            {
                m_bIsEndingMoveAllUnitCheckStop = true;
            }

            if (bAllUnitNear)
            {
                m_bIsEndingMoveAllUnitNear = true;
            }
        }

        // 젠 유닛들이 이펙트에 도달했다면 이 이펙트들을 종료시킴
        if (m_bIsEndingMoveAllUnitNear)
        {
            // With the formation complete, the start flag is cleared, so later calls return at the
            // top.
            m_bEndingMotionStart = false;
        }
    }

    protected void UpdateCamera()
    {
        //카메라 제어.
        if (m_pMainCamera == null || m_pEffectCamera == null)
            return;

        // A summon camera whose Animation is still playing takes over the camera. When it stops,
        // the object is destroyed and the normal camera resumes.
        Animation pAnim = null;

        if (m_pSummonScreenObj != null)
        {
            pAnim = m_pSummonScreenObj.GetComponent<Animation>();
        }

        if (pAnim != null)
        {
            if (pAnim.isPlaying)
            {
                //월드좌표로 변환.
                SetSummonerScreenCamera();

                UpdateCameraShake(m_pMainCamera.transform.localPosition);

                m_pEffectCamera.gameObject.transform.localPosition = new Vector3(m_pMainCamera.transform.localPosition.x, m_pMainCamera.transform.localPosition.y, m_pMainCamera.transform.localPosition.z + 1000);
                m_pEffectCamera.gameObject.transform.localEulerAngles = m_pMainCamera.gameObject.transform.localEulerAngles;
                return;
            }
            else
            {
                // A finished summon camera is destroyed here and both references are cleared, so
                // the next frame goes back to normal camera control.
                if (m_pSummonScreenObj != null)
                {
                    GameObject.Destroy(m_pSummonScreenObj);
                }

                m_pSummonScreenObj = null;
                m_pSummonScreenObjChild = null;
            }
        }

        // Undoes any rotation set by the summon camera before the normal position logic runs.
        m_pMainCamera.transform.eulerAngles = m_vOriginRot;

        // During the ending scene the camera snaps to the unshaken line position, unless a
        // GameCameraX zoom is drawing.
        if (m_bEndingScene)
        {
            if (m_pGameCameraX == null || m_pGameCameraX.GetDraw() == false)
            {
                //원상태...
                m_vOriginPos.x = m_fLineCameraX;
                m_pMainCamera.transform.localPosition = m_vOriginPos;
                m_pEffectCamera.gameObject.transform.localPosition = new Vector3(m_pMainCamera.transform.localPosition.x, m_pMainCamera.transform.localPosition.y, m_pMainCamera.transform.localPosition.z + 1000);
                m_pEffectCamera.gameObject.transform.localEulerAngles = m_pMainCamera.gameObject.transform.localEulerAngles;
                return;
            }
        }
        
        // Raid types keep a fixed camera x. All other stage types follow the friendly units.
        if (DataManager.Instance().IsRaidType(m_NowStageType) == false && m_NowStageType != EPlaySlotType.EPlaySlotType_ConquestRaid)
        {
            //카메라 슬기적으로 이동.
            //옮기는 도중 또 유닛 나옴 넘어감.
            if (m_bCmaeraMove == false)
            {
                // The min starts at 5000 and the max at 0, and the camera aims at the midpoint of
                // living friendly x positions. With units at x = 2 and x = 6 the midpoint is 4. A
                // single unit at x = 3 gives 3. Positions below 0 never raise the max above 0.
                float fCameraX = 5000f;
                float fCameraX2 = 0f;
                bool bFriend = false;

                for (int i = 0; i < m_GameUnitList.Count; i++)
                {
                    if (m_GameUnitList[i] == null || m_GameUnitList[i].GetEnemy() || m_GameUnitList[i].m_UnitState == (int)UNITSTATE.UNITSTATE_DEAD)
                        continue;

                    bFriend = true;

                    if (fCameraX > m_GameUnitList[i].GetPosition().x)
                        fCameraX = m_GameUnitList[i].GetPosition().x;

                    if (fCameraX2 < m_GameUnitList[i].GetPosition().x)
                        fCameraX2 = m_GameUnitList[i].GetPosition().x;
                }

                // Midpoint between the smallest and largest friendly x.
                fCameraX = fCameraX + (fCameraX2 - fCameraX) / 2;

                // The target moves only forward: it changes when the midpoint is ahead of the line
                // and the line is still below m_fMaxLineX.
                if (bFriend == true && fCameraX > m_fLineCameraX && m_fLineCameraX < m_fMaxLineX)
                {
                    // The target is 0.2 ahead of the midpoint and capped at MAX_CAMERAX (26).
                    m_fCameraMoveTargetX = fCameraX + 0.2f;

                    if (m_fCameraMoveTargetX > MAX_CAMERAX)
                        m_fCameraMoveTargetX = MAX_CAMERAX;

                    float fDis = m_fCameraMoveTargetX - m_fLineCameraX;

                    // A gap over 1 moves at twice the gap per second, and a smaller gap at five
                    // times the gap. For example, a gap of 3 gives speed 6, and a gap of 0.5 gives
                    // speed 2.5.
                    if (fDis > 1.0f)
                        m_fCameraMoveSpeed = fDis * 2;
                    else
                        m_fCameraMoveSpeed = fDis * 5;
                }
            }


            // The line moves only when the target is at or ahead of it. It is clamped so it never
            // overshoots, and reaching the target clears m_bCmaeraMove.
            if (m_fCameraMoveTargetX >= m_fLineCameraX)
            {
                m_fLineCameraX += Time.deltaTime * m_fCameraMoveSpeed;

                if (m_fLineCameraX > m_fCameraMoveTargetX)
                {
                    m_fLineCameraX = m_fCameraMoveTargetX;
                    m_bCmaeraMove = false;
                }
            }
            

            // Only x changes, taken from the unshaken line, while y and z keep their scene-start
            // values.
            m_vOriginPos.x = m_fLineCameraX;
            m_pMainCamera.transform.localPosition = m_vOriginPos;
        }

        //흔들기.
        UpdateCameraShake(m_vOriginPos);

        // After any shake, the effect camera copies the final position and rotation with its +1000
        // z offset.
        m_pEffectCamera.gameObject.transform.localPosition = new Vector3(m_pMainCamera.transform.localPosition.x, m_pMainCamera.transform.localPosition.y, m_pMainCamera.transform.localPosition.z + 1000);
        m_pEffectCamera.gameObject.transform.localEulerAngles = m_pMainCamera.gameObject.transform.localEulerAngles;
    }
    //다른 유닛들이랑 겹치지 않을 벡스의 포지션에서 조금 더 튀어나옴.
    //일자로만 유닛이 서니까 ㅇㅋㅇㅋ
    public float GetFriendSpawnPosX()
    {
        // Reads the camera transform, so any shake offset in this frame is included in the result.
        return m_pMainCamera.transform.localPosition.x - 6.0f;
    }

    /// <summary>
    /// Scripted camera move used instead of the automatic follow.
    /// </summary>
    public void PlayCameraMove(float fPos)
    {
        m_fCameraMoveTargetX = fPos;
        m_bCmaeraMove = true;

        m_fCameraMoveSpeed = (m_fCameraMoveTargetX - m_fLineCameraX) / 3.0f;
    }
    
    public void SetMaxCameraLine(float fLine)
    {
        m_fMaxLineX = fLine;
    }

    //카메라 흔들기.
    protected void UpdateCameraShake(Vector3 vPos)
    {
        // Shake stops once the game has ended with a result.
        if (IsGameEnd())
            return;

        float fMaxAmount = 0;
        float fMaxTime = 0;

        // The strongest active amplitude wins. Overlapping shakes do not add up.
        for (int i = 0; i < m_fCameraShakeAmounts.Count; i++)
        {
            if (m_fCameraShakes[i] > 0)
            {
                if (fMaxAmount < m_fCameraShakeAmounts[i])
                    fMaxAmount = m_fCameraShakeAmounts[i];
            }
        }

        // Returning here leaves the camera at whatever position the caller last set. Shakes also
        // wait, with their timers not counted down, whenever Time.timeScale differs from
        // m_GameSpeed, for example when a skill speed factor other than 1 is applied.
        if (fMaxAmount == 0)
            return;

        //타임 스케일이 있을때만.. 카메라 흔들림.
        //유닛 hit 모션때도 이거 호출되서.. 우짜노..
        if (Time.deltaTime == 0 || Time.timeScale != m_GameSpeed)
            return;

        for (int i = 0; i < m_fCameraShakeAmounts.Count; i++)
        {
            // Every slot counts down, including expired ones, which become more negative. fMaxTime
            // is only tested for being above 0.
            m_fCameraShakes[i] -= Time.deltaTime;

            if (m_fCameraShakes[i] > 0)
                fMaxTime = m_fCameraShakes[i];
        }

        if (fMaxTime > 0)
        {
            // The offset is a random point inside a sphere whose radius is the chosen amplitude,
            // so a 0.06 shake moves the camera by at most 0.06.
            Vector3 _Pos = Random.insideUnitSphere;
            m_pMainCamera.transform.localPosition = vPos + _Pos * (fMaxAmount);
        }
        else
        {
            m_pMainCamera.transform.localPosition = vPos;
        }
    }    

    //유닛 업데이트.
    protected void UpdateUnit()
    {
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i] == null)
                continue;

            m_GameUnitList[i].Update();
        }
    }
    //유닛 UI 업데이트.
    protected void UpdateUnitUI()
    {
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i] == null)
                continue;

            m_GameUnitList[i].UpdateHPUI();
        }
    }
    // 소환물 출력
    public void PlaySkillSummonCreature(SkillDmgInfo pDmgInfo, GameUnit pTarget, int iUnitCnt)
    {
        // Spawns summoned units for a servant-summoning skill, using the skill's use type to place
        // them.
        GameUnitInfo pActor = pDmgInfo.pActor;
        GameUnit pMyGameUnit = pDmgInfo.pActor.m_pControlGameUnit;

        Transform pActorTransform = pDmgInfo.pActor.m_pControlGameUnit.GetDraw().GetOwnwerModel().transform;

        // Only the summon-servant abnormal type does anything.
        if (pDmgInfo.pSkill.byAbnormalType == (byte)SKILL_ABNORMAL_TYPE.SKILLABNORMALTYPE_SUMMONSERVANT)
        {
            // Children whose summon time has run out are killed before new ones are made.
            GameUnitInfo[] pChildUnits = pActor.m_lstChildUnit.ToArray();
            if (pChildUnits != null)
            {
                for (int i = 0; i < pChildUnits.Length; i++)
                {
                    if (pChildUnits[i].m_fSummerTime <= 0)
                    {
                        pChildUnits[i].Dead();
                    }
                }
            }

            GameUnitInfo pSummonUnitInfo = null;

            //스킬 사용자 중심  O 방체크.
            if (pDmgInfo.pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILLUSETYPE_ALL_AROUND
                || pDmgInfo.pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILLUSETYPE_SINGLE)
            {
                // The units are spread on a circle in steps of 360/iMaxTarget degrees, converted
                // to radians. The i-th unit sits at (i + 0.5) steps, so 4 targets land at 45°,
                // 135°, 225° and 315°. If iMaxTarget is 0, the loop below does not run.
                float fSummonAngel = 360.0f / pDmgInfo.pSkill.iMaxTarget * Mathf.Deg2Rad;

                for (int i = 0; i < pDmgInfo.pSkill.iMaxTarget; i++)
                {
                    // Each offset combines the angle with the actor's forward direction. It is
                    // then scaled by the actor's draw scale times 1.5 around the skill's target
                    // point.
                    float fOffset_X = Mathf.Cos((fSummonAngel * i) + fSummonAngel / 2) * pActorTransform.forward.x - Mathf.Sin((fSummonAngel * i) + fSummonAngel / 2) * pActorTransform.forward.z;
                    float fOffset_Z = Mathf.Sin((fSummonAngel * i) + fSummonAngel / 2) * pActorTransform.forward.x - Mathf.Cos((fSummonAngel * i) + fSummonAngel / 2) * pActorTransform.forward.z;
                    pSummonUnitInfo = m_pBattleMgr.MakeUnit(pActor.m_iTeamID, pDmgInfo.SkillTargetX + fOffset_X * pMyGameUnit.GetDraw().GetScale() * 1.5f, pDmgInfo.SkillTargetZ + fOffset_Z * pMyGameUnit.GetDraw().GetScale() * 1.5f, pDmgInfo.pSkill.pSummonChar,
                                                            pActor, (int)eMoveTargetType.MOVETARGET_ATTACKPOSITION, (int)eAttackTargetType.ATTACKTARGET_SINGLE, null, (int)eActiveSkillTarget.ACTIVESKILL_ENEMY, null, 1, 1.0f, pDmgInfo.pSkill.pSummonData.GetATK(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetDEF(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetHP(pDmgInfo.iSkillLevel), null);
                    // Summoned units have no UI and last for the skill's holding time. Their scene
                    // start point is 2 draw-scales past the actor's start x.
                    pSummonUnitInfo.m_pControlGameUnit.SetUnitUI(false);
                    pSummonUnitInfo.m_fSummerTime = pDmgInfo.pSkill.GetHoldingTime(pDmgInfo.iSkillLevel);
                    pSummonUnitInfo.SceneStartPoint(pActor.m_fStartPosX + pMyGameUnit.GetDraw().GetScale() * 2f, pActor.m_fStartPosZ);
                  
                }

                // Returning here keeps the shared setup at the end of the method from running a
                // second time.
                return;
            }
            else if (pDmgInfo.pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILLUSETYPE_POSITION)
            {
                //대상의 앞쪽 O 
                pSummonUnitInfo = m_pBattleMgr.MakeUnit(pTarget.m_pUnitInfo.m_iTeamID, pDmgInfo.SkillTargetX + pTarget.GetDraw().GetOwnwerModel().transform.forward.x * pTarget.GetDraw().GetScale() * 1.5f, pDmgInfo.SkillTargetZ + pTarget.GetDraw().GetOwnwerModel().transform.forward.z * pTarget.GetDraw().GetScale() * 1.5f, pDmgInfo.pSkill.pSummonChar,
                                                            pActor, (int)eMoveTargetType.MOVETARGET_NONE, (int)eAttackTargetType.ATTACKTARGET_NONE, null, (int)eActiveSkillTarget.ACTIVESKILL_FRIEND, null, 1, 1.0f, pDmgInfo.pSkill.pSummonData.GetATK(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetDEF(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetHP(pDmgInfo.iSkillLevel), null);

            }
            else if (pDmgInfo.pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILLUSETYPE_FRONT_TARGET)
            {
                //카메라 정면 O
                Vector3 vWorldPos = ScreenToWorld(m_pMainCamera, new Vector2(Screen.width / 2, Screen.height / 2), true);

                // The front-target type places the summon where the centre of the screen maps into
                // the world.
                pSummonUnitInfo = m_pBattleMgr.MakeUnit(pTarget.m_pUnitInfo.m_iTeamID, vWorldPos.x, vWorldPos.z, pDmgInfo.pSkill.pSummonChar,
                                                            pActor, (int)eMoveTargetType.MOVETARGET_NONE, (int)eAttackTargetType.ATTACKTARGET_NONE, null, (int)eActiveSkillTarget.ACTIVESKILL_FRIEND, null, 1, 1.0f, pDmgInfo.pSkill.pSummonData.GetATK(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetDEF(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetHP(pDmgInfo.iSkillLevel), null);
            }
            else if (pDmgInfo.pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILLUSETYPE_TARGET)
            {
                //타겟의 등뒤 O
                pSummonUnitInfo = m_pBattleMgr.MakeUnit(pTarget.m_pUnitInfo.m_iTeamID, pDmgInfo.SkillTargetX + pTarget.GetDraw().GetOwnwerModel().transform.forward.x * pTarget.GetDraw().GetScale() * 1.5f, pDmgInfo.SkillTargetZ + pTarget.GetDraw().GetOwnwerModel().transform.forward.z * pTarget.GetDraw().GetScale() * 1.5f, pDmgInfo.pSkill.pSummonChar,
                                                            pActor, (int)eMoveTargetType.MOVETARGET_NONE, (int)eAttackTargetType.ATTACKTARGET_NONE, null, (int)eActiveSkillTarget.ACTIVESKILL_FRIEND, null, 1, 1.0f, pDmgInfo.pSkill.pSummonData.GetATK(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetDEF(pDmgInfo.iSkillLevel), pDmgInfo.pSkill.pSummonData.GetHP(pDmgInfo.iSkillLevel), null);
            }

			// Shared setup for the single-summon use types: the same UI, lifetime and start point
			// as the circle spawns.
			pSummonUnitInfo.m_pControlGameUnit.SetUnitUI(false);
			pSummonUnitInfo.m_fSummerTime = pDmgInfo.pSkill.GetHoldingTime(pDmgInfo.iSkillLevel);
			pSummonUnitInfo.SceneStartPoint(pActor.m_fStartPosX + pMyGameUnit.GetDraw().GetScale() * 2f, pActor.m_fStartPosZ);
		}
    }

    public void PlaySkillDmg(SkillDmgInfo pDmgInfo, GameUnit pTarget, int iActionCount, int iDmg, bool bFirstStrike = true)
    {
        // Null arguments do nothing.
        if (pTarget == null || pDmgInfo == null)
            return;

        if (pDmgInfo.pSkill.byCameraShake > 0)
        {
            // Shake for 0.2 s, with amplitude 0.02 per level of the skill's camera-shake value. A
            // value of 3 gives 0.06.
            PlayCameraShake(0.2f, 0.02f * pDmgInfo.pSkill.byCameraShake);
        }

        if (pTarget.m_pUnitInfo != null)
        {
            // The unit info computes the final damage using this action's damage type and
            // first-strike flag. The flag is then cleared so later hits of the same action slot do
            // not count as first strike, and the popup shows the returned damage.
            iDmg = pTarget.m_pUnitInfo.PlayDmg(iDmg,
                                                pDmgInfo.pActor,
                                                pDmgInfo.pSkill,
                                                pDmgInfo.iSkillLevel,
                                                pDmgInfo.byTargetDmgTypes[iActionCount],
                                                pDmgInfo.bFirstStrike[iActionCount],
                                                false);
            

            //데미지 팝업.
            pDmgInfo.bFirstStrike[iActionCount] = false;
            pTarget.PlayDmg(iDmg, pDmgInfo.pSkill, pDmgInfo.byTargetDmgTypes[iActionCount]);
        }
    }

    public void ToggleLight()
    {
        if (m_pLight == null)
            return;
        
        // With the light off, ambient light becomes full white. With it on, ambient drops to
        // 240/255, about 0.94.
        if (m_pLight.gameObject.activeSelf)
        {
            m_pLight.gameObject.SetActive(false);
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            m_pLight.gameObject.SetActive(true);
            RenderSettings.ambientLight = new Color(240.0f / 255.0f, 240.0f / 255.0f, 240.0f / 255.0f);
        }
    }

    //=================================================================================

    
    //=================================================================================
    //씬 UI로딩.
    public override bool IsLoadSceneUI()
    {
        // True only once both the GameUI and DropItemUI callbacks have stored their UIs.
        if (m_pGameUI != null)
        {
            if (m_pDropItemUI != null)
            {
                return true;
            }
        }

        return false;
    }

    public override void CreateSceneUI()
    {
        // The UIs load through callbacks. OnGameUI and OnDropItemUI each link to the other if it
        // has already arrived, so their order does not matter.
        UIManager.Instance().AddUI("GameUI", OnGameUI);
        UIManager.Instance().AddUI("DropItemUI", OnDropItemUI);

        //정상 로딩 됐으면.
        if (JCNetworkManager.Instance.m_PlayStageType == EPlaySlotType.EPlaySlotType_Arena)
        {
            UIManager.Instance().AddUI("ArenaReadyUI", OnArenaReadyUI);
        }

        //통합제
        if (JCNetworkManager.Instance.m_PlayStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            UIManager.Instance().AddUI("CombineArenaReadyUI", OnWorldArenaReadyUI);
        }

        // At most one ready UI is requested, chosen from the network manager's play type. Its
        // presence later holds the ready phase.
        if (DataManager.Instance().IsGuildWarType(JCNetworkManager.Instance.m_PlayStageType))
        {
            UIManager.Instance().AddUI("GuildWarReadyUI", OnGuildWarReadyUI);
        }
    }

    public void OnGameUI(UIBase pUI, int iSel)
    {
        // The game UI starts hidden. SceneStart shows it for normal stages, and the Start* methods
        // show it for arena and guild war.
        m_pGameUI = pUI as GameUI;

        if (m_pGameUI != null)
        {
            if (m_pBattleMgr != null)
            {
                m_pGameUI.m_pBattleMgr = m_pBattleMgr;
            }

            m_pGameUI.SetActive(false);

            if (m_pDropItemUI != null)
            {
                m_pDropItemUI.m_pGameUI = m_pGameUI;
            }
        }
    }

    public void OnDropItemUI(UIBase pUI, int iSel)
    {
        m_pDropItemUI = pUI as DropItemUI;

        // The drop UI keeps a reference back to this scene and gets the game UI if that has
        // already arrived.
        m_pDropItemUI.m_pGameScene = this;
        
        if (m_pGameUI != null)
        {
            m_pDropItemUI.m_pGameUI = m_pGameUI;
        }
    }

    public void OnArenaReadyUI(UIBase pUI, int iSel)
    {
        // While this field is set, Update skips the ready phase. StartArena clears it.
        m_pArenaReadyUI = pUI as ArenaReadyUI;

        //아레나 유저 캐릭 정보 셋팅.
        m_pArenaReadyUI.SetArenaUnit(JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0), JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_LeaderSlot.m_TID, 0);

        //아레나 내 정보
        m_pArenaReadyUI.SetMyInfo();

        //아레나 유저 정보
        m_pArenaReadyUI.SetArenaUserInfo(JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser);

        // Both game UIs are dereferenced here, so they must have loaded before the arena ready UI.
        m_pGameUI.SetActive(false);
        m_pDropItemUI.SetActive(false);
    }

    public void OnWorldArenaReadyUI(UIBase pUI, int iSel)
    {
        m_pCombineArenaReadyUI = pUI as CombineArenaReadyUI;

        //월드 아레나 유저 캐릭 정보 셋팅.
        m_pCombineArenaReadyUI.SetWorldArenaUnit(JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0), JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_LeaderSlot.m_TID, 0);

        //월드 아레나 내 정보
        m_pCombineArenaReadyUI.SetMyInfo();

        //월드 아레나 유저 정보
        m_pCombineArenaReadyUI.SetWorldArenaUserInfo(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser);

        m_pGameUI.SetActive(false);
        m_pDropItemUI.SetActive(false);
    }

    public void OnGuildWarReadyUI(UIBase pUI, int iSel)
    {
        m_pGuildWarReadyUI = pUI as GuildWarReadyUI;

        //길드전 유저 캐릭 정보 셋팅.
        GuildWarPlayerData pGuildWarPlayer = JCNetworkManager.Instance.m_GuildWarPlayerData;

        m_pGuildWarReadyUI.SetGuildWarUnit(JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0), pGuildWarPlayer.m_LeaderTID, pGuildWarPlayer.m_LeaderCostumeTID);

        //길드전 내 정보
        m_pGuildWarReadyUI.SetMyInfo();

        //길드전 유저 정보
        m_pGuildWarReadyUI.SetGuildWarUserInfo(pGuildWarPlayer);

        m_pGameUI.SetActive(false);
        m_pDropItemUI.SetActive(false);
    }

    public void StartArena()
    {
        // Clearing the field lets the ready phase run. Replaying the appearance animation means
        // the ready phase waits for these animations before starting the battle.
        m_pArenaReadyUI = null;

        m_pGameUI.SetActive(true);
        m_pDropItemUI.SetActive(true);
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameModelDraw pModelData = m_GameUnitList[i].GetDraw();
            if (pModelData != null)
                pModelData.PlayAnimAction(eAniType.eAni_Appearance, true);
        }
    }

    public void StartWorldArena()
    {
        m_pCombineArenaReadyUI = null;

        m_pGameUI.SetActive(true);
        m_pDropItemUI.SetActive(true);

        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameModelDraw pModelData = m_GameUnitList[i].GetDraw();
            if (pModelData != null)
                pModelData.PlayAnimAction(eAniType.eAni_Appearance, true);
        }
    }

    public void StartGuildWar()
    {
        m_pGuildWarReadyUI = null;

        m_pGameUI.SetActive(true);
        m_pDropItemUI.SetActive(true);

        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameModelDraw pModelData = m_GameUnitList[i].GetDraw();
            if (pModelData != null)
                pModelData.PlayAnimAction(eAniType.eAni_Appearance, true);
        }
    }
    
    //씬 시작.
    public override void SceneStart()
    {     
        int iCount = 0;

        // The first Light returned becomes the scene light used by ToggleLight. With no light,
        // ambient is full white.
        Light[] pLights = (Light[])UnityEngine.Object.FindObjectsOfType(typeof(Light));
        if (pLights != null && pLights.Length > 0)
        {
            m_pLight = pLights[0];

            RenderSettings.ambientLight = new Color(0.96f, 0.96f, 0.96f);
        }
        else
        {
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);
        }

        //카메라 흔들기 초기화.
        for (int i = 0; i < m_fCameraShakes.Count; i++)
        {
            // Shake timers are zeroed but the slots are kept for reuse.
            m_fCameraShakes[i] = 0;
        }

        //카메라 이동 정보 초기화.
        m_fMaxLineX = 0;
        // Reset here, then overwritten with the camera's x once the main camera is found.
        m_fLineCameraX = 0.0f;

        m_fCameraMoveTargetX = 0;

        m_bStageLastTalkMode = false;

        m_bStartSceneUnitMove = false;
        m_bEndingScene = false;
        m_fSceneEndEventTime = 0.0f;

        //End 애니메이션 초기화..
        m_bIsEndingMoveAllUnitNear = false;
        m_bIsEndingMoveAllUnitCheckStop = false;
        m_bEndingMotionStart = false;
        m_bEndingMotionPostionsave = false;
        
        m_bIsSummonerSkillUse = false;
        m_pSummonerSkillUnit = null;

        Camera[] pCams = (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera));

        m_NowStageType = JCNetworkManager.Instance.m_PlayStageType;
        m_iNowSlotCount = JCNetworkManager.Instance.GetSlotCount(m_NowStageType);

        // The enemy guild buff is zeroed except in the arenas, explore types and guild war types.
        if (m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena && DataManager.Instance().IsExploreType(m_NowStageType) == false && DataManager.Instance().IsGuildWarType(m_NowStageType) == false)
        {
            JCNetworkManager.Instance.m_GuildBuff[(int)GuildBuff.ENEMYTEAM].SetZeroBuffLevel();
        }

        //게임 가속.
        InitXGameSpeed(false);

        //레디 UI 창.
        if (m_pGameUI != null)
        {
            // Arena and guild war types keep the game UI hidden until their ready UI is dismissed.
            // The UI's stage settings are applied in every case.
            if (m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena && DataManager.Instance().IsGuildWarType(m_NowStageType) == false)
            {
                m_pGameUI.SetActive(true);
            }

            m_pGameUI.SettingUIInfo(m_NowStageType);
        }

        //start object
        m_pStartObject = null;

        LoadingScene pLoadScene = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
        if (pCams != null)
        {
            for (int i = 0; i < pCams.Length; i++)
            {
                // Only a camera both tagged MainCamera and named Main_Camera is used. Each match
                // gets its own effect camera and GameCameraX, and the last match is the one kept.
                if (pCams[i].tag != "MainCamera" || pCams[i].name != "Main_Camera")
                    continue;

                m_pMainCamera = pCams[i];
                m_vOriginRot = m_pMainCamera.transform.localEulerAngles;

                // The original clear flags and background are saved for EndSummonerSkill, then the
                // background is set to black.
                m_pOriginClearFlags = m_pMainCamera.clearFlags;
                m_CameraBackgroundColor = m_pMainCamera.backgroundColor;

                m_pMainCamera.backgroundColor = new Color(0, 0, 0);

                m_fOriginFov = m_pMainCamera.fieldOfView;
                m_fCameraFov = m_fOriginFov;

                m_vOriginPos = m_pMainCamera.transform.localPosition;
                // The camera line starts at the camera's own x.
                m_fLineCameraX = m_vOriginPos.x;

                // 오디오 리스너 컴포넌트 비활성화
                AudioListener pTempAudio = pCams[i].gameObject.GetComponent<AudioListener>();
                if (pTempAudio != null)
                    pTempAudio.enabled = false;

                //이펙트 전용 카메라
                m_pEffectCamera = (Camera)GameObject.Instantiate(m_pMainCamera);
                // Audio listeners on both cameras are disabled.
                if (m_pEffectCamera != null)
                {
                    pTempAudio = m_pEffectCamera.gameObject.GetComponent<AudioListener>();
                    if (pTempAudio != null)
                        pTempAudio.enabled = false;

                    m_pEffectCamera.clearFlags = CameraClearFlags.Nothing;
                    m_pEffectCamera.gameObject.transform.localPosition = new Vector3(pCams[i].transform.localPosition.x, pCams[i].transform.localPosition.y, pCams[i].transform.localPosition.z + 1000);
                    // The clone draws after the main camera, without clearing, from 1000 further
                    // along z, and is untagged so lookups of MainCamera do not return it.
                    m_pEffectCamera.depth = m_pMainCamera.depth + 1;
                    m_pEffectCamera.tag = "Untagged";
                    m_pEffectCamera.name = "EffectCamera";
                    m_pEffectCamera.backgroundColor = new Color(0, 0, 0);
                }

                //카메라가 Zoom했을때 이펙트의 위치 보정센서
                m_pGameCameraX = new GameCameraX();
                m_pGameCameraX.Init(m_pMainCamera, m_pEffectCamera);
            }
           
            //스타트에 유닛 움직임 추가.
            m_bStartSceneUnitMove = false;
        }

        // Both UIs must exist here, because they are dereferenced without a check.
        m_pGameUI.m_pMainCamera = m_pMainCamera;
        m_pGameUI.m_pEffectCamera = m_pEffectCamera;
        m_pDropItemUI.m_pMainCamera = m_pMainCamera;

        if(m_pMainCamera != null)
            m_pMainCamera.renderingPath = RenderingPath.Forward;
        

        JCNetworkManager JNManager = JCNetworkManager.Instance;

        //스테이지 시작 당시의 값들을 넣는다.
        m_iGameStartEXP = JNManager.GetEXP();
        // Player EXP, EXP percent and level are recorded before the battle so the result screen
        // can show the change.
        m_fGameStartEXPPercent = JNManager.GetEXPPercent();
        m_iGameStartLevel = JNManager.GetLV();

        // Arrays are sized by the slot count for this stage type. Slots without a character keep
        // 0.
        m_iCharacterStartEXP = new int[m_iNowSlotCount];
        m_iCharacterStartLevel = new int[m_iNowSlotCount];
        
        for (iCount = 0; iCount < m_iNowSlotCount; ++iCount)
        {
            JCItemCharacter pCharacter = null;


            //튜토리얼 씬일 경우에는 현제 모험 덱 정보를 이용.
            if (m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial)
            {
                // The tutorial reads the stage deck and conquest raid reads the conquest deck.
                // Every other type reads its own deck.
                pCharacter = JNManager.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, iCount);
            }
            else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid)
            {
                pCharacter = JNManager.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Conquest, iCount);
            }
            else
            {
                pCharacter = JNManager.FindSlotCharacter(m_NowStageType, iCount);
            }

            if (pCharacter == null)
                continue;

            m_iCharacterStartEXP[iCount] = pCharacter.m_EXP;
            m_iCharacterStartLevel[iCount] = pCharacter.m_Level;
        }

        // Real time, so GetPlayTime is not affected by game speed or pauses.
        m_fGameStartTime = Time.realtimeSinceStartup;

        m_bPlayStageReady = false;

        GameObject objMap = GameObject.Find("Map");
        if (objMap != null)
            m_pMapObj = objMap;


        // A new battle manager for each battle, linked to the game UI before the starting units
        // are spawned.
        m_pBattleMgr = new GameBattleManager();

        if (m_pGameUI != null)
        {
            m_pGameUI.m_pBattleMgr = m_pBattleMgr;
        }


        //배틀 매니져.
        m_pBattleMgr.SpawnStartUnits(m_NowStageType);

        // Auto skill rule: in stages other than mine stages it is off until the stage has been
        // cleared once, after which the saved choice applies. Arenas force it on and the tutorial
        // forces it off. m_bTempAutoSkillAllways overrides all of these to on.
        bool bAutoSkill = m_bAutoSkill;
        if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage)
        {
            //스테이지 첫 클리어전까지 자동전투 불가.
            if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage && JCNetworkManager.Instance.GetStageScore(JCNetworkManager.Instance.GetSelStage()) < 1)
            {
                bAutoSkill = false;
            }
            else
            {
                //마지막 저장된 것으로...
                bAutoSkill = m_bAutoSkill;
            }
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            //아레나에서는 자동.
            bAutoSkill = true;
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial)
        {
            //튜토리얼 단계에서는 오토 불가능.
            bAutoSkill = false;
        }

        if (DataManager.Instance().m_bTempAutoSkillAllways)
            bAutoSkill = true;

        m_pBattleMgr.SetAutoSkill(bAutoSkill);

        // Reapplies the stored double-speed choice. Speed control is still inactive at this point,
        // so only the speed selection is set.
        Set2XGameSpeed(m_b2XGameSpeed);


        //정석대는 혼자 디펜스 출전병력으로.
        //영웅대(PVP)는 친구관계의 유저와 지원군 출전.
        if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage)
        {
            // In a stage, the friend whose account UID matches m_FriendAccountUID joins as
            // support, and only the first match is used.
            foreach (JCFriend pFriend in JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Values)
            {
                //내 친구라면
                if (pFriend.m_FriendAccountUID == JCNetworkManager.Instance.m_FriendAccountUID)
                {
                    m_pBattleMgr.SetStageFriend(pFriend.m_LeaderSlot);
                    m_pGameUI.AddFriendUI(pFriend.m_LeaderSlot);
                    break;
                }
            }
        }

        m_bPauseGame = false;
        m_bWaitOpenResultPage = false;

        //길드전 길드 깃발 출력 (길드전, 길드 영지대전만..)
        if (DataManager.Instance().IsGuildWarType(m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            CreateGuildFlag();
        }
        

        // One Update right away, so the first intro frame runs during SceneStart.
        Update();
    }

    public void DeleteDeadGameUnit()
    {
        // Releases dead units but leaves them in the list.
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i].m_UnitState == (int)UNITSTATE.UNITSTATE_DEAD)
            {
                m_GameUnitList[i].Release();
            }
        }
    }

    /// <summary>
    /// Removes one unit whose team's friend check differs from bEnemy, then restarts by calling
    /// itself. Passing true removes enemy-side units and passing false removes friendly ones. Each
    /// removal adds one level of recursion.
    /// </summary>
    public void DeleteEnemyUnit(bool bEnemy)
    {
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i].m_pUnitInfo.m_pTeam.IsFriend((int)eUnitType.UNITTYPE_FRIEND) != bEnemy)
            {
                m_GameUnitList[i].Release();

                m_GameUnitList.RemoveAt(i);

                DeleteEnemyUnit(bEnemy);

                return;
            }
        }
    }

    //씬 UI 정리.
    public override void DestroySceneUI()
    {
        // Releases every unit and flag, resets game speed and the intro timers, switches to the
        // lobby BGM, removes both skill area markers and drops the battle manager.
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            m_GameUnitList[i].Release();
        }

        //길드전 길드 깃발 (길드전, 길드 영지대전만..)
        if (m_pGuildFlag != null && m_pGuildFlag.Length > 0)
        {
            for (int i = 0; i < m_pGuildFlag.Length; i++)
            {
                if (m_pGuildFlag[i] != null)
                {
                    m_pGuildFlag[i].Release();
                    m_pGuildFlag[i] = null;
                }
            }

            m_pGuildFlag = null;
        }
                    
        m_GameUnitList.Clear();

        m_pGameUI = null;
        m_pGameResultUI = null;

        m_pSkillEvent.Release();

        //배속 초기화.
        InitXGameSpeed(false);

        m_bPlayStageReady = false;

        m_fStartRemainTime = 0;
        m_fStartAniEndTime = 0;

        //게임 BGM 종료
        SoundManager.Instance().PlayBGM("LOBBY");   
        
        DestroySkillAreaEffect(true);
        DestroySkillAreaEffect(false);

        m_pBattleMgr = null;
    }
    //서버에서 보낸 액션 정보에 친구 그림 또한 포함되서 옴...
    public void SpawnFriendUnit()
    {
        m_pBattleMgr.SpawnFriendUnit();
    }

    public GameUI GetGameUI()
    {
        return m_pGameUI;
    }

    //씬 끝.
    public override void SceneEnd(SceneType eChangeScene)
    {
        DataManager.Log("Game Scene End");
        // Restores the 2 s intro move time that the world arena stretches to 100.
        JCNetworkManager.Instance.InitRewardGold();

        //카메라 이동 속도 원상.
        m_fStartCameraMoveTime = 2.0f;
    }

    //유닛 만들기.
    public GameUnit CreateUnit(GameUnitInfo pInfo)
    {
        // Returns null when a unit with this UID already exists, so callers must handle a null
        // result.
        GameUnit pUnit = GetUnit(pInfo.m_iUID);

        //기존에 있으면 만들지 않는다.
        if (pUnit != null)
        {
            return null;
        }

        pUnit = new GameUnit();
        pUnit.Create();
        pUnit.SetByNetInfo(pInfo);

        m_GameUnitList.Add(pUnit);

        // Units are placed at ground height 0, using the info's x and z.
        pUnit.SetPosition(pInfo.m_fPosX, 0f, pInfo.m_fPosZ);

        // In the ready phase, units that have an appearance animation start hidden. Ordinary
        // stages play the appearance animation, arena-like types hold attack-idle until their
        // Start* method replays it, and the ready loop activates the units later.
        if (m_bPlayStageReady == false)
        {
            if (pUnit != null && pUnit.GetDraw() != null)
            {
                if (pUnit.GetDraw().IsAniPossible(eAniType.eAni_Appearance))
                {

                    pUnit.ChangeUnitDraw(0);

                    if (m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena && DataManager.Instance().IsGuildWarType(m_NowStageType) == false)
                    {
                        pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Appearance, false);
                        pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Appearance, true);
                    }
                    else
                    {
                        //아레나는 로비처럼 대기 모션.
                        pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false);
                    }

                    if (m_bPlayStageReady == false)
                    {
                        pUnit.SetActive(false);
                    }
                }
            }
        }


        return pUnit;
    }

    //길드 깃발 만들기 (길드전, 길드 영지대전만..)
    public void CreateGuildFlag()
    {
        // Each flag takes three consecutive values: x, y and z from the position table, and x, y
        // and z angles from the rotation table. The around table holds two flags, and the offset,
        // rotation and scale tables hold four.
        float[] fGolemAroundPos = { -3.0085f, 0, 6.61f, 3.33f, 0, 6.61f };
        
        float[] fGolemOffset = 
        {
            -5.575f, 1.281f, 4.037f,
            -2.962f, 1.789f, 6.823f,
            5.638f, 1.285f, 3.695f,
            3.197f, 1.79f, 6.658f,
        };

        //월드 아레나 할때 배치에 사용.
        float[] fGolemRotation = 
        {
             4.775f,     -189.30f,  5.45013f,
             3.89f,      202.527f,  2.785095f,
            3.784012f,  9.989929f,  3.466675f,
            4.764755f,  -30.62846f, 0.4176331f
        };

        float[] fGolemScale = { 1.2f, 0.5f, 1.2f, 0.5f };

        // The world arena uses four flags and every other mode two. The first half belongs to the
        // player's side and the second half to the opponent.
        if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            m_iGuildFlagCount = 4;
        }
        else
        {
            m_iGuildFlagCount = 2;
        }

        m_bChangeGuildFlag = new bool[m_iGuildFlagCount];
        m_pGuildFlag = new GameUnit[m_iGuildFlagCount];

        for (int i = 0; i < m_iGuildFlagCount; i++)
        {
            m_bChangeGuildFlag[i] = false;

            m_pGuildFlag[i] = new GameUnit();
            m_pGuildFlag[i].Create();

            if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
            {
                m_pGuildFlag[i].CreateModelDrawData(1985, 1.0f);

                // Positions are set only when the table has all three values for this index.
                if (fGolemOffset.Length > i * 3 + 2)
                {
                    m_pGuildFlag[i].SetPosition(fGolemOffset[i * 3], fGolemOffset[i * 3 + 1], fGolemOffset[i * 3 + 2]);
                }

                m_pGuildFlag[i].GetDraw().SetRotation(fGolemRotation[i * 3], fGolemRotation[i * 3 + 1], fGolemRotation[i * 3 + 2]);


                //길드 문장 길게나옴.
                m_pGuildFlag[i].GetDraw().SetScaleAuto(fGolemScale[i]);
            }
            else
            {
                m_pGuildFlag[i].CreateModelDrawData(1995, 1.0f);

                if (fGolemAroundPos.Length > i * 3 + 2)
                {
                    m_pGuildFlag[i].SetPosition(fGolemAroundPos[i * 3], fGolemAroundPos[i * 3 + 1], fGolemAroundPos[i * 3 + 2]);
                }

                // Guild war flags are turned by 180°.
                m_pGuildFlag[i].SetRotation(180);
            }

            m_pGuildFlag[i].SetActive(true);
        }
    }

    //길드 깃발 업데이트 (길드전, 길드 영지대전만..)
    public void UpdateGuildFlag()
    {
        int iGuildMark = 0;

        // Banner textures are retried every frame until ChangeObjTexture succeeds. After that, a
        // flag only runs its Update.
        for (int i = 0; i < m_iGuildFlagCount; i++)
        {
            if (m_bChangeGuildFlag.Length <= i)
                continue;

            if (m_pGuildFlag.Length <= i)
                continue;

            if (m_pGuildFlag[i] == null)
                continue;

            m_pGuildFlag[i].Update();

            if (m_bChangeGuildFlag[i] == false)
            {
                iGuildMark = 0;

                //월드 아레나라면 서버 코드의 깃발,
                //길드전이라면 내 길드와 적 길드의 깃발 보여주기
                if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
                {
                    iGuildMark = 1;
                    // In the world arena, flags on the player's side use the player's server icon
                    // and the others use the opponent's server icon. The icon falls back to 1 when
                    // the server is not found.
                    if (i < m_iGuildFlagCount / 2)
                    {
                        if (DataManager.Instance().GetMyInfo() != null && string.IsNullOrEmpty(DataManager.Instance().GetMyInfo().strServerCode) == false)
                        {
                            ConnectServerInfo pServerInfo = DataManager.Instance().FindServerByCode(DataManager.Instance().GetMyInfo().strServerCode.ToString());

                            if (pServerInfo != null)
                                iGuildMark = pServerInfo.iIconIdx;
                            else
                                iGuildMark = 1;
                        }
                    }
                    else if (JCNetworkManager.Instance.m_pWorldArenaInfo != null && JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser != null)
                    {
                        ConnectServerInfo pServerInfo = DataManager.Instance().FindServerByCode(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_WorldCode.ToString());

                        if (pServerInfo != null)
                            iGuildMark = pServerInfo.iIconIdx;
                        else
                            iGuildMark = 1;
                    }
                }
                else
                {
                    // In guild war, flags use the guild marks. A mark of 0 is skipped and retried
                    // on the next frame.
                    if (i < m_iGuildFlagCount / 2)
                    {
                        if (JCNetworkManager.Instance.m_pMyGuild != null && JCNetworkManager.Instance.m_pMyGuild.m_GuildMark != 0)
                        {
                            iGuildMark = JCNetworkManager.Instance.m_pMyGuild.m_GuildMark;
                        }
                    }
                    else
                    {
                        if (JCNetworkManager.Instance.m_pGuildWarField != null && JCNetworkManager.Instance.m_pGuildWarField.m_EnermyGuildInfo.m_GuildMark != 0)
                        {
                            iGuildMark = JCNetworkManager.Instance.m_pGuildWarField.m_EnermyGuildInfo.m_GuildMark;
                        }
                    }
                }

                if (iGuildMark != 0)
                {
                    UITextureInfo pFlag = null;

                    if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
                    {
                        // The mark is zero-padded to four digits, so mark 7 loads flag_0007.
                        pFlag = UIManager.Instance().GetUITex(string.Format("serverdbanner/flag_{0:0000}", iGuildMark));
                    }
                    else
                    {
                        pFlag = UIManager.Instance().GetUITex(string.Format("guildbanner/flag_{0:0000}", iGuildMark));
                    }
                    

                    // A flag becomes active, loses its shadow and starts idling only after the
                    // texture has been applied.
                    if (pFlag != null && pFlag.GetTex() != null)
                    {
                        if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
                        {
                            m_bChangeGuildFlag[i] = m_pGuildFlag[i].GetDraw().ChangeObjTexture("NPC0992_Arena_Flag_Staff", pFlag.GetTex());
                        }
                        else
                        {
                            m_bChangeGuildFlag[i] = m_pGuildFlag[i].GetDraw().ChangeObjTexture("NPC0997_Guild_Flag", pFlag.GetTex());
                        }

                        if (m_bChangeGuildFlag[i])
                        {
                            m_pGuildFlag[i].SetActive(true);

                            m_pGuildFlag[i].GetDraw().EnableShadow(false);

                            m_pGuildFlag[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, true);
                        }
                    }
                }
            }
        }
    }

    //카메라 흔들기 정보 넣어줌.
    public void PlayCameraShake(float fTime, float fAmount)
    {
        // Uses the first expired slot. The lists grow only when every slot is still running.
        for (int i = 0; i < m_fCameraShakes.Count; i++)
        {
            if (m_fCameraShakes[i] <= 0)
            {
                m_fCameraShakes[i] = fTime;
                m_fCameraShakeAmounts[i] = fAmount;
                return;
            }
        }

        m_fCameraShakes.Add(fTime);
        m_fCameraShakeAmounts.Add(fAmount);
    }

    //유닛 찾기.
    public GameUnit GetUnit(int iNetID)
    {
        // Linear search that skips null entries. Returns null when no unit matches.
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i] == null)
                continue;

            if (m_GameUnitList[i].GetUnitNetID() == iNetID)
            {
                return m_GameUnitList[i];
            }
        }

        return null;
    }

    public GameUnit GetTutorialUnit(bool bEnemy)
    {
        // For enemies, returns the living unit farthest from x = 0. For friends, returns the last
        // living unit with TID 1008. Returns null when nothing matches.
        float fPos = 0.0f;
        GameUnit pTarget = null;
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i] == null)
                continue;

            if (m_GameUnitList[i].GetEnemy() == bEnemy && m_GameUnitList[i].GetHP() > 0)
            {
                if (bEnemy && System.Math.Abs(m_GameUnitList[i].GetPosition().x) > fPos)
                {
                    fPos = System.Math.Abs(m_GameUnitList[i].GetPosition().x);
                    pTarget = m_GameUnitList[i];
                }
                else if (bEnemy == false && m_GameUnitList[i].m_pUnitInfo.m_iTID == 1008)
                {
                    fPos = System.Math.Abs(m_GameUnitList[i].GetPosition().x);
                    pTarget = m_GameUnitList[i];
                }
            }
        }

        return pTarget;
    }
    //튜토리얼전 테스트.
    public void UpdateTutorialUnit()
    {
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            if (m_GameUnitList[i] == null)
                continue;

            m_GameUnitList[i].UpdateCharacerSelShader();
        }
    }
    
    

    //투사체 생성.
    public bool CreateProjectile(Vector3 vPos, GameUnit pTarget, int iDmg, SkillDmgInfo DmgInfo, int iIndex, bool bFirstStrike, eMoveTargetType eMoveType, Vector3 vBezierPos, EffectElement pElement = null)
    {
        // Both overloads forward to the skill event manager, which updates projectiles in
        // UpdateGame and UpdateGameEnd.
        return m_pSkillEvent.CreateProjectile(vPos, pTarget, iDmg, DmgInfo, iIndex, bFirstStrike, eMoveType, vBezierPos, pElement);
    }

    public bool CreateProjectile(Vector3 vPos, Vector3 vTargetPos, SkillDmgInfo DmgInfo, eMoveTargetType eMoveType, Vector3 vBezierPos, EffectElement pElement = null)
    {
        return m_pSkillEvent.CreateProjectile(vPos, vTargetPos, DmgInfo, eMoveType, vBezierPos, pElement);
    }
    //스킬 이펙트 이벤트 추가.
    public bool AddSkillEffect(EffectElement pElement, SkillDmgInfo pServerAction)
    {
        return m_pSkillEvent.AddSkillEffect(pElement, pServerAction);
    }

    public void OpenResultPage()
    {
        // Repeat calls are safe: nothing happens once the result UI exists or while the end
        // request is pending.
        if (m_pGameResultUI != null)
            return;

        if (m_bWaitOpenResultPage == false)
        {
            m_pBattleMgr.SendEndGame();
            m_bWaitOpenResultPage = true;
        }
    }
    /// <summary>
    /// Picks the result UI by stage type in a fixed order. Raids are checked first, and the
    /// mine-stage check comes after all the type checks, so a mine stage whose type matched earlier
    /// gets that type's UI.
    /// </summary>
    public void AddResultPage()
    {
        //스테이지 종료시 UI.
        if (DataManager.Instance().IsRaidType(m_NowStageType))
        {
            UIManager.Instance().AddUI("RaidResultUI", OnResultUI);
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest)
        {
            UIManager.Instance().AddUI("ConquestResultUI", OnResultUI);
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid)
        {
            UIManager.Instance().AddUI("RaidResultUI", OnResultUI);
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena)
        {
            UIManager.Instance().AddUI("ArenaResultUI", OnResultUI);
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            UIManager.Instance().AddUI("CombineArenaResultUI", OnResultUI);
        }
        else if (DataManager.Instance().IsGuildWarType(m_NowStageType))
        {
            UIManager.Instance().AddUI("GuildWarResultUI", OnResultUI);
        }
        else if (DataManager.Instance().IsDungeonType(m_NowStageType) || DataManager.Instance().IsDailyDungeonType(m_NowStageType))
        {
            UIManager.Instance().AddUI("DungeonResultUI", OnResultUI);
        }
        else if (DataManager.Instance().IsExploreType(m_NowStageType))
        {
            UIManager.Instance().AddUI("ExploreResultUI", OnResultUI);
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze)
        {
            UIManager.Instance().AddUI("RaidResultUI", OnResultUI);
        }
        //배틀타입이 광산전이면
        else if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
        {
            UIManager.Instance().AddUI("MineResultUI", OnResultUI);
        }
        else
        {
            UIManager.Instance().AddUI("GameResultUI", OnResultUI);
        }
    }

    public void OnResultUI(UIBase pUI, int iSel)
    {
        // The result UI is filled from the battle manager's result and the network manager's end
        // score. Clearing the wait flag does not make IsOpenResultPage false, because the UI is
        // now set.
        m_pGameResultUI = pUI as ResultUI;
        if (m_pGameResultUI != null)
        {
            m_pGameResultUI.SetResultType(m_NowStageType);
            m_pGameResultUI.SetWinResult(m_pBattleMgr.m_eResult, JCNetworkManager.Instance.m_iEndGameScore);
        }

        m_bWaitOpenResultPage = false;
    }

    public bool IsOpenResultPage()
    {
        // True while the end request is pending or the result UI exists.
        if (m_pGameResultUI == null && m_bWaitOpenResultPage == false)
            return false;

        return true;
    }

    public int GetResultExp()
    {
        JCNetworkManager pNetMgr = JCNetworkManager.Instance;

        // EXP gained during this battle: the current total minus the total recorded at SceneStart.
        return pNetMgr.GetEXP() - m_iGameStartEXP;
    }

    public float GetBeforeUserExpPercent()
    {
        return m_fGameStartEXPPercent;
    }

    public int GetBeforeUserLV()
    {
        return m_iGameStartLevel;
    }

    public int[] GetBeforeCharEXP()
    {
        return m_iCharacterStartEXP;
    }

    public int[] GetBeforeCharLevel()
    {
        return m_iCharacterStartLevel;
    }

    public float GetPlayTime()
    {
        // Real seconds since SceneStart.
        return Time.realtimeSinceStartup - m_fGameStartTime;
    }

    public void CreateSkillAreaEffect(Vector3 vEffectPos, GameUnit pActor, int iUseRange)
    {
        if (pActor == null)
        {
            return;
        }

        // 기존 이펙트 제거
		DestroySkillAreaEffect(pActor.GetEnemy());

        // Each side has its own marker slot, green for friends in slot 0 and red for enemies in
        // slot 1. The side's old marker is removed first. The scale is iUseRange/50, so a range of
        // 100 gives 2.
        int iAreaIndex = 0;
        string pEffectName = "SKILL_POSITOIN_GREEN";
        if ( pActor.GetEnemy())
        {
            iAreaIndex = 1;
            pEffectName = "SKILL_POSITOIN_RED";
        }
        m_pSummonSkillArea[iAreaIndex] = EffectManager.Instance().PlayEffect(pEffectName, vEffectPos, 0f, (float)iUseRange / 50f);
        m_pSummonSkillUnit[iAreaIndex] = pActor;
    }

    public void DestroySkillAreaEffect(bool bEnemy, GameUnit pActor = null)
    {
        // When pActor is given, only the unit that created the marker can remove it.
        int iAreaIndex = 0;
        if (bEnemy)
        {
            iAreaIndex = 1;
        }

        if (m_pSummonSkillArea[iAreaIndex] == null)
        {
           return;
        }

        if (pActor != null)
        {
            if (pActor != m_pSummonSkillUnit[iAreaIndex]) // 스킬사용중인 객체가 아니라면 제거하지 못함
            {
                return;
            }
        }

		EffectManager.Instance().DestroyEffect(m_pSummonSkillArea[iAreaIndex]);
        m_pSummonSkillArea[iAreaIndex] = null;
        m_pSummonSkillUnit[iAreaIndex] = null;
    }

    public ESKILLUSEWARNING IsUseSkill(int iUnitUID)
    {
        // Both skill queries return E_NOTUSE when no battle manager exists.
        if (m_pBattleMgr == null)
            return ESKILLUSEWARNING.E_NOTUSE;

        return m_pBattleMgr.IsUseSummonSkill(iUnitUID);
    }

    public ESKILLUSEWARNING GetReserveSkill(int iUnitUID, float fTargetX, float fTargetZ, bool bPosition, out ReserveInfo pReserveInfo)
    {
        if (m_pBattleMgr == null)
        {
            pReserveInfo = null;
            return ESKILLUSEWARNING.E_NOTUSE;
        }

        ESKILLUSEWARNING eReserveStatus = m_pBattleMgr.GetReserveSkill(iUnitUID, fTargetX, fTargetZ, bPosition, out pReserveInfo);
        return eReserveStatus;
    }

    public void SetAutoSkill(bool bToggle)
    {
        // The choice is stored even without a battle manager and is passed to the next battle by
        // SceneStart.
        m_bAutoSkill = bToggle;
        if (m_pBattleMgr != null)
        {
            m_pBattleMgr.SetAutoSkill(m_bAutoSkill);
        }
    }

    public EGAMEWARNINGMSG IsActive2XGameSpeed()
    {
        // Double speed is locked during the early tutorial stages.
        if (TutorialManager.IsTutorialStage012())
        {
            return EGAMEWARNINGMSG.EGAMEWARNINGMSG_TUTORIAL_NONEUSEGAMESPEED;
        }

        return EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE;
    }
        
    //배속 초기화..
    //게임속도 조절 활성화.
    public void InitXGameSpeed(bool bActive)
    {
        // true enables speed control and applies the battle speed for the current state. false
        // disables it and resets Time.timeScale and m_GameSpeed to the default.
        m_bTimeControlActive = bActive;
        
        if (bActive)
        {
            SetBattleDefaultTime();
        }
        else
        {
            InitXGameSpeed();
        }
    }

    public void SetBattleGameSpeedSel(int iSpeedSel)
    {
        m_iGameSpeedSel = iSpeedSel;
    }

    public int GetBattleGameSpeedSel()
    {
        return m_iGameSpeedSel;
    }

    public void InitXGameSpeed()
    {
        Time.timeScale = m_GameSpeedDefualt;
        m_GameSpeed = m_GameSpeedDefualt;
    }

    public void SetBattleDefaultTime()
    {
        // Picks the speed row for the current state: the reserve-skill speed when a summoner skill
        // is active and reserved, the skill speed when a summoner skill is active otherwise, and
        // the normal speed in all other cases.
        if (m_bIsSummonerSkillUse)
        {
            GameUI pGameUI = UIManager.Instance().GetUI("GameUI") as GameUI;
            if (pGameUI != null && pGameUI.IsReserveSkill())
            {
                SetBattleReserveSkillSpeed();
            }
            else
            {
                SetBattleSummonerSkillSpeed();
            }
        }
        else
        {
            SetBattleNormalSpeed();
        }
    }

    public void SetBattleReserveSkillSpeed()
    {
        // Each of the three speed setters falls back to the default time scale in the tutorial
        // stages or while speed control is off.
        if (TutorialManager.IsTutorialStage012() || m_bTimeControlActive == false)
        {
            Time.timeScale = m_GameSpeedDefualt;
            return;
        }

        Setting_BattleSpeed(EGameBattleSpeedType.EGameBattleSpeedType_SkillR);
    }

    public void SetBattleSummonerSkillSpeed()
    {
        if (TutorialManager.IsTutorialStage012() || m_bTimeControlActive == false)
        {
            Time.timeScale = m_GameSpeedDefualt;
            return;
        }

        Setting_BattleSpeed(EGameBattleSpeedType.EGameBattleSpeedType_Skill);
    }

    public void SetBattleNormalSpeed()
    {
        if (TutorialManager.IsTutorialStage012() || m_bTimeControlActive == false)
        {
            Time.timeScale = m_GameSpeedDefualt;
            return;
        }

        Setting_BattleSpeed(EGameBattleSpeedType.EGameBattleSpeedType_Normal);
    }

    private void Setting_BattleSpeed(EGameBattleSpeedType eSpeedType)
    {
        // The speed is the default times m_fGameSpeedX[selection, speed type]. Any selection other
        // than 2x uses the 1x row.
        int iGameSpeedType = m_iGameSpeedSel;
        switch (iGameSpeedType)
        {
            case (int)EGameSpeedType.EGameSpeedType_2:
                Time.timeScale = m_GameSpeedDefualt * DataManager.Instance().m_fGameSpeedX[(int)EGameSpeedType.EGameSpeedType_2, (int)eSpeedType];
                break;
            case (int)EGameSpeedType.EGameSpeedType_1:
            default:
                Time.timeScale = m_GameSpeedDefualt * DataManager.Instance().m_fGameSpeedX[(int)EGameSpeedType.EGameSpeedType_1, (int)eSpeedType];
                break;
        }
    }

    public void Set2XGameSpeed(bool bToggle)
    {
        //잠긴 상태에서는 적용이 안된다.
        if (IsActive2XGameSpeed() != EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE)
        {
            // While locked, double speed is applied as off, but the stored choice in
            // m_b2XGameSpeed is left as it was.
            bToggle = false;
        }
        else
        {
            m_b2XGameSpeed = bToggle;
        }

        if (bToggle)
        {
            m_iGameSpeedSel = (int)EGameSpeedType.EGameSpeedType_2;
        }
        else
        {
            m_iGameSpeedSel = (int)EGameSpeedType.EGameSpeedType_1;
        }

        // Changes in selection wait for speed control to be enabled before they affect
        // Time.timeScale.
        if (m_bTimeControlActive == false)
            return;

        SetBattleDefaultTime();
    }
    
    public float GetGlobalCoolTime()
    {
        if (m_pBattleMgr == null)
            return 0.0f;
        
        // Returns 0 when there is no battle manager or no friendly team.
        GameTeamInfo pFriendTeam = m_pBattleMgr.GetTeam((int)eUnitType.UNITTYPE_FRIEND);
        if (pFriendTeam == null)
            return 0.0f;

        return pFriendTeam.m_fGlobalCoolTime;
    }

    public bool GetAutoSkill()
    {
        // The arena types report auto skill as on regardless of the stored choice.
        if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
        {
            return true;
        }

        return m_bAutoSkill;
    }
    
    public bool Get2XGameSpeed()
    {
        return m_b2XGameSpeed;
    }

    public void CalcSkillDmg(int iUID, SkillDmgInfo pInfo)
    {
        // A UID of 0 or a null info does nothing.
        if (iUID == 0 || pInfo == null)
            return;

        //계산 초기화.
        m_pBattleMgr.CalcSkillDmg(iUID, pInfo, true);
    }

    //최대 페이즈.
    public int GetMaxPhase()
    {
        return m_iMaxPhase;
    }

    public void SetMaxPhase(int iMaxPhase)
    {
        // The phase counter in the UI is refreshed whenever the maximum or the current phase
        // changes.
        m_iMaxPhase = iMaxPhase;

        if (m_pGameUI != null)
        {
            m_pGameUI.SetPhaseInfo(m_iNowPhase, m_iMaxPhase);
        }
    }
    //페이즈로 이동중?
    public bool GetPhaseMove()
    {
        return m_bPhaseMove;
    }

    //현제 페이즈
    public int GetNowPhase()
    {
        return m_iNowPhase;
    }

    public void SetNowPhase(int iPhase)
    {
        // Phase movement is flagged even for phase 1, so EndPhaseMove must still be called. Only
        // later phases get the effect, normal speed and the next-phase UI.
        m_bPhaseMove = true;
        m_iNowPhase = iPhase;

        if (m_pGameUI != null)
        {
            m_pGameUI.SetPhaseInfo(m_iNowPhase, m_iMaxPhase);
        }

        if (iPhase != 1)
        {
            m_pPhaseMoveEffect = UIManager.Instance().Create2DEffect("FxPhase", true);
            if (m_pPhaseMoveEffect != null)
            {
                Vector3 vWindowSize = m_pGameUI.GetParentUI().transform.localPosition;

                // The effect is placed relative to the game UI's parent, offset by half of a
                // 1280×720 layout through UIManager's conversion.
                UIManager.Instance().SetUI2DEffectPos(m_pPhaseMoveEffect, new Vector3(vWindowSize.x + UIManager.Get2DEffectPosX(-(1280 / 2)), vWindowSize.y + UIManager.Get2DEffectPosY(-(720 / 2)), 1.0f));
            }

            SetBattleNormalSpeed();

            m_pGameUI.SetNextPhase(iPhase);
        }
    }

    public void EndPhaseMove()
    {
        // Ends phase movement and removes the phase effect if one exists.
        if (m_pPhaseMoveEffect != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pPhaseMoveEffect);
            m_pPhaseMoveEffect = null;
        }

        m_bPhaseMove = false;

        m_pGameUI.EndNextPhase();
    }

    //게임. 끝.
    public void EndGame(EBattleResultType eResult, bool bTimeOver)
    {
        // The time-over flags are reset first, so they stay set only when this call ends in a
        // non-arena loss.
        m_bLoseTimeOver = false;
        m_bEffectTimeOver = false;

        m_pGameUI.CloseGameUI();
        
        // The win sound and the unit move use the battle manager's stored result, while the voice
        // selection below uses the eResult argument.
        if (m_pBattleMgr.m_eResult == EBattleResultType.EBattleResultType_Win)
        {
            SoundManager.Instance().PlayEffect("WIN_01");
            m_bStartSceneUnitMove = true;
        }
        else
        {
            m_bStartSceneUnitMove = false;

            if (m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena)
            {
                m_bLoseTimeOver = bTimeOver;
                m_bEffectTimeOver = bTimeOver;
            }
        }
        
        // Marks the ending scene and starts the formation, and removes any raid effects still
        // showing.
        m_bEndingScene = true;

        //끝날 모션.
        SetEndingMotion();

        //레이드광폭화, 하늘의 군주 강제 종료
        if (m_pRaidSkillEffect != null)
        {
            EffectManager.Instance().DestroyEffect(m_pRaidSkillEffect);
            m_pRaidSkillEffect = null;
        }
        if (m_pRaid2DEffect != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pRaid2DEffect);
            m_pRaid2DEffect = null;
        }

        // Counts living units on the side named by eResult: friendly units on a win, enemy units
        // on a loss, and all living units for any other result.
        int iTotalAliveUser = 0;
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameUnit pUnit = m_GameUnitList[i];
            if (pUnit == null || pUnit.m_UnitState == (int)UNITSTATE.UNITSTATE_DEAD)
                continue;

            if ((pUnit.GetEnemy() && eResult == EBattleResultType.EBattleResultType_Win) || (!pUnit.GetEnemy() && eResult == EBattleResultType.EBattleResultType_Lose))
                continue;

            iTotalAliveUser++;
        }
        // Random.Range with integers excludes the upper bound, so the pick is between 0 and n - 1.
        // With 3 units and a pick of 1, only the second counted unit keeps its voice line and the
        // others are told not to play one.
        int iResultVoice = Random.Range(0, iTotalAliveUser);
        if (iResultVoice >= iTotalAliveUser)
            iResultVoice = iTotalAliveUser - 1;
        else if (iResultVoice < 0)
            iResultVoice = 0;
        int iVictoryCount = 0;
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameUnit pUnit = m_GameUnitList[i];
            if (pUnit == null || pUnit.m_UnitState == (int)UNITSTATE.UNITSTATE_DEAD)
                continue;

            if ((pUnit.GetEnemy() && eResult == EBattleResultType.EBattleResultType_Win) || (!pUnit.GetEnemy() && eResult == EBattleResultType.EBattleResultType_Lose))
                continue;

            if (iVictoryCount != iResultVoice)
            {
                pUnit.CantPlayCV();
            }
            iVictoryCount++;
        }
        
        // The continue UI's stop button is disabled, and the UI is removed if it is in the stopped
        // state.
        ContinueUI pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
        if (pContinueUI != null)
        {
            pContinueUI.SetStopButtonActive(false);
            if (pContinueUI.IsStop())
                UIManager.Instance().RemoveUI("ContinueUI");
        }
    }

    public EPlaySlotType GetNowStageType()
    {
        return m_NowStageType;
    }

    public bool IsGameEnd()
    {
        // Requires both the end flag and a result other than None.
        if (m_pBattleMgr != null && m_pBattleMgr.m_bEndGame && (int)m_pBattleMgr.m_eResult != (int)EBattleResultType.EBattleResultType_None)
        {
            return true;
        }

        return false;
    }
    
    public bool IsCameraZoom()
    {
        if (m_pGameCameraX == null)
        {
            return false;
        }

        return m_pGameCameraX.GetDraw();
    }

    public void SetLastDeadUnit(GameUnit pTagetUnit)
    {
        // The last-kill zoom is skipped during a summoner skill and in raid types.
        if (m_bIsSummonerSkillUse)
        {
            return;
        }

        if (DataManager.Instance().IsRaidType(m_NowStageType))
        {
            return;
        }

        if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid)
        {
            return;
        }

        if (m_pGameCameraX == null)
        {
            return;
        }

        m_pGameCameraX.StartCameraMove(pTagetUnit);
    }

    public bool IsGameWin()
    {
        if (m_pBattleMgr.m_eResult == EBattleResultType.EBattleResultType_Win)
        {
            return true;
        }

        return false;
    }

    public void SetSummonerScreenCamera()
    {
        // Does nothing until AddSummonSkillCamera has built the child object.
        if (m_pSummonScreenObjChild == null)
            return;

        // The camera sits at the followed unit's position plus the child's world position. Its
        // rotation is the child's, with pitch lowered by 3.6°.
        m_pMainCamera.transform.localPosition = m_pFollowUnit.GetPosition()+ 
                                                new Vector3(m_pSummonScreenObjChild.transform.position.x,
                                                            m_pSummonScreenObjChild.transform.position.y,
                                                            m_pSummonScreenObjChild.transform.position.z);
            
        m_pMainCamera.transform.localEulerAngles = new Vector3(m_pSummonScreenObjChild.transform.eulerAngles.x - 3.6f,
                                                        m_pSummonScreenObjChild.transform.eulerAngles.y,
                                                        m_pSummonScreenObjChild.transform.eulerAngles.z);
    }

    public bool IsPauseGame()
    {
        return m_bPauseGame;
    }

    public void PauseGame()
    {
        // Time scale 0 plus the flag: Update returns at the top, so nothing advances.
        Time.timeScale = 0;
        m_bPauseGame = true;
    }

    public void UnPauseGame()
    {
        // Restores the speed for the current state rather than a saved value.
        m_bPauseGame = false;
        SetBattleDefaultTime();
    }

    public void PauseGameBattle()
    {
        // Units in attack switch to attack-idle, and every living unit is set to idle.
        m_bPauseBattle = true;

        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameUnit pUnit = m_GameUnitList[i];
            if (pUnit == null || pUnit.m_UnitState == (int)UNITSTATE.UNITSTATE_DEAD)
                continue;

            if (pUnit.m_UnitState == (int)UNITSTATE.UNITSTATE_ATTACK)
            {
                if (pUnit.GetDraw() != null)
                {
                    pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false);
                }
            }
            pUnit.m_UnitState = (int)UNITSTATE.UNITSTATE_IDLE;
        }
    }

    public void UnPauseGameBattle()
    {
        m_bPauseBattle = false;
    }
    
    public float GetCameraMoveTargetX()
    {
        return m_fCameraMoveTargetX;
    }

    public GameUnitInfo GetSummonerSkillUnit()
    {
        return m_pSummonerSkillUnit;
    }

    //서버에서 보낸것을 실행한다.
    public void PlaySummonerSkill(int iUserID, SkillData pSkillData, int iSkillLevel, int iTargetID, float fX, float fZ)
    {
        // Runs a summoner skill from server data: sets the speed, fills the shared damage info,
        // hides everything except the caster and its targets, pauses world effects and sets a
        // black background.
        m_fPlaySkillTimeRate = 1f;

        //카메라흔들기.
        for (int i = 0; i < m_fCameraShakes.Count; i++)
        {
            m_fCameraShakes[i] = 0f;
        }

        //유저정보 가져옴.
        GameUnit pActorUnit = GetUnit(iUserID);
        // Returns before any state changes when the caster or the skill is missing.
        if (pActorUnit == null)
        {
            return;
        }

        if (pSkillData == null)
        {
            return;
        }

        if (pActorUnit.GetDraw() != null)
            pActorUnit.SetSummonerSkillUnit(true);

        m_pSummonerSkillUnit = pActorUnit.m_pUnitInfo;

        // The tutorial keeps the default speed. Otherwise the reserve-skill or the skill speed is
        // applied, depending on the game UI.
        if (TutorialManager.IsTutorialStage012())
        {
            Time.timeScale = m_GameSpeedDefualt;
        }
        else if (m_pGameUI.IsReserveSkill())
        {
            SetBattleReserveSkillSpeed();
        }
        else
        {
            SetBattleSummonerSkillSpeed();
        }

        m_bIsSummonerSkillUse = true;

        // The battle manager fills the shared info's target list from these fields, and the loop
        // below reads it.
        m_pSummonerDmgInfo.pSkill = pSkillData;
        m_pSummonerDmgInfo.iSkillLevel = iSkillLevel;
        m_pSummonerDmgInfo.SkillTarget = iTargetID;
        m_pSummonerDmgInfo.SkillTargetX = fX;
        m_pSummonerDmgInfo.SkillTargetZ = fZ;

        m_pBattleMgr.CalcSkillDmg(iUserID, m_pSummonerDmgInfo, false);

        //시전자 아닌 유닛은 숨겨줌.
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameUnit pUnit = m_GameUnitList[i];

            if (pUnit == null)
                continue;

            bool bTargetUser = false;

            if (pUnit.GetUnitNetID() != iUserID)
            {
                // Every unit except the caster switches to the event draw. Targets stay visible in
                // attack-idle and are marked, and all other units are hidden.
                pUnit.ChangeUnitDraw(GameUnit.SELEVENTDRAW);

                for (int j = 0; j < m_pSummonerDmgInfo.iTargetCount; j++)
                {
                    if (pUnit.GetUnitNetID() == m_pSummonerDmgInfo.iTargetIDs[j])
                    {
                        bTargetUser = true;
                        break;
                    }
                }
                
                if (!bTargetUser)
                {
                    if (pUnit.GetDraw() != null)
                        pUnit.SetActive(false);
                }
                else
                {
                    if (pUnit.GetDraw() != null)
                    {
                        pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false, true);
                        
                        pUnit.SetSummonerSkillUnit(true);
                    }
                }
            }
        }
        // The map is hidden until EndSummonerSkill shows it again.
        if (m_pMapObj != null)
        {
            m_pMapObj.SetActive(false);
        }

        WEffect[] pWeffects = (WEffect[])UnityEngine.Object.FindObjectsOfType(typeof(WEffect));

        for (int i = 0; i < pWeffects.Length; i++)
        {
            if (pWeffects[i] == null)
                continue;

            if (pWeffects[i].gameObject == null)
                continue;

            if (pWeffects[i].gameObject.activeSelf == false)
                continue;

            // Only active effects with world z up to 100 are paused. They are remembered so
            // EndSummonerSkill can resume them.
            if (pWeffects[i].transform.position.z > 100.0f)
                continue;

            SetEffectPlay(pWeffects[i].gameObject, false);
            m_pHideObjs.Add(pWeffects[i].gameObject);
        }



        //배경색 까맣게..
        m_pMainCamera.clearFlags = CameraClearFlags.Color;
        // The background turns black and the main camera object is deactivated, so the effect
        // camera, now clearing to black, draws the skill on its own.
        m_pMainCamera.backgroundColor = Color.black;
        m_pMainCamera.gameObject.SetActive(false);

        m_pEffectCamera.clearFlags = CameraClearFlags.Color;
        m_pEffectCamera.backgroundColor = Color.black;

        // Shows the skill name for the caster's side for 10 seconds.
        m_pGameUI.SetWordBox(pActorUnit, pSkillData.pSkillName, pActorUnit.GetEnemy(), 10.0f);
    }

    public void EndSummonerSkill()
    {
        // Undoes PlaySummonerSkill: normal speed, every unit back on its game draw, paused effects
        // resumed, the map shown and the camera settings restored.
        if (m_pSummonScreenObj != null)
        {
            GameObject.Destroy (m_pSummonScreenObj);
            m_pSummonScreenObj = null;
            m_pSummonScreenObjChild = null;
        }
        
        SetBattleNormalSpeed();

        m_pSummonerSkillUnit = null;
        m_bIsSummonerSkillUse = false;

        //시전자 아닌 유닛은 다시 나타냄.
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameUnit pUnit = m_GameUnitList[i];
            if (pUnit == null)
                continue;

            pUnit.ChangeUnitDraw(GameUnit.SELGAMEDRAW);
            pUnit.SetSummonerSkillUnit(false);
        }

        //변경된 정보 다시 재생.
        for (int i = 0; i < m_pHideObjs.Count; i++)
        {
            if (m_pHideObjs[i] == null)
                continue;

            // Entries destroyed in the meantime are skipped, and the list is cleared afterwards.
            SetEffectPlay(m_pHideObjs[i], true);
        }
        m_pHideObjs.Clear();

        if (m_pMapObj != null)
        {
            m_pMapObj.SetActive(true);
        }

        //배경색 원상.
        m_pMainCamera.clearFlags = m_pOriginClearFlags;
        // Restores the clear flags and background saved in SceneStart. The effect camera goes back
        // to not clearing.
        m_pMainCamera.backgroundColor = m_CameraBackgroundColor;
        m_pMainCamera.gameObject.SetActive(true);

        m_pEffectCamera.clearFlags = CameraClearFlags.Nothing;

        m_pGameUI.UnsetWordBox();

        if (m_pFastEffect != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pFastEffect);
            m_pFastEffect = null;
        }
    }

    public void EnableSummonerUnits(bool bEnable, int iNetID)
    {
        // Toggles the units that IsSummonScreenUnit reports as summon-screen units, leaving out
        // the unit with iNetID.
        for (int i = 0; i < m_GameUnitList.Count; i++)
        {
            GameUnit pUnit = m_GameUnitList[i];
            if (pUnit == null)
                continue;

            if (pUnit.IsSummonScreenUnit() == false)
                continue;

            if (pUnit.GetUnitNetID() == iNetID)
                continue;

            pUnit.SetActive(bEnable);
        }
    }

    public void SetEffectPlay(GameObject pObj, bool bPlay)
    {
        if (pObj == null)
            return;

        int i = 0;
        // Includes inactive children. Animations are frozen by setting every state's speed to 0
        // and resumed at speed 1.
        Animation[] pAnims = pObj.GetComponentsInChildren<Animation>(true);
        if (pAnims != null && pAnims.Length > 0)
        {
            for (i = 0; i < pAnims.Length; i++)
            {
                foreach (AnimationState pState in pAnims[i])
                {
                    if (bPlay)
                    {
                        pState.speed = 1.0f;
                    }
                    else
                    {
                        pState.speed = 0;
                    }
                }
            }
        }

        ParticleSystem[] pParticles = pObj.GetComponentsInChildren<ParticleSystem>(true);
        if (pParticles != null && pParticles.Length > 0)
        {
            for (i = 0; i < pParticles.Length; i++)
            {
                if (bPlay == false)
                {
                    // Pausing affects only particle systems that are playing. Resuming calls Play
                    // on every system, including ones that were stopped before the pause.
                    if (pParticles[i].isPlaying)
                    {
                        pParticles[i].playbackSpeed = 0f;
                        pParticles[i].Pause();
                    }
                }
                else
                {
                    pParticles[i].playbackSpeed = 1f;
                    pParticles[i].Play();
                }
            }
        }

        Eff_Base[] pEffBases = pObj.GetComponentsInChildren<Eff_Base>(true);
        if (pEffBases != null && pEffBases.Length > 0)
        {
            for (i = 0; i < pEffBases.Length; i++)
            {
                if (bPlay == false)
                {
                    // Eff_Base components are frozen through their time scheduler and released
                    // when play resumes.
                    pEffBases[i].EnableTimeScheduler(0);
                }
                else
                {
                    pEffBases[i].DisableTimeScheduler();
                }
            }
        }
    }

    //흔들림을 뺀 메인카메라의 포지션.
    public float GetNowMainCameraX()
    {
        // The unshaken camera x, as opposed to the transform position.
        return m_fLineCameraX;
    }

    public void StopRaidEffect()
    {
        if (m_pRaidSkillEffect != null)
        {
            EffectManager.Instance().DestroyEffect(m_pRaidSkillEffect);
            m_pRaidSkillEffect = null;
        }

        if (m_pRaid2DEffect != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pRaid2DEffect);
            m_pRaid2DEffect = null;
        }
    }

    public void PlayRaidEffect(int iCount, SkillData pSkill)
    {
        if (pSkill == null)
            return;

        if (m_pGameUI != null)
        {
            m_pGameUI.PlayRaidPassiveEnable(pSkill);
        }

        if (m_pRaidSkillEffect != null)
        {
            EffectManager.Instance().DestroyEffect(m_pRaidSkillEffect);
            m_pRaidSkillEffect = null;
        }

        // The rage effect is placed at a fixed UI coordinate converted into world space through
        // the drop UI's camera.
        Camera pUICamera = m_pDropItemUI.GetParentUI().GetComponentInChildren<Camera>();
        if (pUICamera != null)
        {
            Vector3 vPos = m_pGameUI.D3DPoint(pUICamera, new Vector3(239.01859f, -71.01563f, 0));

            if (DataManager.Instance().IsRaidType(m_NowStageType))
            {
                m_pRaidSkillEffect = EffectManager.Instance().PlayEffect("RAID_DRAGON_RAGE_MODE", vPos, 0f);
            }
            else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid)
            {
                m_pRaidSkillEffect = EffectManager.Instance().PlayEffect("RAID_SKY_ENTITY_MODE", vPos, 0f);
            }
        }

        if (m_pRaid2DEffect != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pRaid2DEffect);
            m_pRaid2DEffect = null;
        }

        if (DataManager.Instance().IsRaidType(m_NowStageType))
        {
            // The 2D effect name uses iCount + 1, so iCount 0 loads FxRaidRage_1 or
            // FxRaidEntity_1.
            m_pRaid2DEffect = UIManager.Instance().Create2DEffect("FxRaidRage_" + (iCount + 1), true);
        }
        else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid)
        {
            m_pRaid2DEffect = UIManager.Instance().Create2DEffect("FxRaidEntity_" + (iCount + 1), true);
        }
        
        if (m_pRaid2DEffect != null)
        {
            GameObject pParentUI = m_pGameUI.GetParentUI();
            if (pParentUI != null)
            {
                Vector3 vWindowSize = m_pGameUI.GetParentUI().transform.localPosition;
                UIManager.Instance().SetUI2DEffectPos(m_pRaid2DEffect, vWindowSize);
            }
        }
    }

    public void EndRaidGameUnusal()
    {
        // Freezes time and shows the raid-closed popup. The callback returns to the lobby.
        Time.timeScale = 0.0f;
        UIManager.Instance().OpenPopup(EndUnusualGameFunc, null, DataManager.Instance().GetGameText("EErrorType_RaidClose"), ePopupType.ePopup_Basic);
    }

    public void EndUnusualGameFunc(bool bOK)
    {
        // Goes to the lobby whatever button was pressed, and sets the lobby's replay stage type to
        // Raid1.
        SceneManager.Instance().ChangeScene(SceneType.EScene_Lobby);

        LobbyScene pLobby = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
        if (pLobby != null)
        {
            pLobby.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Raid1;
        }
    }
}
