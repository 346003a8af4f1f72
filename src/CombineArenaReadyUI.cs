/*
 * Runs the pre-battle versus screen for the world arena. SetWorldArenaUnit builds the two leader
 * models, own on the left and opponent on the right, plus two server flags. SetMyInfo and
 * SetWorldArenaUserInfo fill the labels and medal sprites for each side. Update retextures the
 * flags until that succeeds, waits for the loading screen to disappear before playing the VS
 * effect, then counts down a four-second timer while animating the units. When the timer runs out,
 * CloseUI starts the battle in the game scene, frees the units and effect, and removes this UI.
 */
using UnityEngine;

public class CombineArenaReadyUI : UIBase
{
    /// <summary>
    /// Set once the loading UI is gone and the VS effect has started. Until then Update returns
    /// early and the timer does not run.
    /// </summary>
    protected bool	  bCreateUI 		= false;
    private EffectElement m_VsEffect 		= null;

    //월드아레나 유닛 추가
    protected static int UNITCOUNT 		= 2;
    /// <summary>
    /// Slot 0 is the player's leader and slot 1 the opponent's. An entry stays null when its
    /// character data or model is missing, and every loop skips null entries.
    /// </summary>
    protected GameUnit[] m_pUnit 		= new GameUnit[UNITCOUNT];    
    protected CharacterData[] m_pClientData = new CharacterData[UNITCOUNT];
    /// <summary>
    /// Seconds the screen stays up after the VS effect starts. It only counts down while bCreateUI
    /// is true.
    /// </summary>
    protected float m_fEndEnableTime 	= 4f;

    //길드서버 깃발 추가
    protected GameUnit[] m_pServerFlag 		= new GameUnit[2];
    /// <summary>
    /// Per flag, whether its server texture has been applied. UpdateGuildFlag keeps retrying a flag
    /// while this is false.
    /// </summary>
    protected bool[] m_bChangeServerFlag 	= new bool[2];

	//==================================================================
	// 생성자
	//==================================================================
	public CombineArenaReadyUI()
	{
	
	}

	//==================================================================
	// 생성
	//==================================================================
	public override void Create()
	{
		base.Create();	
    }
		
	//==================================================================
	// 해제
	//==================================================================
	public override void Release()
	{
        // Only the flags are freed here; the units and the effect are freed in CloseUI.
        for (int i = 0; i < m_pServerFlag.Length; i++)
        {
            if (m_pServerFlag[i] != null)
            {
                m_pServerFlag[i].Release();
                m_pServerFlag[i] = null;
            }
        }

		base.Release();
	}

	//==================================================================
	// UI갱신
	//==================================================================
	public override bool Update()
	{
        int i = 0;    

        // Runs before the loading check, so flag textures can be applied even while loading.
        UpdateGuildFlag();

        // One-time start, taken on the first frame with no LoadingUI present.
        if (bCreateUI == false && UIManager.Instance().GetUI("LoadingUI") == null)
        {
            bCreateUI = true;

            m_VsEffect = EffectManager.Instance().PlayEffect("ARENAREADY_VS", new Vector3(-980.1105f, -1004.997f, 10.0000f), 0.0f, 1.0f);

            for (i = 0; i < UNITCOUNT; ++i)
            {
                if (m_pUnit[i] == null)
                    continue;

                // Units are hidden right after the victory animation is queued; the per-frame loop
                // below brings them in.
                m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Victory, true, false, 0.2f);
                m_pUnit[i].GetDraw().SetActive(false);
                m_pUnit[i].SetActive(false);
            }
        }        

        if (bCreateUI == true)
        {
            m_fEndEnableTime -= Time.deltaTime;
        }
        else
        {
            // Still loading, so the countdown and the base update are skipped.
            return true;
        }

