/*
 * Lists the dungeons of one group as up to 8 buttons and opens DungeonStartUI for the one that is
 * picked. Create gathers the buttons named DungeonButton1 to DungeonButton8 into slots and hides
 * them. SetDungeonList fills the slots in dictionary order and sets the group's name and sprites.
 * OnClick records the stage, opens DungeonStartUI with the slot index and sets m_bWait. The wait
 * flag blocks clicks and closing until DungeonStartUI_Callback clears it.
 */
using UnityEngine;

//******************************************************************************************
public class DungeonSelUI : UIBase
{
    /// <summary>
    /// While true, OnClick ignores input and CloseUI returns false.
    /// </summary>
    protected bool m_bWait;

    protected static int MAX_DUNGEON = 8;
    protected UIButton[] m_pButtons = new UIButton[MAX_DUNGEON];
    protected DungeonInfo[] m_pDungeon = new DungeonInfo[MAX_DUNGEON];

    public override void Create()
    {
        base.Create();

        if (m_pParent == null)
            return;

        int i = 0;
        int j = 0;
        UIButton[] arrComp = m_pParent.GetComponentsInChildren<UIButton>(true);

        for (j = 0; j < arrComp.Length; ++j)
        {
            for (i = 0; i < MAX_DUNGEON; ++i)
            {
                // Names are 1-based, so slot 0 matches "DungeonButton1".
                if (("DungeonButton" + (i + 1) == arrComp[j].name))
                {
                    m_pButtons[i] = arrComp[j];
                    m_pButtons[i].gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    // Á¾·ù ¼¼ÆÃ
    public void SetDungeonList(int iGroup)
    {
        int i = 0;

        System.Collections.Generic.Dictionary<int, DungeonInfo> dic = DataManager.Instance().GetDungeonDic();
        // Slots fill in dictionary enumeration order with the dungeons of the matching group, and
        // filling stops after 8.
        foreach(DungeonInfo pDungeon in dic.Values )
        {
            if (iGroup == pDungeon.m_Group)
            {
                m_pButtons[i].gameObject.SetActive(true);
                m_pDungeon[i] = pDungeon;
                // The 1-based slot number is shown in the stage label.
                SetDungeonInfo(m_pButtons[i], pDungeon, i + 1);
                ++i;
            }
            if (i >= MAX_DUNGEON)
                break;

        }

        UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
        for(int j = 0; j < pLabel.Length; ++j)
        {
            if ("DungeonNameLabel" == pLabel[j].name)
            {
                DungeonGroupInfo pGroup = DataManager.Instance().GetDungeonGroupInfo(iGroup);
                if( pGroup != null )
                {
                    pLabel[j].text = pGroup.m_Name;
                }
                break;
            }
        }

        UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int j = 0; j < pSprite.Length; ++j)
        {
            if (pSprite[j].name == "AcitveImg")
            {
                // Group 0 gets "DungeonIcon1". Groups other than 0, 1 or 2 leave the reward sprite
                // unchanged.
                pSprite[j].spriteName = "DungeonIcon" + (iGroup + 1);
            }
            else if (pSprite[j].name == "DungeonRewardSprite")
            {
                if (iGroup == 0)
                    pSprite[j].spriteName = "DungeonRewardGold";
                else if (iGroup == 1)
                    pSprite[j].spriteName = "DungeonRewardPotion";
                else if (iGroup == 2)
                    pSprite[j].spriteName = "DungeonRewardItem";
            }
        }
    }

    // ´øÁ¯ ¼±ÅÃÈÄ ¹öÆ° Å¬¸¯½Ã 
    public void DungeonStartUI_Callback(UIBase pUI, int iSel)
    {
        // iSel is the slot index that OnClick passed to AddUI, so it picks the same dungeon that
        // was clicked.
        m_bWait = false;
        ((DungeonStartUI)pUI).SetInfo(m_pDungeon[iSel],false);

        DungeonUI pDungeonUI = UIManager.Instance().GetUI("DungeonUI") as DungeonUI;
       
        if(pDungeonUI != null)
            pDungeonUI.SetActive(false);

        CloseUI();
    }

    public override bool CloseUI()
    {
        if (m_bWait)
            return false;
        UIManager.Instance().RemoveUI("DungeonSelUI");
        return true;
    }

    public override void OnClick(GameObject gs)
    {
        if (m_bWait)
            return;

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else
        {
            int i = 0;
            for (i = 0; i < MAX_DUNGEON; ++i)
            {
                // Compares the clicked object with each slot's button.
                if (gs == m_pButtons[i].gameObject)
                {
                    JCNetworkManager.Instance.SetSelStage(m_pDungeon[i].m_Index);
                    UIManager.Instance().AddUI("DungeonStartUI", new UICallback(DungeonStartUI_Callback), i);
                    CloseUI();
                    // The flag is set after CloseUI so that this close is not blocked by it.
                    m_bWait = true;
                    break;
                }
            }
        }
    }

    public void SetDungeonInfo(UIButton pUI, DungeonInfo pInfo, int iNum)
    {
        if (pUI == null || pInfo == null)
            return;

        // A dungeon is locked when its required level is above the user's level. With 20 required
        // and a user at 15, StageLabel is hidden and LevelLockLabel shows the LV text followed by
        // 20.
        bool bLock = pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel;

        // Locked buttons are disabled, and unlocked ones are not re-enabled here.
        if (bLock)
            pUI.EnableButton(false);

        int i = 0;
        UILabel[] pLabel = pUI.GetComponentsInChildren<UILabel>(true);
        UISprite[] pSprite = pUI.GetComponentsInChildren<UISprite>(true);

        for (i = 0; i < pLabel.Length; ++i)
        {
            if (pLabel[i].name == "StageLabel")
            {
                if (bLock)
                {
                    pLabel[i].gameObject.SetActive(false);
                }
                else
                {
                    pLabel[i].gameObject.SetActive(true);
                    pLabel[i].text = DataManager.Instance().GetGameText("DungeonLevel") + " " + iNum.ToString();
                }
            }
            else if (pLabel[i].name == "LevelLockLabel")
            {
                if (bLock)
                {
                    pLabel[i].gameObject.SetActive(true);
                    pLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + pInfo.m_UserLevel;
                }
                else
                {
                    pLabel[i].gameObject.SetActive(false);
                }
            }
            else if (pLabel[i].name == "LockLabel")
            {
                pLabel[i].gameObject.SetActive(bLock);
            }
        }

        for (i = 0; i < pSprite.Length; ++i)
        {
            if (pSprite[i].name == "AcitveImg")
            {
                pSprite[i].gameObject.SetActive(true);
            }
            else if (pSprite[i].name == "DeacitveImg")
            {
                pSprite[i].gameObject.SetActive(bLock);
            }
            else if (pSprite[i].name == "LevelLockSprite")
            {
                pSprite[i].gameObject.SetActive(bLock);
            }
            else if (pSprite[i].name == "LockImg")
            {
                pSprite[i].gameObject.SetActive(bLock);
            }
        }
    }

    public override bool Update()
    {
        // Does nothing and skips base.Update.
        return true;
    }
}

//******************************************************************************************
