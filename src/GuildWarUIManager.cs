/*
 * Tracks the guild sub-windows opened on top of GuildUI in the lobby, so that going back can hide
 * them all and show GuildUI again. One lazily created instance holds the list. Add and Remove keep
 * it current only while the lobby scene is active and GuildUI exists. Otherwise they reset it
 * through Init. BackGuildUI deactivates every tracked window, reactivates GuildUI and empties the
 * list.
 */
using System;
using System.Collections.Generic;
public class GuildWarUIManager {
    private static GuildWarUIManager m_Instance;
    private List<UIBase> m_lstGuildSubUI;

    public GuildWarUIManager() {
        this.m_lstGuildSubUI = new List<UIBase>();
    }

    /// <summary>
    /// Creates the shared instance on first call and returns the same one afterwards.
    /// </summary>
    public static GuildWarUIManager Instance() {
        if (m_Instance == null)
            m_Instance = new GuildWarUIManager();
        return m_Instance;
    }

    /// <summary>
    /// If sub-windows are still tracked, BackGuildUI runs first, so they are hidden before the list
    /// is dropped.
    /// </summary>
    public void Init() {
        if (this.m_lstGuildSubUI.Count > 0)
            this.BackGuildUI();
        this.m_lstGuildSubUI.Clear();
    }

    public void BackGuildUI() {
        UIBase[] lst;
        int i;
        // Outside the lobby, or without GuildUI, nothing is shown or hidden and the list is simply
        // emptied.
        if (SceneManager.Instance().IsNowScene(SceneType.EScene_Lobby) == false) {
            this.m_lstGuildSubUI.Clear();
            return;
        }
        GuildUI guildui = UIManager.Instance().GetUI("GuildUI") as GuildUI;
        if (guildui == null) {
            this.m_lstGuildSubUI.Clear();
            return;
        }
        i = 0;
        while (i < this.m_lstGuildSubUI.Count) {
            this.m_lstGuildSubUI[i].SetActive(false);
            i++;
        }
        lst = this.m_lstGuildSubUI.ToArray();
        i = 0;
        while (i < lst.Length) {
            if (UIManager.Instance().GetUI(lst[i].ToString()) != null)
                UIManager.Instance().GetUI(lst[i].ToString());
            i++;
        }
        guildui.SetActive(true);
        this.m_lstGuildSubUI.Clear();
    }

    public void AddGuildSubUI(UIBase pUi) {
        if (SceneManager.Instance().IsNowScene(SceneType.EScene_Lobby) == false) {
            this.Init();
            return;
        }
        GuildUI guildui = UIManager.Instance().GetUI("GuildUI") as GuildUI;
        if (guildui == null) {
            this.Init();
            return;
        }
        // New windows go to the front, so the list runs from most recent to oldest.
        this.m_lstGuildSubUI.Insert(0, pUi);
    }

    public void RemoveGuildSubUI(UIBase pUi) {
        if (SceneManager.Instance().IsNowScene(SceneType.EScene_Lobby) == false) {
            this.Init();
            return;
        }
        GuildUI guildui = UIManager.Instance().GetUI("GuildUI") as GuildUI;
        if (guildui == null) {
            this.Init();
            return;
        }
        // Removing a window that is not tracked leaves the list unchanged.
        this.m_lstGuildSubUI.Remove(pUi);
    }
}
