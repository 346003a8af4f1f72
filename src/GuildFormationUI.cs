/*
 * Edits the two guild war parties, each mapped to its own play slot type. ModeStart does the slot
 * work and FormationUI holds the selection. Create registers this UI with GuildWarUIManager, hides
 * the top menu, finds each party's edit and OK buttons and hero icons, and refreshes five slots
 * per party and the total power. Editing one party disables the other party's buttons and swaps
 * its own edit button for OK, and pressing OK restores them. Closing requires at least one
 * character in either party, then waits out a two-Update countdown before the UIs are removed.
 */
using UnityEngine;

public class GuildFormationUI : UIBase
{
    /// <summary>
    /// Counts the Update calls left before release: 0 means open, RemoveUI sets 2 and Update
    /// decrements it. While it is positive, clicks are ignored.
    /// </summary>
    protected int m_iCloseCount;

    /// <summary>
    /// While true, OnClick ignores every click.
    /// </summary>
    protected bool m_bServerWait;

    public GameObject m_pObjectParty1;

    public GameObject m_pObjectParty2;

    protected UIButton m_pButtonParty1;

    protected UIButton m_pButtonParty2;

    protected UIButton m_pButtonOk1;

    protected UIButton m_pButtonOk2;

    /// <summary>
    /// Shared by both parties. Every edit click re-creates it and sets the slot type of the party
    /// being edited.
    /// </summary>
    public ModeStart m_pModeStart = new ModeStart();

    public override void Create()
    {
        // Registered before base.Create. ReleaseUI unregisters it.
        GuildWarUIManager.Instance().AddGuildSubUI(this);
        base.Create();
        m_pModeStart.Create(m_pParent, this);
        // Starts on party 1's slot type. The per-icon refreshes below pass their slot type
        // explicitly.
        m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_GuildWar1, false);
        AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (allBGUI != null)
        {
            // The top menu stays hidden while this UI is open. RemoveUI shows it again, and
            // SetActive(true) hides it again.
            allBGUI.SetActiveTopMenu(false);
        }

