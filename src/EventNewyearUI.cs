/*
 * Runs a board minigame screen in which the player's piece and an enemy piece move around a 16-box
 * board, collecting box rewards and lap rewards. Create binds scene objects by name, fills the
 * lap-reward buttons and the box item effects, and then sends the enter request. SetDataInitialize
 * places both pieces and the box states, and SetThrowResult queues the actions of one throw, which
 * DiceBoardStart takes one at a time. Update is a per-frame state machine: it waits out
 * m_fActionFrame, steps the shot and text effects, holds on the catch portrait, hands a pending
 * m_RewardType to PushReward, and otherwise walks the moving piece one box at a time. Reward
 * popups resume play through RewardSuccess, which sets m_bStart, and the tiles under a piece are
 * pressed and released through Bounds entries animated by UpdateBounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventNewyearUI : UIBase
{
    /// <summary>
    /// Tracks one press animation on a box. The z scale of the box's "&lt;name&gt;_pivot" child is
    /// dropped to 0.9 and later grown back to its starting value by UpdateBounds. While m_bUp is
    /// false the box stays pressed until the piece recorded in m_pInfo leaves iIndex.
    /// </summary>
    class Bounds
    {
        public DiceInfo m_pInfo;
        public int iIndex;
        GameObject pGo;
        public float fIconScale;
        public float fDefault;
        public bool bAdd = true;
        public bool m_bUp = true;

        public Bounds() { }

        /// <summary>
        /// fDefault keeps the pivot's starting z scale, which is the target the release phase grows
        /// back to. Without a pivot child, pGo stays null, fDefault stays 0 and SetSacle does
        /// nothing.
        /// </summary>
        public Bounds(DiceInfo pInfo, GameObject go, bool bUp = true)
        {
            m_pInfo = pInfo;
            m_bUp = bUp;

            if (go != null)
            {
                Transform tr = go.transform.Find(go.name + "_pivot");
                pGo = tr != null ? tr.gameObject : null;
            }

            if(pGo)
            {
                fDefault = pGo.transform.localScale.z;
            }
        }

        /// <summary>
        /// Changes only the z component of the pivot's local scale and keeps x and y as they are.
        /// </summary>
        public void SetSacle(float fZ)
        {
            if (pGo)
            {
                Vector3 scale = pGo.transform.localScale;
                scale.z = fZ;
                pGo.transform.localScale = scale;
            }
        }
    }

    /// <summary>
    /// MAX is the "no reward pending" value of m_RewardType, and Update calls PushReward only when
    /// the field differs from it. Board and Finish come from reward actions in DiceBoardStart,
    /// while Catch and Taken come from CatchBoard. The int value is also passed through AddUI to
    /// UICallback_AcceptAllUI as its selector.
    /// </summary>
    protected enum eRewardType
    {
        Board,
        Catch,
        Taken,
        Finish,
        MAX
    }

    /// <summary>
    /// Indexes m_pItemEffect; Create maps each board item ID onto one of these four slots.
    /// </summary>
    private enum eItemType
    {
        Gold,
        Power,
        Puzzle,
        Ruby,
        MAX
    }

    /// <summary>
    /// Order matters here. DiceBoardStart uses a throw value minus one as the index into the shot
    /// and text effect arrays and into the dice table, so value 1 selects Do and value 6 selects
    /// BackDo.
    /// </summary>
    private enum eDiceType
    {
        Do,
        Gea,
        Girl,
        Yutt,
        Mo,
        BackDo,
        MAX
    }

    /// <summary>
    /// Holds one piece on the board: its model, the box it stands on (0 to 15), and the resource
    /// name that CloseUI passes to RemoveModel.
    /// </summary>
    class DiceInfo
    {
        public GameUnit pModel;
        public int iIndex;
        public string pResoureceFileName;
    }

    UILabel m_pLabelReset;
    UILabel m_pLabelPortraitDesc;

    /// <summary>
    /// Holds the reward to present once the current effect timer runs out; it is set back to MAX
    /// right after PushReward.
    /// </summary>
    protected eRewardType m_RewardType = eRewardType.MAX;

    /// <summary>
    /// Holds the five lap-reward slots, which Create fills from the CompensationItem1 to
    /// CompensationItem5 buttons. The reward table is read with the same index, so it needs no more
    /// than five rows.
    /// </summary>
    private UILabel[] m_pLabelItemName = new UILabel[5];
    private UILabel[] m_pLabelItemDesc = new UILabel[5];
    private UISprite[] m_pSpriteComplete = new UISprite[5];
    private UIButton[] m_pButtonItems = new UIButton[5];
    UILabel m_pLabelFinishCount;
    /// <summary>
    /// Sets the number of board boxes; piece movement wraps from 15 to 0 and from 0 to 15 through
    /// m_pBoxes.Length.
    /// </summary>
    const int iBoxCount = 16;
    protected GameObject m_pPortrait;
    private GameObject m_pDiceBoard;
    /// <summary>
    /// Holds the box anchors: index 0 is BOX_Start and 1 to 15 are BOX_1 to BOX_15. Their world
    /// positions place the pieces, the markers, the arrow and the item effects.
    /// </summary>
    private GameObject[] m_pBoxes = new GameObject[iBoxCount];
    /// <summary>
    /// Holds the item effect shown on each box, or null when the board table has no item for that
    /// box.
    /// </summary>
    private GameObject[] m_pBoxesItem = new GameObject[iBoxCount];
    private GameObject m_pLobbyEff;
    private GameObject m_pLobbyRenderDepth;
    /// <summary>
    /// Is true for boxes whose item has been collected. It is set from the bitmask in
    /// SetDataInitialize and by BoardRewardEffect whenever a get effect plays.
    /// </summary>
    bool[] m_bGetReward = new bool[iBoxCount];

    /// <summary>
    /// Holds the active press animations: CreateBounds adds them and UpdateBounds removes them once
    /// a box has grown back.
    /// </summary>
    List<Bounds> boundsList = new List<Bounds>();
    /// <summary>
    /// Holds the get_main effects shown by BoardRewardEffect; Update hides all of them at once
    /// after the action timer has run out.
    /// </summary>
    List<GameObject> animationResetList = new List<GameObject>();

    private DiceInfo m_pDicePlayer;
    private DiceInfo m_pDiceEnemy;

    /// <summary>
    /// Is true while queued actions are being played. Update walks pieces only while it is set, and
    /// OnClick and CloseUI are blocked during that time.
    /// </summary>
    protected bool m_bStart = false;
    /// <summary>
    /// Gives the direction of the current move; it is set when the dice table gives a negative step
    /// count.
    /// </summary>
    bool m_bBack = false;
    /// <summary>
    /// Comes from the current action. When the mover stops, Update calls CatchBoard instead of
    /// starting the next action.
    /// </summary>
    bool m_bCatch = false;

    public bool m_bGamePointUpdate = false;
    public bool m_bGamePointFullUpdate = false;

    /// <summary>
    /// Counts the boxes still to walk for the current action, moving toward zero from either sign.
    /// </summary>
    protected int m_iMoveCount = 0;
    int m_iFinishCount = 0;
    /// <summary>
    /// Holds the play points. A throw costs 4, and UpdateGamePoint never lets the value fall below
    /// zero.
    /// </summary>
    public int m_iYutCount { get; set; }

    /// <summary>
    /// Hold local copies of gold and ruby. PushReward raises them on board rewards and caps them at
    /// the item's max count.
    /// </summary>
    public int iGamePoint = 0;
    public int iCashPoint = 0;
    public int iSocialPoint = 0;

    /// <summary>
    /// Holds the absolute tick time of the next reset; SetDataInitialize computes it and Update
    /// shows the time left every frame.
    /// </summary>
    long m_lResetTime = 0;

    /// <summary>
    /// Gives the seconds left before Update does more than its per-frame bookkeeping. It is set
    /// from effect animation lengths, or to 1.1 after a get effect.
    /// </summary>
    protected float m_fActionFrame = 0.0f;
                
    /// <summary>
    /// Sets the walk speed in world units per second, applied through MoveTowards scaled by the
    /// frame time.
    /// </summary>
    float m_fMoveSpeed = 8.0f;
    
    /// <summary>
    /// Holds the FX camera depth read in Create; the depth is restored to this value when fireworks
    /// are over.
    /// </summary>
    private float fDefaultFxCamDepth = 0.0f;
    /// <summary>
    /// Sets the depth the FX camera is raised to while the lap-finish fireworks play.
    /// </summary>
    private float fActiveFxCamDepth = 25.0f;
    
    private UnityEngine.Camera pFXCam;

    /// <summary>
    /// Holds one scene effect per eItemType; a board that has several items of one type uses clones
    /// of it.
    /// </summary>
    private GameObject[] m_pItemEffect = new GameObject[(int)eItemType.MAX];

    /// <summary>
    /// Holds the actions of the latest throw. When m_iAction reaches the array's length, the throw
    /// is done.
    /// </summary>
    protected MINIGAME_ACTION_DATA[] m_pAction = null;
    /// <summary>
    /// Holds the action DiceBoardStart began last; Update reads its type to hide the mover's box
    /// marker.
    /// </summary>
    protected MINIGAME_ACTION_DATA m_nowAction;

    /// <summary>
    /// Holds the item list of the current action. PushReward and UICallback_AcceptAllUI read its
    /// first two entries, and both set it to null once the items are used.
    /// </summary>
    private ITEM_BASE_DATA[] m_pReward = null;

    protected int m_iAction = 0;

    /// <summary>
    /// Hold the shot and result-text effects for each eDiceType; InitDice allocates and fills them.
    /// </summary>
    protected GameObject[] m_pShotEffect = null;
    protected GameObject[] m_pTextEffect = null;
    protected GameObject m_pStartEffect = null;
    protected GameObject m_pUserEffect = null;
    protected GameObject m_pEnemyEffect = null;
    protected GameObject m_pArrowEffect = null;
    protected GameObject m_pFireWorkEffect = null;
    protected GameObject m_pFireWorkClone = null;

    /// <summary>
    /// These three indexes form a small sequence in Update. DiceBoardStart sets m_iEffectShotID,
    /// Update copies it into the shot and text indexes, and each index goes back to -1 when its
    /// step is done.
    /// </summary>
    protected int m_iEffectTextID = -1;
    protected int m_iEffectShotID = -1;

    protected int m_ShotEffectIndex = -1;

    /// <summary>
    /// Gives the character ID used both for the enemy piece's model and for the name on the catch
    /// portrait; overriding it changes both.
    /// </summary>
    protected virtual int GetEnemyID()
    {
        return 1139;
    }

    /// <summary>
    /// Order matters in this method. InitDice must run before the shot and text arrays are walked,
    /// the four item effects must be bound before their get_main children are hidden, and the box
    /// anchors must be bound before item effects are placed on them. The enter request goes out
    /// last, after all bindings are made.
    /// </summary>
    public override void Create()
    {
        DataManager.Log("EventUI - EventNewyearUI - 0");
        base.Create();

        SoundManager.Instance().PlayBGM("EVENT_BOARD");

        JCItemMaterial pMaterialInfo = JCNetworkManager.Instance.GetItemMaterialInfo((int)eMATERIAL_TYPE.eMATERIAL_ARIRANG_POINT);
        if (pMaterialInfo != null)
        {
            // UpdateGamePoint stores this count and raises a negative value to zero.
            UpdateGamePoint(pMaterialInfo.m_Count);
        }

        iGamePoint = GameMoney.Instance().GamePoint;
        iCashPoint = GameMoney.Instance().CashPoint;

        AllBGUI pUI_AllBG = (AllBGUI)UIManager.Instance().GetUI("ALLBG");

        if (pUI_AllBG != null)
        {
            // Unless ToString is overridden, it returns the runtime type name, so a derived screen
            // takes the second branch and uses the other play-coin kind.
            if (ToString() == "EventNewyearUI")
            {
                pUI_AllBG.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_MINIGAME);
                pUI_AllBG.TipSetting(E_PLAYCOINKIND.E_PLAYCOIN_MINIGAME);
            }
            else
            {
                pUI_AllBG.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_THANKSGIVING);
                pUI_AllBG.TipSetting(E_PLAYCOINKIND.E_PLAYCOIN_THANKSGIVING);
            }

        }

        // Lobby effect objects stay hidden while this screen is open, and CloseUI turns them back
        // on.
        m_pLobbyEff = GameObject.Find("eff_lobby");
        m_pLobbyRenderDepth = GameObject.Find("RenderDepth01");

        SetActive(m_pLobbyEff, false);
        SetActive(m_pLobbyRenderDepth, false);

        DataManager.Log("EventUI - EventNewyearUI - 1");
        // Includes inactive children, so objects hidden in the scene are still bound. If a name
        // appears more than once, the last child with that name wins.
        Transform[] pChilds = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pChilds.Length; ++i)
        {
            if (pChilds[i].name == "Portrait")
            {
                m_pPortrait = pChilds[i].gameObject;
            }
            else
                if (pChilds[i].name == "Bottom")
                {
                    m_pDiceBoard = pChilds[i].gameObject;
                }
                else
                    if (pChilds[i].name == "BOX_Start")
                    {
                        m_pBoxes[0] = pChilds[i].gameObject;
                    }
                    else
                        if (pChilds[i].name == "BOX_1")
                        {
                            m_pBoxes[1] = pChilds[i].gameObject;
                        }
                        else
                            if (pChilds[i].name == "BOX_2")
                            {
                                m_pBoxes[2] = pChilds[i].gameObject;
                            }
                            else
                                if (pChilds[i].name == "BOX_3")
                                {
                                    m_pBoxes[3] = pChilds[i].gameObject;
                                }
                                else
                                    if (pChilds[i].name == "BOX_4")
                                    {
                                        m_pBoxes[4] = pChilds[i].gameObject;
                                    }
                                    else
                                        if (pChilds[i].name == "BOX_5")
                                        {
                                            m_pBoxes[5] = pChilds[i].gameObject;
                                        }
                                        else
                                            if (pChilds[i].name == "BOX_6")
                                            {
                                                m_pBoxes[6] = pChilds[i].gameObject;
                                            }
                                            else
                                                if (pChilds[i].name == "BOX_7")
                                                {
                                                    m_pBoxes[7] = pChilds[i].gameObject;
                                                }
                                                else
                                                    if (pChilds[i].name == "BOX_8")
                                                    {
                                                        m_pBoxes[8] = pChilds[i].gameObject;
                                                    }
                                                    else
                                                        if (pChilds[i].name == "BOX_9")
                                                        {
                                                            m_pBoxes[9] = pChilds[i].gameObject;
                                                        }
                                                        else
                                                            if (pChilds[i].name == "BOX_10")
                                                            {
                                                                m_pBoxes[10] = pChilds[i].gameObject;
                                                            }
                                                            else
                                                                if (pChilds[i].name == "BOX_11")
                                                                {
                                                                    m_pBoxes[11] = pChilds[i].gameObject;
                                                                }
                                                                else
                                                                    if (pChilds[i].name == "BOX_12")
                                                                    {
                                                                        m_pBoxes[12] = pChilds[i].gameObject;
                                                                    }
                                                                    else
                                                                        if (pChilds[i].name == "BOX_13")
                                                                        {
                                                                            m_pBoxes[13] = pChilds[i].gameObject;
                                                                        }
                                                                        else
                                                                            if (pChilds[i].name == "BOX_14")
                                                                            {
                                                                                m_pBoxes[14] = pChilds[i].gameObject;
                                                                            }
                                                                            else
                                                                                if (pChilds[i].name == "BOX_15")
                                                                                {
                                                                                    m_pBoxes[15] = pChilds[i].gameObject;
                                                                                }
                                                                                else
                                                                                    if (pChilds[i].name == "eff_ly_block")
                                                                                    {
                                                                                        m_pUserEffect = pChilds[i].gameObject;
                                                                                    }
                                                                                    else
                                                                                        if (pChilds[i].name == "eff_ly_block_npc")
                                                                                        {
                                                                                            m_pEnemyEffect = pChilds[i].gameObject;
                                                                                        }
                                                                                        else
                                                                                            if (pChilds[i].name == "eff_ly_block_arrow")
                                                                                            {
                                                                                                m_pArrowEffect = pChilds[i].gameObject;
                                                                                            }
                                                                                            else
                                                                                                if (pChilds[i].name == "eff_yut_start")
                                                                                                {
                                                                                                    m_pStartEffect = pChilds[i].gameObject;
                                                                                                }
                                                                                                else
                                                                                                    if (pChilds[i].name == "Fire_Work")
                                                                                                    {
                                                                                                        m_pFireWorkEffect = pChilds[i].gameObject;
                                                                                                    }
                                                                                                    else
                                                                                                        if (pChilds[i].name == "eff_ly_gold")
                                                                                                        {
                                                                                                            m_pItemEffect[(int)eItemType.Gold] = pChilds[i].gameObject;
                                                                                                        }
                                                                                                        else
                                                                                                            if (pChilds[i].name == "eff_ly_power")
                                                                                                            {
                                                                                                                m_pItemEffect[(int)eItemType.Power] = pChilds[i].gameObject;
                                                                                                            }
                                                                                                            else
                                                                                                                if (pChilds[i].name == "eff_ly_puzzle")
                                                                                                                {
                                                                                                                    m_pItemEffect[(int)eItemType.Puzzle] = pChilds[i].gameObject;
                                                                                                                }
                                                                                                                else
                                                                                                                    if (pChilds[i].name == "eff_ly_ruby")
                                                                                                                    {
                                                                                                                        m_pItemEffect[(int)eItemType.Ruby] = pChilds[i].gameObject;
                                                                                                                    }
        }

        DataManager.Log("EventUI - EventNewyearUI - 2");
        InitDice();

        DataManager.Log("EventUI - EventNewyearUI - 3");

        // These arrays exist only after InitDice has allocated them.
        for (int i = 0; i < m_pShotEffect.Length; ++i)
        {
            SetActive(m_pShotEffect[i], false);
        }

        for (int i = 0; i < m_pTextEffect.Length; ++i)
        {
            SetActive(m_pTextEffect[i], false);
        }

        // Expects all four item effects to be bound. The get_main burst is hidden here so that
        // later only the idle part shows.
        for (int i = 0; i < (int)eItemType.MAX; ++i)
        {
            Transform pEffectTrans = m_pItemEffect[i].transform.Find("get_main");
            SetActive(pEffectTrans, false);
            SetActive(m_pItemEffect[i], false);
        }

        // Tooltip buttons are collected per reward slot and are used only for SetTip further down.
        UIButton[] pToolTips = new UIButton[5];
        UIButton[] pButtonList = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pButtonList.Length; ++i)
        {
            if (pButtonList[i].name == "CompensationItem1")
            {
                m_pButtonItems[0] = pButtonList[i];
            }
            else
                if (pButtonList[i].name == "CompensationItem2")
                {
                    m_pButtonItems[1] = pButtonList[i];
                }
                else
                    if (pButtonList[i].name == "CompensationItem3")
                    {
                        m_pButtonItems[2] = pButtonList[i];
                    }
                    else
                        if (pButtonList[i].name == "CompensationItem4")
                        {
                            m_pButtonItems[3] = pButtonList[i];
                        }
                        else
                            if (pButtonList[i].name == "CompensationItem5")
                            {
                                m_pButtonItems[4] = pButtonList[i];
                            }
        }

        // Each slot's tooltip, name, description and complete icon are looked up inside that
        // slot's own button, so the same child names can repeat from slot to slot.
        for (int i = 0; i < m_pButtonItems.Length; ++i)
        {
            //Tooltip
            UIButton[] pIconList = m_pButtonItems[i].GetComponentsInChildren<UIButton>(true);
            for (int k = 0; k < pIconList.Length; ++k)
            {
                if (pIconList[k].name == "IconButton1")
                {
                    pToolTips[i] = pIconList[k];
                }
            }

            //Label
            UILabel[] pLabelList = m_pButtonItems[i].GetComponentsInChildren<UILabel>(true);

            for (int k = 0; k < pLabelList.Length; ++k)
            {
                if (pLabelList[k].name == "MiniGameReward1Label")
                {
                    m_pLabelItemDesc[i] = pLabelList[k];
                }

                if (pLabelList[k].name == "ItemName1Label")
                {
                    m_pLabelItemName[i] = pLabelList[k];
                }
            }

            //Finish Sprite
            UISprite[] pSpriteList = m_pButtonItems[i].GetComponentsInChildren<UISprite>(true);

            for (int k = 0; k < pSpriteList.Length; ++k)
            {
                if (pSpriteList[k].name == "CompleteIcon1")
                {
                    m_pSpriteComplete[i] = pSpriteList[k];
                }
            }
        }

        UILabel[] pUI_Finds = null;
        pUI_Finds = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pUI_Finds.Length; ++i)
        {
            if (pUI_Finds[i].name == "GoodsCostLabel")
            {
                // The cost label shows the throw price, which matches the 4 points checked in
                // OnClick and deducted in OnThrowResult.
                pUI_Finds[i].text = "x4";
            }
            else
                if (pUI_Finds[i].name == "TimeLabel")
                {
                    m_pLabelReset = pUI_Finds[i];
                }
                else
                    if (pUI_Finds[i].name == "CycleinfoNumLabel")
                    {
                        m_pLabelFinishCount = pUI_Finds[i];
                    }
        }

        Camera[] pCameraList = m_pParent.GetComponentsInChildren<Camera>(true);
        for (int i = 0; i < pCameraList.Length; ++i)
        {
            if (pCameraList[i].name == "FxCamera")
            {
                pFXCam = pCameraList[i];
            }
        }

        // The depth is recorded here so it can be restored after the fireworks raise it.
        if (pFXCam != null)
        {
            fDefaultFxCamDepth = pFXCam.depth;
        }

        if (m_pPortrait != null)
        {
            pUI_Finds = m_pPortrait.GetComponentsInChildren<UILabel>(true);

            for (int i = 0; i < pUI_Finds.Length; ++i)
            {
                if (pUI_Finds[i].name == "LabelName")
                {
                    CharacterData chrData = DataManager.Instance().GetCharacterData(GetEnemyID());
                    if (chrData != null)
                    {
                        pUI_Finds[i].text = chrData.pItemName;
                    }
                }
                else
                    if (pUI_Finds[i].name == "LabelText")
                    {
                        m_pLabelPortraitDesc = pUI_Finds[i];
                    }
            }
        }

        DataManager.Log("EventUI - EventNewyearUI - 4");
        // The portrait starts hidden; CatchBoard shows it, and Update hides it on a click.
        SetActive(m_pPortrait, false);

        // Reward row r fills button slot r, and its description is formatted with the number of
        // laps that row needs.
        MiniGameReward[] pRewardList = GetRewardDs();
        for(int r = 0; r < pRewardList.Length; ++r)
        {
            MiniGameReward pRewardDs = pRewardList[r];
            ItemBase pItem = DataManager.Instance().GetItemData(pRewardDs.m_itemTID[0]);

            if(pItem != null)
            {
                SetIconUI(pItem, m_pButtonItems[r].gameObject, 0, 0, 0, pRewardDs.m_iItemCount[0], 1);
                SetTip(pToolTips[r].gameObject, pItem.pItemName, pItem.pItemDescription);
                m_pLabelItemName[r].text = DataManager.Instance().GetGameText("Minigame_Reward_Unclaimable");
                m_pLabelItemDesc[r].text = string.Format(DataManager.Instance().GetGameText("Minigame_Reward_Numberinfo"), pRewardDs.m_iFinishCount);
            }

            SetActive(m_pSpriteComplete[r], false);
        }

        DataManager.Log("EventUI - EventNewyearUI - 5");

        // Records which item types have already used their scene effect.
        bool[] pBoardRewardList = new bool[(int)eItemType.MAX];
        MiniGameBoard[] pBoardList = GetBoardDs();
        for (int i = 0; i < pBoardList.Length; ++i)
        {
            MiniGameBoard pBoardDs = GetBoardDs()[i];
            ItemBase pItem = DataManager.Instance().GetItemData(pBoardDs.m_itemTID[0]);
            if (pItem != null)
            {
                // Item IDs 2004, 2005 and 2011 select the gold, ruby and power effects, and any
                // other item uses the puzzle effect.
                int iItemType = 0;
                switch (pItem.iID)
                {
                    case 2004: iItemType = (int)eItemType.Gold; break;
                    case 2005: iItemType = (int)eItemType.Ruby; break;
                    case 2011: iItemType = (int)eItemType.Power; break;
                    default: iItemType = (int)eItemType.Puzzle; break;
                }

                GameObject pEffectObject = null;
                // The first box of a given type takes the scene effect, and later boxes get a
                // clone under the same parent with the same rotation and scale. Board row i goes
                // to box i, so the board table needs no more than 16 rows. For example, three gold
                // boxes use the original plus two clones.
                if (!pBoardRewardList[iItemType])
                {
                    pEffectObject = m_pItemEffect[iItemType];
                    pBoardRewardList[iItemType] = true;
                }
                else
                {
                    pEffectObject = GameObject.Instantiate(m_pItemEffect[iItemType]) as GameObject;
                    pEffectObject.transform.parent = m_pItemEffect[iItemType].transform.parent;
                    pEffectObject.transform.rotation = m_pItemEffect[iItemType].transform.rotation;
                    pEffectObject.transform.localScale = m_pItemEffect[iItemType].transform.localScale;
                }
                pEffectObject.transform.position = GetBoxPosition(i);
                SetActive(pEffectObject, true);

                m_pBoxesItem[i] = pEffectObject;
                // Hides both the idle and the get parts; SetDataInitialize turns the idle part on
                // for boxes that are not yet collected.
                BoardRewardEffect(i, false);
            }
        }

        DataManager.Log("EventUI - EventNewyearUI - 6");

        // OnEnterResult handles the reply to this request.
        JCNetworkManager.Instance.SendMiniGameEnterReq(OnEnterResult);
    }

    /// <summary>
    /// Allocates one shot effect slot and one text effect slot per eDiceType and binds them by
    /// child name; Create depends on both arrays existing afterwards. A derived screen that
    /// overrides this method must still allocate both arrays.
    /// </summary>
    protected virtual void InitDice()
    {
        m_pShotEffect = new GameObject[(int)eDiceType.MAX];
        m_pTextEffect = new GameObject[(int)eDiceType.MAX];

        Transform[] pChilds = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pChilds.Length; ++i)
        {
            if (pChilds[i].name == "eff_ly_shot_do")
            {
                m_pShotEffect[(int)eDiceType.Do] = pChilds[i].gameObject;
            }
            else
                if (pChilds[i].name == "eff_ly_shot_gae")
                {
                    m_pShotEffect[(int)eDiceType.Gea] = pChilds[i].gameObject;
                }
                else
                    if (pChilds[i].name == "eff_ly_shot_geol")
                    {
                        m_pShotEffect[(int)eDiceType.Girl] = pChilds[i].gameObject;
                    }
                    else
                        if (pChilds[i].name == "eff_ly_shot_yut")
                        {
                            m_pShotEffect[(int)eDiceType.Yutt] = pChilds[i].gameObject;
                        }
                        else
                            if (pChilds[i].name == "eff_ly_shot_mo")
                            {
                                m_pShotEffect[(int)eDiceType.Mo] = pChilds[i].gameObject;
                            }
                            else
                                if (pChilds[i].name == "eff_ly_shot_do_back")
                                {
                                    m_pShotEffect[(int)eDiceType.BackDo] = pChilds[i].gameObject;
                                }
                                else
                                    if (pChilds[i].name == "eff_ly_do")
                                    {
                                        m_pTextEffect[(int)eDiceType.Do] = pChilds[i].gameObject;
                                    }
                                    else
                                        if (pChilds[i].name == "eff_ly_gae")
                                        {
                                            m_pTextEffect[(int)eDiceType.Gea] = pChilds[i].gameObject;
                                        }
                                        else
                                            if (pChilds[i].name == "eff_ly_geol")
                                            {
                                                m_pTextEffect[(int)eDiceType.Girl] = pChilds[i].gameObject;
                                            }
                                            else
                                                if (pChilds[i].name == "eff_ly_yut")
                                                {
                                                    m_pTextEffect[(int)eDiceType.Yutt] = pChilds[i].gameObject;
                                                }
                                                else
                                                    if (pChilds[i].name == "eff_ly_mo")
                                                    {
                                                        m_pTextEffect[(int)eDiceType.Mo] = pChilds[i].gameObject;
                                                    }
                                                    else
                                                        if (pChilds[i].name == "eff_ly_back_do")
                                                        {
                                                            m_pTextEffect[(int)eDiceType.BackDo] = pChilds[i].gameObject;
                                                        }
        }
    }

    /// <summary>
    /// On any error the whole screen is deactivated. On success nothing more happens here, because
    /// SetDataInitialize sets up the board itself.
    /// </summary>
    public void OnEnterResult(short sError)
    {
        if (sError != (short)eJCResult.JC_OK)
        {
            SetActive(false);
            return;
        }

        DataManager.Log("EventUI - EventNewyearUI - 7");
    }

    protected virtual string GetCoinEffectName()
    {
        return "FxYutCoinConsume";
    }

    /// <summary>
    /// On an error nothing changes. On success it pays the throw cost of 4 points (for example, 10
    /// points become 6), locks UI interaction, plays the coin effect at this UI's local position
    /// and hides the start effect. The moves are played from SetThrowResult, and interaction is
    /// unlocked again when DiceBoardStart runs out of actions.
    /// </summary>
    public void OnThrowResult(short sError)
    {
        if (sError != (short)eJCResult.JC_OK)
        {
            return;
        }

        m_iYutCount -= 4;
        UpdateGamePoint(m_iYutCount);

        UIManager.Instance().SetUIInteractiveEnable(false);

        UI2DEffect pFX = UIManager.Instance().Create2DEffect(GetCoinEffectName());
        if (pFX != null)
        {
            UIManager.Instance().SetUI2DEffectPos(pFX, new Vector3(m_pParent.transform.localPosition.x, m_pParent.transform.localPosition.y, m_pParent.transform.localPosition.z));
        }

        SetActive(m_pStartEffect, false);
    }

    /// <summary>
    /// A null camera is ignored, so the fireworks steps also work when no FxCamera was found.
    /// </summary>
    private void SetCameraDepth(Camera pCam, float fDepth)
    {
        if (pCam != null)
        {
            pCam.depth = fDepth;
        }
    }

    /// <summary>
    /// Stores the point count and raises negative values to zero: for example, -3 is stored as 0.
    /// </summary>
    protected void UpdateGamePoint(int iCount)
    {
        m_iYutCount = iCount;

        if (m_iYutCount <= 0)
        {
            m_iYutCount = 0;
        }
    }

    /// <summary>
    /// Compares each lap-reward row's required lap count with iFinishCount. Rows that have been
    /// reached show the complete icon, the Black sprite and the claimed text, and the others show
    /// their description and the unclaimable text. For example, with requirements of 1, 3 and 5 and
    /// two laps done, only the first slot is marked.
    /// </summary>
    private void UpdateFinish(int iFinishCount)
    {
        MiniGameReward[] pRewardList = GetRewardDs();
        for (int i = 0; i < pRewardList.Length; ++i)
        {
            MiniGameReward pRewardDs = pRewardList[i];
            if (pRewardDs.m_iFinishCount <= iFinishCount)
            {
                SetActive(m_pSpriteComplete[i], true);
                SetActive(m_pLabelItemDesc[i], false);

                UISprite[] pSpriteList = m_pButtonItems[i].GetComponentsInChildren<UISprite>(true);

                for (int k = 0; k < pSpriteList.Length; ++k)
                {
                    if (pSpriteList[k].name == "Black")
                    {
                        SetActive(pSpriteList[k].gameObject, true);
                    }
                }

                m_pLabelItemName[i].text = DataManager.Instance().GetGameText("Minigame_Reward_Claimed");
            }
            else
            {
                SetActive(m_pSpriteComplete[i], false);
                SetActive(m_pLabelItemDesc[i], true);

                UISprite[] pSpriteList = m_pButtonItems[i].GetComponentsInChildren<UISprite>(true);

                for (int k = 0; k < pSpriteList.Length; ++k)
                {
                    if (pSpriteList[k].name == "Black")
                    {
                        SetActive(pSpriteList[k].gameObject, false);
                    }
                }

                m_pLabelItemName[i].text = DataManager.Instance().GetGameText("Minigame_Reward_Unclaimable");
            }
        }

        // Runs only at exactly five laps. Every collected box replays its get effect with its idle
        // effect on, and its collected flag is then cleared, since BoardRewardEffect sets it and
        // this loop resets it. Each replay also sets the 1.1 second action timer and plays the get
        // sound.
        if (iFinishCount == 5)
        {
            for(int q = 0; q < m_pBoxesItem.Length; ++q)
            {
                if(m_bGetReward[q])
                {
                    BoardRewardEffect(q, true, true);
                    m_bGetReward[q] = false;
                }
            }
        }

        // The label is left unchanged when the text is missing or empty.
        if(m_pLabelFinishCount)
        {
            string strFinishCount = DataManager.Instance().GetGameText("Minigame_Cycleinfo_Text");
            if(strFinishCount != null && strFinishCount != string.Empty)
            {
                m_pLabelFinishCount.text = string.Format(strFinishCount, iFinishCount);
            }
        }
    }

    /// <summary>
    /// Snaps the piece model and its marker effect to the box at pInfo.iIndex. It then presses that
    /// box with bUp false, so the box stays pressed until the piece leaves it. Only the player and
    /// enemy DiceInfo have markers.
    /// </summary>
    private void SetDicePosition(DiceInfo pInfo)
    {
        Vector3 vPos = GetBoxPosition(pInfo.iIndex);
        if (pInfo.pModel != null)
        {
            GameUnit pModel = pInfo.pModel;
            pModel.SetPosition(vPos.x, vPos.y, vPos.z);
        }

        if (pInfo == m_pDicePlayer)
        {
            SetActive(m_pUserEffect, true);
            m_pUserEffect.transform.position = new Vector3(vPos.x, vPos.y, vPos.z);
        }
        else
            if (pInfo == m_pDiceEnemy)
            {
                SetActive(m_pEnemyEffect, true);
                m_pEnemyEffect.transform.position = new Vector3(vPos.x, vPos.y, vPos.z);
            }

        CreateBounds(pInfo, pInfo.iIndex, false);
    }

    /// <summary>
    /// Builds a piece standing on iStartIndex with the character's model. The character data must
    /// exist, because its resource name is read even when ModelCreate finds no model.
    /// </summary>
    private DiceInfo InitBoard(int iStartIndex, int iUnitIndex)
    {
        DiceInfo pInfo = new DiceInfo();

        pInfo.iIndex = iStartIndex;

        CharacterData chrData = DataManager.Instance().GetCharacterData(iUnitIndex);

        ModelCreate(chrData, out pInfo.pModel);

        pInfo.pResoureceFileName = chrData.pResoureceFileName;

        return pInfo;
    }

    /// <summary>
    /// Puts a piece on iResetPos and returns it to the idle animation with its animation clock
    /// restarted. After the catch portrait closes, this is what moves the caught piece to its new
    /// box.
    /// </summary>
    private void ResetBoard(DiceInfo pInfo, int iResetPos)
    {
        if (pInfo != null)
        {
            pInfo.iIndex = iResetPos;

            SetDicePosition(pInfo);
            if (pInfo.pModel.GetDraw().GetAnimType() != eAniType.eAni_AttackIdle)
            {
                pInfo.pModel.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false, true, 0.2f);
                pInfo.pModel.GetDraw().SetOriginTime();
            }
        }
    }

    /// <summary>
    /// Shows or hides the idle and get parts of a box's item effect; boxes without an effect are
    /// skipped. Showing the get part also marks the box as collected, sets the action timer to 1.1
    /// seconds so Update pauses, plays the get sound, and queues the get part to be hidden when the
    /// pause ends.
    /// </summary>
    private void BoardRewardEffect(int iIdx, bool bIdle, bool bGet = false)
    {
        GameObject pObj = m_pBoxesItem[iIdx];

        if (pObj == null)
        {
            return;
        }

		{
			Transform pTrans = pObj.transform.Find("idle_main");
			SetActive(pTrans, bIdle);
		}

        Transform pEffectTrans = pObj.transform.Find("get_main");
        if (pEffectTrans != null)
        {
            SetActive(pEffectTrans, bGet);

            if (bGet)
            {
                m_bGetReward[iIdx] = true;
                m_fActionFrame = 1.1f;
                SoundManager.Instance().PlayEffect("BOARD_GET");
                animationResetList.Add(pEffectTrans.gameObject);
            }
        }
    }

    protected virtual string GetCaughtChuseokTextID()
    {
        return "Minigame_Caught";
    }

    protected virtual string GetCaughtTextID()
    {
        return "Minigame_Caught_Text";
    }

    /// <summary>
    /// Presents the current action's reward and arranges for play to resume. The popup and the
    /// AcceptAllUI are both given RewardSuccess, which sets m_bStart; when there are no items,
    /// m_bStart is set here directly. A Finish first adds a lap and plays fireworks, whatever the
    /// items are. At the end, the idle item effect on the player's box is hidden and
    /// m_bGamePointUpdate is raised.
    /// </summary>
    private void PushReward(eRewardType type)
    {
        if (m_pReward == null)
        {
            return;
        }

        // Counts the filled entries among the first two reward slots, so m_pReward must hold at
        // least two entries.
        int iRewardCount = 0;
        for (int k = 0; k < 2; ++k)
        {
            if (m_pReward[k].m_ItemTID > 0)
            {
                ++iRewardCount;
            }
        }

        // Any previous fireworks clone is destroyed after 0.1 seconds and a fresh copy of the
        // scene fireworks is made, so only the newest one keeps playing. The FX camera stays at
        // depth 25 until RewardSuccess or the no-item branch restores it.
        if (type == eRewardType.Finish)
        {
            m_iFinishCount++;
            UpdateFinish(m_iFinishCount);

            if (m_pFireWorkClone != null)
            {
                GameObject.Destroy(m_pFireWorkClone, 0.1f);
            }

            m_pFireWorkClone = GameObject.Instantiate(m_pFireWorkEffect) as GameObject;
            SetParent(m_pFireWorkClone, m_pFireWorkEffect.transform.parent.gameObject);
            m_pFireWorkClone.transform.localPosition = m_pFireWorkEffect.transform.localPosition;
            m_pFireWorkClone.transform.localRotation = m_pFireWorkEffect.transform.localRotation;
            m_pFireWorkClone.transform.localScale = m_pFireWorkEffect.transform.localScale;

            SetActive(m_pFireWorkClone, true);

            SetCameraDepth(pFXCam, fActiveFxCamDepth);
            SoundManager.Instance().PlayEffect("BOARD_TILE");
        }

        if (iRewardCount > 0)
        {
            // Here the enemy has caught the player. The first item count of the second catch table
            // row is taken from the points: for example, 12 points and a count of 4 leave 8. The
            // popup's OK goes to RewardSuccess.
            if (type == eRewardType.Taken)
            {
                MiniGameCatch pCatchDs = GetCatchDs()[1];

                int iTakeCount = pCatchDs.m_iItemCount[0];
                m_pReward = null;

                if (iTakeCount > 0)
                {
                    m_iYutCount -= iTakeCount;
                    UpdateGamePoint(m_iYutCount);
                }

                string str = DataManager.Instance().GetGameText(GetCaughtChuseokTextID());
                string strMsg = string.Format(DataManager.Instance().GetGameText(GetCaughtTextID()), iTakeCount);

                UIManager.Instance().OpenPopup(RewardSuccess, null, strMsg, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, str);

                SoundManager.Instance().PlayEffect("BOARD_FAIL");
            }
            else
            {
                // Only the first reward entry changes the local gold or ruby copy, capped at the
                // item's max count. For example, 990 gold plus 50 with a cap of 1000 gives 1000.
                ItemBase pItem = DataManager.Instance().GetItemData(m_pReward[0].m_ItemTID);
                if (pItem != null)
                {
                    switch (pItem.iID)
                    {
                        case (int)eJCItem.eJCItem_Gold:
                            {
                                iGamePoint += m_pReward[0].m_ItemCount;
                                ItemEtcData pEtcItem = DataManager.Instance().GetItemData((int)eJCItem.eJCItem_Gold) as ItemEtcData;
                                if (pEtcItem != null)
                                {
                                    if (iGamePoint >= pEtcItem.iItemMaxCount)
                                    {
                                        iGamePoint = pEtcItem.iItemMaxCount;
                                    }
                                }
                            }
                            break;
                        case (int)eJCItem.eJCItem_Ruby:
                            {
                                iCashPoint += m_pReward[0].m_ItemCount;
                                ItemEtcData pEtcItem = DataManager.Instance().GetItemData((int)eJCItem.eJCItem_Ruby) as ItemEtcData;
                                if (pEtcItem != null)
                                {
                                    if (iCashPoint >= pEtcItem.iItemMaxCount)
                                    {
                                        iCashPoint = pEtcItem.iItemMaxCount;
                                    }
                                }
                            }
                            break;
                    }
                }

                // The reward type is passed as the selector to UICallback_AcceptAllUI, which picks
                // the title and lists the items.
                UIManager.Instance().AddUI("AcceptAllUI", UICallback_AcceptAllUI, (int)type);
            }
        }
        else
        {
            // With no items to show, play resumes on the next Update without a popup and the FX
            // camera goes back to its default depth.
            m_bStart = true;
            SetCameraDepth(pFXCam, fDefaultFxCamDepth);
        }

        BoardRewardEffect(m_pDicePlayer.iIndex, false);

        m_bGamePointUpdate = true;
    }

    protected virtual string GetCatchChuseokTextID()
    {
        return "Minigame_Catch";
    }

    /// <summary>
    /// Fills the AcceptAllUI opened by PushReward. It sets the title by reward type, adds the
    /// non-empty entries among the first two reward slots, and makes RewardSuccess the close
    /// callback. m_pReward is then cleared so the same items are not listed again.
    /// </summary>
    public void UICallback_AcceptAllUI(UIBase pUi, int nSel)
    {
        AcceptAllUI pUI = (AcceptAllUI)pUi;
        pUI.m_pCall = RewardSuccess;

        switch ((eRewardType)nSel)
        {
            case eRewardType.Catch:
                pUI.SetRewardTitle(DataManager.Instance().GetGameText(GetCatchChuseokTextID()));
                break;
            case eRewardType.Board:
                pUI.SetRewardTitle(DataManager.Instance().GetGameText("ClaimReward"));
                break;
            case eRewardType.Finish:
                {
                    pUI.SetRewardTitle(DataManager.Instance().GetGameText("Minigame_Reward_Cylcereward"));
                    SoundManager.Instance().PlayEffect("WIN_02");
                }
                break;
        }

        if (m_pReward != null)
        {
            RewardInfo info = null;
            for (int k = 0; k < 2; ++k)
            {
                if (m_pReward[k].m_ItemTID > 0)
                {
                    info = new RewardInfo();
                    info.m_TID = m_pReward[k].m_ItemTID;
                    info.m_Count = m_pReward[k].m_ItemCount;
                    pUI.AddItem(info, false);
                }
            }
            m_pReward = null;
        }
    }

    /// <summary>
    /// Rebuilds the board from saved state: the lap count and reward slots, the reset time, the
    /// collected flag of each box, and both pieces. Existing piece models are released before new
    /// ones are created.
    /// </summary>
    public void SetDataInitialize(long lResetTime, MINIGAME_DATA pInfo)
    {
        m_iFinishCount = pInfo.m_FinishCount;

        UpdateFinish(m_iFinishCount);
        // lResetTime is relative; adding the current tick count gives the absolute time that
        // Update counts down to.
        m_lResetTime = JCNetworkManager.Instance.GetNowTicks() + lResetTime;

        // The start effect shows whether a throw can be afforded, which takes 4 points or more.
        SetActive(m_pStartEffect, (m_iYutCount >= 4));

        for (int i = 0; i < m_pBoxes.Length; i++)
        {
            // Bit i of m_Reward marks box i as collected. For example, m_Reward 5 (binary 101)
            // marks boxes 0 and 2; their idle effect stays off as Create left it, while every
            // other box shows its idle effect.
            if ((pInfo.m_Reward & (1 << i)) != 0)
            {
                m_bGetReward[i] = true;
            }
            else
            {
                BoardRewardEffect(i, true);
                m_bGetReward[i] = false;
            }
        }

        // The leader character is used when its index is above zero, and the Knight otherwise.
        int iMyUnitIndex = (int)eGameCharacter.Knight;
        if (JCNetworkManager.Instance.GetLeaderIndex() > 0)
        {
            iMyUnitIndex = JCNetworkManager.Instance.GetLeaderIndex();
        }

        if (m_pDicePlayer != null)
        {
            ModelRelease(m_pDicePlayer.pModel);
        }
        m_pDicePlayer = InitBoard(pInfo.m_UserPos, iMyUnitIndex);

        if (m_pDiceEnemy != null)
        {
            ModelRelease(m_pDiceEnemy.pModel);
        }
        m_pDiceEnemy = InitBoard(pInfo.m_EnemyPos, GetEnemyID());

        SetDicePosition(m_pDicePlayer);
        SetDicePosition(m_pDiceEnemy);
    }

    /// <summary>
    /// Replaces the action queue with a new array of iCount entries, each filled through Set from
    /// the matching input entry, and starts playing from action 0. actions must hold at least
    /// iCount entries.
    /// </summary>
    public void SetThrowResult(MINIGAME_ACTION_DATA[] actions, int iCount)
    {
        m_pAction = new MINIGAME_ACTION_DATA[iCount];
        m_iAction = 0;
        for (int i = 0; i < iCount; ++i)
        {
            m_pAction[i].Set(actions[i]);
        }
    
        DiceBoardStart(0);
    }

    /// <summary>
    /// Starts a press on box iIndex for pInfo's piece. With bUp true the box grows back at once,
    /// which is used for boxes passed over; with false it stays pressed while the piece stands
    /// there.
    /// </summary>
    private void CreateBounds(DiceInfo pInfo, int iIndex, bool bUp = true)
    {
        Bounds pData = new Bounds(pInfo, m_pBoxes[iIndex], bUp);

        pData.iIndex = iIndex;

        boundsList.Add(pData);
    }

    /// <summary>
    /// Each entry goes through three phases. Press: fIconScale starts at 0, so the first pass
    /// already falls below 0.9 and is clamped, setting the pivot straight to a z scale of 0.9.
    /// Hold: with m_bUp false, the entry waits until its piece's index differs from iIndex and then
    /// switches m_bUp on. Release: the scale grows by one unit per second until it passes fDefault,
    /// is set to fDefault, and the entry is removed; with fDefault 1.0 this takes about 0.1
    /// seconds.
    /// </summary>
    private void UpdateBounds()
    {
        if(boundsList.Count <= 0)
        {
            return;
        }

        for(int i = 0; i < boundsList.Count; ++i )
        {
            if(boundsList[i].bAdd)
            {
                boundsList[i].fIconScale -= (Time.deltaTime / 2.0f);
                if(0.9f > boundsList[i].fIconScale)
                {
                    boundsList[i].fIconScale = 0.9f;
                    boundsList[i].bAdd = false;
                }
                boundsList[i].SetSacle(boundsList[i].fIconScale);
            }
            else if (boundsList[i].m_bUp)
            {
                Bounds pBounds = boundsList[i];
                pBounds.fIconScale += (Time.deltaTime);
                if (pBounds.fDefault < pBounds.fIconScale)
                {
                    pBounds.fIconScale = pBounds.fDefault;

                    // Removing the current entry shifts the rest of the list down, so i steps back
                    // to avoid skipping the next entry.
                    boundsList.Remove(pBounds);
                    --i;
                }
                pBounds.SetSacle(pBounds.fIconScale);
            }
            else
            {
                // Hold phase: a box pressed by SetDicePosition is released only after its piece
                // has moved to another index.
                if (boundsList[i].m_pInfo == m_pDicePlayer)
                {
                    if(boundsList[i].iIndex != m_pDicePlayer.iIndex)
                    {
                        boundsList[i].m_bUp = true;
                    }
                }
                else
                    if (boundsList[i].m_pInfo == m_pDiceEnemy)
                    {
                        if (boundsList[i].iIndex != m_pDiceEnemy.iIndex)
                        {
                            boundsList[i].m_bUp = true;
                        }
                    }
            }
        }
    }

    /// <summary>
    /// Runs once per frame and always returns true. Its steps run in order and several return
    /// early. Models, press animations and the reset label update every frame. After that, the
    /// action timer, the shot-to-text effect sequence, the catch portrait and a pending reward each
    /// hold the board until they are done, and only then is the current piece walked.
    /// </summary>
    public override bool Update()
    {
        if (m_pDicePlayer != null)
        {
            // ModelLoad also runs each unit's own Update, so it has to be called every frame.
            ModelLoad(m_pDicePlayer.pModel);
        }

        if (m_pDiceEnemy != null)
        {
            ModelLoad(m_pDiceEnemy.pModel);
        }

        UpdateBounds();

        UIBase pUI = UIManager.Instance().GetUI("PurchaseUI");
        UIBase pGUI = UIManager.Instance().GetUI("PurchaseGemUI");

        // Raises the full point update flag while either purchase screen exists; this method never
        // clears it.
        if ( (pUI != null) || (pGUI != null) )
        {
            m_bGamePointFullUpdate = true;
        }

        string strReset = DataManager.Instance().GetRemainTimeString(m_lResetTime);
        m_pLabelReset.text = strReset;

        // Everything below waits until the timer set by effects or by a reward get has run out.
        if (m_fActionFrame > 0)
        {
            m_fActionFrame -= Time.deltaTime;
            return true;
        }

        // Step one after the shot animation: swap the shot for the result text, wait half the text
        // animation's length, show the target arrow and hide the mover's box marker.
        if (m_iEffectShotID >= 0)
        {
            m_ShotEffectIndex = m_iEffectShotID;
            m_iEffectTextID = m_iEffectShotID;

            TextAnimation();

            if (m_pTextEffect.Length > m_iEffectTextID)
            {
                m_fActionFrame = GetAnimatorTime(m_pTextEffect[m_iEffectTextID]) * 0.5f;
            }

            m_iEffectShotID = -1;
            SetActive(m_pArrowEffect, true);
            if (m_nowAction.m_ActionType == (int)EMiniGameActionType.EMiniGameActionType_UserMove)
            {
                SetActive(m_pUserEffect, false);
            }
            if (m_nowAction.m_ActionType == (int)EMiniGameActionType.EMiniGameActionType_EnemyMove)
            {
                SetActive(m_pEnemyEffect, false);
            }

            return true;
        }

        // Step two: hide the shot and fall through to hide the text in the same frame; the new
        // timer then adds another half text length before the walk starts. For example, a 2 second
        // text animation is visible for 1 second and is followed by a 1 second pause. The 1.5
        // second fallback applies when the text index is outside the array.
        if(m_ShotEffectIndex >= 0)
        {
            SetActive(m_pShotEffect[m_ShotEffectIndex], false);
            m_ShotEffectIndex = -1;
            if (m_pTextEffect.Length > m_iEffectTextID)
            {
                m_fActionFrame = GetAnimatorTime(m_pTextEffect[m_iEffectTextID]) * 0.5f;
            }
            else
            {
                m_fActionFrame = 1.5f;
            }
        }

        if (m_iEffectTextID >= 0)
        {
            if (m_pTextEffect.Length > m_iEffectTextID)
            {
                SetActive(m_pTextEffect[m_iEffectTextID], false);
            }
            m_iEffectTextID = -1;

            return true;
        }

        // Hides every queued get effect. Removing the entry at i and stepping back empties the
        // list in one pass.
        if (animationResetList.Count > 0)
        {
            for (int i = 0; i < animationResetList.Count; ++i)
            {
                SetActive(animationResetList[i], false);
                animationResetList.Remove(animationResetList[i]);
                --i;
            }
        }

        // While the catch portrait shows, the board waits for a click or Backspace. Closing the
        // portrait restores the board and the reward icons and re-places both pieces, which moves
        // the caught piece to the box CatchBoard gave it.
        if (m_pPortrait.activeSelf)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Backspace))
            {
                SetActive(m_pPortrait, false);
                SetActive(m_pDiceBoard, true);

                MiniGameReward[] pRewardList = GetRewardDs();
                for (int r = 0; r < pRewardList.Length; ++r)
                {
                    MiniGameReward pRewardDs = pRewardList[r];
                    ItemBase pItem = DataManager.Instance().GetItemData(pRewardDs.m_itemTID[0]);

                    if (pItem != null)
                    {
                        SetIconUI(pItem, m_pButtonItems[r].gameObject, 0, 0, 0, pRewardDs.m_iItemCount[0], 1);
                    }
                }

                ResetBoard(m_pDicePlayer, m_pDicePlayer.iIndex);
                ResetBoard(m_pDiceEnemy, m_pDiceEnemy.iIndex);
            }
            else
            {
                return true;
            }
        }

        // A reward set by DiceBoardStart or CatchBoard is presented once. Interaction is unlocked
        // for its popup, and RewardSuccess locks it again.
        if (m_RewardType != eRewardType.MAX)
        {
            UIManager.Instance().SetUIInteractiveEnable(true);
            PushReward(m_RewardType);
            m_RewardType = eRewardType.MAX;
        }

        // Plays the current action. When the queue is used up, m_bStart is simply cleared.
        if (m_bStart && m_pAction != null)
        {
            if (m_pAction.Length <= m_iAction)
            {
                m_bStart = false;
                return true;
            }

            MINIGAME_ACTION_DATA pActionData = m_pAction[m_iAction];

            DiceInfo pInvader = null;
            // Only move actions have a mover; reward actions leave pInvader null and just move on
            // to the next action.
            switch ((EMiniGameActionType)pActionData.m_ActionType)
            {
                case EMiniGameActionType.EMiniGameActionType_UserMove:
                    pInvader = m_pDicePlayer;
                    break;
                case EMiniGameActionType.EMiniGameActionType_EnemyMove:
                    pInvader = m_pDiceEnemy;
                    break;
            }

            // The move is over: stop, settle the piece on its box, and then either show the catch
            // or begin the next action. On a catch the index is not advanced yet; it advances
            // after the reward closes and RewardSuccess sets m_bStart again.
            if (m_iMoveCount == 0)
            {
                m_bStart = false;

                if (pInvader != null)
                {
                    SetDicePosition(pInvader);
                    if (pInvader.pModel.GetDraw().GetAnimType() != eAniType.eAni_AttackIdle)
                    {
                        pInvader.pModel.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false, true, 0.2f);
                    }
                }
                

                if (m_bCatch)
                {
                    CatchBoard(pActionData, pInvader);
                    return true;
                }
                

                ++m_iAction;
                DiceBoardStart(m_iAction);
            }
            else
            {
                GameUnit pMyObject = null;
                if (pInvader != null)
                    pMyObject = pInvader.pModel;

                // Moves one box per step and wraps around the 16 boxes: forward from 15 goes to 0,
                // and back from 0 goes to 15.
                int iNextPos = m_bBack ? pInvader.iIndex - 1 : pInvader.iIndex + 1;

                if (iNextPos >= m_pBoxes.Length)
                {
                    iNextPos = 0;
                }
                else if (iNextPos < 0)
                {
                    iNextPos = m_pBoxes.Length - 1;
                }

                Vector3 vTargetPos = GetBoxPosition(iNextPos);

                Vector3 vMyPos = pMyObject.GetPosition();
                float fDist = Vector3.Distance(vTargetPos, vMyPos);

                // The piece has reached the box once MoveTowards lands exactly on it, which
                // happens when the remaining distance is no more than one frame's step.
                if (fDist <= 0.0f)
                {
                    pInvader.iIndex = iNextPos;

                    // Forward counts go down and backward counts go up, both toward zero, and the
                    // field ends one step closer to zero. For example, a count of -1 moves back
                    // one box and becomes 0.
                    m_iMoveCount = m_bBack ? ++m_iMoveCount : --m_iMoveCount;

                    // Boxes passed over get a press that springs back at once. The final box is
                    // pressed and held by SetDicePosition once the count reaches zero.
                    if (m_iMoveCount > 0)
                    {
                        CreateBounds(pInvader, iNextPos);
                    }

                    SoundManager.Instance().PlayEffect("BOARD_TILE");
                }
                else
                {
                    // Walks toward the box at m_fMoveSpeed units per second, turning to face it
                    // and switching to the walk animation only if it is not already playing.
                    Vector3 vPos = Vector3.MoveTowards(vMyPos, vTargetPos, Time.deltaTime * m_fMoveSpeed);
                    pMyObject.SetPosition(vPos.x, vPos.y, vPos.z);

                    RotateTowardsPositionNormalize(pMyObject, vTargetPos);

                    if (pMyObject.GetDraw().GetAnimType() != eAniType.eAni_Walk)
                    {
                        pMyObject.GetDraw().PlayAnimAction(eAniType.eAni_Walk, false, true, 0.2f);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Hides the shot effect and shows the result text for the same dice type, then plays the
    /// result sound. Both effect indexes must be set; Update makes them equal before calling this.
    /// </summary>
    protected virtual void TextAnimation()
    {
        SetActive(m_pShotEffect[m_iEffectShotID], false);
        SetActive(m_pTextEffect[m_iEffectTextID], true);

        switch ((eDiceType)m_iEffectTextID)
        {
            case eDiceType.Yutt:
            case eDiceType.Mo:
                SoundManager.Instance().PlayEffect("BOARD_CASTRESULT2");
                break;
            default:
                SoundManager.Instance().PlayEffect("BOARD_CASTRESULT2");
                break;
        }
    }

    /// <summary>
    /// Computes the yaw toward the target from the unit's position with y flattened to 0. Atan2(x,
    /// z) gives 0 degrees along +z and 90 along +x, and the result is truncated to an int; for
    /// example, a direction of (1, 0, 1) gives 45. An angle of exactly 0 leaves the target rotation
    /// unchanged.
    /// </summary>
    private void RotateTowardsPositionNormalize(GameUnit pUnit, Vector3 vTargetPos)
    {
        if (pUnit != null)
        {
            Vector3 v1Pos = new Vector3(pUnit.GetPosition().x, 0, pUnit.GetPosition().z);

            Vector3 dif = (vTargetPos - v1Pos).normalized;

            float fAngle = Mathf.Atan2(dif.x, dif.z) * Mathf.Rad2Deg;

            if (fAngle != 0)
            {
                pUnit.SetTargetRotation((int)fAngle);
            }
        }
    }

    /// <summary>
    /// Prepares the character's model at load level 1 and creates a hidden GameUnit at (0, 38, 0),
    /// turned 180 degrees, in the idle animation. pUnit stays null when the data or the model is
    /// missing. When assets do not come from bundles, the basic model is generated here directly,
    /// and ModelLoad later makes the unit visible.
    /// </summary>
    private void ModelCreate(CharacterData pData, out GameUnit pUnit)
    {
        pUnit = null;

        if (pData == null)
        {
            return;
        }

        ModelInfo pModel = ModelManager.Instance().GetModel(pData.pResoureceFileName);

        if (pModel != null)
        {
            int iLoadLv = 1;
            pModel.PrepareLoadAniData(false);
            pModel.PrepareLoadData(iLoadLv);

            pModel.PrepareDataDefAni(iLoadLv);
            if (!DataManager.bLoadAssetBundle)
            {
                ModelLoadData pResultModel = ModelManager.Instance().GetModelData(pModel.GetBasicModel(),
                                                                                  pModel.GetFolder(),
                                                                                  eLoadType.eLoadBiped,
                                                                                  false,
                                                                                  pModel,
                                                                                  0);
                pModel.GenerateBasicModel(pResultModel.GetLinkObj(), 2);
            }

            pUnit = new GameUnit();
            pUnit.Create();

            pUnit.CreateModelDrawData(pData.iID, 1.0f);

            pUnit.SetPosition(0, 38.0f, 0);
            pUnit.SetRotation(180);

            pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false, true, 0.2f);
            pUnit.GetDraw().SetActive(false);
            pUnit.SetActive(false);
        }
    }

    /// <summary>
    /// Once the unit's owner model exists and the unit is still inactive, makes sure an animation
    /// is playing and calls SetActiveCount. The unit's own Update runs on every call either way.
    /// </summary>
    private void ModelLoad(GameUnit pUnit)
    {
        if (pUnit != null)
        {
            if (pUnit.GetDraw().GetOwnwerModel() != null)
            {
                if (pUnit.GetActive() == false)
                {
                    if (pUnit.GetDraw().IsPlayAnimation() == false)
                    {
                        pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false, true, 0.2f);
                    }
                    pUnit.SetActiveCount();
                }
            }
            pUnit.Update();
        }
    }

    /// <summary>
    /// Releases the unit. Setting the parameter to null does not touch the caller's field, so
    /// callers replace or clear their DiceInfo afterwards.
    /// </summary>
    private void ModelRelease(GameUnit pUnit)
    {
        if (pUnit != null)
        {
            pUnit.Release();
            pUnit = null;
        }
    }

    /// <summary>
    /// Returns the world position of a box anchor; an index at or past the box count gives the
    /// origin.
    /// </summary>
    private Vector3 GetBoxPosition(int iIndex)
    {
        if (m_pBoxes.Length > iIndex)
        {
            return m_pBoxes[iIndex].transform.position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Acts as the close callback of every reward popup. It resumes the action loop, locks UI
    /// interaction for the moves and puts the FX camera back to its default depth; bOK is not read.
    /// </summary>
    public void RewardSuccess(bool bOK)
    {
        m_bStart = true;

        UIManager.Instance().SetUIInteractiveEnable(false);

        SetCameraDepth(pFXCam, fDefaultFxCamDepth);
    }

    protected virtual string GetSongpyeonAlertTextID()
    {
        return "Songpyeon_Alert1";
    }

    /// <summary>
    /// The throw and rules buttons act only when no action is playing and the queue is used up. A
    /// throw needs 4 points; otherwise an alert formatted with 4 is shown.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
        {
            return;
        }

        if (gs.name == "CloseButton")
        {   
            CloseUI();
        }
        else
        if (gs.name == "UseButton")
        {
            if (!m_bStart)
            {
                if (m_pAction == null || m_iAction >= m_pAction.Length)
                {
                    if (m_iYutCount >= 4)
                    {
                        JCNetworkManager.Instance.SendMiniGameThrowReq(OnThrowResult);
                    }
                    else
                    {
                        string strMsg = string.Format(DataManager.Instance().GetGameText(GetSongpyeonAlertTextID()), 4);
                        UIManager.Instance().OpenPopup(null, null, strMsg, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                    }
                }
            }
        }
        else
            if (gs.name == "RuleButton")
            {
                if (!m_bStart)
                {
                    if (m_pAction == null || m_iAction >= m_pAction.Length)
                    {
                        UIManager.Instance().AddUI("RuleUI", Callback_RuleUI);
                    }
                }
            }
    }

    /// <summary>
    /// Hands this screen to the rule UI once it has been created.
    /// </summary>
    void Callback_RuleUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
            return;

        RuleUI rule = (RuleUI)pUi;

        rule.SettingMainUI(this);
    }

    protected virtual string GetOpponentText1ID()
    {
        return "Minigame_Opponent_Text01";
    }

    protected virtual string GetOpponentText2ID()
    {
        return "Minigame_Opponent_Text02";
    }

    ////////////////////////////////////////////////////////////
    //Catch
    ////////////////////////////////////////////////////////////
    private void CatchBoard(MINIGAME_ACTION_DATA pAction, DiceInfo pInvader)
    {
        // Switches from the board to the portrait view. If the player landed on the enemy, the
        // reward is a Catch; otherwise the enemy caught the player, and the Taken text names the
        // points lost from the second catch table row. The caught piece takes pAction.m_TargetPos
        // as its index and plays the die animation, but it only moves there when the portrait
        // closes and ResetBoard runs.
        SetActive(m_pPortrait, true);
        SetActive(m_pDiceBoard, false);
        SetActive(m_pArrowEffect, false);

        DiceInfo pNext = null;

        if (pInvader == m_pDicePlayer)
        {
            m_RewardType = eRewardType.Catch;
            m_pLabelPortraitDesc.text = DataManager.Instance().GetGameText(GetOpponentText1ID());
            pNext = m_pDiceEnemy;
        }
        else
        {
            MiniGameCatch pCatchDs = GetCatchDs()[1];
            m_RewardType = eRewardType.Taken;
            m_pLabelPortraitDesc.text = string.Format(DataManager.Instance().GetGameText(GetOpponentText2ID()), pCatchDs.m_iItemCount[0]);
            pNext = m_pDicePlayer;
        }

        if (pNext != null)
        {
            pNext.iIndex = pAction.m_TargetPos;
            pNext.pModel.GetDraw().PlayAnimAction(eAniType.eAni_Die, true, false, 0.2f);
        }
        
        // Cleared so that the next stop of this action starts the next action instead of catching
        // again.
        m_bCatch = false;

        SoundManager.Instance().PlayEffect("BOARD_DAMAGE");
    }

    ////////////////////////////////////////////////////////////
    //Dice Board
    ////////////////////////////////////////////////////////////
    private void DiceBoardStart(int iAction)
    {
        // Begins action iAction. Past the end of the queue it finishes the throw: it stops, shows
        // the start effect if another throw can be afforded, and unlocks interaction. A dice value
        // above zero starts a move; a value of zero or less is a reward action.
        SetActive(m_pArrowEffect, false);
        if (m_pAction.Length <= iAction)
        {
            m_bStart = false;
            SetActive(m_pStartEffect, (m_iYutCount >= 4));
            UIManager.Instance().SetUIInteractiveEnable(true);
            return;
        }

        m_nowAction = m_pAction[iAction];

        // For example, a value of 3 selects the Girl shot and text effects and dice table row 2,
        // whose m_DiceNum gives the box count and, when negative, backward movement. A value past
        // the table length moves nothing.
        m_iMoveCount = m_nowAction.m_DiceValue;
        m_bCatch = m_nowAction.m_bCatch == 1;
        m_pReward = m_nowAction.m_Item;

        if (m_iMoveCount > 0)
        {
            UIManager.Instance().SetUIInteractiveEnable(false);
            m_iEffectShotID = m_iMoveCount - 1;

            int iDiceIndex = m_iMoveCount - 1;
            if (GetDiceDs().Length > iDiceIndex)
            {
                m_iMoveCount = GetDiceDs()[iDiceIndex].m_DiceNum;

                if (m_iMoveCount < 0)
                {
                    m_bBack = true;
                }
                else
                {
                    m_bBack = false;
                }
            }
            else
            {
                m_iMoveCount = 0;
            }

            DiceAnimation();

            // The shot is turned on before its length is measured, because GetAnimatorTime only
            // sees active animators. The timer holds Update for that length, so the walk waits
            // behind the effect sequence even though m_bStart is already set.
            SetActive(m_pShotEffect[m_iEffectShotID], true);

            m_fActionFrame = GetAnimatorTime(m_pShotEffect[m_iEffectShotID]);

            DataManager.Log("DICE VALUE = " + m_iMoveCount);

            m_bStart = true;

            // The arrow marks the action's target box until Update shows it.
            Vector3 vPos = GetBoxPosition(m_nowAction.m_MovePos);

            m_pArrowEffect.transform.position = vPos;

            SoundManager.Instance().PlayEffect("BOARD_CAST");
        }
        else
        {
            // Any other action type leaves m_RewardType as it was.
            switch ((EMiniGameActionType)m_nowAction.m_ActionType)
            {
                case EMiniGameActionType.EMiniGameActionType_BoardReward:
                    m_RewardType = eRewardType.Board;
                    break;
                case EMiniGameActionType.EMiniGameActionType_FinishReward:
                    m_RewardType = eRewardType.Finish;
                    break;
            }

            // A Finish plays the get effect on box 0, the start box, while other rewards use the
            // player's box. The get effect's 1.1 second timer delays PushReward.
            int iIdx = 0;
            if (m_RewardType != eRewardType.Finish)
            {
                iIdx = m_pDicePlayer.iIndex;
            }

            BoardRewardEffect(iIdx, false, true);
        }
    }

    /// <summary>
    /// Resumes the action loop only when the answer is OK.
    /// </summary>
    public void GOGOGO(bool bOK)
    {
        if (bOK)
        {
            m_bStart = true;
        }
    }

    ////////////////////////////////////////////////////////////
    //Common
    ////////////////////////////////////////////////////////////
    public override bool CloseUI()
    {
        // Refuses to close, still returning true, while a move, a queued action, a pending reward,
        // the effect timer or the catch portrait is active.
        if (m_bStart || 
            (m_pAction != null && m_iAction < m_pAction.Length) ||
            (m_RewardType != eRewardType.MAX) ||
            (m_fActionFrame > 0) || 
            m_pPortrait.activeSelf)
        {
            return true;
        }

        // Releases both models and their loaded resources, then restores the lobby screen, the
        // energy coin label, the lobby effects and the lobby music.
        if (m_pDicePlayer != null)
        {
            ModelRelease(m_pDicePlayer.pModel);
        }
        if (m_pDiceEnemy != null)
        {
            ModelRelease(m_pDiceEnemy.pModel);
        }

        if (m_pDicePlayer != null)
        {
            ModelManager.Instance().RemoveModel(m_pDicePlayer.pResoureceFileName);
        }
        if (m_pDiceEnemy != null)
        {
            ModelManager.Instance().RemoveModel(m_pDiceEnemy.pResoureceFileName);
        }
        
        m_pDicePlayer = null;
        m_pDiceEnemy = null;

        UIManager.Instance().RemoveUI("EventNewYearUI");

        LobbyUI pLobbyUi = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUi != null)
        {
            pLobbyUi.SetActive(true);
        }

        AllBGUI pUI_AllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
        if (pUI_AllBG != null)
        {
            pUI_AllBG.SetActive(true);
            pUI_AllBG.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
            pUI_AllBG.ChangePoint((int)E_PLAYCOINKIND.E_PLAYCOIN_ENERGY, JCNetworkManager.Instance.GetEnergy(), true);
            pUI_AllBG.TipSetting(JCNetworkManager.Instance.m_bMineMapMode);
        }

        SetActive(m_pLobbyEff, true);
        SetActive(m_pLobbyRenderDepth, true);

        SoundManager.Instance().PlayBGM("LOBBY");

        return true;
    }

    /// <summary>
    /// Adds up the length of the clip currently playing on layer 0 of each active Animator under
    /// the object. Each of them must have a clip on that layer. For example, two animators at 1.2
    /// and 0.8 seconds give 2.0.
    /// </summary>
    private float GetAnimatorTime(GameObject Object)
    {
        float fAniTime = 0;
        Animator[] animators = Object.GetComponentsInChildren<Animator>();

        for (int i = 0; i < animators.Length; ++i)
        {
            fAniTime += animators[i].GetCurrentAnimatorClipInfo(0)[0].clip.length;
        }

        return fAniTime;
    }

    /// <summary>
    /// Is called just before the shot effect appears and does nothing here.
    /// </summary>
    protected virtual void DiceAnimation()
    {

    }

    /// <summary>
    /// These four table getters let a derived screen play with other board, reward, catch and dice
    /// tables.
    /// </summary>
    protected virtual MiniGameBoard[] GetBoardDs()
    {
        return DataManager.Instance().m_MiniGameBoard;
    }

    protected virtual MiniGameReward[] GetRewardDs()
    {
        return DataManager.Instance().m_MiniGameReward;
    }

    protected virtual MiniGameCatch[] GetCatchDs()
    {
        return DataManager.Instance().m_MiniGameCatch;
    }

    protected virtual MiniGameDice[] GetDiceDs()
    {
        return DataManager.Instance().m_MiniGameDice;
    }
}
