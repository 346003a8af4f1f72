/*
 * Shows a scrolling list of rule texts for the screen that opened it. SettingMainUI picks a
 * text-key pattern from the caller's type name, reads numbered game texts until one is missing,
 * and passes them to SettingRule. SettingRule fills one row per text plus a blank row and offsets
 * rows taller than a cell. Update runs SettingRule again three frames after loading, then handles
 * closing as a five-frame countdown that ends by removing the UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuleUI : UIBase
{
    /// <summary>
    /// Frames left before removal; zero means not closing. CloseUI and the close button both set it
    /// to 5.
    /// </summary>
    private int m_nRemoveCount;

    private DragPanel m_pNoticePanel;

    //data
    private bool m_bRuleTextLoad;
    /// <summary>
    /// Counts Update calls after loading, up to 3.
    /// </summary>
    private int m_nUpdateFrame;
    private List<string> m_plstRuleText;
    private UILabel  m_TitleLabel;

    public override void Create()
    {
        base.Create();
        // Without a parent nothing is bound, and m_pNoticePanel stays null.
        if (m_pParent == null)
            return;

        UIPanel[] upanelA = m_pParent.GetComponentsInChildren<UIPanel>();
        m_pNoticePanel = new DragPanel();
        // The panel wrapper is created only if a UIPanel named Panel exists, and it is created
        // against the parent, not that panel.
        for (int i = 0; i < upanelA.Length; ++i)
        {
            if (upanelA[i].name == "Panel")
            {
                m_pNoticePanel.Create(m_pParent);
                break;
            }
        }

        UILabel[] ulabelA = m_pParent.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < ulabelA.Length; ++i)
        {
            if (ulabelA[i].name == "TitleLabel")   //title
            {
                m_TitleLabel = ulabelA[i];
                break;
            }
        }

        m_pNoticePanel.ResetUICount(0, true);
        m_nUpdateFrame = 0;
        m_bRuleTextLoad = false;
    }
    /// <summary>
    /// Called with null, it reuses the stored list; this is how Update redoes the layout.
    /// </summary>
    private void SettingRule(List<string> plstText = null)
    {
        if (plstText != null)
            m_plstRuleText = plstText;

        m_pNoticePanel.ResetUICount(m_plstRuleText.Count + 1, true); //notice댓수에 + 1
        UILabel[] ulabelA;
        int nLineCount = 0;
        float fAddPos = 0;
        for (int i = 0; i < m_plstRuleText.Count + 1; ++i)  //notice댓수에 + 1
        {
            fAddPos = 0;
            ulabelA = m_pNoticePanel.GetItem(i).pPanelRootObj.GetComponentsInChildren<UILabel>(true);
            foreach (UILabel u in ulabelA)
            {
                if (u.name == "UserLabel")
                {
                    if (m_plstRuleText.Count > i)
                        u.text = m_plstRuleText[i];
                    else
                        u.text = string.Empty;

                    // Rows taller than a grid cell push the next rows down by the excess. A 3-line
                    // label needs 3 * 24 + 12 = 84, so with a cell height of 60 the offset is 24;
                    // a shorter label gets 0.
                    nLineCount = (int)u.relativeSize.y;
                    fAddPos = nLineCount * 24 + 12;
                    if (fAddPos > m_pNoticePanel.m_pOwnerGrid.cellHeight)
                        fAddPos -= m_pNoticePanel.m_pOwnerGrid.cellHeight;
                    else
                        fAddPos = 0;
                    break;
                }
            }

            UIGridOffset[] uGridOffsetA = m_pNoticePanel.GetItem(i).pPanelRootObj.GetComponentsInChildren<UIGridOffset>();
            UIGridOffset uGridOffset = null;
            // Only the first UIGridOffset under the row is set, and it is reset before adding, so
            // repeated calls do not accumulate.
            if (uGridOffsetA != null && uGridOffsetA.Length >= 1)
            {
                uGridOffset = uGridOffsetA[0];
                uGridOffset.cellOffset = 0;
                uGridOffset.cellOffset += fAddPos;
            }

        }
        m_pNoticePanel.Refresh(true);
        m_bRuleTextLoad = true;
    }

    public void SettingMainUI(UIBase pUi)
    {
        List<string> plstNoticeText = new List<string>();
        string strRuleTextFormat = null;
        string strRuleText = null;
        int mCount = 0;
        // Matching uses the caller's ToString; an unknown screen logs an error and removes this UI
        // instead of loading texts.
        switch (pUi.ToString())
        {
            case "ExploreUI":
                strRuleTextFormat = "RULEUI_EXPLORE_{0:000}";
                break;
            case "ArenaUI":
                strRuleTextFormat = "RULEUI_ARENA_{0:000}";
                break;
            case "ConquestUI":
                strRuleTextFormat = "RULEUI_CONQUEST_{0:000}";
                break;
            case "NewconquestUI":
                strRuleTextFormat = "RULEUI_SKYTOWER_{0:000}";
                break;
            case "NewconquestRaidStartUI":
                strRuleTextFormat = "RULEUI_BEHOLDER_{0:000}";
                break;
            case "RaidUI":
                strRuleTextFormat = "RULEUI_RAID_{0:000}";
                break;
            case "DungeonUI":
                strRuleTextFormat = "RULEUI_DUNGEON_{0:000}";
                break;
            case "GuildWarLobbyUI":
                strRuleTextFormat = "RULEUI_GUILDWARLOBBY_{0:000}";
                break;
            case "GuildUI":
                strRuleTextFormat = "RULEUI_GUILD_{0:000}";
                break;
            case "DailyDungeonUI":
                strRuleTextFormat = "RULEUI_WEEKLY_DUNGEON_{0:000}";
                break;
            case "EventNewYearDiceUI":
            case "EventNewyearUI":
                strRuleTextFormat = "RULEUI_Minigame_{0:000}";
                break;
            case "EventThanksGivingUI":
                strRuleTextFormat = "RULEUI_Minigame_Chuseok_{0:000}";
                break;
            case "VotePopupUI":
                strRuleTextFormat = "RULEUI_Warofhonorban_{0:000}";
                break;
            case "CombineArenaLobbyUI":
                strRuleTextFormat = "RULEUI_Warofhonor_{0:000}";
                break;
            case "GotchaUI":
                strRuleTextFormat = "RuleUI_Gacha_{0:000}";
                break;
            case "GuildMazeLobbyUI":
                strRuleTextFormat = "RuleUI_GuildMaze_{0:000}";
                break;
            case "LimitedEdition"://One-time package
            case "PackagePopupUI":
            {
                strRuleTextFormat = "RuleUI_Withdrawal_{0:000}";
                // These two screens also hide the title label.
                SetActive(m_TitleLabel, false);
            }
            break;
        
            default:
                DataManager.LogError("RuleUI Setting : Not Search UI");
                UIManager.Instance().RemoveUI("RuleUI");
                return;
        }

        // Keys are numbered from 1 with three digits, as in RULEUI_ARENA_001, and reading stops at
        // the first missing number, so a gap ends the list.
        while (true)
        {
            mCount += 1;
            strRuleText = DataManager.Instance().GetGameText(string.Format(strRuleTextFormat, mCount));
            if (strRuleText != null)
                plstNoticeText.Add(strRuleText);
            else
                break;
        }

        SettingRule(plstNoticeText);
    }
    public override bool Update()
    {
        // Before the texts are loaded, neither the second layout pass nor the close countdown
        // advances.
        if (!m_bRuleTextLoad)
            return true;

        if (m_nUpdateFrame < 3)
        {
            ++m_nUpdateFrame;
            if (m_nUpdateFrame == 3) //ui update후 연출 시작
                SettingRule();
        }

        if (m_nRemoveCount > 0) //제거?
        {
            --m_nRemoveCount;
            if (m_nRemoveCount <= 0)
            {
                UIManager.Instance().RemoveUI("RuleUI");
                // Returns false on the frame the UI is removed.
                return false;
            }
        }
        return true;
    }
    public override bool CloseUI()
    {
        // A second close during the countdown returns true without calling the base again.
        if (m_nRemoveCount > 0)
            return true;
        m_nRemoveCount = 5;
        return base.CloseUI();
    }
    public override void OnClick(GameObject gs)
    {
        // Clicks are ignored once closing has begun; the close button starts the countdown, but
        // the click still reaches the base handler.
        if (m_nRemoveCount > 0)
            return;
        if (gs.name == "CloseButton")
            m_nRemoveCount = 5;
        base.OnClick(gs);
    }


}
