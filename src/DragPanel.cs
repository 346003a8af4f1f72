/*
 * Builds and drives a scrolling list of rows, each cloned from a hidden template child named
 * "Item1" found under a parent object, laid out by a grid inside a draggable, clipped panel.
 * Create must run first: it finds the template, draggable panel and grid, and records their
 * starting positions. The setting calls (buttons, icons, sub textures and sprites) must come
 * before rows are built, because each row's arrays are sized from them. ResetUICount and
 * AddPanelUI keep m_Panels at the wanted length, and SettingPanelInfo clones the template and
 * caches its parts by name. Update, run every frame, builds missing rows, shows only rows inside
 * the clip area and keeps requesting icon textures until they report loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragPanel
{
    /// <summary>
    /// Hidden in Create; every row is a clone of this object, placed under the same parent.
    /// </summary>
    protected UIDragPanelContents m_pOriginContent = null;				// 원본 컨텐츠
    protected GameObject m_pParent = null;								// 붙을 부모
    /// <summary>
    /// Indexed by button slot; SettingPanelInfo stores each child UIButton whose name matches an
    /// entry at that same slot of pButtons.
    /// </summary>
    protected string[] m_pButtonNames = null;							// 버튼 이름
    protected int m_iButtonCnt = 0;										// 버튼 개수
    /// <summary>
    /// Icon slots per row; icon slot k is searched only under button slot k.
    /// </summary>
    protected int m_iIconCnt = 0;										// 아이콘 개수
    /// <summary>
    /// Name of the UITexture child that shows an icon; while empty, rows get no icon arrays.
    /// </summary>
    protected string m_pIconName = string.Empty;						// 아이콘 이름
    protected string m_pHeroName = string.Empty;
    /// <summary>
    /// Path prefix for icon lookups; a numeric id is appended as four digits, e.g. "Unit/Card" and
    /// 12 give "Unit/Card0012".
    /// </summary>
    protected string m_pIconPath = "Unit/Card";							// 아이콘 경로
    protected string[] m_SubTextureName = null;							// 서브 텍스쳐
    protected string[] m_SubSpriteName = null;                          // 서브 스프라이트

    public UIPanel m_pOwnerPanel = null;
    public UIGrid m_pOwnerGrid = null;
    public UIDraggablePanel m_pOwnerDraggable = null;
    /// <summary>
    /// One entry per row; an entry may exist before its UI when AddPanelUI was called with
    /// bCreateUIForce false.
    /// </summary>
    protected List<PanelItemInfo> m_Panels = new List<PanelItemInfo>();

    /// <summary>
    /// Grid parent's local position at Create; GetUILocalPtX/Y subtract the current position from
    /// it to get the scroll offset.
    /// </summary>
    public float m_fStartPointY = 0f;
    public float m_fStartPointX = 0f;
    /// <summary>
    /// Owner panel's starting local position, restored by OwnerPanelPositionReset.
    /// </summary>
    public float m_fPanelPosY = 0f;
    public float m_fPanelPosX = 0f;
    /// <summary>
    /// Total slot count read by SettingCenterPositionY; only set from outside.
    /// </summary>
    public int m_iSlotCount = 1;
    /// <summary>
    /// Rows that fit one page: clip height divided by cell height, truncated, e.g. 450 / 100 gives
    /// 4.
    /// </summary>
    public int m_iOnePageSlotCount = 0;

    public GameObject GetParent()
    {
        return m_pParent;
    }

    /// <summary>
    /// Leaves every field unchanged when the parent is null or holds no UIDragPanelContents.
    /// </summary>
    public void Create(GameObject pParent)
    {
        if (pParent == null)
        {
            return;
        }

        m_pParent = pParent;

        // Passing true includes inactive children, so the template is found even when already
        // hidden.
        UIDragPanelContents[] contents = m_pParent.GetComponentsInChildren<UIDragPanelContents>(true);
        if (contents == null)
        {
            return;
        }

        if (contents.Length <= 0)
        {
            return;
        }

        for (int res = 0; res < contents.Length; res++)
        {
            if (contents[res].name == "Item1")
            {
                m_pOriginContent = contents[res];
                // Hidden so only clones show in the grid; SettingPanelInfo activates each clone.
                m_pOriginContent.gameObject.SetActive(false);
                break;
            }
        }

        // The first draggable panel and the first grid in hierarchy order are the ones used.
        UIDraggablePanel[] dragPanels = GetParent().GetComponentsInChildren<UIDraggablePanel>(true);
        if (dragPanels != null && dragPanels.Length >= 1)
        {
            m_pOwnerDraggable = dragPanels[0];
        }

        UIGrid[] pGrids = GetParent().GetComponentsInChildren<UIGrid>(true);
        if (pGrids != null && pGrids.Length >= 1)
        {
            m_pOwnerGrid = pGrids[0];
        }

        if (m_pOwnerDraggable != null)
        {
            m_pOwnerPanel = m_pOwnerDraggable.GetComponent<UIPanel>();

            if (m_pOwnerPanel != null)
            {
                Vector4 vec = m_pOwnerPanel.clipRange;
                // clipRange.w is the clip height.
                m_iOnePageSlotCount = (int)(vec.w / m_pOwnerGrid.cellHeight);
                m_fPanelPosY = m_pOwnerPanel.transform.localPosition.y;
                m_fPanelPosX = m_pOwnerPanel.transform.localPosition.x;
            }
        }

        // The grid's parent is what moves as the list scrolls, so its position here is the
        // zero-scroll baseline.
        m_fStartPointX = m_pOwnerGrid.transform.parent.localPosition.x;
        m_fStartPointY = m_pOwnerGrid.transform.parent.localPosition.y;
    }

    /// <summary>
    /// Undoes any offset added by SettingCenterPositionY or by dragging, by restoring the position
    /// saved in Create.
    /// </summary>
    public void OwnerPanelPositionReset()
    {
        if (m_pOwnerPanel != null)
        {
            Vector3 vec = m_pOwnerPanel.transform.localPosition;
            vec.x = m_fPanelPosX;
            vec.y = m_fPanelPosY;

            m_pOwnerPanel.transform.localPosition = vec;
        }
    }

    /// <summary>
    /// Scrolls so the row at iDefaultIndex is in view; does nothing when the list fits on one page
    /// or the index is already on the first page.
    /// </summary>
    public void SettingCenterPositionY(int iDefaultIndex)
    {
        int ifvDefStartIndex = m_iOnePageSlotCount / 2;

        if (m_pOwnerPanel == null)
        {
            return;
        }

        if (m_iOnePageSlotCount > m_iSlotCount)
        {
            return;
        }

        if (m_iOnePageSlotCount > iDefaultIndex)
        {
            return;
        }

        // Backs off half a page when enough rows follow: with 4 per page, 10 slots and index 6, 4
        // + 2 < 10 so the index becomes 4 and the shift is 4 cells.
        iDefaultIndex -= (m_iOnePageSlotCount + ifvDefStartIndex) < m_iSlotCount ? m_iOnePageSlotCount / 2 : 0;
        int iHeight = (int)m_pOwnerGrid.cellHeight * iDefaultIndex;

        Vector3 vec = m_pOwnerPanel.transform.localPosition;
        // Moving the panel up by the shift and its clip centre down by the same amount keeps the
        // visible window in place while the contents scroll.
        vec.y += iHeight;

        m_pOwnerPanel.transform.localPosition = vec;

        Vector4 vCilpVec = m_pOwnerPanel.clipRange;
        vCilpVec.y -= iHeight;

        m_pOwnerPanel.clipRange = vCilpVec;
    }

    /// <summary>
    /// Must be set before rows are built, since AddPanelUI and SettingPanelInfo size the icon
    /// arrays from the count.
    /// </summary>
    public void SettingIconCnt(int iIconCnt, string strIconName)
    {
        m_iIconCnt = iIconCnt;
        m_pIconName = strIconName;
    }

    /// <summary>
    /// Allocates a fresh, empty names array, dropping earlier names; SettingButtonInfo fills it
    /// afterwards.
    /// </summary>
    public void SettingButtonCnt(int iMaxNum)
    {
        m_iButtonCnt = iMaxNum;
        m_pButtonNames = new string[iMaxNum];
    }

    /// <summary>
    /// Copies the names into a new array; a null argument keeps the previous setting.
    /// </summary>
    public void SettingSubTexture(string[] SubNames)
    {
        if (SubNames == null)
        {
            return;
        }

        m_SubTextureName = new string[SubNames.Length];

        for (int i = 0; i < SubNames.Length; i++)
        {
            m_SubTextureName[i] = SubNames[i];
        }
    }

    /// <summary>
    /// Same copying rule as SettingSubTexture, for UISprite children.
    /// </summary>
    public void SettingSubSprite(string[] SubNames)
    {
        if (SubNames == null)
        {
            return;
        }

        m_SubSpriteName = new string[SubNames.Length];

        for (int i = 0; i < SubNames.Length; i++)
        {
            m_SubSpriteName[i] = SubNames[i];
        }
    }

    /// <summary>
    /// Returns 0 while no sub textures were set.
    /// </summary>
    public int GetSubTexCount()
    {
        if (m_SubTextureName == null)
        {
            return 0;
        }
        else
        {
            return m_SubTextureName.Length;
        }
    }

    public int GetSubSpriteCount()
    {
        if (m_SubSpriteName == null)
        {
            return 0;
        }
        else
        {
            return m_SubSpriteName.Length;
        }
    }

    /// <summary>
    /// Indexes outside 0 to m_iButtonCnt - 1 are ignored.
    /// </summary>
    public void SettingButtonInfo(int iCount, string strButtonName)
    {
        if (iCount < 0 || iCount >= m_iButtonCnt)
        {
            return;
        }

        m_pButtonNames[iCount] = strButtonName;
    }

    /// <summary>
    /// Replaces the icon path prefix m_pIconPath.
    /// </summary>
    public void SetIconName(string pIconPath)
    {
        m_pIconPath = pIconPath;
    }

    // 몇개나 보일지 세팅
    public void ResetUICount(int iCount, bool bCreateUIForce = true)
    {
        // Resizes the list to iCount rows, removing from the end; e.g. with 5 rows and iCount 2,
        // rows 2, 3 and 4 have their clones destroyed and are removed.
        int iMaxCount = m_Panels.Count;

        //리스트를 리셋했을 때는 ui의 위치도 첫번째 위치로 돌려준다.
        if (iCount <= 0)
        {
            // Only sets the anchor; the list moves the next time ResetPosition runs, as in
            // Reposition(true).
            m_pOwnerDraggable.relativePositionOnReset = new Vector2(0f, 0f);
        }

        // Every row's icon flags are cleared, even when the count stays the same, so Update
        // requests and applies the textures again.
        for (int k = 0; k < m_Panels.Count; k++)
        {
            for (int iIConCnt = 0; iIConCnt < m_iIconCnt; iIConCnt++)
            {
                m_Panels[k].bIconLoad[iIConCnt] = false;
            }
        }

        //카운트가 같으면 리턴
        if (iCount == iMaxCount)
        {
            return;
        }

        if (iMaxCount > iCount)
        {
            // iCount now counts the rows to remove.
            iCount = iMaxCount - iCount;

            for (int i = 0; i < iCount; i++)
            {
                if (m_Panels[iMaxCount - iCount + i].pPanelRootObj != null)
                {
                    Object.Destroy(m_Panels[iMaxCount - iCount + i].pPanelRootObj);
                }

                m_Panels[iMaxCount - iCount + i].pPanelRootObj = null;
            }

            if (iCount > 0)
            {
                m_Panels.RemoveRange(iMaxCount - iCount, iCount);
            }
        }
        else
        {
            // iCount now counts the rows to add, e.g. from 2 rows to 5 adds 3.
            iCount = iCount - iMaxCount;
            AddPanelUI(iCount, bCreateUIForce);
        }
    }

    /// <summary>
    /// Appends iCount entries; without bCreateUIForce their UI is built later, by Update one row
    /// per frame or by SetLabel.
    /// </summary>
    public void AddPanelUI(int iCount, bool bCreateUIForce)
    {
        for (int i = 0; i < iCount; i++)
        {
            PanelItemInfo pInfo = new PanelItemInfo();
            m_Panels.Add(pInfo);

            if (!string.IsNullOrEmpty(m_pIconName))
            {
                // Icon arrays exist only when an icon name is set; Update and UpdateAll index them
                // without checking.
                pInfo.iIconID = new int[m_iIconCnt];
                pInfo.strIconID = new string[m_iIconCnt];

                pInfo.pIconTexture = new UITexture[m_iIconCnt];
                pInfo.pTexInfo = new UITextureInfo[m_iIconCnt];
                pInfo.bIconLoad = new bool[m_iIconCnt];
            }

            if (bCreateUIForce)
            {
                // The clone takes its name from the new entry's index in m_Panels.
                SettingPanelInfo(pInfo, m_Panels.Count - 1);
            }
        }
    }

    /// <summary>
    /// Clones the template under the template's parent, at the local origin with unit scale; the
    /// grid places it on the next Reposition.
    /// </summary>
    public void SettingPanelInfo(PanelItemInfo pInfo, int iUICount)
    {
        if (pInfo == null)
        {
            return;
        }

        if (m_pOriginContent == null || m_pOriginContent.gameObject == null)
        {
            return;
        }

        GameObject pUI = Object.Instantiate(m_pOriginContent.gameObject) as GameObject;
        if (pUI == null)
        {
            return;
        }

        pUI.name = "Item" + iUICount;
        pUI.transform.parent = m_pOriginContent.gameObject.transform.parent;
        pUI.transform.localPosition = new Vector3(0f, 0f, 0f);
        pUI.transform.localScale = new Vector3(1f, 1f, 1f);

        pInfo.pPanelRootObj = pUI;
        pInfo.pPanelRootObj.SetActive(true);

        // A button is kept only under the slot whose name matches it exactly; slots with no match
        // stay null.
        UIButton[] buttons = pUI.GetComponentsInChildren<UIButton>(true);
        int res = 0;

        pInfo.pButtons = new UIButton[m_iButtonCnt];
        foreach (UIButton b in buttons)
        {
            if (b == null)
            {
                continue;
            }

            for (res = 0; res < m_iButtonCnt; res++)
            {
                if (string.IsNullOrEmpty(m_pButtonNames[res]))
                {
                    continue;
                }

                if (b.name == m_pButtonNames[res])
                {
                    pInfo.pButtons[res] = b;
                }
            }
        }

        // The first "Element" child is the part shown and hidden by clip tests; it starts hidden
        // until Update finds the row in view.
        Transform[] alltrans = pUI.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in alltrans)
        {
            if (t.name == "Element")
            {
                pInfo.pHideObj = t;
                pInfo.pHideObj.gameObject.SetActive(false);
                break;
            }
        }

        // Without an icon name, icon textures are not looked up.
        if (m_pIconName == string.Empty)
        {
            return;
        }

        if (m_SubTextureName != null)
        {
            // Indexed [icon slot, sub name index].
            pInfo.pSubIconTexture = new UITexture[m_iIconCnt, m_SubTextureName.Length];
            pInfo.bSubIconLoad = new bool[m_iIconCnt, m_SubTextureName.Length];
        }

        if (m_SubSpriteName != null)
        {
            pInfo.pSubIconSprite = new UISprite[m_iIconCnt, m_SubSpriteName.Length];
        }

        int i;
        int k;

        for (res = 0; res < m_iIconCnt; res++)
        {
            // Icon slot res has no button when the slot count exceeds the button count, so it is
            // skipped.
            if (pInfo.pButtons.Length <= res)
            {
                continue;
            }

            if (pInfo.pButtons[res] == null)
            {
                continue;
            }

            UITexture[] pIconTexs = pInfo.pButtons[res].gameObject.GetComponentsInChildren<UITexture>(true);
            for (k = 0; k < pIconTexs.Length; k++)
            {
                // The icon name is checked first, so a texture matching both the icon name and a
                // sub name is stored only as the icon.
                if (pIconTexs[k].name == m_pIconName)
                {
                    pInfo.pIconTexture[res] = pIconTexs[k];
                }
                else if (m_SubTextureName != null)
                {
                    for (i = 0; i < m_SubTextureName.Length; i++)
                    {
                        if (pIconTexs[k].name == m_SubTextureName[i])
                        {
                            pInfo.pSubIconTexture[res, i] = pIconTexs[k];
                            pInfo.bSubIconLoad[res, i] = false;
                            // The first matching sub name wins.
                            break;
                        }
                    }
                }
            }

            if (m_SubSpriteName != null)
            {
                UISprite[] pIconSprites = pInfo.pButtons[res].gameObject.GetComponentsInChildren<UISprite>(true);
                for (k = 0; k < pIconSprites.Length; k++)
                {
                    for (i = 0; i < m_SubSpriteName.Length; i++)
                    {
                        if (pIconSprites[k].name == m_SubSpriteName[i])
                        {
                            pInfo.pSubIconSprite[res, i] = pIconSprites[k];
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Treats a row as visible with half a cell of margin: with cell 100 and clip 400, a vertical
    /// row's offset must lie between -150 and 450.
    /// </summary>
    public bool IsClipIn(GameObject pObj)
    {
        if (pObj == null || m_pOwnerGrid == null)
        {
            return false;
        }

        if (m_pOwnerGrid.arrangement == UIGrid.Arrangement.Vertical)
        {
            float fLocalPosY = GetUILocalPtY(pObj);
            float fClipHeight = GetClipHeight();
            float fCellHeight = GetCellHeight();

            if (fLocalPosY > -fCellHeight * 3f / 2f && fLocalPosY < fClipHeight + fCellHeight / 2f)
            {
                return true;
            }
        }
        else
        {
            // Any arrangement other than Vertical is tested along x with widths.
            float fLocalPosX = GetUILocalPtX(pObj);
            float fClipWidth = GetClipWidth();
            float fCellWidth = GetCellWidth();

            if (fLocalPosX > -fCellWidth * 3f / 2f && fLocalPosX < fClipWidth + fCellWidth / 2f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Must run every frame; builds at most one missing row per call, then stops scanning the rest
    /// of the list.
    /// </summary>
    public void Update()
    {
        int i = 0;
        int k = 0;

        UITextureInfo pInfo = null;

        // While the tutorial is shown, the drag amount is set back to zero every frame.
        if (TutorialManager.IsVisible())
        {
            m_pOwnerDraggable.SetDragAmount(0f, 0f, false);
        }

        for (i = 0; i < m_Panels.Count; i++)
        {
            if (m_Panels[i].pPanelRootObj == null)
            {
                // A missing row is built only if it is first or the row before it is shown, so
                // rows are created one per frame while the list end is in view.
                if (i == 0 || m_Panels[i - 1].pHideObj.gameObject.activeSelf)
                {
                    SettingPanelInfo(m_Panels[i], i + 1);
                    Reposition(false, false);
                }

                break;
            }

            // Rows without an "Element" child are never shown or loaded.
            if (m_Panels[i].pHideObj == null)
            {
                continue;
            }

            if (IsClipIn(m_Panels[i].pPanelRootObj))
            {
                if (!m_Panels[i].pHideObj.gameObject.activeSelf)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(true);
                    m_Panels[i].bBeforeActive = true;
                }

                for (k = 0; k < m_iIconCnt; k++)
                {
                    if (!m_Panels[i].bIconLoad[k])
                    {
                        // A request is made only for a positive numeric id or a non-empty string
                        // id; a string id replaces the numeric path.
                        if (m_Panels[i].iIconID[k] > 0 || (m_Panels[i].strIconID != null && !string.IsNullOrEmpty(m_Panels[i].strIconID[k])))
                        {
                            string strIconPath = m_pIconPath + string.Format("{0:0000}", m_Panels[i].iIconID[k]);

                            if (m_Panels[i].strIconID != null && !string.IsNullOrEmpty(m_Panels[i].strIconID[k]))
                            {
                                strIconPath = m_pIconPath + m_Panels[i].strIconID[k];
                            }
                            
                            pInfo = UIManager.Instance().GetUITex(strIconPath);
                            m_Panels[i].pTexInfo[k] = pInfo;

                            // A texture that is not yet loaded leaves the icon hidden and the flag
                            // false, so the request repeats next frame; a null result logs on each
                            // retry.
                            if (pInfo != null && pInfo.IsLoad())
                            {
                                m_Panels[i].bIconLoad[k] = true;
                                m_Panels[i].pIconTexture[k].SetCustomTexture(pInfo);
                            }
                            else if (pInfo == null)
                            {
                                DataManager.Log("Icon Load Faile = " + strIconPath);
                            }
                            else
                            {
                                m_Panels[i].pIconTexture[k].gameObject.SetActive(false);
                            }
                        }
                    }

                    if (m_Panels[i].pIconTexture[k] != null)
                    {
                        // A loaded icon that is inactive has its Update called directly here.
                        if (!m_Panels[i].pIconTexture[k].gameObject.activeSelf && m_Panels[i].bIconLoad[k])
                        {
                            m_Panels[i].pIconTexture[k].Update();
                        }
                    }
                }
            }
            else
            {
                // Leaving the clip area hides the row and its icons and clears the flags, so
                // textures are requested again when it comes back.
                if (m_Panels[i].pHideObj.gameObject.activeSelf)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(false);

                    for (k = 0; k < m_iIconCnt; k++)
                    {
                        if (m_Panels[i].pIconTexture[k] != null)
                        {
                            m_Panels[i].pIconTexture[k].gameObject.SetActive(false);
                        }

                        m_Panels[i].bIconLoad[k] = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads icons for every row with an "Element" child, whether in view or not, and only by
    /// numeric id.
    /// </summary>
    public void UpdateAll(bool bActive = false)
    {
        int i = 0;
        int k = 0;

        UITextureInfo pInfo = null;

        for (i = 0; i < m_Panels.Count; i++)
        {
            if (m_Panels[i].pHideObj == null)
            {
                continue;
            }

            for(k = 0; k < m_iIconCnt; k++)
            {
                if (!m_Panels[i].bIconLoad[k])
                {
                    if (m_Panels[i].iIconID[k] > 0)
                    {
                        string strIconPath = m_pIconPath + string.Format("{0:0000}", m_Panels[i].iIconID[k]);
                        
                        pInfo = UIManager.Instance().GetUITex(strIconPath);
                        m_Panels[i].pTexInfo[k] = pInfo;

                        if (pInfo != null && pInfo.IsLoad())
                        {
                            m_Panels[i].bIconLoad[k] = true;
                            m_Panels[i].pIconTexture[k].SetCustomTexture(pInfo);
                        }
                        else if (pInfo == null)
                        {
                            DataManager.Log("Icon Load Faile = " + strIconPath);
                        }
                        else
                        {
                            m_Panels[i].pIconTexture[k].gameObject.SetActive(false);
                        }
                    }
                }

                if (m_Panels[i].pIconTexture[k] == null)
                {
                    continue;
                }

                // With bActive, icons are hidden and flags cleared right after loading, so the
                // direct Update below is skipped for them.
                if (bActive)
                {
                    if (m_Panels[i].pIconTexture[k] != null)
                    {
                        m_Panels[i].pIconTexture[k].gameObject.SetActive(false);
                    }

                    m_Panels[i].bIconLoad[k] = false;
                }

                if (!m_Panels[i].pIconTexture[k].gameObject.activeSelf && m_Panels[i].bIconLoad[k])
                {
                    if (m_Panels[i].pHideObj == null)
                    {
                        continue;
                    }

                    m_Panels[i].pIconTexture[k].Update();
                }	
            }
        }
    }

    /// <summary>
    /// Sums the negated y of the object and of up to iSptep ancestors, stopping before the root: y
    /// -50 with ancestors at 20 and 10 and iSptep 2 gives 50 - 20 - 10 = 20.
    /// </summary>
    public float GetUIPosY(GameObject pObj, int iSptep = 2)
    {
        if (pObj == null)
        {
            return -9999f;
        }

        float fDistance = -pObj.transform.localPosition.y;
        Transform pParent = pObj.transform.parent;

        for (int i=0; pParent != null && pParent.parent != null; pParent = pParent.parent, i++)
        {
            if (i >= iSptep)
            {
                break;
            }

            fDistance -= pParent.localPosition.y;
        }

        return fDistance;
    }

    /// <summary>
    /// Reads the UIPanel on the grid's direct parent, which may be another object than
    /// m_pOwnerPanel; 0 when there is none.
    /// </summary>
    public float GetClipHeight()
    {
        UIPanel pPanel = m_pOwnerGrid.transform.parent.GetComponent<UIPanel>();

        if (pPanel == null)
        {
            return 0f;
        }

        return pPanel.clipRange.w;
    }

    public float GetCellHeight()
    {
        return m_pOwnerGrid.cellHeight;
    }

    public float GetClipWidth()
    {
        UIPanel pPanel = m_pOwnerGrid.transform.parent.GetComponent<UIPanel>();

        if (pPanel == null)
        {
            return 0f;
        }

        return pPanel.clipRange.z;
    }

    public float GetCellWidth()
    {
        return m_pOwnerGrid.cellWidth;
    }

    /// <summary>
    /// Distance below the top, corrected by how far the grid parent moved since Create: row y -300,
    /// start 0, parent now 200 gives 300 - 200 = 100.
    /// </summary>
    public float GetUILocalPtY(GameObject pObj)
    {
        if (pObj == null)
        {
            return -9999f;
        }

        float fDistance = -pObj.transform.localPosition.y + (m_fStartPointY - m_pOwnerGrid.transform.parent.transform.localPosition.y);

        return fDistance;
    }

    /// <summary>
    /// Mirror of GetUILocalPtY along x, with the scroll offset taken as current minus start.
    /// </summary>
    public float GetUILocalPtX(GameObject pObj)
    {
        if (pObj == null)
        {
            // Returns +9999 for null, unlike the -9999 of the y helpers.
            return 9999f;
        }

        float fDistance = pObj.transform.localPosition.x + (m_pOwnerGrid.transform.parent.transform.localPosition.x - m_fStartPointX);

        return fDistance;
    }

    /// <summary>
    /// Searches rows, then button slots, and returns the first match; both outputs stay -1 when
    /// none is found.
    /// </summary>
    public bool GetButtonByGO(GameObject pObj, out int iSel, out int iSelButton)
    {
        int row = 0;
        int column = 0;

        iSel = -1;
        iSelButton = -1;

        for (row = 0; row < m_Panels.Count; row++)
        {
            for (column = 0; column < m_iButtonCnt; column++)
            {
                if (m_Panels[row] == null)
                {
                    continue;
                }

                if (m_Panels[row].pButtons == null)
                {
                    continue;
                }

                if (m_Panels[row].pButtons[column] == null)
                {
                    continue;
                }

                if (m_Panels[row].pButtons[column].gameObject == pObj)
                {
                    iSel = row;
                    iSelButton = column;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A row index out of range is ignored; the new id takes effect when that slot's load flag is
    /// next false, e.g. after ResetUICount or Refresh.
    /// </summary>
    public void SetIconIndex(int iCount, int iIconID, int iIConCnt)
    {
        if (iCount < 0 || m_Panels.Count <= iCount)
        {
            return;
        }

        m_Panels[iCount].iIconID[iIConCnt] = iIconID;
    }

    public int GetPanelCount()
    {
        return m_Panels.Count;
    }

    public PanelItemInfo GetPanel(int iSel)
    {
        return m_Panels[iSel];
    }

    /// <summary>
    /// Returns the number of icon slots per row.
    /// </summary>
    public int GetColCount()
    {
        return m_iIconCnt;
    }

    /// <summary>
    /// Sets the text of the first UILabel with the given name in that row, building rows up to it
    /// first if needed.
    /// </summary>
    public void SetLabel(int iCount, string strLabelName, string strLabel)
    {
        if (iCount < 0 || m_Panels.Count <= iCount)
        {
            return;
        }

        if (m_Panels[iCount].pPanelRootObj == null)
        {
            // Rows are built in order, as Update builds them, so the grid keeps their places.
            for (int i = 0; i <= iCount; i++)
            {
                if (m_Panels[i].pPanelRootObj == null)
                {
                    SettingPanelInfo(m_Panels[i], i + 1);
                }
            }
            // Placed after all the builds, so the grid lays out the new clones in one pass.
            Reposition(false, false);

            // Still null when the template is missing, so nothing is labelled.
            if (m_Panels[iCount].pPanelRootObj == null)
            {
                return;
            }
        }

        UILabel[] labels = m_Panels[iCount].pPanelRootObj.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel l in labels)
        {
            if (l.name == strLabelName)
            {
                l.text = strLabel;
                break;
            }
        }
    }
    public PanelItemInfo GetItem(int iCount)
    {
        if (iCount < 0 || m_Panels.Count <= iCount)
        {
            return null;
        }

        return m_Panels[iCount];
    }

    /// <summary>
    /// Shows every built row and clears its icons, so Update reloads them, then lays out the grid.
    /// </summary>
    public void Refresh(bool bReposition = false)
    {
        if (m_Panels != null)
        {
            for (int i = 0; i < m_Panels.Count; i++)
            {
                if (m_Panels[i].pPanelRootObj == null)
                {
                    continue;
                }

                m_Panels[i].pHideObj.gameObject.SetActive(true);

                for (int k = 0; k < m_iIconCnt; k++)
                {
                    if (m_Panels[i].pIconTexture[k] == null)
                    {
                        continue;
                    }

                    m_Panels[i].pIconTexture[k].gameObject.SetActive(false);
                    m_Panels[i].bIconLoad[k] = false;
                }
            }
        }

        Reposition(bReposition);
    }

    /// <summary>
    /// Anchors the reset at relative y 1, the other end from the (0, 0) set by ResetUICount and
    /// Reposition, then moves the list there.
    /// </summary>
    public void ReEndposition()
    {
        if (m_Panels != null && m_Panels.Count <= 0 )
        {
            return;
        }

        m_pOwnerDraggable.relativePositionOnReset = new Vector2(0f, 1f);
        m_pOwnerDraggable.ResetPosition();
    }

    /// <summary>
    /// An empty list returns early unless bZeroPanelCount; with bReposition the list is also
    /// scrolled back to relative (X, 0) before the grid lays out.
    /// </summary>
    public void Reposition(bool bReposition, bool bZeroPanelCount = false, float X = 000)
    {
        if (m_Panels != null && m_Panels.Count <= 0 && !bZeroPanelCount)
        {
            return;
        }

        if (bReposition)
        {
            if (m_pOwnerDraggable != null)
            {
                m_pOwnerDraggable.relativePositionOnReset = new Vector2(X, 0f);
                m_pOwnerDraggable.ResetPosition();
            }

            if (m_pOwnerGrid != null)
            {
                m_pOwnerGrid.Reposition();
            }
        }
        else
        {
            if (m_pOwnerGrid != null)
            {
                m_pOwnerGrid.Reposition();
            }
        }
    }

    /// <summary>
    /// Destroys every clone and empties the list; the template and all settings stay, so rows can
    /// be rebuilt.
    /// </summary>
    public void Remove()
    {
        int i = 0;
        int iMaxCount = m_Panels.Count;

        for (i = 0; i < iMaxCount; i++)
        {
            if (m_Panels[i].pPanelRootObj != null)
            {
                Object.Destroy(m_Panels[i].pPanelRootObj);
            }

            m_Panels[i].pPanelRootObj = null;
        }

        m_Panels.Clear();
    }
}
