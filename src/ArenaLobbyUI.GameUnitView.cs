/*
 * Shows the world-arena top three rankers. It fills each "Rank1" to "Rank3" panel with guild,
 * server and rank/nickname text, and builds a 3D model of each ranker's leader character. Refresh
 * first fills the labels, using "-" for missing rankers, then calls Release to free any previous
 * units before building new ones through SetModel. Update plays idle animations and activates
 * units once their model exists. Release removes each model unless a character with the same TID
 * sits in the player's stage slots. All three arrays are indexed by rank minus one and shared by
 * these methods.
 */
using UnityEngine;


public class CombineArenaLobbyUI_GameUnitView
{
    /// <summary>
    /// Index 0 is rank 1; filled by Create and passed to SettingRankerInfo on each Refresh.
    /// </summary>
    GameObject[] m_pRankerInfoPanel = new GameObject[3];

    /// <summary>
    /// The ranker data each model was built from, kept so Release knows which model to unload.
    /// </summary>
    CWorldArenaPlayerData[] m_pTop3Data = new CWorldArenaPlayerData[3];

    /// <summary>
    /// Units are null where no model was built; Update and Release skip null units.
    /// </summary>
    GameUnit[] m_pUnits = new GameUnit[3];

    public void Create(GameObject pParent)
    {
        Transform[] childArray = pParent.GetComponentsInChildren<Transform>(true);


        for (int i = 0; i < childArray.Length; ++i)
        {
            for (int j = 0; j < 3; j++)
            {
                // There is no parent check, so any object named "Rank1" to "Rank3" under the
                // parent is bound, and the last match wins.
                if (childArray[i].name == "Rank" + (j + 1).ToString())
                {
                    m_pRankerInfoPanel[j] = childArray[i].gameObject;
                }
            }
        }

        Refresh();
    }

    public void Refresh()
    {
        int i = 0;
        for (i = 0; i < 3; i++)
        {
            CWorldArenaPlayerData pTopData = null;
            // The ranker array may be shorter than three, and then null is passed so the panel
            // shows "-".
            if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData != null && JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData.Length > i)
            {
                pTopData = JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData[i];
            }
            SettingRankerInfo(m_pRankerInfoPanel[i], pTopData);
        }

        // Frees the previous units while m_pTop3Data still holds the data they were built from, so
        // the right models are unloaded before new ones load.
        Release();

        // Leaves no models when the ranker array is absent or empty.
        if (JCNetworkManager.Instance.m_pWorldArenaInfo != null && JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData == null|| JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData.Length <= 0)
            return;

        for (i = 0; i < 3; i++)
        {
            // Positions beyond the array or holding null get no model.
            if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData.Length <= i || JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData[i] == null)
                continue;