        for (i = 0; i < UNITCOUNT; ++i)
        {
            if (m_pUnit[i] == null)
                continue;

            if (m_pUnit[i].GetDraw().GetOwnwerModel() != null)
            {
                // While a unit is inactive, its victory animation restarts whenever it stops, and
                // each frame it is still playing calls SetActiveCount. Once active, the unit drops
                // to a looping idle after the current animation ends.
                if (m_pUnit[i].GetActive() == false)
                {
                    if (m_pUnit[i].GetDraw().IsPlayAnimation() == false)
                    {
                        m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Victory, true, false, 0.2f);
                    }
                    else
                    {
                        m_pUnit[i].SetActiveCount();
                    }
                }
                else
                {
                    if (m_pUnit[i].GetDraw().IsPlayAnimation() == false)
                    {
                        m_pUnit[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 0.3f);
                    }
                }
            }

            // Only active units get their own Update.
            if (m_pUnit[i].GetActive() == true)
            {
                m_pUnit[i].Update();
            }
        }      

        // With 4 seconds at 60 frames per second, the screen closes about 240 frames after the VS
        // effect starts.
        if( m_fEndEnableTime <= 0.0f )
        {
            // Once closed, the method returns false instead of the base result.
            CloseUI();
            return false;
        }

		return base.Update();
	}

    //==================================================================
    // 월드 아레나 유닛 셋팅
    //==================================================================    
    public void SetWorldArenaUnit(JCItemCharacter pMyUnit, int EnemyLeaderSlot, int iEnemyCostumeID)
    {
        int iCostumeTID = 0;

        for (int i = 0; i < UNITCOUNT; ++i)
        {
            // Slot 0 comes from the player's unit. When pMyUnit is null, slot 0 keeps whatever
            // data it held before.
            if (i == 0)
            {                
                if (pMyUnit != null)
                {
                    m_pClientData[i] = DataManager.Instance().GetCharacterData(pMyUnit.m_TID);
                    iCostumeTID = pMyUnit.m_CostumeTID;
                }
            }
            else
            {
                // EnemyLeaderSlot is passed straight to GetCharacterData as the character ID for
                // slot 1.
                m_pClientData[i] = DataManager.Instance().GetCharacterData(EnemyLeaderSlot);
                iCostumeTID = iEnemyCostumeID;
            }

            if (m_pClientData[i] == null)
                continue;

            // A unit is only built when its resource model is loaded; otherwise the slot stays
            // null.
            ModelInfo pModel = ModelManager.Instance().GetModel(m_pClientData[i].pResoureceFileName);
            if (pModel != null)
            {
                m_pUnit[i] = new GameUnit();
                m_pUnit[i].Create();
                m_pUnit[i].CreateModelDrawData(m_pClientData[i].iID, 1.0f);

                if( i == 0 )
                {
                    // Placement is mirrored: x -1 for the player and +1 for the opponent at the
                    // same height. Both are turned 180 degrees and stay hidden until Update
                    // activates them.
                    m_pUnit[i].SetPosition(-1.0f, 39.0f, 0.0f);
                }
                else
                {
                    m_pUnit[i].SetPosition(1.0f, 39.0f, 0.0f);
                }
                m_pUnit[i].SetRotation(180);
                m_pUnit[i].GetDraw().SetActive(false);
                m_pUnit[i].SetActive(false);
            }
        }

        // Flags are rebuilt on every call, replacing any earlier flag objects.
        CreateGuildFlag();
    }

    //==================================================================
    // 월드 아레나 유저 정보 셋팅
    //==================================================================   
    public void SetWorldArenaUserInfo(CWorldArenaPlayerData pData)
    {
        int i              = 0;
        string Title       = string.Empty;        

        UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);

        for (i = 0; i < pLabel.Length; ++i)
        {
            if (pLabel[i].name == "EnemyUserLabel")
            {                 
                // The level word text is followed directly by the level, then a space and the
                // nickname.
                pLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;                 
            }
            else if (pLabel[i].name == "EnemyRankingLabel")
            {
				string szGrade = DataManager.Instance().GetGameText("Warofhonor_votegrade");

				if (szGrade != null)
				{

					// An unranked opponent (rank 0) shows "-" in the rank text.
					if (pData.m_Rank == 0)
					{
						szGrade = string.Format(szGrade, "-");
					}
					else
					{
						szGrade = string.Format(szGrade, pData.m_Rank);
					}
					
					pLabel[i].text = szGrade;
				}
            }
            else if (pLabel[i].name == "EnemyRecordLabel")
            {
				Title = DataManager.Instance().GetGameText("Warofhonor_score");

				if (string.IsNullOrEmpty(Title))
				{
					// Without a format text the raw score is shown. With one, an unranked player
					// shows "-" instead of the score.
					pLabel[i].text = string.Empty + pData.m_Score;
				}
				else
				{
					if (pData.m_Rank == 0) pLabel[i].text = string.Format(Title, "-");
					else pLabel[i].text = string.Format(Title, pData.m_Score);
				}
			}            
        }    

        UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);

        for (i = 0; i < pSprite.Length; ++i)
        {
            if (pSprite[i].name == "EnemyMedalSprite")
            {
                int iGrade = pData.m_Grade;

                // Grades outside 1 to 9 use the grade 9 icon: grade 0 or 12 gives "GradeIcon9",
                // while grade 3 gives "GradeIcon3". MakePixelPerfect then resizes the sprite to
                // the new image.
                if (iGrade <= 0 || iGrade >= 10)
                    iGrade = 9;

                pSprite[i].spriteName = string.Format("GradeIcon{0}", iGrade);

                pSprite[i].MakePixelPerfect();
            }
        }
    }
   
    //==================================================================
    // 내 점수 셋팅
    //==================================================================   
    public void SetMyInfo()
    {
        int i              = 0;
        string Title       = string.Empty;        

        UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);

        for (i = 0; i < pLabel.Length; ++i)
        {
            if (pLabel[i].name == "MyUserLabel")
            {                 
                // Same layout as the opponent labels, but filled from the network manager's own
                // level, nickname and world arena record.
                pLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + JCNetworkManager.Instance.GetLV() + " " + JCNetworkManager.Instance.GetNickName();                 
            }
            else if (pLabel[i].name == "MyRankingLabel")
            {
				string szGrade = DataManager.Instance().GetGameText("Warofhonor_votegrade");

				if (szGrade != null)
				{

					if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Rank == 0)
					{
						szGrade = string.Format(szGrade, "-");
					}
					else
					{
						szGrade = string.Format(szGrade, JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Rank);
					}
					
					pLabel[i].text = szGrade;
				}
			}
            else if (pLabel[i].name == "MyRecordLabel")
            {
				Title = DataManager.Instance().GetGameText("Warofhonor_score");

				if (string.IsNullOrEmpty(Title))
				{
					pLabel[i].text = string.Empty + JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Score;
				}
				else
				{
					if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Rank == 0) pLabel[i].text = string.Format(Title, "-");
					else pLabel[i].text = string.Format(Title, JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Score);
				}
			}
        }   

        UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);

        for (i = 0; i < pSprite.Length; ++i)
        {
            if (pSprite[i].name == "MedalSprite")
            {
                int iGrade = JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Grade;

                if (iGrade <= 0 || iGrade >= 10)
                    iGrade = 9;

                pSprite[i].spriteName = string.Format("GradeIcon{0}", iGrade);

                pSprite[i].MakePixelPerfect();
            }
        }

        // Clearing the applied state makes UpdateGuildFlag reapply the player's own server flag
        // texture on its next run.
        m_bChangeServerFlag[0] = false;
    }
    //==================================================================
    // UI 닫기
    //==================================================================
    public override bool CloseUI()
	{
        // The world arena is started in the game scene before this screen's own objects are freed.
        GameScene SceneObj = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
        SceneObj.StartWorldArena();

        for (int i = 0; i < UNITCOUNT; ++i)
        {
            if (m_pUnit[i] == null)
                continue;

            m_pUnit[i].Release();
            m_pUnit[i] = null;
        }   

        if (m_VsEffect != null)
        {
            EffectManager.Instance().DestroyEffect(m_VsEffect);
        }

        // Removes this UI from the UI manager by its registered name.
        UIManager.Instance().RemoveUI("CombineArenaReadyUI");

		return true;
    }   

    //==================================================================
    // 깃발 만들기
    //==================================================================     
    public void CreateGuildFlag()
    {
        // Both flags start unapplied, so UpdateGuildFlag looks up and sets their textures.
        m_bChangeServerFlag[0] = false;
        m_bChangeServerFlag[1] = false;

        // 내 길드 서버 깃발 만들기
        m_pServerFlag[0] = new GameUnit();
        m_pServerFlag[0].Create();
        m_pServerFlag[0].CreateModelDrawData(1985, 1.0f);
        m_pServerFlag[0].SetPosition(-1.75f, 39.3f, 6.61f);
        m_pServerFlag[0].SetActive(true);
        m_pServerFlag[0].GetDraw().SetScaleAuto(1.0f);
        m_pServerFlag[0].SetRotation(180);
        
        // 적 길드 서버 깃발 만들기
        m_pServerFlag[1] = new GameUnit();
        m_pServerFlag[1].Create();
        m_pServerFlag[1].CreateModelDrawData(1985, 1.0f);
        m_pServerFlag[1].SetPosition(1.75f, 39.3f, 6.61f);
        m_pServerFlag[1].GetDraw().SetScaleAuto(1.0f);
        m_pServerFlag[1].SetActive(true);
    }

    //==================================================================
    // 깃발 텍스쳐 바꾸기
    //==================================================================     
    public void UpdateGuildFlag()
    {
        int iIconIdx = 0;
                
        for (int i = 0; i < 2; i++)
        {
            if (m_pServerFlag[i] == null) 
                continue;

            // 플래그 업데이트 시켜주고...
            m_pServerFlag[i].Update();

            // 적용이 안되어있다면
            if (m_bChangeServerFlag[i] == false)
            {
                // Icon index 1 is the fallback when no server info is found. A server info whose
                // index is 0 skips the texture, so the flag is retried next frame.
                iIconIdx = 1;

                // Flag 0 uses the player's own server code; flag 1 uses the opponent's world code.
                if (i == 0)
                {
                    if (DataManager.Instance().GetMyInfo() != null && string.IsNullOrEmpty(DataManager.Instance().GetMyInfo().strServerCode) == false)
                    {
                        ConnectServerInfo pInfo = DataManager.Instance().FindServerByCode(DataManager.Instance().GetMyInfo().strServerCode.ToString());

                        if (pInfo != null)
                        {
                            iIconIdx = pInfo.iIconIdx;
                        }
                        else
                        {
                            iIconIdx = 1;
                        }
                    }
                }
                else
                {
                    if (JCNetworkManager.Instance.m_pWorldArenaInfo != null && JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser != null)
                    {
                        ConnectServerInfo pInfo = DataManager.Instance().FindServerByCode(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_WorldCode.ToString());

                        if (pInfo != null)
                        {
                            iIconIdx = pInfo.iIconIdx;
                        }
                        else
                        {
                            iIconIdx = 1;
                        }
                    }
                }

                if (iIconIdx != 0)
                {
                    // The index is zero-padded to four digits, so index 7 loads
                    // "serverdbanner/flag_0007".
                    UITextureInfo pInfo = UIManager.Instance().GetUITex(string.Format("serverdbanner/flag_{0:0000}", iIconIdx));

                    if (pInfo != null && pInfo.GetTex() != null)
                    {
                        // The result is kept so a failed texture swap is retried on later frames.
                        // On success the flag is shown without a shadow and starts its idle
                        // animation.
                        m_bChangeServerFlag[i] = m_pServerFlag[i].GetDraw().ChangeObjTexture("NPC0992_Arena_Flag_Staff", pInfo.GetTex());

                        if (m_bChangeServerFlag[i] == true)
                        {
                            m_pServerFlag[i].SetActive(true);
                            m_pServerFlag[i].GetDraw().EnableShadow(false);
                            m_pServerFlag[i].GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, true, 0.2f);
                        }
                    }
                }
            }
        }       
    }
};
