/*
 * Preloads the models, icons and skill effects needed for one phase of the selected stage.
 * SettingLoadPhase collects that phase's spawn entries and registers each character through
 * PreLoadModel. ProcPreModel then prepares model and animation data and walks every registered
 * character's skills, and ProcGeneratePreModel builds the models. m_PrepareModels holds one entry
 * per resource file name, with parallel lists of display IDs and animation values.
 * m_PrepareSkillCharacter holds distinct characters, and m_EffectLoadList collects distinct effect
 * names.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhaseModelLoad
{
    // Key = PrepareLoadingModels.sModelFName
    protected Dictionary<string, PrepareLoadingModels>  m_PrepareModels = new Dictionary<string, PrepareLoadingModels>();
    // 스킬에서 사용하는 캐릭터들 리스트...
    protected List<CharacterData>                       m_PrepareSkillCharacter = new List<CharacterData>();
    // Key = Effect 의 이름

    protected List<string> m_EffectLoadList = new List<string>();

    public PhaseModelLoad()
    { 
    }

    /// <summary>
    /// m_EffectLoadList is not cleared here, so effect names keep accumulating across phases.
    /// </summary>
    public void ClearPremodels()
    {
        m_PrepareSkillCharacter.Clear();
        m_PrepareModels.Clear();
    }

    public bool SettingLoadPhase(int iPhase)
    {
        // Phase 0 skips deleting enemy units; later phases remove them before loading.
        if (iPhase > 0)
        {
            GameScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
            pScene.DeleteEnemyUnit(true);
        }

        ClearPremodels();

        // Get Stage 
        JCNetworkManager pNetwoek = JCNetworkManager.Instance;
        StageInfo pStageData = null;
        CharacterData pChData = null;

        pStageData = DataManager.Instance().GetStageInfo(pNetwoek.GetSelStage());
        // Get Phase

        List<SPAWN_DATA> pPhaseSpawn = new List<SPAWN_DATA>();
        // Only spawn entries whose phase ID matches are kept.
        for (int i = 0; i < pStageData.m_SpawnList.Count; i++)
        {
            if (pStageData.m_SpawnList[i].m_PahaseID == iPhase)
                pPhaseSpawn.Add(pStageData.m_SpawnList[i]);
        }

        if (pPhaseSpawn != null && pPhaseSpawn.Count > 0)
        {
            for (int j = 0; j < pPhaseSpawn.Count; j++)
            {
                pChData = DataManager.Instance().GetCharacterData(pPhaseSpawn[j].m_ItemTID);
                if (pChData != null)
                    PreLoadModel(pChData, pPhaseSpawn[j].m_ItemDisplayID, LoadingScene.iAniBattle);
            }
        }
        else
        {
            // By this point the prepared lists are cleared and any enemies deleted, yet nothing
            // new is prepared.
            return false;
        }

        ProcPreModel();

        ProcGeneratePreModel();

        return true;
    }

    /// <summary>
    /// Returns false for a null character or an unknown model. A display ID of 0 means the
    /// character's own display ID. Each display ID is stored once per model.
    /// </summary>
    public bool PreLoadModel(CharacterData pChDat, int iDisplayID = 0, int iAniRefCount = 1)
    {
        if (pChDat == null)
            return false;

        //  Skill PrepareLoad
        bool bFind = true;
        // bFind stays true only when this exact character object is not already in the list.
        for (int i = 0; i < m_PrepareSkillCharacter.Count; ++i)
            if (m_PrepareSkillCharacter[i] == pChDat)
            {
                bFind = false;
                break;
            }

        if (bFind == true)
            m_PrepareSkillCharacter.Add(pChDat);

        //  BasicMesh PrepareLoad
        PrepareLoadingModels pPrepareModel = null;

        // Dictionary 에 없으니 새로이 생성해줌...
        if (m_PrepareModels.TryGetValue(pChDat.pResoureceFileName, out pPrepareModel) == false)
        {
            ModelInfo pModelInfo = ModelManager.Instance().GetModel(pChDat.pResoureceFileName);
            if (pModelInfo == null)
                return false;

            pPrepareModel = new PrepareLoadingModels();
            pPrepareModel.pModelInfo = pModelInfo;
            m_PrepareModels.Add(pChDat.pResoureceFileName, pPrepareModel);
        }

        if (pPrepareModel == null)
            return false;

        if (iDisplayID == 0)
            iDisplayID = pChDat.iDisplayID;

        // iDisplayIDs and iAnis are parallel, so index i in both describes the same display entry.
        for (int i = 0; i < pPrepareModel.iDisplayIDs.Count; ++i)
            if (pPrepareModel.iDisplayIDs[i] == iDisplayID)
            {
                // A repeat registration only upgrades an entry whose value is iAniNone. For
                // example, a stored iAniNone becomes 1 on a later default call, while a stored
                // non-none value is kept.
                if (pPrepareModel.iAnis[i] == LoadingScene.iAniNone)
                    pPrepareModel.iAnis[i] = iAniRefCount;
                return true;
            }

        UIManager pUIInstance = UIManager.Instance();
        pUIInstance.GetUITex(pChDat.GetIconFileName(false, false, iDisplayID));

        // A new display ID also requests its icon texture, and both lists grow together to keep
        // their indices aligned.
        pPrepareModel.iDisplayIDs.Add(iDisplayID);
        pPrepareModel.iAnis.Add(iAniRefCount);
        return true;
    }

    private void ProcPreModel()
    {
        // Never changes, so animated models outside the two named files pass false.
        bool bConcurrency = false;

        foreach (PrepareLoadingModels pPrepareModel in m_PrepareModels.Values)
        {
            if (pPrepareModel == null || pPrepareModel.pModelInfo == null)
                continue;

            bool bAnimation = false;

            for (int i = 0; i < pPrepareModel.iDisplayIDs.Count; ++i)
            {
                pPrepareModel.pModelInfo.PrepareLoadData(pPrepareModel.iDisplayIDs[i]);

                if (pPrepareModel.iAnis[i] != LoadingScene.iAniNone)
                {
                    bAnimation = true;
                }
            }

            pPrepareModel.pModelInfo.PrepareBasicAniLoad();

            // Models with no animated entries, and the two named files, always pass true.
            if (bAnimation)
            {
                if (pPrepareModel.pModelInfo.m_pStrFile == "npc0997" // 지구본
                    || pPrepareModel.pModelInfo.m_pStrFile == "npc0992") // 훈련용허수아비
                {
                    pPrepareModel.pModelInfo.PrepareLoadAniData(true);
                }
                else
                {
                    pPrepareModel.pModelInfo.PrepareLoadAniData(bConcurrency);
                }
            }
            else 
            {
                pPrepareModel.pModelInfo.PrepareLoadAniData(true);
            }

            // Default animation data is prepared only for entries whose value is not iAniNone.
            for (int i = 0; i < pPrepareModel.iDisplayIDs.Count; ++i)
            {
                if (pPrepareModel.iAnis[i] != LoadingScene.iAniNone)
                {
                    pPrepareModel.pModelInfo.PrepareDataDefAni(pPrepareModel.iDisplayIDs[i]);
                }
            }
        }

        // Count is re-read on each pass, so summon characters that LoadSkillEffect appends also
        // have their skills walked.
        for (int i = 0; i < m_PrepareSkillCharacter.Count; ++i)
        {
            // SkillEffect PrepareLoad
            for (int j = 0; j < 8; ++j)
            {
                LoadSkillEffect(m_PrepareSkillCharacter[i].aiSkillTID[j]);
            }
        }
    }

    /// <summary>
    /// 어떠한 Effect를 어디서 불러올 지 결정 Effect 라는 기존 폴더의 구조가 너무 오래된거 같음 
    /// </summary>
    protected void LoadSkillEffect(int iEffectID)
    {
        SkillData skillData = DataManager.Instance().GetSkillData(iEffectID);
        if (skillData == null)
            return;

        EffectManager pEffectInstance = EffectManager.Instance();
        // Without an EffectManager, the summon, linked skills and icon below are skipped as well.
        if (pEffectInstance == null)
            return;

        if (string.IsNullOrEmpty(skillData.pHitEffectName) == false)
        {
            AddEffectList(skillData.pHitEffectName);
        }

        if (string.IsNullOrEmpty(skillData.pProjectileName) == false)
        {
            AddEffectList(skillData.pProjectileName);
        }

        if (string.IsNullOrEmpty(skillData.pTargetEffectName) == false)
        {
            AddEffectList(skillData.pTargetEffectName);
        }

        if (string.IsNullOrEmpty(skillData.pBuffEffectName) == false)
        {
            AddEffectList(skillData.pBuffEffectName);
        }

        CharacterData pSummonChar = null;
        // Abnormal type 51 resolves a summon from base parameter 1 and registers that character
        // through PreLoadModel.
        if (skillData.byAbnormalType == 51)		// Summon
        {
            SummonCharacterData dData = DataManager.Instance().GetSummonCharacterData((int)skillData.GetActionBaseParam(1));	// Base Param 1

            if (dData != null)
            {
                pSummonChar = DataManager.Instance().GetCharacterData(dData.iTID);
                if (pSummonChar == null)
                {
                    MonoBehaviour.print("LoadSkillEffect() SummonModel Load fail = " + dData.iID);
                }
                else
                {
                    skillData.pSummonChar = pSummonChar;
                    skillData.pSummonData = dData;

                    PreLoadModel(pSummonChar);
                }
            }
        }

        // This recurses along the chain of linked skills.
        if (skillData.iLinkSkillTID != 0)
            LoadSkillEffect(skillData.iLinkSkillTID);

        if (skillData.GetHoldingTime(1) > 0)
        {
            UIManager pUIInstance = UIManager.Instance();
            // The icon ID is zero-padded to four digits, so 7 gives "skill/icon_0007".
            pUIInstance.GetUITex("skill/icon_" + string.Format("{0:0000}", skillData.iIconID));
        }
    }

    protected void AddEffectList(string strEffect)
    {
        // This linear scan keeps each name once, in order of first appearance.
        if (string.IsNullOrEmpty(strEffect))
            return;

        int iSize = m_EffectLoadList.Count;
        for (int i = 0; i < iSize; ++i)
        {
            if (m_EffectLoadList[i] == strEffect)
                return;
        }

        m_EffectLoadList.Add(strEffect);
    }

    private void ProcGeneratePreModel()
    {
        if (m_PrepareModels.Count == 0)
            return;

        int k = 0;
        ModelManager pModelInstance = ModelManager.Instance();

        foreach(PrepareLoadingModels pPrepareModel in m_PrepareModels.Values)
        {
            if (pPrepareModel == null || pPrepareModel.pModelInfo == null)
                continue;

            ModelLoadData pLinkData = pModelInstance.GetModelData(pPrepareModel.pModelInfo.GetBasicModel(), pPrepareModel.pModelInfo.GetFolder(), eLoadType.eLoadBiped, false, pPrepareModel.pModelInfo, 0);
            if (pLinkData != null)
            {
                int iRefAni = 0;
                // iRefAni ends as the last non-zero value, so values [0, 3, 2] give 2, and all
                // zeros give 0.
                for (k = 0; k < pPrepareModel.iAnis.Count; ++k)
                {
                    if (pPrepareModel.iAnis[k] != 0)
                        iRefAni = pPrepareModel.iAnis[k];
                }

                pPrepareModel.pModelInfo.GenerateBasicModel(pLinkData.GetLinkObj(), iRefAni);

                for (k = 0; k < pPrepareModel.iDisplayIDs.Count; ++k)
                {
                    // Each display ID gets a temporary draw object that builds the model and its
                    // clone data, then is released.
                    GameModelDraw pModelDraw = new GameModelDraw();

                    pModelDraw.SetLinkModelInfo(pPrepareModel.pModelInfo);
                    pModelDraw.SetLinkModelDisplayID(pPrepareModel.iDisplayIDs[k]);
                    pModelDraw.CreateModelByScript();

                    pModelDraw.MakeCloneData();
                    pModelDraw.Release();
                }
            }
        }

        // Clearing here means the next phase starts with empty model and character lists.
        ClearPremodels();
    }
}