        // Inactive objects are included, so buttons hidden at this point are still found.
        Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if (componentsInChildren[i].name == "Party1")
            {
                m_pObjectParty1 = componentsInChildren[i].gameObject;
                UIButton[] componentsInChildren2 = componentsInChildren[i].gameObject.GetComponentsInChildren<UIButton>(true);
                for (int j = 0; j < componentsInChildren2.Length; j++)
                {
                    if (componentsInChildren2[j].name == "PartyEditButton")
                    {
                        m_pButtonParty1 = componentsInChildren2[j];
                    }
                    else if (componentsInChildren2[j].name == "PartyOkButton")
                    {
                        m_pButtonOk1 = componentsInChildren2[j];
                        // OK stays hidden until party 1 enters edit mode.
                        m_pButtonOk1.gameObject.SetActive(false);
                    }
                    else if (componentsInChildren2[j].name == "HeroIcon1")
                    {
                        // HeroIcon1 to HeroIcon5 map to slot indices 0 to 4 of party 1's slot
                        // type.
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren2[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar1, 0);
                    }
                    else if (componentsInChildren2[j].name == "HeroIcon2")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren2[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar1, 1);
                    }
                    else if (componentsInChildren2[j].name == "HeroIcon3")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren2[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar1, 2);
                    }
                    else if (componentsInChildren2[j].name == "HeroIcon4")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren2[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar1, 3);
                    }
                    else if (componentsInChildren2[j].name == "HeroIcon5")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren2[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar1, 4);
                    }
                }
            }
            else if (componentsInChildren[i].name == "Party2")
            {
                m_pObjectParty2 = componentsInChildren[i].gameObject;
                UIButton[] componentsInChildren3 = componentsInChildren[i].gameObject.GetComponentsInChildren<UIButton>(true);
                for (int j = 0; j < componentsInChildren3.Length; j++)
                {
                    if (componentsInChildren3[j].name == "PartyEditButton")
                    {
                        m_pButtonParty2 = componentsInChildren3[j];
                    }
                    else if (componentsInChildren3[j].name == "PartyOkButton")
                    {
                        m_pButtonOk2 = componentsInChildren3[j];
                        m_pButtonOk2.gameObject.SetActive(false);
                    }
                    else if (componentsInChildren3[j].name == "HeroIcon1")
                    {
                        // Same mapping for party 2; for example, HeroIcon3 is slot 2 of GuildWar2.
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren3[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar2, 0);
                    }
                    else if (componentsInChildren3[j].name == "HeroIcon2")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren3[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar2, 1);
                    }
                    else if (componentsInChildren3[j].name == "HeroIcon3")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren3[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar2, 2);
                    }
                    else if (componentsInChildren3[j].name == "HeroIcon4")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren3[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar2, 3);
                    }
                    else if (componentsInChildren3[j].name == "HeroIcon5")
                    {
                        m_pModeStart.RefreshSlotGuildWar(componentsInChildren3[j].gameObject, EPlaySlotType.EPlaySlotType_GuildWar2, 4);
                    }
                }
            }
        }
        // Runs only after both parties' icons have been refreshed.
        m_pModeStart.RefreshSlotGuildPower(this);
    }

    /// <summary>
    /// Puts party 1 into edit mode. Its buttons are enabled and party 2's are disabled, each with
    /// saveButton: true, and the edit button is swapped for OK. ClickOk1 reverses this.
    /// </summary>
    public void ClickParty1()
    {
        UIButton[] componentsInChildren = m_pObjectParty1.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            SetEnabled(componentsInChildren[i], true, saveButton: true);
        }
        UIButton[] componentsInChildren2 = m_pObjectParty2.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < componentsInChildren2.Length; i++)
        {
            SetEnabled(componentsInChildren2[i], false, saveButton: true);
        }
        m_pButtonParty1.gameObject.SetActive(false);
        m_pButtonOk1.gameObject.SetActive(true);
    }

    /// <summary>
    /// Mirror of ClickParty1 for party 2.
    /// </summary>
    public void ClickParty2()
    {
        UIButton[] componentsInChildren = m_pObjectParty1.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            SetEnabled(componentsInChildren[i], false, saveButton: true);
        }
        UIButton[] componentsInChildren2 = m_pObjectParty2.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < componentsInChildren2.Length; i++)
        {
            SetEnabled(componentsInChildren2[i], true, saveButton: true);
        }
        m_pButtonParty2.gameObject.SetActive(false);
        m_pButtonOk2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves party 1's edit mode. With Change true it first scans both parties' slots and returns
    /// early if all are empty, so edit mode stays on and no popup appears. With Change false the
    /// scan and the popup are both skipped. Only party 2's buttons are re-enabled, since
    /// ClickParty1 left party 1's enabled.
    /// </summary>
    public void ClickOk1(bool Change = true)
    {
        if (Change)
        {
            bool flag = false;
            // The slot count is re-read on every pass, and a character in either party sets the
            // flag.
            for (int i = 0; i < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar1); i++)
            {
                JCItemCharacter value = null;
                value = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar1, i);
                if (value != null)
                {
                    flag = true;
                }
            }
            for (int i = 0; i < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar2); i++)
            {
                JCItemCharacter value = null;
                value = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar2, i);
                if (value != null)
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                return;
            }
        }
        UIButton[] componentsInChildren = m_pObjectParty2.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            SetEnabled(componentsInChildren[i], true, saveButton: true);
        }
        m_pButtonParty1.gameObject.SetActive(true);
        m_pButtonOk1.gameObject.SetActive(false);
        if (Change)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("guild_warpopup01"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
        }
    }

    /// <summary>
    /// Mirror of ClickOk1. It re-enables party 1's buttons and restores party 2's edit button, and
    /// the emptiness check still covers both parties.
    /// </summary>
    public void ClickOk2(bool Change = true)
    {
        if (Change)
        {
            bool flag = false;
            for (int i = 0; i < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar1); i++)
            {
                JCItemCharacter value = null;
                value = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar1, i);
                if (value != null)
                {
                    flag = true;
                }
            }
            for (int i = 0; i < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar2); i++)
            {
                JCItemCharacter value = null;
                value = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar2, i);
                if (value != null)
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                return;
            }
        }
        UIButton[] componentsInChildren = m_pObjectParty1.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            SetEnabled(componentsInChildren[i], true, saveButton: true);
        }
        m_pButtonParty2.gameObject.SetActive(true);
        m_pButtonOk2.gameObject.SetActive(false);
        if (Change)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("guild_warpopup01"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
        }
    }

    /// <summary>
    /// The checks run in order: the wait and close guards, then CloseButton, then the four known
    /// buttons by reference, then other clicks. While FormationUI is closed, a click on a direct
    /// child of a party object opens edit mode for that party. While it is open, the click goes to
    /// ModeStart.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (m_bServerWait)
        {
            return;
        }
        if (m_iCloseCount > 0)
        {
            return;
        }
        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs == m_pButtonParty1.gameObject)
        {
            m_pModeStart.Create(m_pParent, this);
            m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_GuildWar1, false);
            m_pModeStart.OpenFormationUI();
            ClickParty1();
        }
        else if (gs == m_pButtonParty2.gameObject)
        {
            m_pModeStart.Create(m_pParent, this);
            m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_GuildWar2, false);
            m_pModeStart.OpenFormationUI();
            ClickParty2();
        }
        else if (gs == m_pButtonOk1.gameObject)
        {
            // FormationUI, when open, gets ClickPartyQuit before ClickOk1 runs. If both parties
            // are empty, ClickOk1 returns early and the party 1 buttons stay in edit mode.
            FormationUI formationUI = UIManager.Instance().GetUI("FormationUI") as FormationUI;
            if (formationUI != null)
            {
                formationUI.ClickPartyQuit();
            }
            ClickOk1();
        }
        else if (gs == m_pButtonOk2.gameObject)
        {
            FormationUI formationUI2 = UIManager.Instance().GetUI("FormationUI") as FormationUI;
            if (formationUI2 != null)
            {
                formationUI2.ClickPartyQuit();
            }
            ClickOk2();
        }
        else if (!(UIManager.Instance().GetUI("FormationUI") is FormationUI))
        {
            // Only the clicked object's direct parent is compared, so deeper descendants of a
            // party match neither branch and the click does nothing.
            if (gs.transform.parent.gameObject == m_pObjectParty1)
            {
                m_pModeStart.Create(m_pParent, this);
                m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_GuildWar1, false);
                m_pModeStart.OpenFormationUI();
                ClickParty1();
            }
            else if (gs.transform.parent.gameObject == m_pObjectParty2)
            {
                m_pModeStart.Create(m_pParent, this);
                m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_GuildWar2, false);
                m_pModeStart.OpenFormationUI();
                ClickParty2();
            }
        }
        else
        {
            m_pModeStart.OnClick(gs);
        }
    }

    public override bool Update()
    {
        // ModeStart is updated on every call, including during the close countdown.
        m_pModeStart.Update();
        if (m_iCloseCount > 0)
        {
            // Example: after RemoveUI sets 2, the next Update leaves 1 and returns true. The one
            // after reaches 0, releases the UIs and returns false.
            m_iCloseCount--;
            if (m_iCloseCount == 0)
            {
                ReleaseUI();
                return false;
            }
        }
        base.Update();
        // Returns true whatever base.Update returns.
        return true;
    }

    public override void Release()
    {
        base.Release();
    }

    /// <summary>
    /// Removes FormationUI if it is open, then this UI by name, then unregisters from
    /// GuildWarUIManager, undoing the AddGuildSubUI in Create.
    /// </summary>
    public void ReleaseUI()
    {
        if (UIManager.Instance().GetUI("FormationUI") != null)
        {
            UIManager.Instance().RemoveUI("FormationUI");
        }
        UIManager.Instance().RemoveUI("GuildFormationUI");
        GuildWarUIManager.Instance().RemoveGuildSubUI(this);
    }

    public void RemoveUI()
    {
        // The guard stops repeated close requests from restarting the countdown or showing the top
        // menu again.
        if (m_iCloseCount <= 0)
        {
            m_iCloseCount = 2;
            AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (allBGUI != null)
            {
                allBGUI.SetActiveTopMenu(true);
            }
        }
    }

    /// <summary>
    /// Always returns true, whether or not the close was accepted. When neither party has any
    /// character, closing is refused with the NeedOneParty message. base.CloseUI is not called, and
    /// removal goes through RemoveUI and the countdown.
    /// </summary>
    public override bool CloseUI()
    {
        bool flag = false;
        for (int i = 0; i < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar1); i++)
        {
            JCItemCharacter item = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar1, i);
            if (item != null)
            {
                flag = true;
            }
        }
        for (int i = 0; i < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar2); i++)
        {
            JCItemCharacter item = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar2, i);
            if (item != null)
            {
                flag = true;
            }
        }
        if (!flag)
        {
            string text = DataManager.Instance().GetGameText("NeedOneParty");
            if (string.IsNullOrEmpty(text))
            {
                // Built-in text used when the table has no NeedOneParty entry.
                text = "Need One More Member.";
            }
            UIManager.Instance().OpenPopup(null, null, text, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
        }
        else
        {
            RemoveUI();
        }
        return true;
    }

    public bool ChangeUnitSlot(int iUID)
    {
        return m_pModeStart.ChangeUnitSlot(iUID, true);
    }

    /// <summary>
    /// When the UI is shown again, the top menu is hidden, ModeStart is flagged to refresh, and
    /// SetSlotType() is called without arguments.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);
        if (bActive)
        {
            AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (allBGUI != null)
            {
                allBGUI.SetActiveTopMenu(false);
            }
            m_pModeStart.m_bRefresh = true;
            m_pModeStart.SetSlotType();
        }
    }
}
