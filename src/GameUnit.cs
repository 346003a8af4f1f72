/*
 * Runs one battle unit's visible side. It owns two GameModelDraw instances, and m_iSelDraw picks
 * which one is shown and driven. Each frame, Update either plays the death fade or advances
 * turning, animation, animation events and the visibility of buff and loop effects. A skill goes
 * PlayCasting, then PlaySkill, then UpdateAniEvent, whose action events call ProcSkill to spawn
 * effects, projectiles and damage from m_NowDmgInfo. Buffs live in m_Bufflist and share one effect
 * per effect name; keyed animation effects live in m_pLoopEffects. Create must run before the
 * rest, because it builds the per-draw dictionaries and fetches the GameScene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// m_UnitState is set to 1 by PlayStop and PlayRevive, 2 by PlayMove, 3 by PlayCasting, 4 by
/// PlaySkill, and 5 by PlayDead and FriendDead. IsMove, UpdateDraw, UpdateAniEvent, PlayStop,
/// ChangeUnitDraw and DeadReward all read it, so a new state value must be checked against each of
/// them.
/// </summary>
public class GameUnit
{
    //влйд common
    public static int SELGAMEDRAW;
    /// <summary>
    /// Index of the second draw in m_pUnitDraw; SELGAMEDRAW is left at its default of 0, so the
    /// first draw is the one selected at start.
    /// </summary>
    public static int SELEVENTDRAW = 1;

    /// <summary>
    /// Sizes every per-draw array (m_pUnitDraw, m_pLoopEffects, m_BuffEffectDic), and every loop
    /// over draws uses it as its bound.
    /// </summary>
    public static int DRAWTYPEMAX = 2;

    /// <summary>
    /// Seconds counted down in UpdateDead, and only while the death animation is no longer playing,
    /// before the fade starts.
    /// </summary>
    protected static float DEADREMOVETIME = 1f;
    /// <summary>
    /// Length of the death fade in seconds; UpdateDead divides the remaining fade time by it to get
    /// the alpha factor.
    /// </summary>
    protected static float DEADFADEOUTTIME = 1f;

    //Unit ЧЪРл
    protected int m_iNetID;
    protected int m_iUnitID;

    protected Vector3 m_vPos;
    protected float m_fRot;
    protected bool m_bEnemy;

    /// <summary>
    /// Turn in progress: start rotation, signed delta, start time and duration. SetTargetRotation
    /// fills it and UpdateTurn plays it out.
    /// </summary>
    public UnitTurnInfo m_UnitTurnInfo;

    // Бз ННПЁ Unit ЖѓДТ ЛѓХТАЁ ЧЪПф
    public int m_UnitState; // 0 ЙЬ Л§МК 1 ДыБт 2 РЬЕП 3 НЧЧрСг 4 ХИАн 5 СзРН
    /// <summary>
    /// Damage data for the skill now playing. PlaySkill replaces it, and ProcSkill compares its
    /// argument against this reference to know whether per-action damage splitting applies.
    /// </summary>
    public SkillDmgInfo m_NowDmgInfo;
    /// <summary>
    /// Damage already shown for each of the 10 target slots during the current skill.
    /// ZeroServerAction resets it and ProcSkill adds to it, so the last action can show the
    /// remainder.
    /// </summary>
    protected int[] m_iDmgLefts = new int[10];
    /// <summary>
    /// True once CalcSkillDmg has run for m_NowDmgInfo, so the first action event does not
    /// calculate it a second time.
    /// </summary>
    public bool m_bCalcDmg;
    /// <summary>
    /// Set when a friendly unit starts casting a skill of skill type 3. The next PlaySkill or
    /// PlayDead clears the scene's skill-area effect and resets it.
    /// </summary>
    protected bool m_bSummonnerSkillCasting;

    /// <summary>
    /// Index 0 is the game draw and index 1 the event draw. CreateModelDrawData fills both and
    /// hides index 1.
    /// </summary>
    protected GameModelDraw[] m_pUnitDraw = new GameModelDraw[DRAWTYPEMAX];
    /// <summary>
    /// Selects the draw that animation, position, effects and events apply to. ChangeUnitDraw is
    /// the only place that changes it after construction.
    /// </summary>
    protected int m_iSelDraw = SELGAMEDRAW;

    protected GameScene m_pGScene;
    protected CharacterData m_pMyCharacterData;
    protected SkillData m_pMySummonerSkill;
    /// <summary>
    /// Last skill given to PlaySkill; it is assigned after the skill animation and damage setup
    /// have run.
    /// </summary>
    protected SkillData m_pPlayingSkill;

    protected int m_iLV;
    protected GameHPView m_pHPView;

    /// <summary>
    /// Set by PlayDead and FriendDead and cleared by PlayRevive. While it is set, Update runs only
    /// UpdateDead.
    /// </summary>
    protected bool m_bDead;
    /// <summary>
    /// Remaining wait before the fade starts. FriendDead sets it below zero so the fade begins at
    /// once.
    /// </summary>
    protected float m_fDeadTime;
    /// <summary>
    /// Remaining fade time, which drives alpha and sinking in UpdateDead.
    /// </summary>
    protected float m_fDeadFadetime;

    /// <summary>
    /// Raised by SetActiveCount, which shows the selected draw once the count passes 2;
    /// ResetActiveCount returns it to zero.
    /// </summary>
    protected int m_iActiveCount;

    /// <summary>
    /// Set once the end-of-game branch in UpdateDraw has run, so the victory setup happens one
    /// time. Afterwards that branch only falls back to idle animations.
    /// </summary>
    public bool m_bVictoryAni;

    //КёСІОїЕхБУПы
    public GameUnitInfo m_pUnitInfo;
    public GameObject m_pDropItem;
    /// <summary>
    /// While true, the selected draw and several effects sit 1000 units further along z than
    /// m_vPos.
    /// </summary>
    protected bool m_bSummonSkillScreen;
    /// <summary>
    /// Net scale rate multiplied by the model display scale; it is used for effect sizes.
    /// </summary>
    protected float m_fUnitScale = 1.0f;
    /// <summary>
    /// Copied from PlaySkill; ProcSkill reads it to decide whether damage is flagged as a first
    /// strike.
    /// </summary>
    protected bool m_bFirstStrikeCheck;
    protected int m_iDisplayID;
    /// <summary>
    /// Raw net scale rate, kept so PlayRevive can rebuild the draws at the same scale.
    /// </summary>
    protected float m_fScale;

    // ЦЏМі ПЌУтПы
    protected int m_iBeginEventRot;

    /// <summary>
    /// Keyed effects started by animation events, one dictionary per draw. Create allocates them,
    /// and they stay null until Create runs.
    /// </summary>
    protected Dictionary<string, LoopEffectInfo>[] m_pLoopEffects = new Dictionary<string, LoopEffectInfo>[DRAWTYPEMAX];

    // ЙіЧС
    protected List<BuffInfo> m_Bufflist = new List<BuffInfo>();
    /// <summary>
    /// Buff effects by effect name, one dictionary per draw. A name appears once, however many
    /// buffs share it.
    /// </summary>
    protected Dictionary<string, EffectElement>[] m_BuffEffectDic = new Dictionary<string, EffectElement>[DRAWTYPEMAX];

    /// <summary>
    /// Model alpha clamped to 0..1 by SetAlphaBlend; the death fade multiplies it by the remaining
    /// fade ratio.
    /// </summary>
    protected float m_fModelAlpha = 1f;

    //РЬЕП ПЁМТОДЦл
    public Vector3 m_vecFinishMovingPostion = new Vector3();

    protected List<EventParam> m_pNowEventParam = new List<EventParam>();

    /// <summary>
    /// True while the current skill has skill type 3; it forces camera shake on camera events.
    /// </summary>
    protected bool m_bIsSummonerSkill = false;

    protected bool m_bNowEventParmSave = false;

    /// <summary>
    /// Chosen in PlaySkill for skill type 3. When true, fixed-rotation events are mirrored (r
    /// becomes 360 - r), and the flag is passed on to the summon-skill camera.
    /// </summary>
    protected bool m_bSummonSkillRightDirection = false;

    /// <summary>
    /// Marks a death started by FriendDead. Only such units are removed from the scene by
    /// UpdateDead, and they skip the sinking and per-frame alpha steps.
    /// </summary>
    protected bool m_bFriendDead = false;

    /// <summary>
    /// Frame countdown for the select-skill shader; see SelSkillUnit and UpdateCharacerSelShader.
    /// </summary>
    protected int m_iSelChangeShader;

    /// <summary>
    /// Sound events whose third parameter is neither empty nor "NULL" play only when it equals this
    /// value.
    /// </summary>
    protected string m_SountPlayType = "DEFAULT";

    /// <summary>
    /// While set, victory-animation sound events skip sounds of type CV.
    /// </summary>
    protected bool m_bCantPlayCV = false;

    /// <summary>
    /// Name of the last CV sound played; SetActive(false) and Release stop it.
    /// </summary>
    private string m_PrevPlayEffect = null;
    public int GetNetID()
    {
        return m_iNetID;
    }

    public GameScene GetGameScene()
    {
        return m_pGScene;
    }

    public void CantPlayCV()
    {
        m_bCantPlayCV = true;
    }

    public SkillData GetSummonerSkill()
    {
        return m_pMySummonerSkill;
    }

    public CharacterData GetMyChDat()
    {
        return m_pMyCharacterData;
    }

    /// <summary>
    /// Must be called before any method that touches m_pLoopEffects or m_BuffEffectDic, since those
    /// per-draw dictionaries are null until this loop fills them.
    /// </summary>
    public void Create()
    {
        m_UnitTurnInfo.m_bTurn = false;

        m_pGScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;

        int i = 0;

        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            m_pLoopEffects[i] = new Dictionary<string, LoopEffectInfo>();
            m_BuffEffectDic[i] = new Dictionary<string, EffectElement>();
        }
    }

    /// <summary>
    /// Builds the unit from server data: it looks up character data by template ID, creates both
    /// draws, then derives m_fUnitScale. Example: rate 1.2 with a display scale of 1.5 gives 1.8.
    /// If the display info is missing, the rate alone is used.
    /// </summary>
    public void SetByNetInfo(GameUnitInfo pInfo)
    {
        if (pInfo == null)
            return;

        m_pMyCharacterData = DataManager.Instance().GetCharacterData(pInfo.m_iTID);
        m_fScale = pInfo.m_fScaleRate;

        m_iDisplayID = m_pMyCharacterData.iDisplayID;

        // Display IDs below 1 are raised to 1, matching the rule CreateModelDrawData uses when it
        // picks the model display.
        if(m_iDisplayID < 1)
            m_iDisplayID = 1;

        int iDisplayID = m_iDisplayID;

        SetUnitNetID(pInfo.m_iUID);
        CreateModelDrawData(pInfo.m_iTID, pInfo.m_fScaleRate);
        m_fUnitScale = pInfo.m_fScaleRate;

        if (m_pUnitDraw[0] != null)
        {
            ModelInfo pInfoA = m_pUnitDraw[0].GetLinkModelInfo();
            if (pInfoA != null)
            {
                if (iDisplayID == 0)
                    iDisplayID = 1;
                
                ModelDisplayInfo pDisplayInfo = pInfoA.GetModelDisplayInfo(iDisplayID);
                if (pDisplayInfo != null)
                {
                    m_fUnitScale = pInfo.m_fScaleRate * pDisplayInfo.GetScale();
                }
            }
        }

        m_iLV = pInfo.m_iLV;
    }

    public int GetLV()
    {
        return m_iLV;
    }

    /// <summary>
    /// Both HP getters return 0 when no unit info has been attached yet, and callers cannot tell
    /// that apart from a unit with zero HP.
    /// </summary>
    public long GetMaxHP()
    {
        if (m_pUnitInfo != null)
        {
            return m_pUnitInfo.GetMaxHP();
        }

        return 0;
    }

     public long GetHP()
    {
        if (m_pUnitInfo != null)
        {
            return m_pUnitInfo.GetHP();
        }

        return 0;
    }


    /// <summary>
    /// Tears down buff effects and loop effects before the draws, because those effects are looked
    /// up per draw index. The last CV sound is also stopped.
    /// </summary>
    public void Release()
    {
        m_pMyCharacterData = null;

        RemoveAllBuff();

        ClearLoopEffects();

        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if( m_pUnitDraw[i] == null )
                continue;
            m_pUnitDraw[i].Release();
            m_pUnitDraw[i] = null;
        }

        SoundManager.Instance().StopEffect(m_PrevPlayEffect);
    }

    public void SetHPView(GameHPView pView)
    {
        if (pView == null)
            return;

        m_pHPView = pView;
    }

    /// <summary>
    /// Assumes SetHPView has already stored a view; there is no null check here.
    /// </summary>
    public Vector3 GetHPViewPos()
    {
        return m_pHPView.pHPUI.transform.localPosition;
    }

    /// <summary>
    /// Destroys only the effects flagged as ready-casting. Keys are collected first and removed
    /// after the foreach, because removing from a Dictionary while enumerating it throws.
    /// </summary>
    public void ClearReadyCastingEffects()
    {
        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if (m_pLoopEffects[i].Count <= 0)
                continue;

            List<string> listRemoveData = null;
            foreach (LoopEffectInfo pInfo in m_pLoopEffects[i].Values)
            {
                if (pInfo.bReadyCastingEffect == true)
                {
                    EffectManager.Instance().DestroyEffect(pInfo.pElement);

                    if (listRemoveData == null)
                    {
                        listRemoveData = new List<string>();
                    }

                    listRemoveData.Add(pInfo.strKey);
                }
            }

            if (listRemoveData != null)
            {
                int j = 0;
                for (j = 0; j < listRemoveData.Count; j++)
                {
                    m_pLoopEffects[i].Remove(listRemoveData[j]);
                }

                listRemoveData.Clear();
            }

        }
    }


    /// <summary>
    /// Destroys every loop effect on both draws and empties both dictionaries, whatever their
    /// flags.
    /// </summary>
    public void ClearLoopEffects()
    {
        EffectManager pEffectMgr = EffectManager.Instance();

        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if (m_pLoopEffects[i].Count <= 0)
                continue;

            //ДжОюДѕДмЦЎ
            foreach (LoopEffectInfo pInfo in m_pLoopEffects[i].Values)
            {
                pEffectMgr.DestroyEffect(pInfo.pElement);
            }

            m_pLoopEffects[i].Clear();
        }
    }

    /// <summary>
    /// Removes one keyed effect, and only from the selected draw's dictionary; a key missing there
    /// does nothing.
    /// </summary>
    public void ClearLoopEffectElement(string strParam)
    {
        LoopEffectInfo pInfo;
        if (m_pLoopEffects[m_iSelDraw].TryGetValue(strParam, out pInfo) == true)
        {
            EffectManager.Instance().DestroyEffect(pInfo.pElement);
            m_pLoopEffects[m_iSelDraw].Remove(strParam);
        }
    }

    public void SetUnitNetID(int iNetID)
    {
        m_iNetID = iNetID;
    }

    public int GetUnitNetID()
    {
        return m_iNetID;
    }

    /// <summary>
    /// Creates both draws for iUnitID. Shadow scale is body size × 2 / 100 × fScale, and the
    /// collider is body size × 2: body size 50 at scale 1.2 gives shadow 1.2 and collider 100. If
    /// the character data is missing, the method returns before hiding draw 1 and before the
    /// summoner skill search.
    /// </summary>
    public void CreateModelDrawData(int iUnitID, float fScale = 1.0f)
    {
        m_iUnitID = iUnitID;

        int i = 0;
        int iDisplay = 1;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            m_pUnitDraw[i] = new GameModelDraw();

            // These four unit IDs get no shadow.
            if (iUnitID != 1990 && iUnitID != 1986 && iUnitID !=1985 && iUnitID !=1995)
            {
                m_pUnitDraw[i].EnableShadow(true);
            }
            m_pMyCharacterData = DataManager.Instance().GetCharacterData(m_iUnitID);
            if (m_pMyCharacterData == null)
                return;

            ModelInfo pInfo = ModelManager.Instance().GetModel(m_pMyCharacterData.pResoureceFileName);

            m_pUnitDraw[i].SetShadowScale( ((float)m_pMyCharacterData.iBodySize * 2f / 100f) * fScale);
            m_pUnitDraw[i].SetCollider((float)m_pMyCharacterData.iBodySize * 2f);
            m_pUnitDraw[i].ChangeAniGroup(eAniGroupType.eAni_GroupBasic);

            m_pUnitDraw[i].SetLinkModelInfo(pInfo);
            iDisplay = 1;

            // Falls back to display 1 when the character data has no positive display ID.
            if (m_pMyCharacterData.iDisplayID > 0)
            {
                iDisplay = m_pMyCharacterData.iDisplayID;
            }

            m_pUnitDraw[i].SetLinkModelDisplayID(iDisplay);

            m_pUnitDraw[i].CreateModelByScript();
            m_pUnitDraw[i].SetScaleAuto(fScale);
        }

        //2ЙјТА ФГИЏХЭ И№ЦМЙі ГЊСпПЁ ОШКИРЬАд.
        m_pUnitDraw[1].SetActive(false);

        //МвШЏРкНКХГ УЃБт
        for (i = 0; i < 8; i++)
        {
            SkillData pSkillData = DataManager.Instance().GetSkillData(m_pMyCharacterData.aiSkillTID[i]);
            if (pSkillData != null && pSkillData.bySkillType == 3)
            {
                m_pMySummonerSkill = pSkillData;
            }
        }

    }

    /// <summary>
    /// Per-frame entry. A dead unit runs only UpdateDead and returns. A living unit first finishes
    /// any turn step, then animation and events, then syncs effect visibility, then the
    /// select-shader countdown.
    /// </summary>
    public void Update()
    {
        UpdateSummonSKillScreenState();

        if (m_bDead == true)
        {
            UpdateDead();
            return;
        }
        else
        {
            UpdateTurn();

            UpdateDraw();
        }

        //РЬЦхЦЎ ОїЕЅРЬЦЎ
        int iSideCnt = 0;
        bool enable = GetActive();
        for (iSideCnt = 0; iSideCnt < DRAWTYPEMAX; iSideCnt++)
        {
            if (m_BuffEffectDic[iSideCnt].Count > 0)
            {
                foreach (EffectElement ee in m_BuffEffectDic[iSideCnt].Values)
                {
                    if (ee == null)
                        continue;

                    // Buff effects follow their reference transform each frame. The transform's
                    // world position is written into the effect's localPosition.
                    if (ee.m_pEffectLink != null)
                    {
                        if(ee.m_pRefTransForm != null)
                            ee.m_pEffectLink.transform.localPosition = ee.m_pRefTransForm.position;
                    }

                    if (ee.m_pEffectLink != null)
                    {
                        // Effects of the unselected draw, or of any draw while the unit is
                        // inactive, are hidden. SetActive is called only when the state actually
                        // changes.
                        if (iSideCnt != m_iSelDraw || enable == false)
                        {
                            if (ee.m_pEffectLink.activeSelf)
                                ee.m_pEffectLink.SetActive(false);
                        }
                        else
                        {
                            if (ee.m_pEffectLink.activeSelf == false)
                                ee.m_pEffectLink.SetActive(true);
                        }
                    }
                }
            }

            if (m_pLoopEffects[iSideCnt].Count > 0)
            {
                foreach (LoopEffectInfo pLoopEffect in m_pLoopEffects[iSideCnt].Values)
                {
                    if (pLoopEffect == null || pLoopEffect.pElement == null)
                        continue;

                    if (pLoopEffect.pElement.m_pEffectLink == null)
                        continue;

                    // A bone-linked loop effect that has drifted more than 0.1 from its local
                    // origin is re-attached to the bone at zero offset.
                    if (pLoopEffect.bLinkBone == true && pLoopEffect.pElement.m_pRefTransForm != null && Vector3.Distance(Vector3.zero, pLoopEffect.pElement.m_pEffectLink.transform.localPosition) > 0.1f)
                    {
                        GameModelDraw.AttachTransform(pLoopEffect.pElement.m_pRefTransForm, pLoopEffect.pElement.m_pEffectLink.transform, Vector3.zero);
                    }

                    if (pLoopEffect.pElement.m_pEffectLink != null)
                    {
                        if (iSideCnt != m_iSelDraw || enable == false)
                        {
                            if (pLoopEffect.pElement.m_pEffectLink.activeSelf)
                                pLoopEffect.pElement.m_pEffectLink.SetActive(false);
                        }
                        else
                        {
                            if (pLoopEffect.pElement.m_pEffectLink.activeSelf == false)
                                pLoopEffect.pElement.m_pEffectLink.SetActive(true);
                        }
                    }
                }
            }
        }

        UpdateCharacerSelShader();
    }

    /// <summary>
    /// Counts m_iSelChangeShader down by one each frame. While it stays above zero the select tint
    /// is reapplied. When it reaches zero, the gray shader returns if a buff of abnormal type 39 is
    /// present, and the original shader otherwise.
    /// </summary>
    public void UpdateCharacerSelShader()
    {
        if (m_iSelChangeShader <= 0)
        {
            return;
        }

        m_iSelChangeShader--;

        if (m_iSelChangeShader == 0)
        {
            if (IsNowStoneBuff() == true)
            {
                int i = 0;
                for (i = 0; i < DRAWTYPEMAX; i++)
                {
                    if (m_pUnitDraw[i] == null)
                        continue;

                    m_pUnitDraw[i].ChangeGrayScaleShader();
                }
            }
            else
            {
                int i = 0;
                for (i = 0; i < DRAWTYPEMAX; i++)
                {
                    if (m_pUnitDraw[i] == null)
                        continue;

                    m_pUnitDraw[i].ChangeOriginShader();
                }
            }
        }
        else
        {
            ChangeSelectSkillShader();
        }
    }

    public void UpdateHPUI()
    {
        if (m_pHPView == null || m_pGScene == null)
            return;

        GameUI pGUI = m_pGScene.GetGameUI();
        if (pGUI != null)
        {
            pGUI.SetHPViewUI(m_pHPView, this);
        }
    }

    /// <summary>
    /// Clamps alpha into 0..1 (1.5 becomes 1, -0.2 becomes 0) and applies it to both draws. It does
    /// nothing when the selected draw is missing.
    /// </summary>
    public void SetAlphaBlend(float fAlpha)
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return;

        m_fModelAlpha = (1 < fAlpha) ? 1f : fAlpha;
        m_fModelAlpha = (0 > fAlpha) ? 0f : m_fModelAlpha;

        for (int idx = 0; idx < m_pUnitDraw.Length; idx++)
        {
            if (m_pUnitDraw[idx] == null)
                continue;

            m_pUnitDraw[idx].SetAlphaBlendAlpha( m_bDead, m_fModelAlpha);
        }
    }

    /// <summary>
    /// Death runs in two phases. m_fDeadTime counts down only once the death animation has stopped,
    /// and then m_fDeadFadetime counts down. Both freeze while the scene's summoner-skill flag is
    /// set, but animation events and draw updates still run.
    /// </summary>
    public void UpdateDead()
    {
        // Nothing more happens once both timers are used up; IsDeadUnitRemove reports true from
        // then on.
        if (m_fDeadTime <= 0f && m_fDeadFadetime <= 0f)
            return;

        int iSideCnt = 0;

        if (!m_pGScene.m_bIsSummonerSkillUse)
        {
            if (m_fDeadTime < 0f)
            {
                m_fDeadFadetime -= Time.deltaTime;

                // At the end of the fade, only units that died through FriendDead are removed from
                // the scene here.
                if (m_fDeadFadetime <= 0f)
                {
                    for (iSideCnt = 0; iSideCnt < DRAWTYPEMAX; iSideCnt++)
                    {
                        if (m_bFriendDead)
                        {
                            m_pGScene.RemoveUnit(m_iNetID);
                            return;
                        }
                    }
                }
                else
                {
                    // Example: 0.25 s of fade left out of 1 s gives alpha 0.25. Since that is
                    // below 0.5, the model is lowered to y = -((0.5 - 0.25) × 0.5) = -0.125 and
                    // drawn at 0.25 × m_fModelAlpha.
                    float fAlpha = m_fDeadFadetime / DEADFADEOUTTIME;

                    if (m_pUnitDraw[m_iSelDraw] != null)
                    {
                        if (fAlpha < 0.5f && m_bFriendDead == false)
                        {
                            m_pUnitDraw[m_iSelDraw].SetPosition(m_vPos.x, -1f * ((0.5f - fAlpha) * 0.5f), m_vPos.z);
                        }

                        //ИЗЕЕЗЯ ПЙПмУГИЎ : ЧЯДмПЁ КфОЦСіАэ РжРИИщ НЧЧр ОШЕЪ
                        if(m_bFriendDead == false)            
                            m_pUnitDraw[m_iSelDraw].SetAlphaBlendAlpha(m_bDead, ( m_fModelAlpha * m_fDeadFadetime / DEADFADEOUTTIME) );
                    }
                }
            }
            else
            {
                if (m_pUnitDraw[m_iSelDraw] != null)
                {
                    if (m_pUnitDraw[m_iSelDraw].IsPlayAnimation() == false)
                    {
                        m_fDeadTime -= Time.deltaTime;
                    }
                }
            }

        }

        UpdateAniEvent();

        //РЬЦхЦЎ ОїЕЅРЬЦЎ
        for (iSideCnt = 0; iSideCnt < DRAWTYPEMAX; iSideCnt++)
        {
            if (m_pUnitDraw[iSideCnt] != null)
            {
                m_pUnitDraw[iSideCnt].Update();
            }
        }
    }

    /// <summary>
    /// Per-frame animation logic for a living unit. It fires animation events, updates the draw,
    /// handles the end-of-game poses, freezes on a pause buff, and otherwise chains ready
    /// animations or falls back to idle or walk. It returns false only when the selected draw or,
    /// at game end, the unit info is missing.
    /// </summary>
    public bool UpdateDraw()
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return false;

        UpdateAniEvent();

        m_pUnitDraw[m_iSelDraw].Update();

        eAniType nowAni = m_pUnitDraw[m_iSelDraw].GetAnimType();

        //АдРг ИЖЙЋИЎ
        if (m_pGScene.IsGameEnd() == true &&
            m_pGScene.m_pSummonScreenObj == null &&
            m_pGScene.IsCameraZoom() == false)
        {
            if (m_pUnitInfo == null)
                return false;

            if( m_bVictoryAni == false && m_pGScene.m_bIsEndingMoveAllUnitNear == true )
            {
                // The victory setup waits until the unit is not playing an attack or skill
                // animation, so a hit in progress can finish.
                if ((m_pUnitDraw[m_iSelDraw].GetAnimType() < eAniType.eAni_Attack1 || m_pUnitDraw[m_iSelDraw].GetAnimType() > eAniType.eAni_Attack3) &&
                    (m_pUnitDraw[m_iSelDraw].GetAnimType() < eAniType.eAni_Skill1 || m_pUnitDraw[m_iSelDraw].GetAnimType() > eAniType.eAni_Skill1_3))
                {
                    RemoveAllBuff();

                    ClearReadyCastingEffects();
                    m_pUnitDraw[m_iSelDraw].RemoveChangeShader();
                    m_pUnitDraw[m_iSelDraw].ChangeOriginShader();

                    bool bVitorySet = false;

                    //БтСИЙіЦн ЛшСІ
                    if (m_pGScene.IsGameWin() == true)
                    {
                        // Victory plays for units of friend team 1 when the game is won, and for
                        // the other units when it is lost. m_bVictoryAni is set either way, so
                        // this setup runs once.
                        if (m_pUnitInfo != null && m_pUnitInfo.m_pTeam.IsFriend(1) == true)
                        {
                             bVitorySet = true;
                        }
                    }
                    else
                    {
                        if (m_pUnitInfo != null && m_pUnitInfo.m_pTeam.IsFriend(1) == false)
                        {
                            bVitorySet = true;
                        }
                    }

                    if (bVitorySet == true)
                    {
                        m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_Victory, true, false, 0.2f);
                        // Winners turn to 270 in raid and ConquestRaid stages, and to 180
                        // elsewhere.
                        if (DataManager.Instance().IsRaidType(m_pGScene.GetNowStageType()) == true || m_pGScene.GetNowStageType() == EPlaySlotType.EPlaySlotType_ConquestRaid)
                        {
                            if ((int)GetRotation() != 270)
                                SetTargetRotation(270);
                        }
                        else if ((int)GetRotation() != 180)
                        {
                            SetTargetRotation(180);
                        }
                    }

                    m_bVictoryAni = true;
                }
            }
            else
            {
                if (m_pUnitDraw[m_iSelDraw].IsPlayAnimation() == false)
                {
                    if (m_bVictoryAni == true)
                    {
                        // After the victory animation, the unit goes to Idle1 if the model defines
                        // it, and to AttackIdle otherwise.
                        if (string.IsNullOrEmpty(m_pUnitDraw[m_iSelDraw].GetAniName(eAniType.eAni_Idle1)) == false)
                        {
                            m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_Idle1, true, false, 0.5f);
                        }
                        else
                        {
                            m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.5f);
                        }
                    }
                    else
                    {
                        m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.5f);
                    }
                }
            }
        }


        bool bAble = true;
        int i = 0;
        // A buff of abnormal type 39 or 38 pauses the selected animation every frame, and nothing
        // below runs.
        for (i = 0; i < m_Bufflist.Count; i++)
        {
            if (m_Bufflist[i].pSkill.byAbnormalType == 39
                || m_Bufflist[i].pSkill.byAbnormalType == 38
                )
            {
                m_pUnitDraw[m_iSelDraw].PauseAnim();
                bAble = false;
            }
        }

        if (bAble == false)
            return true;

        eAniType rightAni = eAniType.eAni_Max;
        bool bAniPlaying = m_pUnitDraw[m_iSelDraw].IsPlayAnimation();

        if (bAniPlaying == false)
        {
            // A finished skill-ready animation moves on to the entry four places later in
            // eAniType.
            if (nowAni >= eAniType.eAni_Skill1Ready && nowAni <= eAniType.eAni_Skill1Ready3)
            {
                rightAni = nowAni + 4;
            }

            if (rightAni != eAniType.eAni_Max)
            {
                m_pUnitDraw[m_iSelDraw].PlayAnimAction(rightAni, false, true, 0.2f);
            }
            else
            {
                // Idle is not forced while unit info reports airborne, knockback or jerk, so those
                // animations are not cut short.
                if (IsMove() == false)
                {
                    if (m_pUnitInfo != null && m_pUnitInfo.IsAirborneOrKnockBackOrJerk() == false)
                    {
                        m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.3f);
                    }
                }
                else
                {
                    m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_Walk, true, false, 0.2f);
                }
            }
        }
        else if (m_UnitState == 1 && m_pUnitInfo != null)
        {
            if (IsMove() == false && nowAni == eAniType.eAni_Walk)
            {
                m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.3f);
            }
        }

        return true;
    }


    public bool IsSummonScreenUnit()
    {
        return m_bSummonSkillScreen;
    }

    /// <summary>
    /// Keeps the selected draw 1000 units along z from m_vPos while the summon-skill screen flag is
    /// on.
    /// </summary>
    public void UpdateSummonSKillScreenState()
    {
        if (m_bSummonSkillScreen == false)
            return;

        if (m_bSummonSkillScreen == false)
        {
            if (m_pUnitDraw[m_iSelDraw] != null)
            {
                m_pUnitDraw[m_iSelDraw].SetPosition(m_vPos.x, m_vPos.y, m_vPos.z);
            }
        }
        else
        {
            if (m_pUnitDraw[m_iSelDraw] != null)
            {
                m_pUnitDraw[m_iSelDraw].SetPosition(m_vPos.x, m_vPos.y, m_vPos.z + 1000f);
            }
        }
    }

    /// <summary>
    /// Picks the ready animation from the skill's animation ID: ID 2 gives Skill1Ready + 1. IDs
    /// that fall outside Skill1Ready..Skill1Ready3, such as 0, fall back to Skill1Ready.
    /// </summary>
    public void PlayReadyAni(SkillData pSkillData)
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return;

        if (pSkillData == null)
        {
            return;
        }

        //ОжДЯИоРЬМЧ
        eAniType anitype = (eAniType)( (int)eAniType.eAni_Skill1Ready + (pSkillData.bySkillAnimationID - 1));

        if (anitype < eAniType.eAni_Skill1Ready || anitype > eAniType.eAni_Skill1Ready3)
        {
            anitype = eAniType.eAni_Skill1Ready;
        }

        m_pUnitDraw[m_iSelDraw].PlayAnimAction(anitype, false, false, 0.2f);
    }

    //НКХГ ИЖДй 1ЙјТА ХИАнФЊСіДТ ОжДеРЬКЅЦЎЗЮ БтРя ЛіЛѓУГИЎИІ ЧиОп ЕЧДТЕЅ Бз СЄКИИІ ГжОюСиДй(iSkill , iTargetID)
    public bool PlaySkill(SkillData pSkillData, bool bFirstStrikeCheck, int iSkillLevel, float AnimTime, int iTargetID, float fX, float fZ, out float fSkillAnimTime)
    {
        if (AnimTime <= 0f)
        {
            AnimTime = 0.1f;
        }

        fSkillAnimTime = AnimTime;

        if (m_pUnitDraw[m_iSelDraw] == null)
            return false;

        if (pSkillData == null)
        {
            return false;
        }

        //ХИАэРЬ ЧЪПфЧбГлЕщРЬЖѓИщ ХИАэ ЙцЧтРИЗЮ БзЗС
        //ЙЎСІАЁ РжДТЕЅ -1РЧ АЊРЬ ЕщОюАЅ АцПьАЁ СИРчЧЯДТАЭ
        m_bFirstStrikeCheck = bFirstStrikeCheck;
        int iRot = 0;

        // Use types 1, 6 and 4 do not aim: enemies use 181 and others use 0. Other use types
        // rotate toward the target through RotateToSkillTarget.
        switch(pSkillData.byUseType)
        {
            case 1:
            case 6:
            case 4:
                if (GetEnemy() == true)
                {
                    iRot = 181;
                }
                else
                {
                    iRot = 0;
                }
                break;

            default:
                iRot = RotateToSkillTarget(pSkillData, iTargetID, fX, fZ);
                break;
        }

        if (pSkillData.bySkillType == 3)
        {
            m_bIsSummonerSkill = true;
            // For skill type 3, facing 0..180 keeps the normal direction and anything else,
            // including the enemies' fixed 181, mirrors it. Character 1079 never mirrors.
            if (m_pMyCharacterData != null && m_pMyCharacterData.iID == 1079)
                m_bSummonSkillRightDirection = false;
            else if (iRot >= 0 && iRot <= 180)
                m_bSummonSkillRightDirection = false;
            else
                m_bSummonSkillRightDirection = true;
        }
        else
        {
            m_bIsSummonerSkill = false;
        }

        // Use type 4 also turns friends to 90 and enemies to 270.
        if (pSkillData.byUseType == 4)
        {
            if (GetEnemy() == false)
            {
                SetTargetRotation(90);
            }
            else
            {
                SetTargetRotation(270);
            }
        }

        eAniType type = GetSkillAni(pSkillData);
        bool bPlaySkillAnim = m_pUnitDraw[m_iSelDraw].PlayAnimAction(type, false, false, 0.2f );

        if (bPlaySkillAnim == true)
        {
            if(pSkillData.bySkillType != 3)
            {
                m_pUnitDraw[m_iSelDraw].SetAnimFrameByTime(AnimTime);
            }
            else
            {
                //СЄМі ЙјТАДТ ОжДЯИоРЬМЧ РсЕхДТ АЩ ОЕЖЧ ЕЗЧЯДТЕЅ УпШФПЁ ЙАОюКИРк
                fSkillAnimTime = m_pUnitDraw[m_iSelDraw].GetNowAnimLength();
            }

        }

        // СЄКИ ЙЬИЎ ЙоБт
        ZeroServerAction();

        if (m_bSummonnerSkillCasting)
        {
                m_pGScene.DestroySkillAreaEffect(GetEnemy(), null);
                m_bSummonnerSkillCasting = false;
        }

        m_NowDmgInfo = new SkillDmgInfo();
        m_NowDmgInfo.pSkill = pSkillData;
        m_NowDmgInfo.iSkillLevel = iSkillLevel;
        m_NowDmgInfo.SkillTarget = iTargetID;
        m_NowDmgInfo.SkillTargetX = fX;
        m_NowDmgInfo.SkillTargetZ = fZ;

        m_UnitState = 4;
        // Damage timing. Abnormal type 51 and most use types wait for the first action event. Use
        // type 3 calculates at once.
        if (m_NowDmgInfo.pSkill.byAbnormalType == 51)
        {
            m_bCalcDmg = false;
        }
        else if (m_NowDmgInfo.pSkill.byUseType == 3)
        {
            m_pGScene.CalcSkillDmg(m_iNetID, m_NowDmgInfo);
            m_bCalcDmg = true;
        }
        else
        {
            m_bCalcDmg = false;
        }

        AniEventInfo anieventinfo = m_pUnitDraw[m_iSelDraw].GetAniEvent();
        // An animation with no action events would never reach ProcSkill through UpdateAniEvent,
        // so damage is calculated and processed here instead.
        if (anieventinfo != null && anieventinfo.GetActionCount() == 0)
        {
            //TargetDmg ХИРдРЮЕЅ ОжДЯИоРЬМЧПЁ action РЬКЅЦЎАЁ ОјДТ АЭРЬ ЧЯГЊРЬЛѓ СИРчЧбДй...
            if (!m_bCalcDmg)
            {
                m_pGScene.CalcSkillDmg(m_iNetID, m_NowDmgInfo);
            }
            ProcSkill(m_NowDmgInfo, string.Empty);
        }
        m_pPlayingSkill = pSkillData;

        return bPlaySkillAnim;
    }

    /// <summary>
    /// Enters the cast state: it aims like PlaySkill, except that use types 1, 6 and 4 keep their
    /// current facing, then plays the ready animation and sets state 3.
    /// </summary>
    public bool PlayCasting(SkillData pSkillData, int iTargetID, float fX, float fZ)
    {
        if (pSkillData == null)
        {
            return false;
        }

        switch (pSkillData.byUseType)
        {
            case 1:
            case 6:
            case 4:
                break;
            default:
                RotateToSkillTarget(pSkillData, iTargetID, fX, fZ);
                break;
        }

        PlayReadyAni(pSkillData);
        if (m_bEnemy == false && pSkillData.bySkillType == 3)
        {
            m_bSummonnerSkillCasting = true;
        }

        m_UnitState = 3;

        return true;
    }

    /// <summary>
    /// Aims at a point for use types 5 and 3, and at a unit for use type 2. It returns the chosen
    /// angle, or 0 when nothing was aimed, including when the target is this unit or is missing.
    /// </summary>
    public int RotateToSkillTarget(SkillData pSkillData, int iTargetID, float fX, float fZ)
    {
        if (pSkillData == null)
            return 0;

        int iRot = 0;
        if (pSkillData.byUseType == 5 || pSkillData.byUseType == 3)
        {
            Vector3 vTargetPos = new Vector3(fX, 0.0f, fZ);
            iRot = (int)RotateTowardsPosition(vTargetPos);
            SetTargetRotation(iRot);
        }
        else if (pSkillData.byUseType == 2)
        {
            GameUnit pTarget = m_pGScene.GetUnit(iTargetID);
            if (pTarget != null && pTarget != this)
            {
                iRot = (int)RotateTowardsPosition(pTarget.GetPosition());
                SetTargetRotation(iRot);
            }
        }

        return iRot;
    }

    /// <summary>
    /// Skill type 1 maps to Attack1..Attack3 and every other type to Skill1..Skill1_3, offset by
    /// animation ID - 1. Out-of-range results fall back to the first entry, and a null skill gives
    /// eAni_Max.
    /// </summary>
    public eAniType GetSkillAni(SkillData pSkillData)
    {
        eAniType type = eAniType.eAni_Max;
        if (pSkillData == null)
        {
            return eAniType.eAni_Max;
        }

        if (pSkillData.bySkillType == 1)
        {
            type = (eAniType)(eAniType.eAni_Attack1 + (pSkillData.bySkillAnimationID - 1));

            if (type < eAniType.eAni_Attack1 || type > eAniType.eAni_Attack3)
            {
                type = eAniType.eAni_Attack1;
            }
        }
        else
        {
            type = (eAniType)(eAniType.eAni_Skill1 + (pSkillData.bySkillAnimationID - 1));

            if (type < eAniType.eAni_Skill1 || type > eAniType.eAni_Skill1_3)
            {
                type = eAniType.eAni_Skill1;
            }
        }

        return type;
    }

    /// <summary>
    /// Handles a skill animation event. The event ID is looked up as additional data, and its
    /// linked skill is applied as an animation buff to the current damage targets. A linked skill
    /// whose holding time at level 1 is 0 is skipped.
    /// </summary>
    public void ProcAnimSkill(int iSkillID)
    {
        //skillDB БИКа - iAdditionalID
        if (m_pUnitInfo == null)
            return;

        //СјТЅ НКХГ УЃОЦГЛБт
        SkillAdditionalData pAdditionalData = DataManager.Instance().GetSkillAdditionalData(iSkillID);
        if (pAdditionalData == null)
            return;

        SkillData pAriseSkillData = DataManager.Instance().GetSkillData(pAdditionalData.iLinkSkillID);
        if (pAriseSkillData == null)
            return;

        if (pAriseSkillData.GetHoldingTime(1) == 0)
            return;

        int i = 0;
        // Scans all 10 target slots, the same as damage handling.
        for (i = 0; i < 10; i++)
        {
            if (m_NowDmgInfo.iTargetIDs[i] == 0)
                continue;

            // Target slots with damage type 1 get no animation buff.
            if (m_NowDmgInfo.byTargetDmgTypes[i] == 1)
                continue;

            GameUnitInfo pTargetUnitInfo = m_pGScene.m_pBattleMgr.GetUnit(m_NowDmgInfo.iTargetIDs[i]);
            if (pTargetUnitInfo == null)
                continue;

            m_pGScene.m_pBattleMgr.AddAnimBuff(pTargetUnitInfo, m_pUnitInfo, pAriseSkillData, pAdditionalData);
        }
    }


    /// <summary>
    /// Must run before a skill's first action. Otherwise ProcSkill would subtract damage left over
    /// from the previous skill on the last action.
    /// </summary>
    protected void ZeroServerAction()
    {
        int i = 0;
        for (i = 0; i < 10; i++)
        {
            m_iDmgLefts[i] = 0;
        }
    }

    //pNowDmgInfoДТ ААРКАд ГбАм ЙоАэ СЄКИИИ ДйИІ ЛѓСЁ
    public bool UpdateAniEvent()
    {
        // Fires every event whose normalized time lies in (previous percent, current percent].
        // Example: an event at 0.5 fires once when the frame moves from 0.4 to 0.55 of the length.
        // Returns false when the selected draw is missing or not playing.
        if (m_pUnitDraw[m_iSelDraw] == null ||
            m_pUnitDraw[m_iSelDraw].IsPlayAnimation() == false)
        {
            return false;
        }

        AniEventInfo aniEventInfo = m_pUnitDraw[m_iSelDraw].GetAniEvent();
        if (aniEventInfo == null)
        {
            return true;
        }

        float fBeforeFrame = m_pUnitDraw[m_iSelDraw].GetBeforeFrame();
        float fFrame = m_pUnitDraw[m_iSelDraw].GetAnimFrame();
        float fLength = m_pUnitDraw[m_iSelDraw].GetAnimLength();

        float fBeforePercent = fBeforeFrame / fLength;
        float fPercent = fFrame / fLength;

        EventParam pParam = null;

        EffectManager pEffectMgr = EffectManager.Instance();

        int i = 0;
        int iActionCount = 0;

        m_pNowEventParam.Clear();
        // Events are visited in list order. iActionCount counts action events up to and including
        // the current one, so ProcSkill receives a 1-based action index plus the total.
        for (i = 0; i < aniEventInfo.GetEventCount(); i++)
        {
            pParam = aniEventInfo.GetEventAni(i);
            if (pParam == null)
                break;

            if (pParam.m_eEventType == eAniEventType.eEvent_Action)
            {
                iActionCount++;
            }

            //ЧіРч УГИЎЕЧОюОп ЧЯДТ РЬКЅЦЎ
            if (pParam.m_fTime > fBeforePercent && pParam.m_fTime <= fPercent)
            {
                switch (pParam.m_eEventType)
                {
                    case eAniEventType.eEvent_Action:
                        {
                            if (m_pGScene != null)
                            {
                                // Damage is calculated lazily at the first action event, unless
                                // PlaySkill already did it.
                                if (m_bCalcDmg == false)
                                {
                                    m_pGScene.CalcSkillDmg(m_iNetID, m_NowDmgInfo);
                                    m_bCalcDmg = true;
                                }
                                ProcSkill(m_NowDmgInfo, pParam.m_StrParam, pParam.m_StrParam2, iActionCount, aniEventInfo.GetActionCount());
                            }
                        }
                        break;

                    case eAniEventType.eEvent_Camera:
                        {
                            if (m_pGScene != null)
                            {
                                // Parse failures leave the values at 0. Strength is scaled by
                                // 0.02, so a strength of 5 shakes at 0.1.
                                float fBlendTime, fStrength;
                                float.TryParse(pParam.m_StrParam, out fBlendTime);
                                float.TryParse(pParam.m_StrParam2, out fStrength);

                                // НКХГРЯЖЇ ШЙЕцЗТ СѕАЁ<СЄКИ ЙЬИЎ ЙоБт>
                                if (m_UnitState == 4)
                                {
                                    if(m_pUnitInfo != null)
                                    {
                                        if (m_pUnitInfo.m_bSkillHit == true || m_bIsSummonerSkill == true)
                                        {
                                            m_pGScene.PlayCameraShake(fBlendTime, (0.02f * fStrength));
                                        }
                                        else if((m_pUnitInfo.m_bBoss == true && DataManager.Instance().IsRaidType(m_pGScene.GetNowStageType()) == true) || m_pGScene.GetNowStageType() == EPlaySlotType.EPlaySlotType_ConquestRaid)
                                        {
                                            m_pGScene.PlayCameraShake(fBlendTime, (0.02f * fStrength));
                                        }

                                    }
                                }
                                else
                                {
                                    m_pGScene.PlayCameraShake(fBlendTime, (0.02f * fStrength));
                                }
                            }
                        }
                        break;

                    case eAniEventType.eEvent_Stiff:
                        {
                            // НКХГРЯЖЇ ШЙЕцЗТ СѕАЁ<СЄКИ ЙЬИЎ ЙоБт>
                            if (m_UnitState == 4)
                            {
                                if(m_pUnitInfo != null)
                                {
                                    if (true == m_pUnitInfo.m_bSkillHit)
                                    {
                                        float time;
                                        // Stiff duration defaults to 0.1 when the parameter is
                                        // empty, unparsable or not positive, and it applies only
                                        // to skill hits.
                                        if (string.IsNullOrEmpty(pParam.m_StrParam) || (float.TryParse(pParam.m_StrParam, out time) == false))
                                        {
                                            time = 0.1f;
                                        }
                                        else if (time <= 0.0f)
                                        {
                                            time = 0.1f;
                                        }

                                        m_pUnitDraw[m_iSelDraw].PlayStiff(time);
                                    }
                                }
                            }

                        }

                        break;

                    case eAniEventType.eEvent_Skill:
                        {
                            int iSkillID = 0;
                            if (string.IsNullOrEmpty(pParam.m_StrParam) == false && int.TryParse(pParam.m_StrParam, out iSkillID) == true)
                            {
                                ProcAnimSkill(iSkillID);
                            }
                        }

                        break;

                    case eAniEventType.eEvent_FixedRotation:
                        {
                            // Second parameter "1" restores the rotation saved before the first
                            // fixed rotation. Otherwise the first parameter is an absolute angle,
                            // mirrored when m_bSummonSkillRightDirection is set (30 becomes 330).
                            if (string.IsNullOrEmpty(pParam.m_StrParam2) == false)
                            {
                                if (pParam.m_StrParam2 == "1")
                                {
                                    SetRotation(m_iBeginEventRot);
                                }
                                else
                                {
                                    int iRot = 0;
                                    if (Int32.TryParse(pParam.m_StrParam, out iRot) == true)
                                    {
                                        if (m_bSummonSkillRightDirection == true)
                                            iRot = (360 - iRot);

                                        //УГРН ШИРќРЯЖЇ УМХЉ
                                        if (m_UnitTurnInfo.m_bTurn == false)
                                        {
                                            //УЙЙјТА ШИРќРЯ ЖЋ ШИРќРЬРќРЧ БтСиПЁ ЦЏСЄШИРќРЛ Дѕ ЧЯБт РЇЧиМ­ ШИРќРЬРќ ЙцЧт ЙейЗЮАЁБт
                                            m_iBeginEventRot = (int)(m_pUnitDraw[m_iSelDraw].GetRotation());
                                        }
                                        else
                                        {
                                            //ШИРќ СпРЯЖЇ Boss ШЙЕцЗТ НКХГ ЧЧАнНУ  ЙЎСІ
                                            m_UnitTurnInfo.m_bTurn = false;
                                            m_iBeginEventRot = (int)(m_UnitTurnInfo.fOriginRot + m_UnitTurnInfo.fTargetRot);

                                        }

                                        SetRotation(iRot);
                                    }

                                }
                            }
                        }
                        break;

                    case eAniEventType.eEVent_HideEnemy:
                        {
                            // Hiding other summoner units is skipped in raid and ConquestRaid
                            // stages. Parameter "0" disables them, and any other value enables
                            // them.
                            if (!string.IsNullOrEmpty(pParam.m_StrParam)
                                && DataManager.Instance().IsRaidType(m_pGScene.GetNowStageType()) == false
                                && m_pGScene.GetNowStageType() != EPlaySlotType.EPlaySlotType_ConquestRaid)
                            {
                                if (pParam.m_StrParam == "0")
                                {
                                    m_pGScene.EnableSummonerUnits(false, m_iNetID);
                                }
                                else
                                {
                                    m_pGScene.EnableSummonerUnits(true, m_iNetID);
                                }
                            }
                        }
                        break;

                    case eAniEventType.eEvent_ChangeShader:
                        {
                            if (m_pUnitDraw[m_iSelDraw] != null)
                            {
                                float fTime = 0;
                                // A missing or bad duration parses to 0.
                                float.TryParse(pParam.m_StrParam3, out fTime);

                                m_pUnitDraw[m_iSelDraw].SetChangeShader(pParam.m_StrParam, fTime, pParam.m_StrParam2);
                            }
                        }
                        break;

                    case eAniEventType.eEvent_Trail:
                        {
                            TrailElement pTrailElement = pEffectMgr.GetTrail(pParam.m_StrParam2);

                            // Trail slot 1 when the parameter is "1", slot 0 otherwise, using the
                            // trail named by the second parameter.
                            if (pParam.m_StrParam != null && pParam.m_StrParam == "1")
                            {                            
                                m_pUnitDraw[m_iSelDraw].PlayTrail(1, pTrailElement);
                            }
                            else
                            {
                                m_pUnitDraw[m_iSelDraw].PlayTrail(0, pTrailElement);
                            }
                        }
                        break;

                    case eAniEventType.eEvent_Effect:
                        //ЛшСІРЯЖЇ
                        if (string.Compare(pParam.m_StrParam, "NULL", true) == 0)
                        {
                            if (m_pLoopEffects[m_iSelDraw].Count > 0)
                            {
                                ClearLoopEffectElement(pParam.m_StrParam4);
                            }
                        }
                        else
                        {
                            LoopEffectInfo pLoopEffectInfo = null;

                            EffectElement pElement;

                            bool bInsertDictionary = false;

                            // A non-"NULL" fourth parameter is a key: an effect already stored
                            // under it is not spawned again, and a new one is recorded. Effects
                            // without a key are not tracked afterwards.
                            if (pParam.m_StrParam4 != null && string.Compare(pParam.m_StrParam4, "NULL", true) != 0)
                            {
                                //ДѕОюГѕРЛЖЇ
                                if (m_pLoopEffects[m_iSelDraw].TryGetValue(pParam.m_StrParam4, out pLoopEffectInfo) == true)
                                {
                                    break;
                                }
                                else
                                {
                                    bInsertDictionary = true;
                                }
                            }

                            float fScale = 1.0f;

                            fScale = m_fUnitScale;

                            // The model may map the event name to its own effect name; if it does
                            // not, the raw name is used.
                            string strLinkName = m_pUnitDraw[m_iSelDraw].GetModelEffect(pParam.m_StrParam);

                            if (string.IsNullOrEmpty(strLinkName))
                            {
                                strLinkName = pParam.m_StrParam;
                            }

                            Transform pBoneT = m_pUnitDraw[m_iSelDraw].FindTransform(pParam.m_StrParam2);

                            pElement = pEffectMgr.PlayEffect(strLinkName, Vector3.zero, 0.0f, fScale);

                            if (pElement != null)
                            {
                                // Third parameter "1" attaches the effect to the bone, or to the
                                // model when the bone is missing. Otherwise the effect is placed
                                // once at the bone or draw position with the unit's rotation.
                                if (pParam.m_StrParam3 == "1")
                                {
                                    if (pBoneT != null)
                                    {
                                        EffectManager.Instance().SetEffectAttachTrans(pElement, pBoneT);
                                    }
                                    else
                                    {
                                        GameModelDraw draw = GetDraw();
                                        if (draw != null)
                                        {
                                            EffectManager.Instance().SetEffectAttachTrans(pElement, GetDraw().GetOwnwerModel().transform);
                                        }
                                    }
                                }
                                else
                                {
                                    Vector3 vPos;
                                    if (pBoneT != null)
                                    {
                                        vPos = pBoneT.position;
                                    }
                                    else
                                    {
                                        vPos = GetDraw().GetPosition();
                                    }

                                    EffectManager.Instance().SetEffectInfo(pElement, vPos, m_fRot);

                                }


                                if (bInsertDictionary == true)
                                {
                                    pLoopEffectInfo = new LoopEffectInfo();
                                    eAniType type = m_pUnitDraw[m_iSelDraw].GetAnimType();
                                    // Effects spawned during a ready or skill animation
                                    // (Skill1Ready..Skill1_3) are flagged so that
                                    // ClearReadyCastingEffects can remove them on stop or cancel.
                                    if (type >= eAniType.eAni_Skill1Ready && type <= eAniType.eAni_Skill1_3)
                                    {
                                        pLoopEffectInfo.bReadyCastingEffect = true;
                                    }        
                                    else
                                    {
                                        pLoopEffectInfo.bReadyCastingEffect = false;
                                    }

                                    pLoopEffectInfo.strKey = pParam.m_StrParam4;
                                    pLoopEffectInfo.pElement = pElement;
                                    m_pLoopEffects[m_iSelDraw].Add(pParam.m_StrParam4, pLoopEffectInfo);

                                    if (pParam.m_StrParam3 == "1")
                                    {
                                        pLoopEffectInfo.bLinkBone = true;
                                    }
                                }
                            }

                        }

                        break;

                    case eAniEventType.eEvent_Sound:
                        // Sounds play outside the game scene, or in it only while the unit is
                        // active.
                        if (SceneManager.Instance().IsNowScene(SceneType.EScene_Game) == false ||
                            GetActive() == true)
                        {
                            SoundManager pSM = SoundManager.Instance();

                            // A third parameter that is neither empty nor "NULL" acts as a filter
                            // and must equal m_SountPlayType.
                            if (!string.IsNullOrEmpty(pParam.m_StrParam3))
                            {
                                if(pParam.m_StrParam3 != "NULL")
                                {
                                    if(pParam.m_StrParam3 != m_SountPlayType)
                                    {
                                        break;
                                    }
                                }
                            }

                            //Бт ХИРдПЁ ЛчПюЕх СпСіНУХАДТ КЮКаРЬ РжОюМ­ ЙЬИЎ ММЦУЧиЕаДй
                            if (string.IsNullOrEmpty(pParam.m_StrParam2) == false && pParam.m_StrParam2 == "1")
                            {
                                pSM.StopEffect(pParam.m_StrParam);
                            }
                            else if (m_bCantPlayCV && m_pUnitDraw[m_iSelDraw].GetAnimType() == eAniType.eAni_Victory)
                            {
                                SoundData pSoundData = pSM.GetSound(pParam.m_StrParam);
                                if (pSoundData != null && pSoundData.eType != eSoundType.CV)
                                {
                                    pSM.PlayEffect(pParam.m_StrParam, false);
                                }
                            }
                            else
                            {
                                // No victory sound plays while the UI named CombineArenaReadyUI
                                // exists.
                                if( m_pUnitDraw[m_iSelDraw].GetAnimType() == eAniType.eAni_Victory && UIManager.Instance().GetUI("CombineArenaReadyUI") != null)
                                {
                                    break;
                                }

                                SoundData pSoundData = pSM.GetSound(pParam.m_StrParam);
                                // Remembering CV sounds lets SetActive(false) and Release stop a
                                // voice line that is still playing.
                                if (pSoundData != null && pSoundData.eType == eSoundType.CV)
                                {
                                    m_PrevPlayEffect = pParam.m_StrParam;
                                }
                                pSM.PlayEffect(pParam.m_StrParam, false);
                            }
                            
                        }
                        break;

                    case eAniEventType.eEvent_BgmMute:
                        bool bMute = false;
                        // Only the exact string "1" mutes; anything else, including empty,
                        // unmutes.
                        if (string.IsNullOrEmpty(pParam.m_StrParam) == false && pParam.m_StrParam == "1")
                        {
                            bMute = true;
                        }

                        SoundManager.Instance().SetBgmMute(bMute);
                        break;

                    case eAniEventType.eEvent_SummonSkillBack:
                        {
                            // Summon-skill camera events are skipped in raid and ConquestRaid
                            // stages.
                            if (!string.IsNullOrEmpty(pParam.m_StrParam)
                                && DataManager.Instance().IsRaidType(m_pGScene.GetNowStageType()) == false
                                && m_pGScene.GetNowStageType() != EPlaySlotType.EPlaySlotType_ConquestRaid)
                            {
                                m_pGScene.AddSummonSkillCamera(pParam.m_StrParam, this, m_bSummonSkillRightDirection);
                            }
                        }
                        break;

                    case eAniEventType.eEvent_ShowWeapon:
                        bool bShow = false;
                        if (pParam.m_StrParam == "1")
                        {
                            bShow = true;
                        }

                        int iWeaponID = 0;

                        // An unparsable weapon ID falls back to 0.
                        if (Int32.TryParse(pParam.m_StrParam2, out iWeaponID) == false)
                        {
                            iWeaponID = 0;
                        }


                        if (m_pUnitDraw[m_iSelDraw] != null)
                            m_pUnitDraw[m_iSelDraw].SetWeaponActive(bShow, iWeaponID);
                            

                        break;

                    case eAniEventType.eEvent_Bunshin:
                        float fRatio;
                        float fStartDistance;
                        float fBunshinStartTimeOffset = 0.5f;
                        float fBunshinEndTimeOffset = 0.0f;
                        // Nothing spawns unless the ratio parses. Start distance defaults to 0,
                        // start offset to 0.5 and end offset to 0.
                        if (float.TryParse(pParam.m_StrParam, out fRatio) == true)
                        {
                            if (float.TryParse(pParam.m_StrParam2, out fStartDistance) == false)
                            {
                                fStartDistance = 0f;
                            }

                            if (float.TryParse(pParam.m_StrParam3, out fBunshinStartTimeOffset) == false)
                            {
                                fBunshinStartTimeOffset = 0.5f;
                            }

                            if (float.TryParse(pParam.m_StrParam4, out fBunshinEndTimeOffset) == false)
                            {
                                fBunshinEndTimeOffset = 0f;
                            }

                            m_pUnitDraw[m_iSelDraw].AddBunshin(fRatio, fStartDistance, fBunshinStartTimeOffset, fBunshinEndTimeOffset);
                        }

                        break;

                    //ЧЅСи
                    default:
                        break;
                }
            }

        }

        return true;
    }

    /// <summary>
    /// Computes the end-of-game gathering spot for this unit among its team's units that are not in
    /// state 5. Up to 5 units form one row spaced 1.6 apart and centred on the camera target X.
    /// Example: 3 units, this one second: fX = 3.2, so x = camX - 1.6 + 1.6 = camX.
    /// </summary>
    public void SetFinishMoving()
    {
        GameTeamInfo pTeam = m_pUnitInfo.m_pTeam;

        int Count = 0;
        int Pos = 0;
        int iMaxCount = 5;
        float fX = 0.0f;
        float fZ = 1.7f;

        Vector3 vPos = new Vector3();

        // Pos is this unit's index among the living units in team order; it stays 0 if the unit is
        // not found.
        for (int i = 0; i < pTeam.m_UnitInfos.Count; ++i)
        {
            if (pTeam.m_UnitInfos[i].m_iUnitState != 5)
            {
                if (pTeam.m_UnitInfos[i] == m_pUnitInfo)
                {
                    Pos = Count;
                }

                Count++;
            }
        }

        if (Count <= iMaxCount)
        {
            fZ = 1.6f;
            fX = (float)(Count - 1) * fZ;
            vPos.x = m_pGScene.GetCameraMoveTargetX();
            vPos.z = 0;
            vPos.y = 0;
            vPos.x -= fX / 2;
            vPos.x += (fZ * Pos);
        }
        else
        {
            // More than 5 units form rows of Count / 2 spaced 2.4 apart, with rows 1.6 apart in z
            // and even and odd rows shifted by ±0.6. Example: 7 units give rows of 3 and 3 rows, z
            // start 0.7 - 1.5 × 1.6 = -1.7; Pos 4 lands at x = camX - 0.6, z = -0.1.
            fZ = 2.4f;
            iMaxCount = Count / 2;
            int iLine = Count / iMaxCount;
            if (Count % iMaxCount > 0) iLine += 1;
            vPos.x = m_pGScene.GetCameraMoveTargetX();
            vPos.z = 0;
            vPos.y = 0;
            vPos.z += 0.7f;
            vPos.z -= (iLine / 2f) * (fZ * 2.0f / 3.0f);
            bool Flag = false;
            for (int iLineCount = 0; iLineCount < iLine; ++iLineCount)
            {

                fX = (float)(iMaxCount - 1) * fZ;

                for (int iX = 0; iX < iMaxCount; ++iX)
                {
                    if ((iLineCount * iMaxCount) + iX == Pos)
                    {
                        vPos.x -= fX / 2;
                        if (iLineCount % 2 == 0)
                        {
                            vPos.x += (fZ * iX) + (fZ / 4);
                        }
                        else
                        {
                            vPos.x += (fZ * iX) - (fZ / 4);
                        }

                        vPos.z += (iLineCount) * (fZ * 2.0f / 3.0f);
                        Flag = true;
                        break;
                    }
                }

                if (Flag == true) break;
            }
        }

        m_vecFinishMovingPostion = vPos;

    }

    /// <summary>
    /// m_vPos is stored even when the selected draw is missing, so later draw switches and revives
    /// can use it.
    /// </summary>
    public void SetPosition(float fX, float fY, float fZ)
    {
        m_vPos.Set(fX, fY, fZ);
        if (m_pUnitDraw[m_iSelDraw] == null)
            return;

        m_pUnitDraw[m_iSelDraw].SetPosition(fX, fY, fZ);
    }

    /// <summary>
    /// Wraps angles: 370 becomes 10 and -30 becomes 330. Values 0..360, including 360, are kept as
    /// given.
    /// </summary>
    public void SetRotation(int iRot)
    {
        if (iRot > 360)
        {
            iRot = Mathf.Abs(iRot) % 360;
        }
        else if (iRot < 0)
        {
            iRot = 360 - Mathf.Abs(iRot) % 360;
        }

        m_fRot = iRot;

        if (m_pUnitDraw[m_iSelDraw] == null)
            return;

        m_pUnitDraw[m_iSelDraw].SetRotation(iRot);
    }

    /// <summary>
    /// Starts a timed turn along the shorter direction. Enemies in raid and ConquestRaid stages
    /// never turn. Example: from 350 to 10, left is -340 and right is 20, so the delta is 20,
    /// taking 20 / 15 × 0.05 ≈ 0.067 s. A 90° turn takes 90 / 30 × 0.05 = 0.15 s.
    /// </summary>
    public void SetTargetRotation(int iRot)
    {
        //ЗЙРЬЕх ИЪРЯЖЇ РћРК(АјАнХИАс) ШИРќРИЗЮ ЙіЖѓРШДй.
        if (DataManager.Instance().IsRaidType(m_pGScene.GetNowStageType()) == true && GetEnemy()==true)
        {
            return;
        }

        //ХѕНК ИЪРЯЖЇ РћРК(АјАнХИАс) ШИРќРИЗЮ ЙіЖѓРШДй
        if (m_pGScene.GetNowStageType() == EPlaySlotType.EPlaySlotType_ConquestRaid && GetEnemy() == true)
        {
            return;
        }

        // Advancing any running turn first makes m_fRot the current angle before the new delta is
        // measured from it.
        UpdateTurn();

        if (iRot > 360)
        {
            iRot = Mathf.Abs(iRot) % 360;
        }
        else if (iRot < 0)
        {
            iRot = 360 - Mathf.Abs(iRot) % 360;
        }

        // No turn is started when already facing the target and no other turn is running.
        if (m_UnitTurnInfo.m_bTurn == false && (int)m_fRot == iRot)
            return;

        float fLeftTargetRot = 0;
        float fRightTargetRot = 0;

        m_UnitTurnInfo.m_bTurn = true;
        m_UnitTurnInfo.fOriginRot = m_fRot;

        if (iRot < m_fRot)
        {
            fLeftTargetRot = (iRot) - m_fRot;
            fRightTargetRot = (iRot + 360) - m_fRot;
        }
        else
        {
            fRightTargetRot = (iRot) - m_fRot;
            fLeftTargetRot = (iRot - (m_fRot + 360));
        }

        if (Mathf.Abs(fRightTargetRot) > Mathf.Abs(fLeftTargetRot))
        {
            m_UnitTurnInfo.fTargetRot = fLeftTargetRot;
        }
        else
        {
            m_UnitTurnInfo.fTargetRot = fRightTargetRot;
        }

        // Turns are timed on realtimeSinceStartup, so they ignore Time.timeScale.
        m_UnitTurnInfo.fBeginTime = Time.realtimeSinceStartup;
        if (Mathf.Abs(m_UnitTurnInfo.fTargetRot) >= 45.0f)
        {
            m_UnitTurnInfo.fTime = (Mathf.Abs(m_UnitTurnInfo.fTargetRot) / 30.0f) * 0.05f;
        }
        else
        {
            m_UnitTurnInfo.fTime = (Mathf.Abs(m_UnitTurnInfo.fTargetRot) / 15.0f) * 0.05f;
        }
    }

    public Vector3 GetPosition()
    {
        return m_vPos;
    }

    /// <summary>
    /// Returns 0 when the selected draw is missing, even though m_fRot holds a value.
    /// </summary>
    public float GetRotation()
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return 0;

        return m_fRot;
    }

    public GameModelDraw GetDraw()
    {
        return m_pUnitDraw[m_iSelDraw];
    }

    //-----------------------------------------------------
    //      ЙіЧС         
    //-----------------------------------------------------
    public void RefreshBuffUI()
    {
        // Fills the HP view's buff slots in list order with icons named "skill/icons_" plus the
        // icon ID padded to 4 digits (12 gives icons_0012), then hides the unused slots. Buffs
        // with no skill, icon ID 0 or no loaded texture are skipped.
        int iBuffCnt = 0;
        int i = 0;
        int iMaxBuffCnt = 0;

        if (m_pHPView == null || m_pHPView.pBuffTexs == null)
        {
            return;
        }

        iMaxBuffCnt = m_pHPView.pBuffTexs.Length;

        for (i = 0; i < m_Bufflist.Count; i++)
        {
            if (m_Bufflist[i].pSkill == null)
                continue;

            if (m_Bufflist[i].pSkill.iIconID == 0)
                continue;

            if (m_pHPView.pBuffTexs[iBuffCnt] == null)
                continue;

            UITextureInfo pTex = UIManager.Instance().GetUITex("skill/icons_" + string.Format("{0:0000}", m_Bufflist[i].pSkill.iIconID));
            if (pTex == null)
                continue;

            m_pHPView.pBuffTexs[iBuffCnt].SetCustomTexture(pTex);
            m_pHPView.pBuffTexs[iBuffCnt].gameObject.SetActive(true);

            iBuffCnt++;

            if (iBuffCnt >= iMaxBuffCnt)
                break;
        }

        for (i = iBuffCnt; i < iMaxBuffCnt; i++)
        {
            if (m_pHPView.pBuffTexs[i] == null)
                continue;

            m_pHPView.pBuffTexs[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a buff type to an index into the client config's buff effect table and plays that
    /// effect at height 2 over the draw position. Unlisted types play nothing.
    /// </summary>
    public void PlayBuffEffect(GameUnitInfo.BuffType eBuffType)
    {
        int iBuffCnt = -1;
        switch (eBuffType)
        {
            case GameUnitInfo.BuffType.DMGIMU_BUFF:
                {
                    iBuffCnt = ClientConfig.DMGIMU_BUFF;
                }break;

            case GameUnitInfo.BuffType.PDMGIMU_BUFF:
                {
                    iBuffCnt = ClientConfig.PDMGIMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.MDMGIMU_BUFF:
                {
                    iBuffCnt = ClientConfig.MDMGIMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.BLEEDINGIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.BLEEDINGIMMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.BURNIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.BURNIMMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.POISONIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.POISONIMMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.BARRIERPHYSICAL_BUFF:
                {
                    iBuffCnt = ClientConfig.BARRIERPHYSICAL_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.BARRIERMAGICAL_BUFF:
                {
                    iBuffCnt = ClientConfig.BARRIERMAGICAL_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.BARRIERALL_BUFF:
                {
                    iBuffCnt = ClientConfig.BARRIERALL_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.BLOOD_BUFF:
                {
                    iBuffCnt = ClientConfig.BLOOD_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.MESIMU_BUFF:
                {
                    iBuffCnt = ClientConfig.MESIMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.STURNIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.STURNIMMU_BUFF;
                }
                break;
            case GameUnitInfo.BuffType.SHOCKIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.SHOCKIMMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.FREEZEIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.FREEZEIMMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.STONEIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.STONEIMMU_BUFF;
                }
                break;

            case GameUnitInfo.BuffType.SILENTIMMU_BUFF:
                {
                    iBuffCnt = ClientConfig.SILENTIMMU_BUFF;
                }break;

        }

        if (iBuffCnt >= 0)
        {
            EffectManager.Instance().PlayEffect(DataManager.Instance().m_pClientCofing.m_BuffEffectID[iBuffCnt], new Vector3(GetDraw().GetPosition().x, 2.0f, GetDraw().GetPosition().z), 0.0f, 1.0f);
        }
    }

    /// <summary>
    /// Types 0, 1 and 2 pick all, physical or magic reflection; other types, or an empty name, play
    /// nothing.
    /// </summary>
    public void PlayRefrectionBuffEffect(int iType)
    {
        string sBuffEffectName = String.Empty;

        switch(iType)
        {
            case 0:
                sBuffEffectName = DataManager.Instance().m_pClientCofing.m_BuffEffectID[ClientConfig.ALL_REFLECTION];
                break;
            case 1:
                sBuffEffectName = DataManager.Instance().m_pClientCofing.m_BuffEffectID[ClientConfig.PHYSIC_REFLECTION];
                break;
            case 2:
                sBuffEffectName = DataManager.Instance().m_pClientCofing.m_BuffEffectID[ClientConfig.MAGIC_REFLECTION];
                break;
        }

        if (String.IsNullOrEmpty(sBuffEffectName))
            return;

        EffectManager.Instance().PlayEffect(sBuffEffectName, new Vector3(m_vPos.x, 2f, m_vPos.z), 0.0f, 1.0f);
    }

    /// <summary>
    /// Adds a buff and its visuals. Nothing is added when the HP is not positive or the skill is
    /// null. The buff's effect is spawned only for the first buff that uses that effect name, so
    /// shared effects are counted by name across m_Bufflist.
    /// </summary>
    public void AddBuff(SkillData pSkill, int iSkillLevel)
    {        
        if (m_pUnitInfo.GetHP() <= 0)
        {
            return;
        }

        if (pSkill == null)
        {
            return;
        }

        BuffInfo pInfo = new BuffInfo();
        pInfo.pSkill = pSkill;
        pInfo.m_strBuffEffect = pSkill.pBuffEffectName;

        m_Bufflist.Add(pInfo);

        RefreshBuffUI();

        int i = 0;
        // Abnormal type 39 grays both draws. The selected draw is paused, and the other draw is
        // set to the same animation at the same percent.
        if (pSkill.byAbnormalType == 39)
        {
            float fAni = 0f;
            eAniType nowAni = eAniType.eAni_AttackIdle;
            if (m_pUnitDraw[m_iSelDraw] != null)
            {
                fAni = m_pUnitDraw[m_iSelDraw].GetAniFramePercent();
                nowAni = m_pUnitDraw[m_iSelDraw].GetAnimType();
            }

            for (i = 0; i < DRAWTYPEMAX; i++)
            {
                if (m_pUnitDraw[i] == null)
                    continue;

                m_pUnitDraw[i].ChangeGrayScaleShader();

                if (i == m_iSelDraw)
                {
                    m_pUnitDraw[i].PauseAnim();
                }
                else
                {
                    m_pUnitDraw[i].PlayAnimAction(nowAni, false, false, 0.2f);
                    m_pUnitDraw[i].SetAnimByPercent(fAni);
                }
            }
        }
        else if (pSkill.byAbnormalType == 38)
        {
            for (i = 0; i < DRAWTYPEMAX; i++)
            {
                if (m_pUnitDraw[i] == null)
                    continue;

                m_pUnitDraw[i].PauseAnim();
            }
        }

        PlaySkillHitEffect(pSkill);

        if (string.IsNullOrEmpty(pSkill.pBuffEffectName) == true)
        {
            return;
        }

        int iCount = 0;
        for (i = 0; i < m_Bufflist.Count; i++)
        {
            if (pSkill.pBuffEffectName == m_Bufflist[i].m_strBuffEffect)
            {
                iCount++;
            }
        }

        // A second buff with the same effect name reuses the effect already spawned.
        if (iCount > 1)
            return;

        int iSideCnt = 0;
        for (iSideCnt = 0; iSideCnt < DRAWTYPEMAX; iSideCnt++)
        {
            EffectElement pElement = null;
            Transform trans = null;

            if (m_BuffEffectDic[iSideCnt].TryGetValue(pInfo.m_strBuffEffect, out pElement) == false)
            {
                trans = null;
                if (m_pUnitDraw[iSideCnt] != null)
                {
                    // The effect goes on the bone named by the skill's effect position, or on the
                    // unit position when the bone is missing. The bone or model transform becomes
                    // the reference Update follows.
                    trans = m_pUnitDraw[iSideCnt].FindAttachBone( (BoneType)pSkill.byBuffEffectPosition );
                }

                if (trans != null)
                {
                    pElement = EffectManager.Instance().PlayEffect(pSkill.pBuffEffectName, trans.position, 0f, m_fUnitScale);
                }
                else
                {
                    pElement = EffectManager.Instance().PlayEffect(pSkill.pBuffEffectName, m_vPos, 0f, m_fUnitScale);
                }

                // If the effect cannot be played, the method returns, and the remaining draw gets
                // no entry either.
                if (pElement == null)
                    return;

                if (m_pUnitDraw[iSideCnt] != null
                    && m_pUnitDraw[iSideCnt].GetOwnwerModel() != null)
                {
                    if (trans != null)
                    {
                        pElement.m_pRefTransForm = trans;
                    }
                    else
                    {
                        pElement.m_pRefTransForm = m_pUnitDraw[iSideCnt].GetOwnwerModel().transform;
                    }
                }

                m_BuffEffectDic[iSideCnt].Add(pInfo.m_strBuffEffect, pElement);
            }
        }
    }

    /// <summary>
    /// Plays a one-shot hit effect at the bone named by the skill, or at the unit position, offset
    /// by 1000 along z while on the summon-skill screen.
    /// </summary>
    public void PlaySkillHitEffect(SkillData pSkill)
    {
        if (pSkill == null)
        {
            return;
        }

        EffectElement pEffectEl = null;
        Transform pAttachTrans = null;

        if (string.IsNullOrEmpty(pSkill.pHitEffectName) == true)
        {
            return;
        }

        if (m_pUnitDraw[m_iSelDraw] != null)
        {
            pAttachTrans = m_pUnitDraw[m_iSelDraw].FindAttachBone((BoneType)pSkill.byHitEffectPosition);
        }

        if (pAttachTrans != null)
        {
            pEffectEl = EffectManager.Instance().PlayEffect(pSkill.pHitEffectName, pAttachTrans.position, 0f, 1.0f);
        }
        else
        {
            //SummonerSkillUnit
            if (m_bSummonSkillScreen)
            {
                pEffectEl = EffectManager.Instance().PlayEffect(pSkill.pHitEffectName, new Vector3(m_vPos.x, m_vPos.y, m_vPos.z + 1000f), 0f, 1.0f);
            }
            else
            {
                pEffectEl = EffectManager.Instance().PlayEffect(pSkill.pHitEffectName, m_vPos, 0f, 1.0f);
            }
        }
    }

    /// <summary>
    /// Removes the first buff with this skill ID. Shaders are restored only when no other buff with
    /// the same ID and abnormal type 39 or 38 remains. The shared effect is destroyed only when no
    /// remaining buff uses its name.
    /// </summary>
    public void RemoveBuff(int iSkillID)
    {
        bool isNowNotAnimBuff = false;
        string pRemoveEffectBufStr = string.Empty;
        int i = 0;
        for (i = 0; i < m_Bufflist.Count; i++)
        {
            if (m_Bufflist[i].pSkill.iID == iSkillID)
            {
                if (m_Bufflist[i].pSkill.byAbnormalType == 39)
                {
                    isNowNotAnimBuff = true;
                }
                else if (m_Bufflist[i].pSkill.byAbnormalType == 38)
                {
                    isNowNotAnimBuff = true;
                }

                //РЬ ХИРдРЧ ПЉКЮ
                pRemoveEffectBufStr = m_Bufflist[i].m_strBuffEffect;

                m_Bufflist.RemoveAt(i);
                break;
            }
        }

        if (isNowNotAnimBuff == true)
        {
            isNowNotAnimBuff = false;
            for (i = 0; i < m_Bufflist.Count; i++)
            {
                if (m_Bufflist[i].pSkill.iID == iSkillID)
                {
                    if (m_Bufflist[i].pSkill.byAbnormalType == 39 || m_Bufflist[i].pSkill.byAbnormalType == 38)
                    {
                        isNowNotAnimBuff = true;
                        break;
                    }
                }
            }

            if (isNowNotAnimBuff == false)
            {
                for (i = 0; i < DRAWTYPEMAX; i++)
                {
                    if (m_pUnitDraw[i] != null)
                    {
                        m_pUnitDraw[i].ChangeOriginShader();
                    }
                }
            }

        }

        RefreshBuffUI();

        if(String.IsNullOrEmpty(pRemoveEffectBufStr) == true)
        {
            return ;
        }

        //ЙіЧС ИЎЙЎ ХИРдРЧ ПЉКЮ, ЛшСІЧЯБт РќПЁ УЃОЦКИБт
        for (i = 0; i < m_Bufflist.Count; i++)
        {
            if(pRemoveEffectBufStr == m_Bufflist[i].m_strBuffEffect)
                return;
        }

        int iSideCnt = 0;
        for (iSideCnt = 0; iSideCnt < DRAWTYPEMAX; iSideCnt++)
        {
            EffectElement pElement = null;

            if (m_BuffEffectDic[iSideCnt].TryGetValue(pRemoveEffectBufStr, out pElement) == true)
            {
                EffectManager.Instance().DestroyEffect(pElement);
                m_BuffEffectDic[iSideCnt].Remove(pRemoveEffectBufStr);
            }
        }
    }

    /// <summary>
    /// Destroys every buff effect on both draws and empties the buff list. Shaders and paused
    /// animations are left as they are.
    /// </summary>
    public void RemoveAllBuff()
    {
        int iSideCnt = 0;
        for (iSideCnt = 0; iSideCnt < DRAWTYPEMAX; iSideCnt++)
        {
            EffectManager pEffectMgr = EffectManager.Instance();
            foreach (EffectElement ee in m_BuffEffectDic[iSideCnt].Values)
            {
                if (ee == null)
                    continue;

                pEffectMgr.DestroyEffect(ee);
            }
            m_BuffEffectDic[iSideCnt].Clear();
        }

        m_Bufflist.Clear();
    }

    /// <summary>
    /// Fires a projectile at a unit through the scene, starting from the given transform or 1 unit
    /// above the unit position. The result tells ProcSkill whether the projectile now handles the
    /// damage.
    /// </summary>
    public bool PlayProjectile(GameUnit pTarget, Transform pTrans, int iDmg, int iIndex, bool bFirstStrike, eMoveTargetType eMoveType, Vector3 vBezierPos, EffectElement pElement = null)

    {
        if (pTarget == null)
            return false;

        if (pTrans != null)
        {
            return m_pGScene.CreateProjectile(pTrans.position, pTarget, iDmg, m_NowDmgInfo, iIndex, bFirstStrike, eMoveType, vBezierPos, pElement);
        }
        else
        {
            return m_pGScene.CreateProjectile(new Vector3(m_vPos.x, m_vPos.y + 1.0f, m_vPos.z), pTarget, iDmg, m_NowDmgInfo, iIndex, bFirstStrike, eMoveType, vBezierPos, pElement);
        }
    }

    /// <summary>
    /// Same as PlayProjectile but aimed at a ground point, with no damage or slot index.
    /// </summary>
    public bool PlayProjectileToPos(Vector3 vTargetPos, Transform pTrans, eMoveTargetType eMoveType, Vector3 vBezierPos, EffectElement pElement = null)
    {
        if (pTrans != null)
        {
            return m_pGScene.CreateProjectile(pTrans.position, vTargetPos, m_NowDmgInfo, eMoveType, vBezierPos, pElement);
        }
        else
        {
            return m_pGScene.CreateProjectile(new Vector3(m_vPos.x, m_vPos.y + 1.0f, m_vPos.z), vTargetPos, m_NowDmgInfo, eMoveType, vBezierPos, pElement);
        }
    }

    public Vector3 GetSkillEffectPos()
    {
        Vector3 vPos = new Vector3(0f,0f,0f);

        return vPos;
    }

    /// <summary>
    /// Restarts the walk animation only when it is not already playing, so the walk loop is not
    /// reset each call.
    /// </summary>
    public void PlayMove(float fRot)
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return;

        if (m_pUnitDraw[m_iSelDraw].IsPlayAnimation() == false ||
            (m_pUnitDraw[m_iSelDraw].IsPlayAnimation() == true && m_pUnitDraw[m_iSelDraw].GetAnimType() != eAniType.eAni_Walk))
        {
            m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_Walk, true, false, 0.2f);
        }
        
        SetTargetRotation((int)fRot);

        m_UnitState = 2;
    }

    /// <summary>
    /// Ignored for dead units. Each draw goes to AttackIdle unless it is already playing AttackIdle
    /// or Damage1, and ready-casting effects are cleared.
    /// </summary>
    public void PlayStop()
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return;

        if (m_UnitState == 5)
            return;

        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if (m_pUnitDraw[i] == null)
                continue;

            if (m_pUnitDraw[i].IsPlayAnimation() == false ||
                (m_pUnitDraw[i].GetAnimType() != eAniType.eAni_AttackIdle && m_pUnitDraw[i].GetAnimType() != eAniType.eAni_Damage1))
            {
                m_pUnitDraw[i].PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.3f);
            }
        }

        ClearReadyCastingEffects();

        m_UnitState = 1;
    }

    /// <summary>
    /// A negative iDmg plays Damage1 when HP is positive, the unit is not moving, and it is either
    /// not in a skill animation or on the event draw. A positive iDmg on a unit whose info state is
    /// 5 is dropped. The number popup and hit effect follow.
    /// </summary>
    public void PlayDmg(int iDmg, SkillData pSkill = null, byte byDmgType = 0, bool bHitEffectEnable = true)
    {
        if (m_pUnitInfo == null)
        {
            return;
        }

        if (iDmg > 0 && m_pUnitInfo.m_iUnitState == 5)
            return;

        if (m_pUnitInfo.GetHP() > 0 && iDmg < 0)
        {
            if (IsSkillAnim() == false || m_iSelDraw == SELEVENTDRAW)
            {
                if (IsMove() == false)
                {
                    m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_Damage1, false, false, 0.2f);
                }
            }
        }

        GameUI pGameUI = m_pGScene.GetGameUI();
        if (pGameUI != null)
        {
            pGameUI.AddDmgEffect(this, iDmg, byDmgType);
        }

        if (bHitEffectEnable == true)
        {
            if (pSkill != null)
            {
                PlaySkillHitEffect(pSkill);
            }
        }


    }

    public bool IsDead()
    {
        return m_bDead;
    }

    /// <summary>
    /// True once the post-animation wait has run out; the fade may still be in progress.
    /// </summary>
    public bool IsDeadUnitRemove()
    {
        if (m_bDead == false)
            return false;

        if (m_fDeadTime <= 0)
            return true;

        return false;
    }

    /// <summary>
    /// Death variant that skips the wait (m_fDeadTime is set below zero) and fades for 0.5 s with
    /// shader NPC0073. UpdateDead then removes the unit from the scene.
    /// </summary>
    public void FriendDead()
    {
        m_UnitState = 5;

        m_bDead = true;
        m_bFriendDead = true;
        m_fDeadTime = -0.1f;
        m_fDeadFadetime = 0.5f;

        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if (m_pUnitDraw[i] == null)
                continue;

            m_pUnitDraw[i].PlayAnimAction(eAniType.eAni_AttackIdle, false, false, 0.0f);
            m_pUnitDraw[i].DestroyShadow();
            m_pUnitDraw[i].RemoveChangeShader();
            m_pUnitDraw[i].SetAllChangeShader("NPC0073", 0.5f);

            //ФГИЏХЭРЧ CollideAreaИІ КАЕЕЗЮ ЙоОЦГѕАэ ЖуРкЁь
            CapsuleCollider pColider = null;
            // Colliders are disabled so the dead unit no longer takes hits or picks.
            if (m_pUnitDraw[i].GetOwnwerModel() != null)
                pColider = m_pUnitDraw[i].GetOwnwerModel().GetComponentInChildren<CapsuleCollider>();

            if (pColider != null)
                pColider.enabled = false;
        }

        EffectManager.Instance().PlayEffect("FRIEND_OUT", new Vector3(m_vPos.x, 0.01f, m_vPos.z), 0.0f, 1.0f);
    }

    /// <summary>
    /// Only for enemies in state 5 in stage, dungeon or daily-dungeon play. It collects up to 10
    /// reward items, skipping -1 indexes, and appends gold as item 2004 only when fewer than 9
    /// items were found, then spawns a treasure box.
    /// </summary>
    public void DeadReward()
    {
        if (m_UnitState != 5)
            return;

        if (m_pGScene.GetNowStageType() == EPlaySlotType.EPlaySlotType_Stage
            || DataManager.Instance().IsDungeonType(m_pGScene.GetNowStageType()) == true
            || DataManager.Instance().IsDailyDungeonType(m_pGScene.GetNowStageType()) == true)
        {
            if (m_bEnemy == true && m_pUnitInfo != null)
            {
                int[] iGetItemID = new int[10];
                int[] iGetItemCount = new int[10];

                int i = 0;
                int iGetItemIDCount = 0;

                for (i = 0; i < m_pUnitInfo.m_iRewardIndex.Length; i++)
                {
                    if (m_pUnitInfo.m_iRewardIndex[i] == -1)
                        continue;

                    int iTableIndex = m_pUnitInfo.m_iRewardIndex[i];

                    iGetItemID[iGetItemIDCount] = JCNetworkManager.Instance.m_iRewardItemID[iTableIndex];
                    iGetItemCount[iGetItemIDCount] = JCNetworkManager.Instance.m_iRewardItemCount[iTableIndex];
                    iGetItemIDCount++;

                    if (iGetItemIDCount >= 10)
                        break;
                }


                if (m_pUnitInfo.m_nRewardGold > 0 && iGetItemIDCount < 9) // ЙкНК УЪБтШ­ РЬЙЬСі М§РкАЁ 10РЬИщ, НЧСІ УпАЁЕШ ЦЎЗЁРњЙкНКДТ 9АГ 
                {
                    iGetItemID[iGetItemIDCount] = 2004;
                    iGetItemCount[iGetItemIDCount] = m_pUnitInfo.m_nRewardGold;
                    iGetItemIDCount++;
                }

                if (Eff_TreasureBox_Manager.Instance() != null)
                {
                    Eff_TreasureBox_Manager.Instance().MakeTreasureBox(m_vPos, iGetItemID, iGetItemCount, iGetItemIDCount);
                }

            }
        }
    }

    /// <summary>
    /// Returns false when already dead. Otherwise it plays Die on both draws, swaps to alpha-blend
    /// shaders, disables colliders, clears buffs and effects, detaches from the parent unit's
    /// children, hides the HP UI and starts both death timers.
    /// </summary>
    public bool PlayDead()
    {
        if (m_bDead == true)
            return false;

        m_iSelChangeShader=0;

        m_UnitState = 5;

        if (m_bSummonnerSkillCasting)
        {
                m_pGScene.DestroySkillAreaEffect(GetEnemy(), null);
                m_bSummonnerSkillCasting = false;
        }

        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if (m_pUnitDraw[i] == null)
                continue;

            m_pUnitDraw[i].PlayAnimAction(eAniType.eAni_Die, false, false, 0.0f);
            m_pUnitDraw[i].DestroyShadow();
            m_pUnitDraw[i].RemoveChangeShader();
            m_pUnitDraw[i].ChangeOriginShader();
            m_pUnitDraw[i].ChangeAlphaBlendShader();

            //ФГИЏХЭРЧ CollideAreaИІ КАЕЕЗЮ ЙоОЦГѕАэ ЖуРкЁь
            CapsuleCollider pColider = null;
            if (m_pUnitDraw[i].GetOwnwerModel() != null)
                pColider = m_pUnitDraw[i].GetOwnwerModel().GetComponentInChildren<CapsuleCollider>();

            if (pColider != null)
                pColider.enabled = false;
        }

        RemoveAllBuff();

        ClearLoopEffects();

        ClearReadyCastingEffects();

        if (m_pUnitInfo.m_pParentUnit != null)
        {
            m_pUnitInfo.m_pParentUnit.m_lstChildUnit.Remove(m_pUnitInfo);
            m_pUnitInfo.m_pParentUnit = null;
        }

        if (m_pHPView != null)
        {
            m_pHPView.pHPUI.SetActive(false);
        }

        m_bDead = true;
        m_fDeadTime = DEADREMOVETIME;
        m_fDeadFadetime = DEADFADEOUTTIME;

        return true;
    }

    /// <summary>
    /// Rebuilds the draws from unit info when they were released, restores shaders, and puts the
    /// model back at y 0 to undo the sinking from the fade.
    /// </summary>
    public void PlayRevive()
    {
        m_bDead = false;
        m_fDeadTime = 0;

        if (m_pUnitDraw[m_iSelDraw] == null)
        {
            CreateModelDrawData(m_pUnitInfo.m_iTID, m_fScale);
        }

        m_UnitState = 1;

        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if (m_pUnitDraw[i] != null)
            {
                m_pUnitDraw[i].ChangeOriginShader();
            }
        }

        SetActive(true);

        m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_AttackIdle, false, false, 0.2f);

        SetPosition(m_vPos.x, 0, m_vPos.z);

        if (m_pHPView != null)
        {
            m_pHPView.pHPUI.SetActive(true);
            RefreshBuffUI();
        }

        GameUI pGameUI = UIManager.Instance().GetUI("GameUI") as GameUI;
        if (pGameUI == null) return;

        pGameUI.SetSkillUIEnable(this);
    }

    /// <summary>
    /// Ready animations and the entries four places later count as casting and are interrupted with
    /// Damage1.
    /// </summary>
    public void PlayCancelCasting()
    {
        if (m_pUnitDraw[m_iSelDraw] != null)
        {
            eAniType aniType = m_pUnitDraw[m_iSelDraw].GetAnimType();
            if (aniType >= eAniType.eAni_Skill1Ready && aniType <= eAniType.eAni_Skill1Ready3 + 4)
            {
                m_pUnitDraw[m_iSelDraw].PlayAnimAction(eAniType.eAni_Damage1, true, false, 0.0f);
            }
        }

        ClearReadyCastingEffects();
    }

    /// <summary>
    /// True while an animation from Attack1 through Skill1 + 1 is playing.
    /// </summary>
    public bool IsSkillAnim()
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return false;

        if (m_pUnitDraw[m_iSelDraw].IsPlayAnimation() == true)
        {
            eAniType nowAni = m_pUnitDraw[m_iSelDraw].GetAnimType();
            if (nowAni >= eAniType.eAni_Attack1 && nowAni <= eAniType.eAni_Skill1 + 1) // ОжДЯИоРЬМЧРЬ Idle,Forward,BackwardИИ РжДТАцПьРЮСіПЁ ДыЧи УпЧЯАЁЧиСжБт ЧбДй. РЯДм ИиУшИІ 1_1ЗЮ ГжОюСжОњРН.
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the enemy flag from team 1 friendship. The final facing is 270 for enemies and 90 for
    /// friends.
    /// </summary>
    public void SetUnitInfo(GameUnitInfo pInfo)
    {
        if (pInfo == null)
            return;

        m_pUnitInfo = pInfo;

        if (m_pUnitInfo.m_pTeam.IsFriend(1) == true)
        {
            m_bEnemy = false;
        }
        else
        {
            m_bEnemy = true;
        }

        float fRot = RotateTowardsPosition(new Vector3(0f, 0f, 0f));
        SetRotation((int)fRot);

        if (GetEnemy() == true)
        {
            SetRotation(270);
        }
        else
        {
            SetRotation(90);
        }
    }
    
    public void SetUnitUI(bool bViewChaInfo)
    {
        if (m_pUnitInfo == null)
            return;

        GameUI pGameUI = UIManager.Instance().GetUI("GameUI") as GameUI;
        if (pGameUI == null)
            return;

        GameHPView pView = pGameUI.CreateChViewUI(this);
        if (pView != null)
        {
            SetHPView(pView);
            if (GetEnemy())
            {

                // In raid and ConquestRaid stages, the HP bar of enemy units is hidden.
                if( DataManager.Instance().IsRaidType(m_pGScene.GetNowStageType()) == true || m_pGScene.GetNowStageType() == EPlaySlotType.EPlaySlotType_ConquestRaid )
                if (pView.pHPUI != null)
                {
                    pView.pHPUI.SetActive(false);
                }
            }
        }            

        // Team 1 units get a skill UI or, for friend units, a friend UI, but only when
        // bViewChaInfo is set.
        if (pGameUI != null && m_pUnitInfo.m_iTeamID == 1 && bViewChaInfo == true)
        {
            if (m_pUnitInfo.m_isFriendUnit == false)
            {
                pGameUI.AddSkillUI(this);
            }
            else
            {
                pGameUI.AddFriendUI(this);
            }
        }
    }

    public bool GetEnemy()
    {
        return m_bEnemy;
    }

    public bool IsMove()
    {
        return (m_UnitState == 2);
    }

    /// <summary>
    /// Interpolates linearly from fOriginRot by the share of time passed, then snaps to the end
    /// value. Example: 350 + 20 ends at 370, which SetRotation wraps to 10.
    /// </summary>
    public void UpdateTurn()
    {
        if (m_UnitTurnInfo.m_bTurn == false)
            return;

        float fPassedTime = Time.realtimeSinceStartup - m_UnitTurnInfo.fBeginTime;

        if (fPassedTime >= m_UnitTurnInfo.fTime)
        {
            SetRotation((int)(m_UnitTurnInfo.fOriginRot + m_UnitTurnInfo.fTargetRot));
            m_UnitTurnInfo.m_bTurn = false;
        }
        else
        {
            SetRotation((int)(m_UnitTurnInfo.fOriginRot + m_UnitTurnInfo.fTargetRot * (fPassedTime / m_UnitTurnInfo.fTime)));
        }
    }

    /// <summary>
    /// Returns the yaw toward a point, measured from +Z toward +X in 0..360. A target straight
    /// along -X gives 270, along +X gives 90, and straight behind gives 180.
    /// </summary>
    public float RotateTowardsPosition(Vector3 vTargetPos)
    {
        Vector3 vThis = new Vector3(m_vPos.x, 0f, m_vPos.z);
        Vector3 vTarget = vTargetPos - vThis;

        float fAngle = Vector3.Angle(Vector3.forward, vTarget);

        if (AngleDir(Vector3.forward, vTarget, Vector3.up) == -1)
        {
            fAngle = 360f - fAngle;
            if (fAngle > 359.9999f)
                fAngle -= 360f;

            return fAngle;
        }
        return fAngle;
    }

    //НКХГУЪЛѓШ­ИщПыРИЗЮ ЧіРч ФГИЏХЭ РЇФЁПЁ +1000Чб РЇФЁРЧ ИЖРЭРИЗЮ ЙцЧтРЛ ОЫОЦГЛБт
    public float RotateSummonSkillTowardsPosition(Vector3 vTargetPos)
    {
        Vector3 vThis = new Vector3(m_vPos.x, 0f, m_vPos.z + 1000f);
        Vector3 vTarget = vTargetPos - vThis;

        float fAngle = Vector3.Angle(Vector3.forward, vTarget);

        if (AngleDir(Vector3.forward, vTarget, Vector3.up) == -1)
        {
            fAngle = 360f - fAngle;
            if (fAngle > 359.9999f)
                fAngle -= 360f;

            return fAngle;
        }
        return fAngle;
    }

    /// <summary>
    /// Sign of (fwd × targetDir) · up: 1 on one side, -1 on the other, and 0 when the two are
    /// parallel.
    /// </summary>
    public int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0)
        {
            return 1;
        }
        else if (dir < 0.0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public void SetActive(bool bActive)
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return;

        m_pUnitDraw[m_iSelDraw].SetActive(bActive);

        if (bActive == false)
        {
            SoundManager.Instance().StopEffect(m_PrevPlayEffect);
        }
    }

    public bool GetActive()
    {
        if (m_pUnitDraw[m_iSelDraw] == null)
            return false;

        return m_pUnitDraw[m_iSelDraw].GetActive();
    }

    public void ResetActiveCount()
    {
        m_iActiveCount = 0;
    }

    /// <summary>
    /// The draw is shown once this is called a third time after a reset, and only when its model
    /// exists.
    /// </summary>
    public void SetActiveCount()
    {
        m_iActiveCount++;

        if (m_iActiveCount > 2)
        {
            if (m_pUnitDraw[m_iSelDraw] != null)
            {
                if (m_pUnitDraw[m_iSelDraw].GetOwnwerModel() != null)
                {
                    SetActive(true);
                }
            }
        }
    }

    public int GetRare()
    {
        if (m_pUnitInfo == null)
            return 0;

        return m_pUnitInfo.m_iRare;
    }
    public int GetGrade()
    {
        if (m_pUnitInfo == null)
            return 0;

        return m_pUnitInfo.m_iGrade;
    }

    public void ClearReserveSkill()
    {
        GameUI pGameUI = m_pGScene.GetGameUI();
        if (pGameUI != null)
        {
            pGameUI.ClearReserveSkillEffect(this);
        }
    }

    /// <summary>
    /// Assumes unit info is set; there is no null check.
    /// </summary>
    public float GetSummonerSkillCoolTimePercent()
    {
        return m_pUnitInfo.GetSummonerSkillCoolTimePercent();
    }

    /// <summary>
    /// Switches the selected draw. It is refused after the death fade has finished. The new draw is
    /// shown and synced to m_vPos and m_fRot, and its animation resumes unless the unit is dead or
    /// paused. The other draw is hidden and paused, and it is also reset to its original shader
    /// unless a buff of abnormal type 39 is present.
    /// </summary>
    public void ChangeUnitDraw(int iSelect)
    {
        if (iSelect < 0 || iSelect >= DRAWTYPEMAX)
            return;

        if (m_bDead == true && m_fDeadTime <= 0f && m_fDeadFadetime <= 0f)
        {
            return;
        }

        m_iSelDraw = iSelect;

        bool isNowPauseBuff = IsNowPauseBuff();
        bool isNowStoneBuff = IsNowStoneBuff();

        int i = 0;
        for (i = 0; i < DRAWTYPEMAX; i++)
        {
            if (m_pUnitDraw[i] == null)
                continue;

            if (i == m_iSelDraw)
            {
                m_pUnitDraw[i].SetActive(true);
                m_pUnitDraw[i].SetShadowEnable(true);
                if (m_UnitState != 5 && isNowPauseBuff == false)
                {
                    m_pUnitDraw[i].RePlayAnim();
                }

                m_pUnitDraw[i].SetPosition(m_vPos.x, m_vPos.y, m_vPos.z);
                m_pUnitDraw[i].SetRotation((int)m_fRot);
                
            }
            else
            {
                m_pUnitDraw[i].SetActive(false);
                m_pUnitDraw[i].SetShadowEnable(false);
                if (m_UnitState != 5)
                {
                    m_pUnitDraw[i].PauseAnim();
                }

                if (isNowStoneBuff == false)
                {
                    m_pUnitDraw[i].ChangeOriginShader();
                }
            }
        }
    }

    public bool IsNowStoneBuff()
    {
        int i = 0;
        
        for (i = 0; i < m_Bufflist.Count; i++)
        {
            if (m_Bufflist[i].pSkill.byAbnormalType == 39)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsNowPauseBuff()
    {
        int i = 0;

        for (i = 0; i < m_Bufflist.Count; i++)
        {
            if (m_Bufflist[i].pSkill.byAbnormalType == 39 || m_Bufflist[i].pSkill.byAbnormalType == 38)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Moves the selected draw 1000 units along z while enabled, and back to m_vPos when disabled.
    /// </summary>
    public void SetSummonerSkillUnit(bool bEnable)
    {
        m_bSummonSkillScreen = bEnable;

        if (m_pUnitDraw[m_iSelDraw] != null)
        {
            if (bEnable == true)
            {
                m_pUnitDraw[m_iSelDraw].SetPosition(m_vPos.x, m_vPos.y, m_vPos.z + 1000f);
            }
            else
            {
                m_pUnitDraw[m_iSelDraw].SetPosition(m_vPos.x, m_vPos.y, m_vPos.z);
            }
            
        }
    }

    /// <summary>
    /// Turns one action into visuals and damage. A loop effect keyed by strLinkEffect is taken out
    /// of the dictionary and flown as the projectile body. Target effects are played by use type.
    /// Then each target slot gets a projectile or direct damage, or a summon for abnormal type 51.
    /// </summary>
    public void ProcSkill(SkillDmgInfo pNowDmgInfo, string strLinkEffect = "", string bone = "", int iNowAction = 0, int iActionCount = 0)
    {
        LoopEffectInfo pLoopEffectInfo = null;
        EffectElement pElement = null;

        if (!String.IsNullOrEmpty(strLinkEffect) && string.Compare(strLinkEffect, "NULL", true) != 0)
        {
            if (m_pLoopEffects[m_iSelDraw].TryGetValue(strLinkEffect, out pLoopEffectInfo) == true)
            {
                pElement = pLoopEffectInfo.pElement;

                m_pLoopEffects[m_iSelDraw].Remove(strLinkEffect);
            }
        }

        if (pNowDmgInfo == null || pNowDmgInfo.pSkill == null)
            return;

        // Abnormal type 92 moves the unit toward the target point by the distance plus both body
        // sizes. Example: from (0,0) to (3,4) with sizes 0.5 and 0.5, the distance is 6 along
        // (0.6,0.8), ending at (3.6,4.8).
        if (pNowDmgInfo.pSkill.byAbnormalType == 92)
        {
            Vector3 vDir = Vector3.Normalize(new Vector3(pNowDmgInfo.SkillTargetX - m_pUnitInfo.m_fPosX, 0.0f, pNowDmgInfo.SkillTargetZ - m_pUnitInfo.m_fPosZ));
            float fTargetBodySize = 0f;

            if (pNowDmgInfo.iTargetIDs != null && pNowDmgInfo.iTargetIDs.Length > 0)
            {
                GameUnit pUnit = m_pGScene.GetUnit( pNowDmgInfo.iTargetIDs[0]);
                if (pUnit != null && pUnit.m_pUnitInfo != null)
                    fTargetBodySize = pUnit.m_pUnitInfo.m_fBodySize;
            }

            float fDis = Vector3.Distance(new Vector3(m_pUnitInfo.m_fPosX, 0f, m_pUnitInfo.m_fPosZ),
                                             new Vector3(pNowDmgInfo.SkillTargetX, 0f, pNowDmgInfo.SkillTargetZ))
                                             + (fTargetBodySize) + (m_pUnitInfo.m_fBodySize);

            Vector3 vTargetPos = new Vector3(m_pUnitInfo.m_fPosX, 0f, m_pUnitInfo.m_fPosZ) + vDir * fDis;

            m_pUnitInfo.m_fPosX = vTargetPos.x;
            m_pUnitInfo.m_fPosZ = vTargetPos.z;

            SetPosition(m_pUnitInfo.m_fPosX, GetPosition().y, m_pUnitInfo.m_fPosZ);

            int iRot = (int)RotateTowardsPosition(new Vector3(pNowDmgInfo.SkillTargetX, 0f, pNowDmgInfo.SkillTargetZ));
            SetTargetRotation(iRot);
        }

        int iDmg = 0;

        Transform pAttachT = m_pUnitDraw[m_iSelDraw].FindTransform(bone);

        EffectManager pEffectMgr = EffectManager.Instance();
        EffectElement pTargetEL = null;

        Vector3 controlPoints = new Vector3(0f, 0f, 0f);

        // Use type 5 targets the ground. With effect type 2 a projectile flies to the point, and a
        // projectile that was created ends the method before per-target damage.
        if (pNowDmgInfo.pSkill.byUseType == 5)
        {
            Vector3 vTargetPos;
            if (m_bSummonSkillScreen)
            {
                vTargetPos = new Vector3(pNowDmgInfo.SkillTargetX, 0.05f, pNowDmgInfo.SkillTargetZ + 1000f);
            }
            else
            {
                vTargetPos = new Vector3(pNowDmgInfo.SkillTargetX, 0.05f, pNowDmgInfo.SkillTargetZ);
            }

            if (string.IsNullOrEmpty(pNowDmgInfo.pSkill.pTargetEffectName) == false)
            {
                if (m_bSummonSkillScreen)
                {
                    pTargetEL = pEffectMgr.PlayEffect(pNowDmgInfo.pSkill.pTargetEffectName, vTargetPos, RotateSummonSkillTowardsPosition(vTargetPos), m_fUnitScale);
                }
                else
                {
                    pTargetEL = pEffectMgr.PlayEffect(pNowDmgInfo.pSkill.pTargetEffectName, vTargetPos, RotateTowardsPosition(vTargetPos), m_fUnitScale);
                }
            }

            if (pNowDmgInfo.pSkill.byEffectType == 2)
            {
                ProjectileBezierCurveElement pProjectileCurve = pEffectMgr.GetProjectileCurve(pNowDmgInfo.pSkill.pProjectileName);
                eMoveTargetType iMoveType = eMoveTargetType.eMove_Direct;
                if (pProjectileCurve != null)
                {
                    iMoveType = eMoveTargetType.eMove_Bezier;
                    controlPoints = pProjectileCurve.m_CurveList[0];
                }
                if (PlayProjectileToPos(vTargetPos, pAttachT, iMoveType, controlPoints, pElement) == true)
                {
                    return;
                }
            }
        }
        else if (pNowDmgInfo.pSkill.byUseType == 3)
        {
            Vector3 vTargetPos1 = new Vector3(m_vPos.x, 0.05f, m_vPos.z);
            Vector3 vTargetPos2 = new Vector3(pNowDmgInfo.SkillTargetX, 0.05f, pNowDmgInfo.SkillTargetZ);

            if (m_bSummonSkillScreen)
            {
                vTargetPos1 = new Vector3(m_vPos.x, 0.05f, m_vPos.z + 1000f);
            }

            if (string.IsNullOrEmpty(pNowDmgInfo.pSkill.pTargetEffectName) == false)
            {
                pTargetEL = pEffectMgr.PlayEffect(pNowDmgInfo.pSkill.pTargetEffectName, vTargetPos1, RotateTowardsPosition(vTargetPos2), m_fUnitScale);
            }
        }

        GameUnit pTarget = null;
        if (pNowDmgInfo.pSkill.byUseType == 1
            || pNowDmgInfo.pSkill.byUseType == 2
            || pNowDmgInfo.pSkill.byUseType == 4)
        {
            pTarget = m_pGScene.GetUnit(pNowDmgInfo.SkillTarget);
            if (pTarget != null && pNowDmgInfo.pSkill.pTargetEffectName != null && pNowDmgInfo.pSkill.pTargetEffectName != String.Empty)
            {
                Vector3 vPos = pTarget.GetPosition();
                if (m_bSummonSkillScreen)
                {
                    vPos = new Vector3(vPos.x, vPos.y, vPos.z + 1000f);
                }
                pTargetEL = pEffectMgr.PlayEffect(pNowDmgInfo.pSkill.pTargetEffectName, vPos, RotateTowardsPosition(pTarget.GetPosition()), m_fUnitScale);
            }
        }

        // With effect type 3, the target effect is handed to the scene, and if the scene accepts
        // it the damage is left to it.
        if (pNowDmgInfo.pSkill.byEffectType == 3 && pTargetEL != null)
        {
            if (m_pGScene.AddSkillEffect(pTargetEL, pNowDmgInfo) == true)
            {
                return;
            }
        }

        bool isFirstStrike = false;



        // Skill type 8 always counts as a first strike. Otherwise it counts only under
        // m_bFirstStrikeCheck, and only on the first action or when the animation has no action
        // events.
        if (pNowDmgInfo.pSkill.bySkillType != 8)
        {
            if (m_bFirstStrikeCheck == true)
            {
                if ((iActionCount == 0 && iNowAction == 0) || (iNowAction == 1 && iActionCount > 0))
                {
                    isFirstStrike = true;
                }
            }
        }
        else
        {
            isFirstStrike = true;
        }

        if (pNowDmgInfo.pSkill.byAbnormalType == 51)
        {
            m_pGScene.PlaySkillSummonCreature(pNowDmgInfo, pTarget, pNowDmgInfo.iTargetCount);
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                bool bPlayDmg = true;

                if (pNowDmgInfo.iTargetIDs[i] == 0)
                    continue;

                pTarget = m_pGScene.GetUnit(pNowDmgInfo.iTargetIDs[i]);
                if (pTarget == null)
                    continue;

                // For the current skill, each action shows total / action count and the last shows
                // the rest. Example: 100 over 3 actions shows 33, 33 and then 100 - 66 = 34. With
                // no action events both counts are 0, so the full amount shows at once.
                if (pNowDmgInfo == m_NowDmgInfo)
                {
                    if (iActionCount == iNowAction)
                    {
                        iDmg = pNowDmgInfo.iTargetDmgs[i] - m_iDmgLefts[i];
                    }
                    else
                    {
                        iDmg = pNowDmgInfo.iTargetDmgs[i] / iActionCount;
                    }
                }
                else
                {
                    iDmg = pNowDmgInfo.iTargetDmgs[i];
                }

                if (pNowDmgInfo.pSkill.byEffectType == 1)
                {
                    ProjectileBezierCurveElement pProjectileCurve = pEffectMgr.GetProjectileCurve(pNowDmgInfo.pSkill.pProjectileName);
                    if (pProjectileCurve == null)
                    {
                        //CurveИ№ЦЎАЁ ОЦДЯ ЖЇ
                        if (PlayProjectile(pTarget, pAttachT, iDmg, i, isFirstStrike, eMoveTargetType.eMove_Direct, controlPoints, pElement) == true)
                        {
                            bPlayDmg = false;
                        }
                    }
                    else
                    {
                        int iSize = pProjectileCurve.m_CurveList.Count;
                        int iTestDmg = iDmg;
                        int iThisCurveDmg = 0;

                        // A projectile carried from a loop effect uses the curve at index action -
                        // 1, or a zero control point when that index is out of range.
                        if (pElement != null)
                        {
                            //РЬКЅЦЎПЁМ­ РпЖ§РНбБш.
                            if (pProjectileCurve.m_CurveList.Count > (iNowAction - 1) && (iNowAction - 1) >= 0)
                            {
                                controlPoints = pProjectileCurve.m_CurveList[iNowAction - 1];
                            }
                            else
                            {
                                controlPoints = new Vector3(0f, 0f, 0f);
                            }
                            

                            if (PlayProjectile(pTarget, pAttachT, iDmg, i, isFirstStrike, eMoveTargetType.eMove_Bezier, controlPoints, pElement) == true)
                            {
                                bPlayDmg = false;
                            }
                        }
                        else
                        {
                            // Without a carried effect, one projectile flies per curve and damage
                            // is split among them. Example: 100 over 3 curves sends 33, 33 and 34.
                            for (int curveIdx = 0; curveIdx < iSize; curveIdx++)
                            {
                                controlPoints = pProjectileCurve.m_CurveList[curveIdx];

                                //InverseЕЅЙЬСіДТ ЦаНК
                                if (curveIdx + 1 == iSize)
                                {
                                    iThisCurveDmg = iTestDmg;
                                }
                                else
                                {
                                    iTestDmg -= (iDmg / iSize);
                                    iThisCurveDmg = (iDmg / iSize);
                                }

                                if (PlayProjectile(pTarget, pAttachT, iThisCurveDmg, i, isFirstStrike, eMoveTargetType.eMove_Bezier, controlPoints) == true)
                                {
                                    bPlayDmg = false;
                                }
                            }
                        }



                    }
                }

                // Direct damage is shown only when no projectile was created for this target.
                if (bPlayDmg == true)
                {
                    m_pGScene.PlaySkillDmg(pNowDmgInfo, pTarget, i, iDmg, isFirstStrike);
                }

                if (pNowDmgInfo == m_NowDmgInfo)
                {
                    m_iDmgLefts[i] += iDmg;
                }
            }
        }
    }

    /// <summary>
    /// Going from 0 to 1 jumps straight to 2 and tints at once. While this is called every frame,
    /// the per-frame decrement keeps the count at 1 or 2. Once the calls stop, the next Update
    /// reaches 0 and restores the shader.
    /// </summary>
    public void SelSkillUnit()
    {
        m_iSelChangeShader++;
        if (m_iSelChangeShader == 1)
        {
            m_iSelChangeShader = 2;
            ChangeSelectSkillShader();
        }
    }

    /// <summary>
    /// Applies the tint only when the selected draw is not already running a change shader, so
    /// event shader changes are not overridden.
    /// </summary>
    public void ChangeSelectSkillShader()
    {
        if (m_pUnitDraw[m_iSelDraw] != null && !m_pUnitDraw[m_iSelDraw].m_bChangeShader)
        {
            m_pUnitDraw[m_iSelDraw].ChangeRGBToShader(
                (190f / 255f),
                (43f / 255f),
                (36f / 255f));

            m_pUnitDraw[m_iSelDraw].SetRGBToShaderBiasParam(0.7f);
        }
    }

    public void SetSoundPlayType(string Type)
    {
        m_SountPlayType = Type;
    }
}
