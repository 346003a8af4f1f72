/*
 * Shows the guild maze lobby, filled from JCNetworkManager.Instance.m_GuildMazeLobbyInfo. Create
 * finds the reward panels and label by child name, and Refresh draws the boss, HP gauges, rank
 * frame, labels and reward icons from that info. m_bRefreshState links SetInfo, SetActive and
 * Update: clearing it makes the next Update run Refresh, and SetActive(true) with it set sends a
 * lobby info request whose reply also calls Refresh. Update redraws the timer texts and enter
 * button every frame, and asks for lobby info again once after a cleared floor's challenge time
 * runs out. The scriptorium button sends a record request and opens GuildScriptoriumUI at the same
 * time, and m_sRecordError settles whichever finishes first.
 */
using System;
using UnityEngine;

internal class GuildMazeLobbyUI : UIBase
{
    private int m_FloorIndex;
    /// <summary>
    /// Set in Create from the "ClearReward" child under "NomalSeasonInfoPanel". SetRewardUI fills
    /// its ItemIcon slots with type 2 rewards. Create reads it without a null check, so the panel
    /// must exist in the prefab.
    /// </summary>
    private GameObject ClearRewardUIObject;
    /// <summary>
    /// Like ClearRewardUIObject, but under the "RandomReward" child and filled with type 3 rewards.
    /// </summary>
    private GameObject RandomRewardUIObject;
    /// <summary>
    /// Texture handle for the "MapImg" texture, replaced on every Refresh. Release frees its asset
    /// by name, and UpdateTextureLoadActive reports whether it has loaded.
    /// </summary>
    private UITextureInfo m_pMapImgInfo;
    /// <summary>
    /// Shown only while the reward grid on the cleared-floor panel has no entries, and hidden once
    /// it has data.
    /// </summary>
    private UILabel m_RewardLordingLabel;
    /// <summary>
    /// Built on the "Complete" object when the floor is cleared, and ticked in every Update.
    /// </summary>
    private GuildMazeLobbyRewardDragGrid Grid = new GuildMazeLobbyRewardDragGrid();
    private ModeStart m_pModeStart = new ModeStart();
    /// <summary>
    /// When false, the next Update runs Refresh and sets it back to true. When true, the next
    /// SetActive(true) sends a lobby info request and clears it, which also makes the following
    /// Update refresh at once with the data already held.
    /// </summary>
    private bool m_bRefreshState = true;
    /// <summary>
    /// One-shot guard for the re-request in Update. It is never set back to true in this class, so
    /// that request goes at most once per instance.
    /// </summary>
    private bool m_bRewardState = true;
    /// <summary>
    /// Holds a failed record request's error code when the reply arrives before GuildScriptoriumUI
    /// exists. Callback_GuildScriptoriumUI then removes that UI and resets this to 0.
    /// </summary>
    private short m_sRecordError;
    public GuildMazeLobbyUI()
    {
    }

    /// <summary>
    /// Binds the UI objects by name, hides the reward slots, then draws once. Passing true to
    /// GetComponentsInChildren includes inactive children, so objects hidden in the prefab are
    /// still found.
    /// </summary>
    public override void Create()
    {
        Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
        int num = 0;
        for (num = 0; num < componentsInChildren.Length; num++)
        {
            // Only the subtree of "NomalSeasonInfoPanel" is searched. If several children share a
            // reward name, the last one found wins.
            if (!(componentsInChildren[num].name == "NomalSeasonInfoPanel"))
            {
                continue;
            }
            Transform[] transformArray1 = componentsInChildren[num].GetComponentsInChildren<Transform>(true);
            for (int j = 0; j < transformArray1.Length; j++)
            {
                if (transformArray1[j].name == "ClearReward")
                {
                    this.ClearRewardUIObject = transformArray1[j].gameObject;
                }
                else if (transformArray1[j].name == "RandomReward")
                {
                    this.RandomRewardUIObject = transformArray1[j].gameObject;
                }
            }
        }
        // The label is searched across the whole screen, not just the panel, and its loading text
        // comes from the game text table.
        UILabel[] componentsInChildren1 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
        for (num = 0; num < componentsInChildren1.Length; num++)
        {
            if ((componentsInChildren1[num].name != "RewardLordingLabel"))
            {
                continue;
            }
            this.m_RewardLordingLabel = componentsInChildren1[num];
            this.m_RewardLordingLabel.text = DataManager.Instance().GetGameText("Maze_RandomLording");
        }
        // All ItemIcon1..3 slots start hidden. SetRewardUI activates only the slots that receive a
        // reward, so unused slots stay invisible.
        Transform[] transformArray2 = this.ClearRewardUIObject.GetComponentsInChildren<Transform>(true);
        for (num = 0; num < transformArray2.Length; num++)
        {
            if (!(transformArray2[num].name == "ItemIcon1") && !(transformArray2[num].name == "ItemIcon2") && !(transformArray2[num].name == "ItemIcon3"))
            {
                continue;
            }
            transformArray2[num].gameObject.SetActive(false);
        }
        Transform[] transformArray3 = this.RandomRewardUIObject.GetComponentsInChildren<Transform>(true);
        for (num = 0; num < transformArray3.Length; num++)
        {
            if (!(transformArray3[num].name == "ItemIcon1") && !(transformArray3[num].name == "ItemIcon2") && !(transformArray3[num].name == "ItemIcon3"))
            {
                continue;
            }
            transformArray3[num].gameObject.SetActive(false);
        }
        // SetInfo clears m_bRefreshState, so the first Update after Create calls Refresh again
        // even though Refresh also runs below.
        this.SetInfo(1);
        base.Create();
        this.Refresh();
        this.Grid.SetTipBaseUI(this);
    }