            SetModel(JCNetworkManager.Instance.m_pWorldArenaInfo.m_pRankerData[i], i);
        }
    }

    /// <summary>
    /// Fills the guild, server and name labels found under pObj by name; a null m_pTopData shows
    /// "-" in all three.
    /// </summary>
    public void SettingRankerInfo(GameObject pObj, CWorldArenaPlayerData m_pTopData)
    {
        Transform[] childArray = pObj.GetComponentsInChildren<Transform>(true);

        UILabel lb;

        string strText = string.Empty;

        for (int i = 0; i < childArray.Length; ++i)
        {
            if ((lb = childArray[i].GetComponent<UILabel>()) != null)
            {
                switch (lb.name)
                {
                    case "RankGuildLabel":
                        {
                            if (m_pTopData == null || string.IsNullOrEmpty(m_pTopData.m_GuildName))
                            {
                                lb.text = "-";
                            }
                            else
                            {
                                lb.text = m_pTopData.m_GuildName;
                            }
                        }
                        break;

                    case "RankServerLabel":
                        {
                            if (m_pTopData == null)
                            {
                                lb.text = "-";
                            }
                            else
                            {
                                // The world code is looked up as a string; an unknown server shows
                                // "-".
                                ConnectServerInfo pSvInfo = DataManager.Instance().FindServerByCode(m_pTopData.m_WorldCode.ToString());
                                if (pSvInfo == null)
                                {
                                    lb.text = "-";
                                }
                                else
                                {
                                    lb.text = pSvInfo.strName;
                                }
                                
                            }
                        }
                        break;

                    case "RankNameLabel":
                        {
                            if (m_pTopData == null)
                            {
                                lb.text = "-";
                            }
                            else
                            {
                                // The format receives the rank and the nickname, in that order.
                                strText = DataManager.Instance().GetGameText("Warofhonor_bestnumber3");
                                if (string.IsNullOrEmpty(strText))
                                    lb.text = ("-");
                                else
                                    lb.text = string.Format(strText, m_pTopData.m_Rank, m_pTopData.m_NickName);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Builds a hidden, idle-posed unit for the leader character of the ranker at index iRank.
    /// Update makes it visible once its model is ready.
    /// </summary>
    public void SetModel(CWorldArenaPlayerData pRank, int iRank)
    {
        // 직업 rotate, pos
        float[] fPos = new float[9] { 0f, 5.5f, -1.5f, -1.6f, 5.5f, 0f, 1.6f, 5.5f, 0f };

        if (iRank < 0 || iRank >= 3)
            return;

        // Stored before the checks below, so the data is kept even when no unit gets built.
        m_pTop3Data[iRank] = pRank;
        DB_CHARACTER_DATA zLeaderSlotData = pRank.m_LeaderSlot;
        // A leader TID of 0 means an empty leader slot, so no model is built.
        if (zLeaderSlotData.m_TID == 0)
            return;

        CharacterData pCharData = DataManager.Instance().GetCharacterData(zLeaderSlotData.m_TID);
        if (pCharData == null)
            return;

        // 모델의 정보를 가져온다
        ModelInfo pModelInfo = ModelManager.Instance().GetModel(pCharData.pResoureceFileName);
        if (pModelInfo == null)
            return;

        m_pUnits[iRank] = new GameUnit();
        m_pUnits[iRank].Create();

        // 모델의 에니메이션을 로드한다
        int         iModelID = pCharData.iDisplayID;
        // Display IDs below 1 are clamped to 1.
        if (iModelID < 1)
            iModelID = 1;

        // 모델의 폴리곤 정보를 로드 한다
        pModelInfo.PrepareLoadAniData(true);
        pModelInfo.PrepareLoadData(iModelID);
        pModelInfo.PrepareDataDefAni(iModelID);

        m_pUnits[iRank].CreateModelDrawData(pCharData.iID, 1f);

        m_pUnits[iRank].SetPosition(fPos[iRank * 3], fPos[iRank * 3 + 1], fPos[iRank * 3 + 2]);
        m_pUnits[iRank].SetRotation(180);

        // Starts idle without looping, then hides both the drawable and the unit until Update
        // activates them.
        m_pUnits[iRank].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, false, 0.2f);
        m_pUnits[iRank].GetDraw().SetActive(false);
        m_pUnits[iRank].SetActive(false);
    }

    /// <summary>
    /// For each unit whose owner model is loaded: while the unit is inactive, it starts a looping
    /// idle if nothing plays and calls SetActiveCount. Once the unit is active, it only restarts
    /// the looping idle when playback stops. Every non-null unit is updated either way.
    /// </summary>
    public void Update()
    {
        if (m_pUnits == null)
            return;

        int i = 0;
        for (i = 0; i < 3; i++)
        {
            if (m_pUnits[i] == null) continue;

            if (m_pUnits[i].GetDraw().GetOwnwerModel() != null)
            {
                if (!m_pUnits[i].GetActive())
                {
                    if (!m_pUnits[i].GetDraw().IsPlayAnimation())
                    {
                        m_pUnits[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 0.2f);
                    }
                    m_pUnits[i].SetActiveCount();
                }
                else
                {
                    if (!m_pUnits[i].GetDraw().IsPlayAnimation())
                        m_pUnits[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 0.2f);
                }
            }
            m_pUnits[i].Update();
        }
    }

    /// <summary>
    /// Unloads each built unit's model through RemoveModel, releases the unit and clears its slot
    /// so the next SetModel starts fresh.
    /// </summary>
    public void Release()
    {
        int i = 0;
        for (i = 0; i < 3; i++)
        {
            if (m_pUnits[i] == null) continue;
            if (m_pTop3Data[i] != null)
            {
                RemoveModel(m_pTop3Data[i].m_LeaderSlot.m_TID);
            }
            m_pUnits[i].Release();
            m_pUnits[i] = null;
        }
    }

    /// <summary>
    /// Keeps the model loaded when any stage slot holds a character with the same TID, because that
    /// model is still in use; otherwise it unloads it by resource file name.
    /// </summary>
    public void RemoveModel(int iID)
    {
        // TID 0 is an empty leader slot with nothing to unload.
        if (iID == 0)
            return;

        int iCount = 0;
        int iSlotCount = JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_Stage);

        for (iCount = 0; iCount < iSlotCount; ++iCount)
        {
            JCItemCharacter zCharacterSlot = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, iCount);
            if (zCharacterSlot != null)
            {
                if (iID == zCharacterSlot.m_TID)
                    return;
            }
        }

        CharacterData pCharData = DataManager.Instance().GetCharacterData(iID);
        if (pCharData == null)
            return;

        // 모델을 릴리즈 한다.
        ModelManager.Instance().RemoveModel(pCharData.pResoureceFileName);
    }
}
