/*
 * Drives a scrolling tower-floor screen where a small pool of tower objects is reused to show any
 * floor from 1 up to the number of entries in the conquest table. Create builds one template tower
 * from the scene plus three clones. Every Update refreshes point data and badges, lerps each tower
 * toward its target position and wraps towers that leave the visible band to the other end with a
 * new floor index, then handles drag, snap and click input. Floor state comes from
 * JCNetworkManager's conquest data: m_iFloorMyIndex is the player's current floor and
 * m_iFloorViewIndex the floor being looked at. A clear sequence (final crystal, then a timed
 * reward popup) blocks input until OnConquestRewardOpen(false), and closing waits five Update
 * calls before removing the UI and restoring the lobby.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class NewconquestUI : UIBase
{
    /// <summary>
    /// Reference tower height: a tower here gets a panel offset of zero and full alpha in
    /// MovePositionUI, and the wrap limits in MoveTower are measured from it.
    /// </summary>
    private const float m_fDefaultTowerPos = 1080000.0f;

    /// <summary>
    /// Vertical distance between neighbouring floors in tower space; one slide step moves every
    /// target by this much, and the panels turn it into 720 UI units per step.
    /// </summary>
    private const float m_fStep = 3006.0f;
    /// <summary>
    /// Lerp rate per second in MoveTower and also the drag multiplier: each pixel of drag adds
    /// m_fSpeed / 2 = 4 units to every target.
    /// </summary>
    private const float m_fSpeed = 8.0f;
    /// <summary>
    /// Base height of the stair label; MovePositionUI adds the same per-step offset it gives the
    /// info panel.
    /// </summary>
    private const float m_PosYStairUI = -620;
    private const float m_PosYTowerUI = 0;
    /// <summary>
    /// UI units per floor step, negative so that a tower above the reference puts its panel higher:
    /// one step up gives +720.
    /// </summary>
    private const float m_PosMoveStairUI = -720.0f;
    private const float m_PosMoveTowerUI = -720.0f;

    /// <summary>
    /// Highest floor, replaced in InitUI by the conquest table count; towers showing floors above
    /// it hide their panels.
    /// </summary>
    private int m_iMaxTower = 10;
    private int m_iMinTower = 1;
    /// <summary>
    /// Pool of tower views: the scene template at index 0 plus the clones. Its Count is the wrap
    /// distance in SetUp and SetDown.
    /// </summary>
    private List<TowerConquest> m_TowerList = new List<TowerConquest>();
    /// <summary>
    /// Tower whose iIndex equals m_iFloorViewIndex, found on each MoveTower pass; start and friend
    /// clicks are resolved against it, so it is null before the first pass.
    /// </summary>
    private TowerConquest m_TowerNow;

    /// <summary>
    /// Player's current floor from m_ConquestTID; starts at 1, so InitUI's slide runs only when the
    /// server floor differs.
    /// </summary>
    private int m_iFloorMyIndex = 1;
    private int m_iFloorViewIndex = 1;
    /// <summary>
    /// When true, OnClick ignores buttons and Update starts no new press; it is set during the
    /// clear sequence and while the screen is inactive.
    /// </summary>
    public bool m_bBlock { get; set; }
    /// <summary>
    /// Friend list built on the first SetTowerUIData call, sorted highest level first, and reused
    /// for every floor afterwards.
    /// </summary>
    private List<JCFriend> m_FriendList;

    private float m_fLastTowerPos;
    private float m_fGap;
    /// <summary>
    /// Total drag offset added to the targets since the last snap. MoveSlideStep subtracts it so
    /// snapped targets land on whole steps, and its size on release decides the step count.
    /// </summary>
    private float m_fMovePos;

    /// <summary>
    /// Seconds left before the reward popup opens during the clear sequence.
    /// </summary>
    private float m_fConquestOpenTime;
    /// <summary>
    /// True from a detected clear until OnConquestRewardOpen(false); it hides all floor panels and
    /// takes over Update.
    /// </summary>
    private bool m_bConquestOpen;
    private float m_fConquestInitTime;

    /// <summary>
    /// Update calls left before the UI removes itself; CloseUI sets it to 5, and any positive value
    /// blocks clicks and repeated closes.
    /// </summary>
    private int m_nRemoveCount;
    /// <summary>
    /// Pointer position at the previous drag frame, so each frame adds only the new movement.
    /// </summary>
    private Vector3 m_vClickPos;
    /// <summary>
    /// Pointer position at press; on release the total difference gives the drag direction.
    /// </summary>
    private Vector3 m_vScrollPos;
    private bool m_bClick;
    private bool m_bTowerMove;
    /// <summary>
    /// Floor viewed when the press started; MoveSlideCheck uses it to clamp the step count at the
    /// ends and then clears it.
    /// </summary>
    private int m_iClickIndex;

    private GameObject m_pRaidNew;
    private GameObject m_pDiceNew;
    private GameObject m_pCrystalFinal;
    private GameObject m_pEffectBg;
    private GameObject m_pEffectDiceIcon;
    private GameObject m_pLobbyEffect;
    private GameObject m_pLobbyRenderDepth;
    private GameObject m_pObjectCustodian;
    /// <summary>
    /// Set by CloseUI_FirstLobbyActive so the delayed removal in Update does not reactivate the
    /// lobby and restart its music a second time.
    /// </summary>
    private bool m_bNonAfterLobbyActiveOn;

    /// <summary>
    /// Wraps one cloned friend card: the first child button named "FriendButton" detects clicks,
    /// and the first UITexture named "ItemCard" shows the friend's leader icon.
    /// </summary>
    public class TowerFriend
    {
        public GameObject pGo;

        private UIButton pButton;
        private UITexture pTexture;
        public JCFriend pFriendInfo;

        public TowerFriend(GameObject go)
        {
            pGo = go;

            var buttons = go.GetComponentsInChildren<UIButton>(true);
            for (int iChild = 0; iChild < buttons.Length; iChild++)
            {
                if (buttons[iChild].name == "FriendButton")
                {
                    pButton = buttons[iChild];
                    break;
                }
            }
            var uiTex = go.GetComponentsInChildren<UITexture>(true);
            for (int iChild = 0; iChild < uiTex.Length; iChild++)
            {
                if (uiTex[iChild].name == "ItemCard")
                {
                    pTexture = uiTex[iChild];
                    break;
                }
            }

            // The card is cloned from a template that SetTowerUIData deactivates, so the copy has
            // to be switched on here.
            pGo.SetActive(true);
        }

        public bool OnClicked(GameObject gs)
        {
            // Compares against the button's own GameObject, which is what OnClick receives for a
            // press on this card.
            return (pButton.gameObject == gs);
        }

        public void SetFriendInfo(JCFriend info)
        {
            pFriendInfo = info;

            // The icon comes from the leader slot's character; when the character data or its
            // texture is missing, the card keeps its previous image.
            CharacterData pCData = DataManager.Instance().GetCharacterData(info.m_LeaderSlot.m_TID);
            if (pCData != null)
            {
                UITextureInfo pTexInfo = UIManager.Instance().GetUITex(UIBase.GetIconPath(pCData.iIconID));
                if (pTexInfo != null)
                {
                    pTexture.SetCustomTexture(pTexInfo);
                }
            }
        }
    }

    /// <summary>
    /// Holds one reusable tower: the 3D tower object, its floor info panel and stair label, the
    /// widgets found inside them, and the floor index it currently shows. vMovePos is the target
    /// that MoveTower lerps toward, and bSettingDone marks that the widget lookup has run.
    /// </summary>
    public class TowerConquest
    {
        public GameObject pUI;
        public GameObject pUIEffect;
        public GameObject pUIStair;
        public UIButton pButtonStart;
        public GameObject pTower;
        public GameObject pCrystal;
        public GameObject pCrystalDark;
        public GameObject pComplete;
        public UIPanel[] pUIPanels;
        public UILabel lblStair;
        public UILabel lblTimer;
        public UISprite sprStair;

        public UILabel lblFloor;

        public UILabel lblLevelLimit;
        public UILabel lblFriendZero;
        public UISprite sprClear;
        public UIButton[] pRewardButtons;
        public int iIndex;
        public UIGrid gridFriends;
        public UIGrid gridItems;
        public GameObject friendOrigin;

        public List<TowerFriend> friendList = new List<TowerFriend>();
        public bool bSettingDone;
        public bool bEventUI;
        public bool bUIActive;
        public bool bEffectShow;
        public Vector3 vMovePos = Vector3.zero;

        /// <summary>
        /// Last remaining-seconds value written to lblTimer, so the label is reformatted only when
        /// the second changes.
        /// </summary>
        public long iPrevInitTimer;

        public TowerConquest()
        {
        }
        public TowerConquest(GameObject go)
        {
            SetTower(go);

            // 배경 Ground 이펙트 연출성 배율 적용
            Eff_Bounds[] pEffBounds = go.GetComponentsInChildren<Eff_Bounds>(true);
            if (pEffBounds != null)
            {
                for (int i = 0; i < pEffBounds.Length; i++)
                {
                    Vector3 vPos = pEffBounds[i].vMovePos;
                    Vector3 vSpeed = pEffBounds[i].vMoveSpeed;
                    // Picks a new height and speed between half and three times the template's
                    // values; for example, a height of 10 becomes something from 5 to 30.
                    vPos.y = Random.Range(vPos.y / 2, vPos.y * 3);
                    vSpeed.y = Random.Range(vSpeed.y / 2, vSpeed.y * 3);
                    pEffBounds[i].vMovePos = vPos;
                    pEffBounds[i].vMoveSpeed = vSpeed;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows or hides the panel and stair together and reports whether visibility differs from
        /// the previous call; MoveTower uses this to refill a panel's data when it comes into
        /// range.
        /// </summary>
        public bool SetActiveUI(bool bActive)
        {
            bool bActiveChanged = false;

            pUI.gameObject.SetActive(bActive);
            pUIStair.SetActive(bActive);

            if (bUIActive != bActive)
            {
                bActiveChanged = true;
            }

            bUIActive = bActive;

            return bActiveChanged;
        }

        /// <summary>
        /// Moves the tower instantly but keeps its pending movement, because the target shifts by
        /// the same amount. Example: position 1076800 with target 1077800, moved to 1088824, gets a
        /// target of 1089824.
        /// </summary>
        public void SetPosition(Vector3 vPos)
        {
            Vector3 vPrevPos = pTower.transform.localPosition;
            pTower.transform.localPosition = vPos;

            vPos.y += (vMovePos.y - vPrevPos.y);
            vMovePos = vPos;
        }

        /// <summary>
        /// Derives the placement, fade and scale of the panel and stair from the tower's current
        /// height, then refreshes the reset timer label.
        /// </summary>
        public void MovePositionUI()
        {
            Vector3 vPos = pTower.transform.localPosition;

            Vector3 vPosUI = pUI.transform.localPosition;
            // Offset in UI units: a tower one step above the reference (1083006) puts its panel at
            // +720, and one step below (1076994) at -720.
            vPosUI.y = (m_fDefaultTowerPos - (float)vPos.y) / m_fStep * m_PosMoveTowerUI;
            pUI.transform.localPosition = vPosUI;

            if (pUIPanels != null)
            {
                // fDir makes the product -|offset| on both sides, so alpha = 1 - |offset| / 720: 1
                // at the reference, 0.5 half a step away, 0 one step away.
                float fDir = (vPosUI.y > 0) ? -1 : 1;
                float fAlpha = (1f - (vPosUI.y * fDir) / m_PosMoveTowerUI);
                for (int i = 0; i < pUIPanels.Length; i++)
                {
                    pUIPanels[i].alpha = fAlpha;
                }

                // The glow switches on once when the panel is at least 70% opaque (within 216 UI
                // units) after a slide has set bEffectShow. It is hidden whenever alpha falls
                // below that.
                if (fAlpha >= 0.7f)
                {
                    if (bEffectShow)
                    {
                        if (pUIEffect != null)
                        {
                            pUIEffect.SetActive(true);
                        }

                        bEffectShow = false;
                    }
                }
                else
                {
                    if (pUIEffect != null)
                    {
                        pUIEffect.SetActive(false);
                    }
                }

                // 크기 조절
                fAlpha = (1f - (vPosUI.y * fDir) / (3 * m_PosMoveTowerUI));

                pUI.transform.localScale = Vector3.one * fAlpha;
            }

            vPosUI = pUIStair.transform.localPosition;
            // The stair label follows the same per-step offset from its own base of -620.
            vPosUI.y = m_PosYStairUI + (m_fDefaultTowerPos - (float)vPos.y) / m_fStep * m_PosMoveTowerUI;
            pUIStair.transform.localPosition = vPosUI;

            PutInitTime();
        }

        /// <summary>
        /// Binds the info panel, collects its UIPanels for fading, and finds and hides the first
        /// child named "eff_panelglow".
        /// </summary>
        public void SetTowerUI(GameObject go)
        {
            pUI = go;
            
            pUIPanels = go.GetComponentsInChildren<UIPanel>(true);
            
            Transform[] childs = go.GetComponentsInChildren<Transform>(true);
            for (int iChild = 0; iChild < childs.Length; iChild++)
            {
                if (childs[iChild].name == "eff_panelglow")
                {
                    pUIEffect = childs[iChild].gameObject;
                    pUIEffect.gameObject.SetActive(false);
                    break;
                }
            }
        }

        public void SetTower(GameObject go)
        {
            pTower = go;
            // Seeds the target with the current position so the tower stays put until a slide
            // changes the target.
            vMovePos = pTower.transform.localPosition;

            // Crystal objects are matched by name without stopping, so when several children
            // match, the last one found is kept.
            Transform[] childs = go.GetComponentsInChildren<Transform>(true);
            for (int iChild = 0; iChild < childs.Length; iChild++)
            {
                if (childs[iChild].name == "Crystal_eff")
                {
                    pCrystal = childs[iChild].gameObject;
                }
                else if (childs[iChild].name == "DisableCrystal_eff")
                {
                    pCrystalDark = childs[iChild].gameObject;
                }
            }
        }

        /// <summary>
        /// Switches the stair icon between "ImgOpen" (floor reached) and "ImgLock", resizing only
        /// when the sprite name actually changes.
        /// </summary>
        public void SetFloorSprite(bool bMyFloor)
        {
            if (sprStair != null)
            {
                string sprite = (bMyFloor == false) ? "ImgLock" : "ImgOpen";

                if (sprStair.spriteName != sprite)
                {
                    sprStair.spriteName = sprite;
                    sprStair.MakePixelPerfect();
                }
            }
        }

        public void PutInitTime()
        {
            // Remaining seconds: the server value minus the seconds elapsed since the check time
            // was recorded, both taken from the conquest data. Example: 3725 is shown as
            // "01:02:05".
            var timer = JCNetworkManager.Instance.m_ConquestData.m_InitDateTime - (long)(Time.time - JCNetworkManager.Instance.m_ConquestData.m_InitDateCheckTimer);
            if (iPrevInitTimer != timer)
            {
                lblTimer.text = string.Format("{0:00}:{1:00}:{2:00}", timer / 3600, (timer / 60) % 60, timer % 60);
                iPrevInitTimer = timer;
            }
        }
    }

    /// <summary>
    /// Builds the template tower (floor 1) from the named children of m_pParent and stores the
    /// shared badges and effects. It then hides the final crystal and background effect and runs
    /// the reset check with bInit true.
    /// </summary>
    private void Initialize()
    {
        TowerConquest info = new TowerConquest();
        info.iIndex = 1;
        m_TowerList.Add(info);

        var childs = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int iChild = 0; iChild < childs.Length; iChild++)
        {
            if (childs[iChild].name == "ConquestObj")
            {
                info.SetTower(childs[iChild].gameObject);
            }
            else if (childs[iChild].name == "F\u200BloorInfoPanel")
            {
                info.SetTowerUI(childs[iChild].gameObject);
            }
            else if (childs[iChild].name == "FloorNumber")
            {
                info.pUIStair = childs[iChild].gameObject;
            }
            else if (childs[iChild].name == "CustodianNew")
            {
                m_pRaidNew = childs[iChild].gameObject;
            }
            else if (childs[iChild].name == "InitializeNew")
            {
                m_pDiceNew = childs[iChild].gameObject;
            }
            else if (childs[iChild].name == "crystal_fn")
            {
                m_pCrystalFinal = childs[iChild].gameObject;
            }
            else if (childs[iChild].name == "effect_back")
            {
                m_pEffectBg = childs[iChild].gameObject;
            }
            else if (childs[iChild].name == "EffDiceIcon")
            {
                m_pEffectDiceIcon = childs[iChild].gameObject;
            }
            else if (childs[iChild].name == "CustodianButton")
            {
                m_pObjectCustodian = childs[iChild].gameObject;

                // Hide ObjectCustodian, pRaidNew during raid battle has available
                if (DataManager.Instance().GetConquestRaidNumber() == 0)
                {
                    m_pObjectCustodian.SetActive(false);
                    m_pRaidNew.SetActive(false);
                }
            }
        }

        if (m_pCrystalFinal != null)
        {
            // The final crystal's parent is switched on while the crystal itself stays hidden
            // until InitUI detects a clear.
            SetActive(m_pCrystalFinal.transform.parent.gameObject, true);

            SetActive(m_pCrystalFinal, false);
        }
        SetActive(m_pEffectBg, false);

        // With bInit true, confirming a pending reset popup does not close the screen.
        UpdateUI(true);
    }

    /// <summary>
    /// Reads the floor count and the player's floor, slides the tower pool so the right floor is
    /// shown, and starts the clear sequence when the last entered floor is below the current
    /// conquest floor.
    /// </summary>
    public override void InitUI()
    {
        base.InitUI();

        m_iMaxTower = DataManager.Instance().GetConquestDic().Count;
        m_iMinTower = 1;

        int iConquestFloorIndex = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID;
        int iLastTryFloorIndex = JCNetworkManager.Instance.m_ConquestData.m_EnterID;
        // A clear is assumed when an entry was recorded and the current floor has moved past it,
        // for example EnterID 4 with ConquestTID 5.
        bool bSuccess = ((iConquestFloorIndex > iLastTryFloorIndex) && (iLastTryFloorIndex > 0));

        // The slide runs only when the server floor differs from the cached one. A MoveSlideStep
        // of -n moves every target n steps down, bringing floor n+1 to the reference height.
        if (m_iFloorMyIndex != iConquestFloorIndex)
        {
            m_iFloorMyIndex = iConquestFloorIndex;
            m_iFloorViewIndex = iConquestFloorIndex;

            if (m_iFloorViewIndex > m_iMaxTower)
            {
                m_iFloorViewIndex = m_iMaxTower;
            }

            if (bSuccess)
            {
                if(iConquestFloorIndex >= m_iMaxTower)
                {
                    // At or past the top, the view goes straight to the reached floor: floor 11
                    // with 10 floors slides -10 steps.
                    MoveSlideStep(-(iConquestFloorIndex - 1));
                }
                else
                {
                    // After a clear below the top, the view first stops one floor lower: floor 5
                    // slides -3 to show floor 4, and OnConquestRewardOpen(false) later moves one
                    // more step.
                    MoveSlideStep(-(iConquestFloorIndex - 1 - 1));
                }
            }
            else if (m_iFloorMyIndex < m_iMaxTower)
            {
                MoveSlideStep(-(iConquestFloorIndex - 1));
            }
            else
            {
                // Without a clear, a floor at or beyond the table's last entry is shown as that
                // last floor, e.g. -9 steps for 10 floors.
                MoveSlideStep(-(m_iMaxTower - 1));
            }
        }

        if (bSuccess)
        {
            SetActive(m_pCrystalFinal, true);
            SetActive(m_pEffectBg, true);

            for (int iTower = 0; iTower < m_TowerList.Count; iTower++)
            {
                SetActive(m_TowerList[iTower].pUI, false);
            }

            // Three seconds of final-crystal display before Update opens the reward popup; input
            // stays blocked until OnConquestRewardOpen(false).
            m_fConquestOpenTime = 3.0f;
            m_bConquestOpen = true;
            m_bBlock = true;

            SoundManager.Instance().PlayEffect("TOWER_CLEAR1");

            // Storing the current floor as EnterID makes the clear test false on the next InitUI,
            // so the sequence plays once per clear.
            JCNetworkManager.Instance.m_ConquestData.m_EnterID = iConquestFloorIndex;
        }
        else
        {
            ConquestGamePointUpdate();
        }
    }

    /// <summary>
    /// One-time setup. The template plus three clones gives four towers for floors 1 to 4, and each
    /// panel is filled. The lobby's effect and render-depth objects, found by global name, are
    /// hidden until the removal in Update restores them.
    /// </summary>
    public override void Create()
    {
        base.Create();

        m_bBlock = false;

        Initialize();

        // Clones 1 to 3 sit 3006, 6012 and 9018 above the template; these four towers cover the
        // band that MoveTower keeps before wrapping.
        for (int iTower = 1; iTower < 4; iTower++)
        {
            CreateConquest(iTower);
        }

        for (int i = 0; i < m_TowerList.Count; i++)
        {
            SetTowerUIData(m_TowerList[i]);
        }

        SoundManager.Instance().PlayBGM("SKYTOWER");


        m_pLobbyEffect = GameObject.Find("eff_lobby");
        m_pLobbyRenderDepth = GameObject.Find("RenderDepth01");
        
        SetActive(m_pLobbyEffect, false);
        SetActive(m_pLobbyRenderDepth, false);

        AllBGUI all
           = UIManager.Instance().GetUI("ALLBG") as AllBGUI;

        if(null != all)
        {
            all.SetActiveTopMenu(true);
            all.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
        }

        UIManager.Instance().SetReplayTypeNone();

    }

    /// <summary>
    /// On activation: refills every panel, clears pending glows, unblocks input, hides the lobby
    /// render depth and checks for a pending reset, closing the screen on OK. On deactivation:
    /// blocks input and shows the lobby render again. The render object is looked up again if
    /// Create did not find it.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);

        if (bActive)
        {
            for (int idx = 0; idx < m_TowerList.Count; ++idx)
            {
                SetTowerUIData(m_TowerList[idx]);
                SetActive(m_TowerList[idx].pUIEffect, false);
                m_TowerList[idx].bEffectShow = false;
            }

            m_bBlock = false;

            AllBGUI allui 
                = UIManager.Instance().GetUI("ALLBG") as AllBGUI;

            if(null != allui)
            {
                allui.SetActiveTopMenu(true);
            }

            // Hide Bg Render
            if (m_pLobbyRenderDepth == null) m_pLobbyRenderDepth = GameObject.Find("RenderDepth01");
            SetActive(m_pLobbyRenderDepth, false);

            UpdateUI(false);
        }
        else
        {
            m_bBlock = true;

            AllBGUI allui
                = UIManager.Instance().GetUI("ALLBG") as AllBGUI;

            if (null != allui)
            {
                allui.SetActiveTopMenu(false);
            }

            // Show Bg Render
            if (m_pLobbyRenderDepth == null) m_pLobbyRenderDepth = GameObject.Find("RenderDepth01");
            SetActive(m_pLobbyRenderDepth, true);
        }
    }

    /// <summary>
    /// With true, opens the reward UI and hides the dice-icon effect. With false, ends the clear
    /// sequence, restores the panels and moves the view to the new floor.
    /// </summary>
    public void OnConquestRewardOpen(bool bActive)
    {
        if (bActive)
        {
            ConquestRewardUI pRewardUI = UIManager.Instance().GetUI("ConquestRewardUI") as ConquestRewardUI;
            // Update calls this on every call once the timer has run out, so this existence check
            // keeps a second reward UI from being added.
            if (pRewardUI == null)
            {
                SetActive(m_pEffectDiceIcon, false);
                UIManager.Instance().AddUI("ConquestRewardUI", Callback_ConquestReward);
            }
        }
        else
        {
            m_bBlock = false;
            m_bConquestOpen = false;
            m_fConquestOpenTime = 0;

            SetActive(m_pCrystalFinal, false);
            SetActive(m_pEffectBg, false);
            for (int iTower = 0; iTower < m_TowerList.Count; iTower++)
            {
                SetActive(m_TowerList[iTower].pUI, true);
            }

            SetActive(m_pEffectDiceIcon, true);

            // One step down to the newly reached floor, completing the one-floor-lower stop InitUI
            // used; at the top floor InitUI already placed the view.
            if (m_iFloorMyIndex < m_iMaxTower)
            {
                MoveSlideStep(-1);
            }

            ConquestGamePointUpdate();

            AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (pAllBG != null)
            {
                pAllBG.RefreshPoint(true);
            }
        }
    }

    /// <summary>
    /// Clones the template tower, panel and stair, each under the same parent as its original,
    /// places the tower iPos steps above the template and appends it with floor index template +
    /// iPos. Does nothing before Initialize has added the template.
    /// </summary>
    protected void CreateConquest(int iPos)
    {
        if (m_TowerList.Count <= 0)
        {
            return;
        }

        GameObject goCloneConquest = null;
        GameObject goCloneConquestUI = null;
        GameObject goCloneConquestStair = null;

        if (m_TowerList[0].pTower != null)
        {
            goCloneConquest = CopyObject(m_TowerList[0].pTower, m_pParent);
        }

        if (m_TowerList[0].pUI != null)
        {
            goCloneConquestUI = CopyObject(m_TowerList[0].pUI.gameObject, m_TowerList[0].pUI.transform.parent.gameObject);
        }

        if (m_TowerList[0].pUIStair != null)
        {
            goCloneConquestStair = CopyObject(m_TowerList[0].pUIStair, m_TowerList[0].pUIStair.transform.parent.gameObject);
        }

        TowerConquest info = new TowerConquest(goCloneConquest);

        Vector3 vPos = m_TowerList[0].pTower.transform.localPosition;
        vPos.y += (iPos * m_fStep);
        m_fLastTowerPos = vPos.y;
        goCloneConquest.transform.localPosition = vPos;

        info.iIndex = m_TowerList[0].iIndex + iPos;
        info.vMovePos = vPos;

        info.SetTowerUI(goCloneConquestUI);
        info.pUIStair = goCloneConquestStair;

        m_TowerList.Add(info);
    }

    /// <summary>
    /// Wraps a tower that fell below the band to the top: its floor and height both rise by the
    /// pool size. With four towers, floor 2 becomes floor 6 and moves 12024 up, then its panel is
    /// refilled.
    /// </summary>
    protected void SetUp(TowerConquest info)
    {
        info.iIndex += m_TowerList.Count;

        Vector3 vPos = info.pTower.transform.localPosition;
        vPos.y += (m_TowerList.Count * m_fStep);
        info.SetPosition(vPos);

        SetTowerUIData(info);
    }

    /// <summary>
    /// Mirror of SetUp for towers that rose past the top of the band: floor and height drop by the
    /// pool size.
    /// </summary>
    protected void SetDown(TowerConquest info)
    {
        info.iIndex -= m_TowerList.Count;

        Vector3 vPos = info.pTower.transform.localPosition;
        vPos.y -= (m_TowerList.Count * m_fStep);
        info.SetPosition(vPos);

        SetTowerUIData(info);
    }

    /// <summary>
    /// Per-frame pass over every tower: lerp toward the target, place its UI, wrap it if it is
    /// outside the band, and apply the state that depends on its floor relative to the player's
    /// floor and the table size.
    /// </summary>
    protected void MoveTower()
    {
        for (int iFloor = 0; iFloor < m_TowerList.Count; iFloor++)
        {
            TowerConquest info = m_TowerList[iFloor];
            GameObject pGo = info.pTower;

            pGo.transform.localPosition = Vector3.Lerp(pGo.transform.localPosition, m_TowerList[iFloor].vMovePos, Time.deltaTime * m_fSpeed);
            info.MovePositionUI();

            Vector3 vPos = pGo.transform.localPosition;
            // Band limits: below 1076894 (one step plus 100 under the reference) a tower wraps up,
            // and at or above 1089018 (three steps over) it wraps down. A tower resting exactly
            // one step below, at 1076994, stays in place.
            if (vPos.y < (m_fDefaultTowerPos - m_fStep - 100.0f))
            {
                SetUp(info);
            }
            if (vPos.y >= (m_fDefaultTowerPos + m_fStep * 3))
            {
                SetDown(info);
            }

            if (m_TowerList[iFloor].iIndex == m_iFloorViewIndex)
            {
                m_TowerNow = m_TowerList[iFloor];
            }

            int iIndex = m_TowerList[iFloor].iIndex;
            // Only the player's current floor gets an enabled start button and a lit crystal.
            // Higher floors within the table show the dark crystal, lower floors show the complete
            // mark, and floors below show no start button.
            SetEnabled(m_TowerList[iFloor].pButtonStart, (iIndex == m_iFloorMyIndex));
            SetActive(m_TowerList[iFloor].pCrystal, (iIndex == m_iFloorMyIndex) && (m_iFloorMyIndex <= m_iMaxTower));
            SetActive(m_TowerList[iFloor].pCrystalDark, (iIndex > m_iFloorMyIndex) && (iIndex <= m_iMaxTower));
            SetActive(m_TowerList[iFloor].pComplete, (iIndex < m_iFloorMyIndex));
            SetActive(m_TowerList[iFloor].pButtonStart, (iIndex >= m_iFloorMyIndex));

            m_TowerList[iFloor].SetFloorSprite(iIndex <= m_iFloorMyIndex);


            // Panels and stairs show only for floors 1 to max, and the info panel also stays
            // hidden during the clear sequence. The tower model shows one floor further, up to
            // max+1.
            bool bActiveChanged = info.SetActiveUI(iIndex >= m_iMinTower && iIndex <= m_iMaxTower);
            if (bActiveChanged)
            {
                SetTowerUIData(info);
            }
            SetActive(info.pUI, iIndex >= m_iMinTower && iIndex <= m_iMaxTower && !m_bConquestOpen);
            SetActive(info.pUIStair, iIndex >= m_iMinTower && iIndex <= m_iMaxTower);


            SetActive(info.pTower, iIndex >= m_iMinTower && iIndex <= (m_iMaxTower+1));
        }
    }

    /// <summary>
    /// Instantiates the hidden friend-card template into the floor's friend grid and registers it.
    /// The name joins the floor and slot number, e.g. floor 3, slot 2 gives "32".
    /// </summary>
    protected TowerFriend CreateFriendSlot(TowerConquest info)
    {
        GameObject pFriendSlot = GameObject.Instantiate(info.friendOrigin);
        SetParent(pFriendSlot, info.gridFriends.gameObject);
        pFriendSlot.transform.localPosition = Vector3.zero;
        pFriendSlot.transform.localScale = Vector3.one;
        pFriendSlot.name = info.iIndex.ToString() + info.friendList.Count.ToString();

        TowerFriend pSlot = new TowerFriend(pFriendSlot);
        info.friendList.Add(pSlot);

        return pSlot;
    }

    protected void ReleaseFriendSlot(TowerFriend friend)
    {
        GameObject.Destroy(friend.pGo);
        friend = null;
    }

    /// <summary>
    /// Compares with the arguments reversed so List.Sort orders friends by level, highest first.
    /// </summary>
    protected int SortFriendList(JCFriend sour, JCFriend dest)
    {
        int iResult = 0;

        iResult = dest.m_FriendUserLevel.CompareTo(sour.m_FriendUserLevel);

        return iResult;
    }

    // pInfo, pStair 와 그 하부만 세팅됨
    protected void SetTowerUIData(TowerConquest pInfo)
    {
        // Needs both the panel and the stair. On the first call it finds the labels, sprites,
        // buttons and friend template by name; every call then rewrites the floor text, clear
        // mark, friend cards, level limit and rewards for pInfo.iIndex.
        if (pInfo == null)
        {
            return;
        }

        if(pInfo.pUI == null)
        {

            return;
        }

        if (pInfo.pUIStair == null)
        {

            return;
        }


        if (!pInfo.bSettingDone)
        {
            GameObject goUI = pInfo.pUI.gameObject;
            GameObject goStair = pInfo.pUIStair;

            UILabel[] labels = null;
            UIButton[] buttons = null;
            Transform[] childs = null;
            UISprite[] sprites = null;

            // Always three reward slots; the reward loop below indexes all three, so each
            // RewardIcon button has to exist in the panel.
            pInfo.pRewardButtons = new UIButton[3];

            if (goStair != null)
            {
                labels = goStair.GetComponentsInChildren<UILabel>(true);
                for (int iChild = 0; iChild < labels.Length; iChild++)
                {
                    if (labels[iChild].name == "NumberLabel")
                    {
                        pInfo.lblStair = labels[iChild];
                    }
                    else if (labels[iChild].name == "TimmerLabel")
                    {
                        pInfo.lblTimer = labels[iChild];
                    }
                }

                sprites = goStair.GetComponentsInChildren<UISprite>(true);
                for (int iChild = 0; iChild < sprites.Length; iChild++)
                {
                    if (sprites[iChild].name == "FloorNumberIcon")
                    {
                        pInfo.sprStair = sprites[iChild];
                    }
                }
            }

            if (goUI != null)
            {
                labels = goUI.GetComponentsInChildren<UILabel>(true);
                for (int iChild = 0; iChild < labels.Length; iChild++)
                {
                    if (labels[iChild].name == "FloorInfoLabel")
                    {
                        pInfo.lblFloor = labels[iChild];
                    }
                    else if (labels[iChild].name == "LevelLabel")
                    {
                        pInfo.lblLevelLimit = labels[iChild];
                    }
                    else if (labels[iChild].name == "Friend0Label")
                    {
                        pInfo.lblFriendZero = labels[iChild];
                    }
                }

                sprites = goUI.GetComponentsInChildren<UISprite>(true);
                for (int iChild = 0; iChild < sprites.Length; iChild++)
                {
                    if (sprites[iChild].name == "ClearClear")
                    {
                        pInfo.sprClear = sprites[iChild];
                    }
                    else if (sprites[iChild].name == "CompleteSprite")
                    {
                        pInfo.pComplete = sprites[iChild].gameObject;
                    }
                }

                buttons = goUI.GetComponentsInChildren<UIButton>(true);
                for (int iChild = 0; iChild < buttons.Length; iChild++)
                {
                    if (buttons[iChild].name == "StartButton")
                    {
                        pInfo.pButtonStart = buttons[iChild];
                    }
                    else if (buttons[iChild].name == "RewardIcon1")
                    {
                        pInfo.pRewardButtons[0] = buttons[iChild];
                    }
                    else if (buttons[iChild].name == "RewardIcon2")
                    {
                        pInfo.pRewardButtons[1] = buttons[iChild];
                    }
                    else if (buttons[iChild].name == "RewardIcon3")
                    {
                        pInfo.pRewardButtons[2] = buttons[iChild];
                    }
                }

                childs = goUI.GetComponentsInChildren<Transform>(true);
                for (int iChild = 0; iChild < childs.Length; iChild++)
                {
                    if (childs[iChild].name == "FriendCard1")
                    {
                        pInfo.friendOrigin = childs[iChild].gameObject;
                        // The friend template's parent grid is the one that Reposition later uses
                        // to lay out the cloned cards.
                        pInfo.gridFriends = childs[iChild].parent.GetComponent<UIGrid>();

                        SetActive(pInfo.friendOrigin, false);
                        break;
                    }
                }
            }

            pInfo.bSettingDone = true;
        }

        string szFormat = DataManager.Instance().GetGameText("STower_UI_Floor");
        if(szFormat != null)
        {
            szFormat = (szFormat != null) ? string.Format(szFormat, pInfo.iIndex.ToString()) : pInfo.iIndex.ToString();
        }

        pInfo.lblStair.text = szFormat;
        pInfo.lblFloor.text = szFormat;

        // The clear sprite shows only for floors below the player's current one.
        SetActive(pInfo.sprClear, m_iFloorMyIndex > pInfo.iIndex);

        ConquestInfo pConquestStepInfo = DataManager.Instance().GetConquestInfo(pInfo.iIndex);
        if (pConquestStepInfo != null)
        {
            //Friends
            if (m_FriendList == null)
            {
                // Built once per instance, so later changes in the friend manager are not picked
                // up by this screen.
                m_FriendList = JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Values.ToList<JCFriend>();
                m_FriendList.Sort(SortFriendList);
            }
            int iNowFriendText = 0;
            // Friends whose stored floor equals this tower's floor fill the existing slots in
            // order; a new slot is created only when more are needed.
            for (int iFriend = 0; iFriend < m_FriendList.Count; iFriend++)
            {
                if (m_FriendList[iFriend].m_ConquestTID == pInfo.iIndex)
                {
                    TowerFriend pSlot = null;
                    if (iNowFriendText < pInfo.friendList.Count)
                    {
                        pSlot = pInfo.friendList[iNowFriendText];
                    }
                    else
                    {
                        pSlot = CreateFriendSlot(pInfo);
                    }

                    pSlot.SetFriendInfo(m_FriendList[iFriend]);
                    iNowFriendText++;
                }
            }

            if (pInfo.lblFriendZero != null)
            {
                if (iNowFriendText == 0)
                {
                    pInfo.lblFriendZero.gameObject.SetActive(true);
                }
                else
                {
                    pInfo.lblFriendZero.gameObject.SetActive(false);
                }
            }

            // Removes every unused slot. The body's increment and the loop's decrement cancel, so
            // index iNowFriendText is released and removed repeatedly until exactly iNowFriendText
            // slots remain. Example: 5 slots and 2 friends remove the slots at 2, 3 and 4.
            for (int iFriend = iNowFriendText; iFriend < pInfo.friendList.Count; iFriend--)
            {
                ReleaseFriendSlot(pInfo.friendList[iFriend]);
                pInfo.friendList.RemoveAt(iFriend);
                iFriend++;
            }

            pInfo.gridFriends.Reposition();


            //Floor Levels
            string szLevelFormat = DataManager.Instance().GetGameText("CharacterSkillLevel");
            if (szLevelFormat != null)
            {
                pInfo.lblLevelLimit.text = string.Format(szLevelFormat, pConquestStepInfo.LevelLimit.ToString());
            }


            //Rewards
            for (int iButton = 0; iButton < 3; iButton++)
            {
                int iRewardTID = 0;
                int iRewardCount = 0;
                if (pConquestStepInfo.m_RewardList.Count > iButton)
                {
                    iRewardTID = pConquestStepInfo.m_RewardList[iButton].m_ItemTID;
                    iRewardCount = pConquestStepInfo.m_RewardList[iButton].m_MinCount;
                }

                SetIconUI(iRewardTID, pInfo.pRewardButtons[iButton].gameObject, 0, 0, 0, iRewardCount, (int)SetIconUIType.EIT_ConquestReward);
                SetIconTip(iRewardTID, pInfo.pRewardButtons[iButton].gameObject, 0, 0.5f);
            }
        }
    }

    /// <summary>
    /// Updates two badges. The raid badge shows only when raids exist, the player's floor is past
    /// the table's last floor and raid plays remain. The dice badge shows when refreshes remain.
    /// </summary>
    protected void NewCheck()
    {
        JCConquestData pData = JCNetworkManager.Instance.m_ConquestData;
        int iPlayCount = (pData != null) ? pData.m_RaidPlayCount : 0;

        // Hide because this menu can't open
        if(DataManager.Instance().GetConquestRaidNumber() == 0)
        {
            SetActive(m_pRaidNew, false);
        } 
        else
        {
            // Check reward all completed
            if (JCNetworkManager.Instance.m_ConquestData.m_ConquestTID > m_iMaxTower)
            {
                SetActive(m_pRaidNew, iPlayCount > 0);
            }
            else
            {
                SetActive(m_pRaidNew, false);
            }
        }

        iPlayCount = JCNetworkManager.Instance.m_ConquestData.m_ConquestRefreshCount;
        SetActive(m_pDiceNew, iPlayCount > 0);
    }


    /// <summary>
    /// Shifts every tower target by iStep floors (positive moves towers up, showing lower floors)
    /// minus the unsnapped drag offset, so that after a drag the targets end on whole steps.
    /// Example: drag offset 2000 with iStep 1 adds 1006 (3006 in total); iStep 0 simply undoes the
    /// drag. A non-zero step also arms each panel's glow.
    /// </summary>
    protected void MoveSlideStep(int iStep)
    {
        for (int iFloor = 0; iFloor < m_TowerList.Count; iFloor++)
        {
            GameObject pGo = m_TowerList[iFloor].pTower;
            Vector3 v = m_TowerList[iFloor].vMovePos;
            v.y += (iStep * m_fStep) - m_fMovePos;
            m_TowerList[iFloor].vMovePos = v;

            if (iStep != 0)
            {
                m_TowerList[iFloor].bEffectShow = true;
            }
        }

        m_fMovePos = 0;
        m_bTowerMove = true;
    }

    /// <summary>
    /// Caps a step count at the ends of the table. Dragging up while any tower shows floor 1 or
    /// lower caps it at the distance from the press floor to floor 1: pressed on floor 3, that
    /// gives 2. Dragging down while any tower shows max+2 or higher caps it at the distance to max.
    /// The first matching tower decides.
    /// </summary>
    protected int MoveSlideCheck(int iStep)
    {
        int iResult = iStep;
        for (int iFloor = 0; iFloor < m_TowerList.Count; iFloor++)
        {
            GameObject pGo = m_TowerList[iFloor].pTower;
            Vector3 v = m_TowerList[iFloor].vMovePos;

            int iNow = m_TowerList[iFloor].iIndex;

            if (iNow <= m_iMinTower && m_fGap > 0)
            {
                iResult = m_iClickIndex - m_iMinTower;
                break;
            }
            else if (((iNow - 2) >= m_iMaxTower && m_fGap < 0))
            {
                iResult = m_iMaxTower - m_iClickIndex;
                break;
            }
        }

        m_iClickIndex = 0;
        return iResult;
    }

    /// <summary>
    /// Closes the screen and brings the lobby back at once, marking that the delayed removal should
    /// not do it again.
    /// </summary>
    public void CloseUI_FirstLobbyActive()
    {
        CloseUI();
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI != null)
        {
            pLobbyUI.SetActive(true);
        }

        SoundManager.Instance().PlayBGM("LOBBY");

        m_bNonAfterLobbyActiveOn = true;
    }

    /// <summary>
    /// Frame step. Points, badges and tower movement are refreshed even under a tutorial. After
    /// that, in priority order, it handles the pending removal, the clear sequence, an active drag,
    /// or a new press. Returns false only on the call where the UI removes itself.
    /// </summary>
    public override bool Update()
    {
        ConquestGamePointUpdate();
        NewCheck();

        MoveTower();

        bool bTutorialVisible = TutorialManager.IsVisible();

        if(bTutorialVisible)
        {
            return true;
        }

        // Counts down the five calls set by CloseUI. At zero it removes this UI, clears the replay
        // flags, restores the lobby effects and, unless CloseUI_FirstLobbyActive already did it,
        // the lobby and its music.
        if (m_nRemoveCount > 0)
        {
            m_nRemoveCount--;
            if (m_nRemoveCount <= 0)
            {
                UIManager.Instance().RemoveUI("NewconquestUI");

                JCNetworkManager.Instance.m_ConquestData.m_bReplayRaid = false;
                JCNetworkManager.Instance.m_ConquestData.m_bReplayConquest = false;

                if (!m_bNonAfterLobbyActiveOn)
                {
                    LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
                    if(pLobbyUI != null)
                    {
                        pLobbyUI.SetActive(true);
                    }

                    SoundManager.Instance().PlayBGM("LOBBY");
                }

                SetActive(m_pLobbyEffect, true);
                SetActive(m_pLobbyRenderDepth, true);
                
                return false;
            }
        }

        if (m_bConquestOpen)
        {
            // A release during the clear sequence skips the crystal display by zeroing the timer,
            // so the reward popup opens on the next call.
            if (Input.GetMouseButtonUp(0))
            {
                SetActive(m_pCrystalFinal, false);
                m_fConquestOpenTime = 0;

                return true;
            }

            if (m_fConquestOpenTime > 0)
            {
                m_fConquestOpenTime -= Time.deltaTime;
            }

            if (m_fConquestOpenTime <= 0)
            {
                OnConquestRewardOpen(true);
            }

            return true;
        }


        if (m_bClick)
        {
            if (Input.GetMouseButtonUp(0))
            {
                m_bClick = false;

                // The direction comes from the total drag since the press, not from the last
                // frame.
                m_fGap = Input.mousePosition.y - m_vScrollPos.y;  

                int iStep = 0;
                float fPos = Mathf.Abs(m_fMovePos);

                // Snap rule: under a third of a step (1002) snaps back; otherwise one step plus
                // one for each further full step. Example: 7000 gives 1, then 3994 gives 2, then
                // 988 gives 3 steps.
                if(fPos > m_fStep / 3)
                {
                    iStep = 1;
                    while (fPos > m_fStep)
                    {
                        fPos -= m_fStep;
                        iStep++;
                    }
                }

                iStep = MoveSlideCheck(iStep);

                // Dragging up (positive gap) lowers the viewed floor; the index change and the
                // slide use the same clamped count.
                if (m_fGap > 0)
                {
                    m_iFloorViewIndex -= iStep;
                    MoveSlideStep(iStep);
                }
                else if (m_fGap < 0)
                {
                    m_iFloorViewIndex += iStep;
                    MoveSlideStep(-iStep);
                }

                if (iStep != 0)
                {
                    SoundManager.Instance().PlayEffect("TOWER_MOVE");
                }
            }
            else
            {
                Vector3 v = Input.mousePosition;

                m_fGap = v.y - m_vClickPos.y;

                if (m_fGap != 0)
                {
                    // Each frame, the new pointer movement times 4 is added to every target and to
                    // m_fMovePos; the click point then advances so the next frame counts only new
                    // movement.
                    float fv = (m_fGap * m_fSpeed) / 2;
                    for (int iFloor = 0; iFloor < m_TowerList.Count; iFloor++)
                    {
                        GameObject pGo = m_TowerList[iFloor].pTower;
                        Vector3 pos = m_TowerList[iFloor].vMovePos;
                        pos.y += fv;
                        m_TowerList[iFloor].vMovePos = pos;
                    }

                    m_fMovePos += fv;

                    m_vClickPos = v;
                    m_bTowerMove = true;
                }
            }
        }
        else
        {
            if (m_bBlock == true)
            {
                return true;
            }

            if (Input.GetMouseButtonDown(0))
            {
                Vector3 v = Input.mousePosition;

                // A press is ignored while UICamera reports active touches, and a press on the
                // crystal collider starts no drag; otherwise the press point and the viewed floor
                // are recorded.
                if (UICamera.touchCount > 0)
                {
                    return true;
                }

                if (ClickCrtistal(v))
                {
                    return true;
                }

                m_bClick = true;
                m_vClickPos = v;
                m_vScrollPos = v;

                if (m_TowerNow != null)
                {
                    m_iClickIndex = m_TowerNow.iIndex;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Casts a ray from the main camera through the screen point and reports whether the closest
    /// collider hit is named "ConquestCrystal".
    /// </summary>
    protected bool ClickCrtistal(Vector3 vPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(vPos);

        RaycastHit hitInfo = new RaycastHit();

        if (Physics.Raycast(ray.origin, ray.direction, out hitInfo))
        {
            if (hitInfo.collider.name == "ConquestCrystal")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// During removal it does nothing, and during the clear sequence it only skips the crystal
    /// display. Otherwise it starts the five-call removal countdown, shows the background UI with
    /// energy points, and returns the base result.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_nRemoveCount > 0)
        {
            return true;
        }

        if (m_bConquestOpen)
        {
            SetActive(m_pCrystalFinal, false);
            m_fConquestOpenTime = 0;

            return true;
        }

        m_nRemoveCount = 5;

        AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pAllBG != null)
        {
            pAllBG.SetActive(true);
            pAllBG.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
        }
        return base.CloseUI();
    }

    /// <summary>
    /// Ignored while closing, blocked or in the clear sequence. Fixed button names are matched
    /// first; any other GameObject is checked against the viewed tower's start button and then its
    /// friend cards.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (m_nRemoveCount > 0)
        {
            return;
        }

        if (m_bBlock == true)
        {
            return;
        }

        if (m_bConquestOpen)
        {
            return;
        }

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "MyFloorButton")
        {
            // Slides by the distance from the viewed floor to the player's floor: viewing 7 with
            // floor 4 moves +3 steps, 9018 up.
            int iMove = m_iFloorViewIndex - m_iFloorMyIndex;
            if(iMove != 0)
            {
                MoveSlideStep(iMove);
                m_iFloorViewIndex = m_iFloorMyIndex;
            }
        }
        else if (gs.name == "InitializeButton")
        {
            UIManager.Instance().AddUI("ConquestPopupUI", Callback_UI);
        }
        else if (gs.name == "CustodianButton")
        {
            if (JCNetworkManager.Instance.m_ConquestData.m_ConquestTID > m_iMaxTower)
            {
                UIManager.Instance().AddUI("ConquestRaidStartUI", Callback_UI);
            }
            else
            {
                string szDesc = DataManager.Instance().GetGameText("PopupUI_STower_WatcherText");
                if (!string.IsNullOrEmpty(szDesc))
                {
                    szDesc = string.Format(szDesc, m_iMaxTower);
                }

                UIManager.Instance().OpenPopup(null, null, szDesc, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            }
        }
        else if (gs.name == "ShopButton")
        {
            AllBGUI pAll = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if(pAll != null)
            {
                pAll.OpenShopUI(EShopType.EShopType_Conquest);
            }
        }
        else if (gs.name == "RuleButton")
        {
            UIManager.Instance().AddUI("RuleUI", Callback_RuleUI);
        }
        else
        {
            if (m_TowerNow != null)
            {
                if (m_TowerNow.pButtonStart.gameObject == gs)
                {
                    int iIndex = m_TowerNow.iIndex;

                    JCNetworkManager.Instance.SetSelStage(iIndex);

                    int iUserLevel = JCNetworkManager.Instance.m_UserLevel;

                    int iNeedLevel = 0;

                    // The level limit is read for m_iFloorViewIndex, the floor MoveTower matched
                    // m_TowerNow to. Below the limit, a popup shows the required level and nothing
                    // starts.
                    ConquestInfo conquestInfo = DataManager.Instance().GetConquestInfo(m_iFloorViewIndex);

                    iNeedLevel = (conquestInfo != null) ? conquestInfo.LevelLimit : 0;

                    if (iUserLevel < iNeedLevel)
                    {
                        string szFormat = DataManager.Instance().GetGameText("NextLevelPlay");
                        if (szFormat != null)
                        {
                            szFormat = string.Format(szFormat, iNeedLevel);
                            UIManager.Instance().OpenPopup(null, null, szFormat, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                        }

                        return;
                    }

                    // The chosen floor is written back as ConquestTID before the start UI opens.
                    JCNetworkManager.Instance.m_ConquestData.m_ConquestTID = iIndex;
                    UIManager.Instance().AddUI("ConquestStartUI",ConquestStartUI_Callback);
                }
                else
                {
                    for (int i = 0; i < m_TowerNow.friendList.Count; ++i)
                    {
                        if (m_TowerNow.friendList[i].OnClicked(gs))
                        {
                            // The slot index is passed to the friend UI and returns as iSel in
                            // OnConquestFriendUI, which reads the friend from the same slot of
                            // m_TowerNow.
                            UIManager.Instance().AddUI("ConquestFriendUI", OnConquestFriendUI, i);
                            SoundManager.Instance().PlayEffect("TOUCH1");
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Depends on m_TowerNow and its friend slots being unchanged between the click and this call,
    /// since iSel indexes them directly.
    /// </summary>
    public void OnConquestFriendUI(UIBase pUI, int iSel)
    {
        JCFriend pFriend = null;

        if(m_TowerNow != null)
        {
            pFriend = m_TowerNow.friendList[iSel].pFriendInfo;
        }

        if (pFriend != null)
        {
            ((ConquestFriendUI)pUI).SetInfo(pFriend);
        }
    }

    /// <summary>
    /// Hides this screen when the start UI invokes the callback.
    /// </summary>
    public void ConquestStartUI_Callback(UIBase pUI, int iSel) 
    {
        SetActive(false);
    }
    /// <summary>
    /// Gives the rule UI a reference to this screen.
    /// </summary>
    public void Callback_RuleUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
        {
            return;
        }

        ((RuleUI)pUi).SettingMainUI(this);
    }

    /// <summary>
    /// Plays the second clear sound for the reward UI that OnConquestRewardOpen added.
    /// </summary>
    public void Callback_ConquestReward(UIBase pUi, int nSel)
    {
        if (pUi == null)
        {
            return;
        }

        SoundManager.Instance().PlayEffect("TOWER_CLEAR2");
    }

    /// <summary>
    /// For the raid start UI, switches it into start mode; for either popup opened with this
    /// callback, hides this screen.
    /// </summary>
    public void Callback_UI(UIBase pUi, int nSel)
    {
        if (pUi == null)
        {
            return;
        }

        NewconquestRaidStartUI pRaidUI = pUi as NewconquestRaidStartUI;
        if(pRaidUI != null)
        {
            pRaidUI.SetModeStart();
        }

        SetActive(false);
    }

    /// <summary>
    /// Same level check and start flow as the start button branch in OnClick, for callers outside
    /// this class; m_TowerNow has to be set already.
    /// </summary>
    public void ClickStartButton()
    {
        int iIndex = m_TowerNow.iIndex;
        DataManager.Log("BattleStart Index : " + iIndex);
        int iUserLevel = JCNetworkManager.Instance.m_UserLevel;

        int iNeedLevel = 0;
        ConquestInfo conquestInfo = DataManager.Instance().GetConquestInfo(m_iFloorViewIndex);
        iNeedLevel = (conquestInfo != null) ? conquestInfo.LevelLimit : 0;

        if (iUserLevel < iNeedLevel)
        {
            string szFormat = DataManager.Instance().GetGameText("NextLevelPlay");
            if (szFormat != null)
            {
                szFormat = string.Format(szFormat, iNeedLevel);
                UIManager.Instance().OpenPopup(null, null, szFormat, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            }
            return;
        }

        JCNetworkManager.Instance.m_ConquestData.m_ConquestTID = iIndex;
        UIManager.Instance().AddUI("ConquestStartUI", ConquestStartUI_Callback);
    }

    /// <summary>
    /// Copies the current energy, game, cash and social points into the conquest data; Update does
    /// this on every call.
    /// </summary>
    public void ConquestGamePointUpdate()
    {
        JCConquestData pData = JCNetworkManager.Instance.m_ConquestData;
        pData.iEnergyPoint = JCNetworkManager.Instance.m_Energy;
        pData.iGamePoint = GameMoney.Instance().GamePoint;
        pData.iCashPoint = GameMoney.Instance().CashPoint;
        pData.iSocialPoint = JCNetworkManager.Instance.m_SocialPoint;
    }

    /// <summary>
    /// Shows the reset popup once when the server's init flag is set, clearing the flag first. On
    /// OK it closes the screen, except during the initial setup from Initialize.
    /// </summary>
    private void UpdateUI(bool bInit)
    {
        JCConquestData pData = JCNetworkManager.Instance.m_ConquestData;
        if (pData.m_InitFlag != 0)
        {
            pData.m_InitFlag = 0;

            // Initialize Popup add
            UIManager.Instance().OpenPopup(
            delegate (bool ret) {
                    if (!bInit)
                    {
                        CloseUI();
                    }
                },
                null,
                DataManager.Instance().GetGameText("STower_Popup_Reset"),
                ePopupType.ePopup_Basic,
                ePopupButtonType.eOK);
        }
    }




}