    public override void OnClick(GameObject gs)
    {
        // Dispatches on the clicked object's name. "ScriptoriumButton" skips every branch and
        // reaches the code at the bottom, and unknown names return without doing anything.
        string name = gs.name;
        if (name != "ScriptoriumButton")
        {
            if (name == "GuildMazeButton")
            {
                UIManager.Instance().AddUI("GuildMazeStartUI", new UICallback(this.Callback_GuildMazeStartUI), 0);
                return;
            }
            if (name == "CloseButton")
            {
                this.CloseUI();
                return;
            }
            if (name == "SoldierRegisterButton")
            {
                UIManager.Instance().AddUI("GuildSoldierRegisterUI", new UICallback(this.Callback_GuildSoldierRegisterUI), 0);
                return;
            }
            if (name == "MazeRankRewardButton")
            {
                UIManager.Instance().AddUI("GuildMazeRewardPopupUI", new UICallback(this.Callback_GuildMazeRewardPopupUI), 0);
                return;
            }
            if (name == "CheckSoldierButton")
            {
                UIManager.Instance().AddUI("GuildTestSoldierUI", new UICallback(this.Callback_GuildTestSoldierUI), 0);
                return;
            }
            if (name != "RuleButton")
            {
                return;
            }

            UIManager.Instance().AddUI("RuleUI", new UICallback(Callback_RuleUI), 0);
            return;
        }

        // Cleared before the new request so that an error from an earlier click cannot remove the
        // UI opened now.
        m_sRecordError = 0;
        // The record request and the AddUI below run together. If the reply fails while the UI
        // exists, JCCallbackFunc_SendGetMyGuildRecordReq removes the UI. If the UI does not exist
        // yet, the error is stored for Callback_GuildScriptoriumUI to act on.
        JCNetworkManager.Instance.SendGetMyGuildRecordReq(new JCCallbackFunc(this.JCCallbackFunc_SendGetMyGuildRecordReq));

        UIManager.Instance().AddUI("GuildScriptoriumUI", new UICallback(this.Callback_GuildScriptoriumUI), 0);
    }

    protected override string GetClassName()
    {
        return "GuildMazeLobbyUI";
    }
    
    public void Callback_GuildMazeStartUI(UIBase pUi, int iSel)
    {
        if (pUi == null)
        {
            return;
        }
        // The new popup covers the lobby, so this screen is hidden once the popup has been
        // created.
        this.SetActive(false);
    }

    public void Callback_GuildSoldierRegisterUI(UIBase pUi, int iSel)
    {
        if (pUi == null)
        {
            return;
        }
        this.SetActive(false);
    }

    /// <summary>
    /// Shows GuildUI again before closing. GetUI's result is used unchecked, so GuildUI must be
    /// registered, and the method always reports true.
    /// </summary>
    public override bool CloseUI()
    {
        UIBase uI = UIManager.Instance().GetUI("GuildUI");
        uI.SetActive(true);
        base.CloseUI();
        return true;
    }

    public void Callback_GuildTestSoldierUI(UIBase pUi, int iSel)
    {
        if (pUi == null)
        {
            return;
        }
        // Direct cast: the "ALLBG" UI must be an AllBGUI, or this throws. The shared background is
        // hidden along with this screen.
        AllBGUI uI = (AllBGUI) UIManager.Instance().GetUI("ALLBG");
        uI.SetActive(false);
        this.SetActive(false);
    }

    /// <summary>
    /// Marks a refresh as pending. The next Update redraws from the lobby info, not from
    /// FloorIndex.
    /// </summary>
    public void SetInfo(int FloorIndex)
    {
        this.m_FloorIndex = FloorIndex;
        this.m_bRefreshState = false;
    }

    /// <summary>
    /// Fills the last-hit panel inside obj. The chosen entry is the first special reward with
    /// m_RewardType 4 and a positive m_RewardTID. If no such entry exists, or obj has no
    /// "LastAttackUser" child, nothing changes.
    /// </summary>
    private void SetCompleteSlayerUI(GameObject obj)
    {
        int num = -1;
        for (int i = 0; i < JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_SpecialRewardInfo.Length; i++)
        {
            GUILD_MAZE_SPECIAL_REWARD_INFO gUILD_MAZE_SPECIAL_REWARD_INFO = JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_SpecialRewardInfo[i];
            if (gUILD_MAZE_SPECIAL_REWARD_INFO.m_RewardType == 4 && gUILD_MAZE_SPECIAL_REWARD_INFO.m_RewardTID > 0)
            {
                num = i;
                break;
            }
        }
        GameObject gameObject = null;
        Transform[] componentsInChildren = obj.GetComponentsInChildren<Transform>(true);
        for (int j = 0; j < componentsInChildren.Length; j++)
        {
            // Scans the whole array without breaking, so the last child named "LastAttackUser" is
            // the one used.
            if ((componentsInChildren[j].name == "LastAttackUser"))
            {
                gameObject = componentsInChildren[j].gameObject;
            }
        }
        if ((num != -1 && !(gameObject == null)))
        {
            GUILD_MAZE_SPECIAL_REWARD_INFO gUILD_MAZE_SPECIAL_REWARD_INFO1 = JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_SpecialRewardInfo[num];
            Transform[] transformArray = gameObject.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < transformArray.Length; i++)
            {
                string name = transformArray[i].name;
                // "ItemIcon" shows the hero who landed the hit, from m_CharTID and m_CharRare.
                // "ItemIcon1" shows the reward item with its tooltip.
                if (name == "ItemIcon")
                {
                    this.SetHeroIcon(transformArray[i].gameObject, gUILD_MAZE_SPECIAL_REWARD_INFO1.m_CharTID, 0, gUILD_MAZE_SPECIAL_REWARD_INFO1.m_CharRare, 0);
                }
                else if (name == "ItemIcon1")
                {
                    this.SetIconUI(gUILD_MAZE_SPECIAL_REWARD_INFO1.m_RewardTID, transformArray[i].gameObject, 0, 0, 0, 0, 1, null, 1f, false);
                    this.SetIconTip(gUILD_MAZE_SPECIAL_REWARD_INFO1.m_RewardTID, transformArray[i].gameObject, 0, 0.5f);
                }
            }
            UILabel[] uILabelArray = gameObject.GetComponentsInChildren<UILabel>(true);
            for (int i = 0; i < uILabelArray.Length; i++)
            {
                if ((uILabelArray[i].name == "UserLabel"))
                {
                    uILabelArray[i].text = gUILD_MAZE_SPECIAL_REWARD_INFO1.m_NickName;
                }
            }
        }
	}

    /// <summary>
    /// Redraws the whole lobby from m_GuildMazeLobbyInfo. It does nothing until that info has
    /// arrived, and the network reply callback can call it again at any time.
    /// </summary>
    private void Refresh()
    {
        if (JCNetworkManager.Instance.m_GuildMazeLobbyInfo == null)
        {
            return;
        }
        CharacterData characterData = DataManager.Instance().GetCharacterData(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_EnemyTID);
        float cHP = 0f;
        // Boss HP as a fraction. Both values must be nonzero, which avoids a divide by zero: CurHP
        // 750 and MaxHP 1000 give 0.75, and CurHP 0 gives 0.
        if (JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP != 0f &&
            JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP != 0f)
        {
            cHP = (float)JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP / (float)JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP;
        }

        Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if ((componentsInChildren[i].name != "HeroIcon"))
            {
                if ((componentsInChildren[i].name != "Complete"))
                {
                    // Only a "GuildMazeMap" object whose parent is also named "GuildMazeMap"
                    // passes. The map is shown while the boss has HP and hidden once CurHP is 0.
                    if ((!(componentsInChildren[i].name == "GuildMazeMap")
                        || !(componentsInChildren[i].parent.name == "GuildMazeMap")))
                    {
                        continue;
                    }

                    if (JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP == 0f)
                    {
                        componentsInChildren[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        componentsInChildren[i].gameObject.SetActive(true);
                    }

                    continue;
                }

                // "Complete" is the cleared-floor panel, shown only when CurHP is 0. It is filled
                // with the last-hit info and the reward grid, and the grid is rebuilt on every
                // Refresh.
                if (JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP != 0f)
                {
                    componentsInChildren[i].gameObject.SetActive(false);
                    continue;
                }

                componentsInChildren[i].gameObject.SetActive(true);
                this.SetCompleteSlayerUI(componentsInChildren[i].gameObject);
                this.Grid.Create(componentsInChildren[i].gameObject, 1);
                this.Grid.SetList();
                this.Grid.Refresh();
                // The loading label is visible only while the grid reports zero entries. Both
                // branches end the iteration, whether through continue or by falling to the loop's
                // end.
                if ((this.m_RewardLordingLabel != null))
                {
                    if ((this.Grid.GetDataNum() == 0))
                    {
                        this.m_RewardLordingLabel.gameObject.SetActive(true);
                        continue;
                    }
                    this.m_RewardLordingLabel.gameObject.SetActive(false);
                }
            }
            else
            {
                if (componentsInChildren[i].parent != null)
                {
                    if ((componentsInChildren[i].parent.name == "TopUser"))
                    {
                        // The player's own hero icon under "TopUser" uses the leader slot 0
                        // character. If no character is in that slot, the icon is left as it was.
                        JCItemCharacter cItemCharacter = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0);
                        if (cItemCharacter != null)
                        {
                            this.SetHeroIcon(componentsInChildren[i].gameObject, cItemCharacter.m_TID,
                                cItemCharacter.m_Grade, cItemCharacter.m_Rare, cItemCharacter.m_Rare);
                        }
                    }
                    else if ((componentsInChildren[i].parent.name == "FriendGuildProf"))
                    {
                        int monsterID = this.GetMonsterID();
                        int num = this.GetFloorIndex();
                        // The enemy slot is drawn from the first spawn entry of the maze monster
                        // data for the current boss TID. m_SpawnList must have at least one entry
                        // whenever that data exists.
                        GuildMazeMonster guildMazeMonsterItem = DataManager.Instance().GetGuildMazeMonsterItem(monsterID);
                        if (guildMazeMonsterItem != null)
                        {
                            int boss = guildMazeMonsterItem.m_SpawnList[0].m_Boss;
                            int itemDisplayID = guildMazeMonsterItem.m_SpawnList[0].m_ItemDisplayID;
                            int itemGrade = guildMazeMonsterItem.m_SpawnList[0].m_ItemGrade;
                            int itemRare = guildMazeMonsterItem.m_SpawnList[0].m_ItemRare;
                            this.SetEnemySlot(EPlaySlotType.EPlaySlotType_GuildMaze, componentsInChildren[i].gameObject,
                                monsterID, boss, itemDisplayID, itemRare, itemGrade, num, 0, 0);
                        }
                    }
                }
            }
            
        }
        // HP-driven gauges and the floor's rank frame, found by sprite name across the whole
        // screen.
        UISprite[] uISpriteArray = this.m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < uISpriteArray.Length; i++)
        {
            string name = uISpriteArray[i].name;
            switch (name)
            {
                case "SummonBar":
                {
                    float single = 0f;
                    if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP != 0f &&
                         JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP != 0f))
                    {
                        single = (float)JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP /
                                 (float)JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP;
                    }

                    uISpriteArray[i].fillAmount = single;
                    break;
                }
                case "Frame":
                {
                    if ((uISpriteArray[i].transform.parent.name == "NomalSeasonInfo"))
                    {
                        string str = string.Empty;
                        // Picks the frame in bands of 50 floors: levels 1–50 give Rank9Frame,
                        // 51–100 give Rank8Frame, and so on up to 351–400 for Rank2Frame, while
                        // 401 and up give Rank1Frame. Level 0 gives (0-1)/50 = 0 under C# integer
                        // division, so it also shows Rank9Frame.
                        switch ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MazeLevel - 1) / 50)
                        {
                            case 0:
                                str = "Rank9Frame";
                                break;
                            case 1:
                                str = "Rank8Frame";
                                break;
                            case 2:
                                str = "Rank7Frame";
                                break;
                            case 3:
                                str = "Rank6Frame";
                                break;
                            case 4:
                                str = "Rank5Frame";
                                break;
                            case 5:
                                str = "Rank4Frame";
                                break;
                            case 6:
                                str = "Rank3Frame";
                                break;
                            case 7:
                                str = "Rank2Frame";
                                break;
                            default:
                                str = "Rank1Frame";
                                break;
                        }

                        uISpriteArray[i].spriteName = str;
                    }

                    break;
                }
                // Five segments, each covering one fifth of HP, with segment 1 as the top fifth.
                // At cHP 0.7, bar 1 is 0, bar 2 is (0.7-0.6)/0.2 = 0.5, and bars 3–5 are clamped
                // to 1.
                case "SummonGaugeBar1":
                    uISpriteArray[i].fillAmount = Math.Min(1f, Math.Max(0f, cHP - 0.8f) / 0.2f);
                    break;
                case "SummonGaugeBar2":
                    uISpriteArray[i].fillAmount = Math.Min(1f, Math.Max(0f, cHP - 0.6f) / 0.2f);
                    break;
                case "SummonGaugeBar3":
                    uISpriteArray[i].fillAmount = Math.Min(1f, Math.Max(0f, cHP - 0.4f) / 0.2f);
                    break;
                case "SummonGaugeBar4":
                    uISpriteArray[i].fillAmount = Math.Min(1f, Math.Max(0f, cHP - 0.2f) / 0.2f);
                    break;
                case "SummonGaugeBar5":
                    uISpriteArray[i].fillAmount = Math.Min(1f, cHP / 0.2f);
                    break;
            }
        }
        UILabel[] nameArray = this.m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < nameArray.Length; i++)
        {
            string name = nameArray[i].name;
            switch (name)
            {
                case "DamageScoreValueLabel":
                    nameArray[i].text = string.Empty + JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MyTotalDamage;
                    break;
                case "RankingLabel":
                {
                    if ((nameArray[i].transform.parent.name == "TopUser"))
                    {
                        // A rank of 0 is shown as "-" instead of a formatted rank.
                        if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MyRank == 0))
                        {
                            nameArray[i].text = "-";
                            break;
                        }

                        nameArray[i].text = string.Format(DataManager.Instance().GetGameText("GuildUI_RecordRanking"),
                            JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MyRank);
                    }

                    break;
                }
                case "MyChallengeValueLabel":
                    nameArray[i].text = string.Format(DataManager.Instance().GetGameText("Maze_Count"),
                        JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MyChallengeCount);
                    break;
                case "GuildMazeTitleLabel":
                {
                    string gameText = DataManager.Instance().GetGameText("Maze_Floor");
                    nameArray[i].text = string.Format(DataManager.Instance().GetGameText("Maze_Floor"),
                        JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MazeLevel);
                    break;
                }
                case "HeroNameLabel":
                {
                    CharacterData characterDatum = DataManager.Instance().GetCharacterData(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_EnemyTID);
                    if ((characterDatum != null))
                    {
                        nameArray[i].text = characterDatum.pItemName;
                    }

                    break;
                }
                case "SummonPercentLabel":
                {
                    float single1 = 0f;
                    if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP != 0f &&
                         JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP != 0f))
                    {
                        // Percent value passed into the localized format, so 750 of 1000 gives 75.
                        single1 = (float)JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP /
                                  (float)JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MaxHP * 100f;
                    }

                    nameArray[i].text = string.Format(DataManager.Instance().GetGameText("Maze_BossHpPercent"), single1);
                    break;
                }
                case "ChallengeValueLabel":
                    nameArray[i].text = "" + JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_GuildChallengeCount;
                    break;
                case "LastAttackLabel":
                {
                    // Uses CurHP <= 0, while most other checks here compare with 0 exactly. A
                    // cleared floor shows the clear-time caption, otherwise the last-attack
                    // caption.
                    if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP <= 0))
                    {
                        nameArray[i].text = DataManager.Instance().GetGameText("Maze_ClearTimeName");
                        break;
                    }

                    nameArray[i].text = DataManager.Instance().GetGameText("Maze_LastAttack");
                    break;
                }
                case "ChallengeLabel":
                    nameArray[i].text = DataManager.Instance().GetGameText("Maze_ChallengeCount");
                    break;
                case "GuildMazeStoryLabel":
                {
                    if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP == 0f))
                    {
                        nameArray[i].gameObject.SetActive(false);
                        break;
                    }

                    nameArray[i].gameObject.SetActive(true);
                    break;
                }
                case "GuildWarMapNameLabel":
                {
                    if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP == 0f))
                    {
                        nameArray[i].gameObject.SetActive(false);
                        break;
                    }

                    nameArray[i].gameObject.SetActive(true);
                    break;
                }
                case "FinalBlowTitleLabel":
                    nameArray[i].text = DataManager.Instance().GetGameText("Maze_FinalBlow");
                    break;
                case "RandomGainerLabel":
                    nameArray[i].text = DataManager.Instance().GetGameText("Maze_RandomGainer");
                    break;
                case "TimeCountTxtLabel":
                {
                    // RefreshTimeUI rewrites this label on every Update based on m_ReceiveReward,
                    // so this text lasts only until the next frame.
                    if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP == 0f))
                    {
                        nameArray[i].text = DataManager.Instance().GetGameText("Maze_NextFloor");
                        break;
                    }

                    nameArray[i].text = DataManager.Instance().GetGameText("Maze_RemainingChallengeTime");
                    break;
                }
                case "AttackTimeLabel":
                {
                    // The elapsed time is written here only for a cleared floor with a nonzero
                    // time. RefreshTimeUI leaves the label alone in that case and overwrites it
                    // while the boss is alive.
                    if ((JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_PastTimeLastAttack != 0L &&
                         JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP == 0f))
                    {
                        nameArray[i].text =
                            DataManager.Instance().GetTimeText(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_PastTimeLastAttack);
                    }

                    break;
                }
            }
        }
        UITexture[] mapImg1 = this.m_pParent.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < mapImg1.Length; i++)
        {
            if ((mapImg1[i].name == "MapImg"))
            {
                // Loads the same fixed map asset on every Refresh, replacing the stored handle
                // that Release frees.
                this.m_pMapImgInfo = UIManager.Instance().GetUITex("guildmaze/guildmazemap1");
                mapImg1[i].SetCustomTexture(this.m_pMapImgInfo);
            }
        }
        // Clear rewards are type 2 and random rewards type 3. Slot numbers start at 1 to match the
        // ItemIcon1..3 names, so a fourth reward finds no "ItemIcon4" and is not shown.
        int num1 = 1;
        int num2 = 2;
        int rewardCount = this.GetRewardCount(num2);
        int num3 = 0;
        while (num3 < rewardCount)
        {
            this.SetClearRewardUI(num1, this.GetRewardItemID(num2, num3), this.GetRewardItemCount(num2, num3));
            num1++;
            num3++;
        }
        int num4 = 1;
        int num5 = 3;
        int randomRewardCount = this.GetRewardCount(num5);
        for (int i = 0; i < randomRewardCount; i++)
        {
            this.SetRandomRewardUI(num4, this.GetRewardItemID(num5, i), this.GetRewardItemCount(num5, i));
            num4++;
        }
    }

    /// <summary>
    /// This and the next two methods pass Type and Index to the lobby info. Index is 0-based and
    /// Type uses the same codes as Refresh (2 for clear, 3 for random).
    /// </summary>
    private int GetRewardItemCount(int Type, int Index)
    {
        return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemCount(Type, Index);
    }

    private int GetRewardItemID(int Type, int Index)
    {
        return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemID(Type, Index);

    }

    private int GetRewardCount(int Type)
    {
        return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardTypeCount(Type);
    }
    
    private void SetClearRewardUI(int Index, int ItemId, int ItemNum)
    {
        this.SetRewardUI(this.ClearRewardUIObject, Index, ItemId, ItemNum);
    }

    private void SetRandomRewardUI(int Index, int ItemId, int ItemNum)
    {
        this.SetRewardUI(this.RandomRewardUIObject, Index, ItemId, ItemNum);
    }

    /// <summary>
    /// Activates the first child of Object named "ItemIcon" + Index, draws the item icon with its
    /// count and tooltip, then stops. A null Object or a missing slot leaves the UI unchanged.
    /// </summary>
    private void SetRewardUI(GameObject Object, int Index, int ItemId, int ItemNum)
    {
        if (Object == null)
            return;
        Transform[] componentsInChildren = Object.GetComponentsInChildren<Transform>(true);
        int i = 0;
        while (i < componentsInChildren.Length)
        {
            if (!(componentsInChildren[i].name == ("ItemIcon" + Index)))
            {
                i++;
            }
            else
            {
                componentsInChildren[i].gameObject.SetActive(true);
                this.SetIconUI(ItemId, componentsInChildren[i].gameObject, 0, 0, 0, ItemNum, 1, null, 1f, false);
                this.SetIconTip(ItemId, componentsInChildren[i].gameObject, ItemNum, 0.5f);
                break;
            }
        }
    }

    /// <summary>
    /// Reads the floor from the lobby info, not from m_FloorIndex.
    /// </summary>
    private int GetFloorIndex()
    {
        return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MazeLevel;
    }

    private int GetMonsterID()
    {
        return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_EnemyTID;
    }

    public void Callback_GuildMazeRewardPopupUI(UIBase pUi, int iSel)
    {
        if (pUi == null)
        {
            return;
        }
    }

    public void Callback_GuildUI(UIBase pUi, int iSel)
    {
		if(pUi == null)
		{
			return;
		}
		
		SetActive(false);
	}
	
    /// <summary>
    /// Activation comes first. The lobby request is sent only when m_bRefreshState is set, and
    /// clearing the flag also makes the next Update redraw at once with the current data.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);
        if (this.m_bRefreshState && bActive)
        {
            JCNetworkManager.Instance.SendGetGuildMazeLobbyInfoReq(new JCCallbackFunc(this.JCCallbackFunc_SendGetGuildMazeLobbyInfoReq));
            this.m_bRefreshState = false;
        }
    }

    /// <summary>
    /// Per-frame text that depends on the clock: last attack time, challenge countdown, entry
    /// cooldown, reward state and the enter button. It reads m_GuildMazeLobbyInfo without a null
    /// check.
    /// </summary>
    private void RefreshTimeUI()
    {
        UILabel[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            string name = componentsInChildren[i].name;
            if (name == "AttackTimeLabel")
            {
                // A zero time shows "-". A nonzero time is rewritten only while the boss has HP,
                // so after a clear the value set by Refresh stays.
                if (JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_PastTimeLastAttack != 0L)
                {
                    if (JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP > 0.0 )
                    {
                        componentsInChildren[i].text =
                          DataManager.Instance().GetLastLoingTime(
                              JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_PastTimeLastAttack);
                    }
                    
                }
                else
                {
                    componentsInChildren[i].text = "-";
                }
            }
            else if (name == "TimeCountLabel")
            {
                componentsInChildren[i].text =
                    DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_ChallengableTime);
            }
            else if (name == "GuildWarLabel")
            {
                // Just the enter caption when the entry cooldown is over or the floor is cleared.
                // Otherwise the remaining cooldown is added on a second line.
                if ((DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_NextEnterTime) <= 0L
                     || JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP <= 0.0 ))
                {
                    componentsInChildren[i].text = DataManager.Instance().GetGameText("guild_warenter");
                }
                else
                {
                    componentsInChildren[i].text =
                    string.Concat(DataManager.Instance().GetGameText("guild_warenter"), "\n",
                        DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_NextEnterTime));
                }
            }
            else if (name == "TimeCountTxtLabel")
            {
                // m_ReceiveReward 0 selects the settlement-complete text, and any other value
                // selects the next-floor text.
                if (JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_ReceiveReward == 0)
                {
                    componentsInChildren[i].text = DataManager.Instance().GetGameText("Maze_SettlementComplete");
                }
                else
                {
                    componentsInChildren[i].text = DataManager.Instance().GetGameText("Maze_NextFloor");
                }
            }
        }
        UIButton[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < componentsInChildren2.Length; i++)
        {
            if ((componentsInChildren2[i].name == "GuildMazeButton"))
            {
                // Entry is blocked while the cooldown has time left or the boss HP is 0. It is
                // allowed only when both conditions are clear.
                if ((DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_NextEnterTime) > 0L || JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP == 0L ))
                {
                    componentsInChildren2[i].EnableButton(false);
                }
                else
                {
                    componentsInChildren2[i].EnableButton(true);
                }
            }
        }
    }

    public override bool Update()
    {
        // Runs the refresh that SetInfo or SetActive left pending. This is also how the first
        // frame after Create draws again.
        if (!this.m_bRefreshState)
        {
            this.Refresh();
            this.m_bRefreshState = true;
        }

        this.RefreshTimeUI();

        // 재도전 가능 시간이 남아있지 않고 층 보상을 받지 않았을 때만
        if ((DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_ChallengableTime) <= 0L)
            && (JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_CurHP == 0L) && this.m_bRewardState)
        {
            // Cleared before sending so later frames do not resend. The reply goes to
            // JCCallbackFunc_SendGetGuildMazeLobbyInfoReq, which redraws.
            this.m_bRewardState = false;
            JCNetworkManager.Instance.SendGetGuildMazeLobbyInfoReq(new JCCallbackFunc(this.JCCallbackFunc_SendGetGuildMazeLobbyInfoReq));
        }
        this.Grid.Update();
        return true;
    }

    /// <summary>
    /// Redraws whatever sError is. Refresh itself returns early if the lobby info is still null.
    /// </summary>
    public void JCCallbackFunc_SendGetGuildMazeLobbyInfoReq(short sError)
    {
        this.Refresh();
    }

    public void JCCallbackFunc_SendGetMyGuildRecordReq(short sError)
    {

        // Null when the record reply arrives before AddUI has created the scriptorium UI.
        GuildScriptoriumUI uI = UIManager.Instance().GetUI("GuildScriptoriumUI") as GuildScriptoriumUI;
        if ((sError != 0))
        {

            if ((uI != null))
            {
                UIManager.Instance().RemoveUI("GuildScriptoriumUI");
            }
            else
            {
                // The UI is not open yet, so the error is kept for Callback_GuildScriptoriumUI to
                // act on when the UI arrives.
                m_sRecordError = sError;
            }

            return;
        }

        if (uI == null)
        {
            return;
        }

        // Success with the UI already open runs the same setup path as the AddUI callback.
        Callback_GuildScriptoriumUI(uI, 0);
    }

    /// <summary>
    /// Reached both from AddUI and from a successful record reply. It removes the UI on a stored
    /// error, hides it when there are no member records, and otherwise shows it, calls Init and
    /// selects list panel 1.
    /// </summary>
    public void Callback_GuildScriptoriumUI(UIBase pUi, int iSel)
    {
        if (pUi == null)
        {
            return;
        }

        if (m_sRecordError != 0)
        {
            UIManager.Instance().RemoveUI("GuildScriptoriumUI");
            m_sRecordError = 0;
            return;
        }

        // Cast with as: if pUi is not a GuildScriptoriumUI this is null and the calls below throw.
        GuildScriptoriumUI uI = pUi as GuildScriptoriumUI;
        if ((JCNetworkManager.Instance.m_lstGuildMemberRecord.Count <= 0))
        {
            uI.SetActive(false);
            return;
        }
        
        uI.SetActive(true);
        uI.Init();
        uI.SetListPanelIndex(1);
    }

    public void Set(GameObject Obj)
    {
        Transform[] transformArray = this.m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < transformArray.Length; i++)
        {
            string name = transformArray[i].name;
            switch (name)
            {
                    case "RandomReward":
                    {
                        for (int num = 0; num < transformArray[i].GetChildCount(); num++)
                        {
                            Transform child = transformArray[i].GetChild(num);
                        }
                        break;
                    }
                    case "RewardUserInfo":
                    {
                        break;
                    }
                    case "RewardUser":
                    {
                        for (int num = 0; num < transformArray[i].GetChildCount(); num++)
                        {
                            Transform child1 = transformArray[i].GetChild(num);
                        }
                        break;
                    }
            }
        }
    }

    public void Callback_RuleUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
        {
            return;
        }
        // Gives the rule popup this lobby as its main UI.
        RuleUI ruleUI = pUi as RuleUI;
        ruleUI.SettingMainUI(this);
    }

    /// <summary>
    /// Frees the map texture asset before the base release, and only if Refresh ever loaded one.
    /// </summary>
    public override void Release()
    {
        if (this.m_pMapImgInfo != null)
        {
            UIManager.Instance().RemoveTextureAsset(this.m_pMapImgInfo.m_strAssetName);
        }
        base.Release();
    }
    /// <summary>
    /// False before the first Refresh has requested the map texture and while it is still loading.
    /// True once IsLoad reports it ready.
    /// </summary>
    public bool UpdateTextureLoadActive()
	{
		if (m_pMapImgInfo == null ||
            m_pMapImgInfo.IsLoad() == false)
			return false;

		return true;
	}
}
