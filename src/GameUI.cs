/*
 * Runs the battle screen overlay. SettingUIInfo scans m_pParent's children once, binds named
 * widgets to fields according to m_NowStageType and shows the panel for that mode; AddSkillUI and
 * AddFriendUI then fill the per-slot skill cards, and CreateChViewUI builds floating HP bars.
 * Update advances floating damage numbers, then runs UpdateSkillSlot, chat, warnings, the timer
 * and the mode's gauges. Skill input goes from OnPress, through drag detection in UpdateSkillSlot,
 * to OnRelease or OnClick, and then into IsUseSkill and AddUseSkill, which queue entries in
 * m_lstReserveSkillData for dispatch to GameBattleManager. Closing pauses the scene, confirms in a
 * popup and sends the mode's end request before the lobby loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameUI : UIBase
{
	public static int UNIT_COUNT = 30;
	
	public static int DMG_EFFECTCOUNT = 48;
	
	/// <summary>
	/// Drop counters plus their labels. SettingUIInfo recreates it and zeroes both counts, and
	/// AddInGameGold and AddInGameItem add to a count and rewrite its label.
	/// </summary>
	public GameItemCountView m_pDopItemValue;
	
	/// <summary>
	/// Speech bubble pair for the player side and the enemy side. bEnemy records which one is
	/// showing, and UpdataWordBox fades it through nState 0 (fade in), 1 (hold) and 2 (fade out).
	/// </summary>
	public GameWordBox m_pWordBox;
	
	public GameObject m_pGetItemCheak;
	
	/// <summary>
	/// Template for boss HP bars outside raids. In raid and conquest raid SettingUIInfo does not
	/// bind it; SetRaidSetting binds the panel's BossInfo here instead, and CreateChViewUI then
	/// drives that single object for enemy units rather than cloning it.
	/// </summary>
	public GameObject m_BossChInfo;
	
	/// <summary>
	/// Hidden template that CreateChViewUI clones for each non-boss unit, parented beside the
	/// original.
	/// </summary>
	public GameObject m_chInfo;
	
	/// <summary>
	/// Arena widgets: both team HP bars, the enemy name label and the panel root. SettingUIInfo
	/// replaces it with a fresh instance before binding.
	/// </summary>
	public GameVSUI m_pArenaPanel;
	
	public UIButton m_p2XButton;
	
	public UIButton m_pAutoSkillButton;
	
	public UISprite m_pRaidBossSprite;
	
	/// <summary>
	/// Five boss HP segments, each covering a fifth of the health. Index 0 fills between 80% and
	/// 100%, and index 4 fills between 0% and 20%, as computed in SetHPViewUI.
	/// </summary>
	public UISprite[] m_pRaidBossSpriteList = new UISprite[5];
	
	public UISprite m_pRaidPassiveSprite;
	
	public UILabel m_pRaidPassiveLabel;
	
	/// <summary>
	/// Raid damage score digits, with index 0 as the ones digit. SetRaidSetting hides all but index
	/// 0, and UpdateRaidUI enables higher digits as the total grows.
	/// </summary>
	public UISprite[] m_pRaidNumSprite = new UISprite[9];
	
	/// <summary>
	/// Thousands and millions separators. UpdateRaidUI enables them once the total reaches 1,000
	/// and 1,000,000.
	/// </summary>
	public UISprite[] m_pRaidNumComma = new UISprite[2];
	
	public UILabel m_pRaidHPLabel;
	
	public UILabel m_pRaidBossSkillLabel;
	
	public UISprite m_pBackUI;
	
	public UISprite m_pRaidBossSkillProgress;
	
	public UISprite m_pRaidBossSkillFull;
	
	public UISprite m_pRaidBossRageInfoBack;
	
	public UISprite m_DragonSprite;
	
	public UISprite m_PoseidonSprite;
	
	public UISprite m_EmessSprite;
	
	public UISprite m_TowerEyeSprite;
	
	public UISprite m_pConquestHPSprite;
	
	public UILabel m_pConquestHPLabel;
	
	public GameObject m_pBossSkill;
	
	public GameObject m_BossGaugeBack;
	
	/// <summary>
	/// Floating damage numbers grouped by unit UID. Each group's list runs oldest first because
	/// AddDmgEffect appends; Update animates the groups and drops finished nodes and empty groups.
	/// </summary>
	public List<GameDmgEffectLst> LstHPDmgEffect = new List<GameDmgEffectLst>();
	
	/// <summary>
	/// Template node holding the scene's damage number and fx objects. SettingUIInfo hides them,
	/// and AddDmgEffect instantiates copies of both for each hit; the template itself is not put
	/// into LstHPDmgEffect here.
	/// </summary>
	public GameDmgEffectNode HPDmgEffect = new GameDmgEffectNode();
	
	private const float fRaidInfoRemainTime = 3f;
	
	private const float fRaidFaidTime = 0.5f;
	
	/// <summary>
	/// Seconds the raid rage info stays fully opaque. Once it falls to zero, UpdateRaidUI counts
	/// down m_fRaidInfoFaidTime and fades the label and its backing with it.
	/// </summary>
	protected float m_fRaidInfoRemainTime;
	
	protected float m_fRaidInfoFaidTime;
	
	protected UILabel m_pRaidInfoLabel;
	
	protected UILabel m_pRaidPassiveDisplayLabel;
	
	protected UISprite m_pRaidPassiveDisplaySprite;
	
	public GameObject m_pShowSkillUseWarning;
	
	public UILabel m_pUnusableSkillLabel;
	
	/// <summary>
	/// Real-time stamp of the last skill warning. 0 means no warning is pending, and Update hides
	/// the warning 0.8 s after the stamp.
	/// </summary>
	protected float m_fShowSkillUseFailTime;
	
	public GameObject m_pUnusableSpeed;
	
	public UILabel m_pUnusableSpeedLabel;
	
	/// <summary>
	/// Real-time stamp of the last game warning. 0 means none is pending, and Update hides it 1.5 s
	/// later.
	/// </summary>
	protected float m_fShowGameWarningMsgTime;
	
	/// <summary>
	/// Number of skill cards AddSkillUI has filled, which is also the slot index the next call
	/// writes to.
	/// </summary>
	public int m_iUnitCount;
	
	/// <summary>
	/// One entry per slot, sized to m_iNowSlotCount by SettingUIInfo. The friend slot, if any, is
	/// the last index.
	/// </summary>
	protected GameSkillUI[] m_pSkillUIs;
	
	/// <summary>
	/// Slot index of the card currently pressed for aiming, or -1 when none. UpdateSkillSlot draws
	/// the aim preview while it is 0 or more.
	/// </summary>
	protected int m_iSelCard = -1;
	
	public Camera m_pMainCamera;
	
	public Camera m_pEffectCamera;
	
	/// <summary>
	/// Set once the pointer leaves the pressed card, which turns the press into a drag. OnRelease
	/// casts only when it is set, and OnClick lets tap handling run when it is clear.
	/// </summary>
	protected bool m_bSelCardRelease;
	
	/// <summary>
	/// Ten target arrows created together with the drag preview. ReleaseDragEffect tests only index
	/// 0 because they are created and destroyed as a set.
	/// </summary>
	private EffectElement[] m_pTagetEffect = new EffectElement [10];
	
	public float m_fDragEff_StartGameSpeed = 1f;
	
	public float m_fDragEff_NowGameSpeed = 1f;
	
	private EffectElement m_pDragEffect_Default;
	
	private EffectElement m_pDragEffect_Order;
	
	private EffectElement m_pDragEffect_Line;
	
	private EffectElement m_pDragEffect_Plane;
	
	protected UISprite m_PhaseDigit1;
	
	protected UISprite m_PhaseDigit2;
	
	protected UILabel m_TimeLabel;
	
	protected UILabel m_ChatLabel;
	
	protected UILabel m_GuildChatLabel;
	
	protected GameObject m_ChatSprite;
	
	protected GameObject m_GuildChatSprite;
	
	protected float m_fShowChatTime;
	
	protected float m_fShowGuildChatTime;
	
	protected UILabel m_NoticeLabel;
	
	protected float m_fShowNoticeTime;
	
	protected float m_fHPviewScaleX;
	
	protected float m_fHPviewScaleY;
	
	protected float m_fCooltimeviewScaleX;
	
	protected float m_fCooltimeviewScaleY;
	
	/// <summary>
	/// Marker shown over the auto-skill button while auto skill is on; SetAutoSkillEffect creates
	/// and destroys it.
	/// </summary>
	protected UI2DEffect m_pAutoSkillEffect;
	
	protected UI2DEffect m_p2XGameSpeedEffect;
	
	protected EPlaySlotType m_NowStageType;
	
	protected int m_iNowSlotCount;
	
	/// <summary>
	/// Slot index of the borrowed friend unit, or -1. SettingUIInfo appends it after the party's
	/// own slots, and the input and cooldown code treat that index separately.
	/// </summary>
	protected int m_iFriendSlotIndex;
	
	/// <summary>
	/// Set by SetNextPhase and cleared by EndNextPhase. While it is set, OnClick and OnPress do not
	/// act on skill cards.
	/// </summary>
	protected bool m_bNextPhase;
	
	public UIButton m_FriendButton;
	
	public UIButton m_CloseButton;
	
	public GameScene m_pGScene;
	
	public GameBattleManager m_pBattleMgr;
	
	/// <summary>
	/// Set by CloseGameUI. Afterwards Update only advances damage numbers and returns early.
	/// </summary>
	protected bool m_bCloseUI;
	
	protected DungeonImmuneUI m_DungeonImmuneUI;
	
	/// <summary>
	/// GAMESPEED_DOWN while aiming has lowered Time.timeScale. UpdateSkillSlot ramps the speed back
	/// up while it is set, and SetActive(false) restores the default speed.
	/// </summary>
	public EDRAGEFF_GAMESPEED m_eDragEff_GameSpeed;
	
	/// <summary>
	/// Queued skill uses keyed by slot index in iCount. AddUseSkill clears a slot's entry before
	/// adding, so a slot holds at most one entry through that path.
	/// </summary>
	public List<ReserveSkillInfo> m_lstReserveSkillData = new List<ReserveSkillInfo>();
	
	/// <summary>
	/// When set, UpdateSkillSlot aims at the stored unit or position below instead of the pointer
	/// and ramps game speed back up. SetSkillAreaImagePostionDraw sets it and
	/// InitSkillAreaImagePostion clears it.
	/// </summary>
	public bool m_bSkillAreaImagePostionDraw;
	
	/// <summary>
	/// Unit whose drawn position overrides m_pSkillAreaImagePostion, as long as it still has a
	/// controlling game unit.
	/// </summary>
	public GameUnitInfo m_pSkillAreaImageUnitInfo;

	public Vector3 m_pSkillAreaImagePostion = new Vector3();

	/// <summary>
	/// Copied from ReleaseDragEffect's argument. While it is true, UpdateSkillSlot skips restoring
	/// game speed after an aim ends.
	/// </summary>
	public bool m_bTutorialStop;
	
	public UITexture m_pRaidSkillCard;
	
	/// <summary>
	/// Next free stage buff card, counting from 0 to 3. SetStageBuffTex stops once it reaches 3.
	/// </summary>
	public int m_iActiveStageCount;
	
	public UITexture[] m_pStageBuffCard = new UITexture[3];
	
	public UIButton[] m_pGuildBuffButton = new UIButton[6];
	
	public UITexture[] m_pGuildBuffCard = new UITexture[6];
	
	/// <summary>
	/// Next free guild buff card, from 0 to 6. SetHPViewUI also shifts the raid boss skill tooltip
	/// left by 52 for each active guild buff.
	/// </summary>
	private int iActiveGuildBuffCount;
	
	/// <summary>
	/// Targets from the previous aim frame. IsSummonerSkillTagetSoundCheck compares against them so
	/// the target sound plays only when the targets change.
	/// </summary>
	private List<GameUnitInfo> m_plstPrvSummonerSkillTagetUnitInfos = new List<GameUnitInfo>();
	
	/// <summary>
	/// Returns the ButtonTipSkill object bound by Create.
	/// </summary>
	public GameObject GetToolTipObject ()
	{
		return m_pButtonTipSkill;
	}
	
	/// <summary>
	/// Finds the tooltip objects by name and hides them, hides the chat, close and 2X buttons in
	/// tutorial play, and turns on ContinueUI's stop button before handing over to base.Create.
	/// </summary>
	public override void Create ()
	{
		// In tutorial play the chat, close and 2X buttons are hidden here. RequstCloseGame also
		// refuses to act while CloseButton is inactive.
		if (TutorialManager.IsVisible () || JCNetworkManager.Instance.m_PlayStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
			UIButton[] aBtns = m_pParent.gameObject.GetComponentsInChildren<UIButton> (true);
			for (int _ = 0; _ < aBtns.Length; _++) {
				if (aBtns [_].name == "ChatBtn") {
					aBtns [_].gameObject.SetActive (false);
				} else if (aBtns [_].name == "CloseButton") {
					aBtns [_].gameObject.SetActive (false);
				} else if (aBtns [_].name == "2X") {
					aBtns [_].gameObject.SetActive (false);
				}
			}
		}
		// Also fetched again in SettingUIInfo. OnClick, IsPauseGame and RequstCloseGame return
		// early when it is null.
		m_pGScene = SceneManager.Instance ().GetScene (SceneType.EScene_Game) as GameScene;
		Transform[] aComponents = m_pParent.GetComponentsInChildren<Transform> (true);
		// If names repeat, later matches win, since each hit overwrites the field.
		for (int _ = 0; _ < aComponents.Length; _++) {
			if (aComponents [_].name == "ButtonTip") {
				m_pTipNormal = aComponents [_].gameObject;
			} else if (aComponents [_].name == "ButtonTipLarge") {
				m_pTipLarge = aComponents [_].gameObject;
			} else if (aComponents [_].name == "ButtonTipSkill") {
				m_pButtonTipSkill = aComponents [_].gameObject;
			}
		}
		SetActive (m_pTipNormal, false);
		SetActive (m_pTipLarge, false);
		SetActive (m_pButtonTipSkill, false);
		// When a ContinueUI exists, its stop button is enabled; SettingUIInfo likewise hides the
		// option buttons in that case.
		ContinueUI pContinueUI = UIManager.Instance ().GetUI ("ContinueUI") as ContinueUI;
		if (pContinueUI != null) {
			pContinueUI.SetStopButtonActive (true);
		}
		base.Create ();
	}
	
	/// <summary>
	/// Puts a skill icon on the next free stage buff card and attaches a tooltip whose x depends on
	/// the mode. Nothing happens for a null skill, icon ID 0, a fourth buff, an unbound card or a
	/// missing texture, and the counter advances only on success. The texture key pads the icon ID
	/// to four digits, so ID 37 loads "skill/icon_0037".
	/// </summary>
	public void SetStageBuffTex (SkillData pSkill)
	{
		if (pSkill == null) {
			return;
		}
		if (pSkill.iIconID == 0) {
			return;
		}
		if (m_iActiveStageCount >= 3) {
			return;
		}
		if (m_pStageBuffCard [m_iActiveStageCount] == null) {
			return;
		}
		UITextureInfo pTexture = UIManager.Instance ().GetUITex ("skill/icon_" + string.Format ("{0:0000}", pSkill.iIconID));
		
		if (pTexture == null) {
			return;
		}
		// Tooltip placement per mode: arenas and guild wars use a fixed x of 508. Raids step left
		// by 54 per card (204, 150, 96) at y 108, and conquest uses the same x values at y 58.
		// Other modes get the texture with no tooltip here.
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena || DataManager.Instance ().IsGuildWarType (m_NowStageType)) {
			SetTip (m_pStageBuffCard [m_iActiveStageCount].transform.parent.gameObject, pSkill, 0, true, 508f, 93f);
		} else if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			SetTip (m_pStageBuffCard [m_iActiveStageCount].transform.parent.gameObject, pSkill, 0, true, 204 - m_iActiveStageCount * 54, 108f);
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest) {
			SetTip (m_pStageBuffCard [m_iActiveStageCount].transform.parent.gameObject, pSkill, 0, true, 204 - m_iActiveStageCount * 54, 58f);
		}
		m_pStageBuffCard [m_iActiveStageCount].SetCustomTexture (pTexture);
		m_iActiveStageCount++;
	}
	
	/// <summary>
	/// Binds BuffCard1 to BuffCard3 under pParent into m_pStageBuffCard. Slots already bound are
	/// kept, so calling it for several panels fills only the gaps and the first match wins.
	/// </summary>
	public void FindStageBuffTex (GameObject pParent)
	{
		if (pParent == null) {
			return;
		}
		UITexture[] aTextures = pParent.GetComponentsInChildren<UITexture> (true);
		int _ = 0;
		for (_ = 0; _ < aTextures.Length; _++) {
			if (m_pStageBuffCard [0] == null && aTextures [_].name == "BuffCard1") {
				m_pStageBuffCard [0] = aTextures [_];
			}
			if (m_pStageBuffCard [1] == null && aTextures [_].name == "BuffCard2") {
				m_pStageBuffCard [1] = aTextures [_];
			}
			if (m_pStageBuffCard [2] == null && aTextures [_].name == "BuffCard3") {
				m_pStageBuffCard [2] = aTextures [_];
			}
		}
	}
	
	/// <summary>
	/// Works like SetStageBuffTex but for up to six guild buff cards. It needs both the card
	/// texture and its button to be bound, and it passes iLevel to the tooltip.
	/// </summary>
	public void SetGuildBuffTex (SkillData pSkill, int iLevel)
	{
		if (pSkill == null) {
			return;
		}
		if (pSkill.iIconID == 0) {
			return;
		}
		if (iActiveGuildBuffCount >= m_pGuildBuffCard.Length) {
			return;
		}
		if (m_pGuildBuffCard [iActiveGuildBuffCount] == null || m_pGuildBuffButton [iActiveGuildBuffCount] == null) {
			return;
		}
		UITextureInfo pTexture = UIManager.Instance ().GetUITex ("skill/icon_" + string.Format ("{0:0000}", pSkill.iIconID));
		
		if (pTexture == null) {
			return;
		}
		// Raid-like modes place the tooltip at 359 + n·42 − 400 (n = 0 gives −41, n = 2 gives 43)
		// at y −70. Arenas and guild wars use 463 − n·42 at y 93.6, and other modes use the same x
		// at y 63.6.
		if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid || m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze) {
			SetTip (m_pGuildBuffCard [iActiveGuildBuffCount].transform.parent.gameObject, pSkill, iLevel, true, 359 + iActiveGuildBuffCount * 42 - 400, -70f);
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena || DataManager.Instance ().IsGuildWarType (m_NowStageType)) {
			SetTip (m_pGuildBuffCard [iActiveGuildBuffCount].transform.parent.gameObject, pSkill, iLevel, true, 453 - iActiveGuildBuffCount * 42 + 10, 93.6107f);
		} else {
			SetTip (m_pGuildBuffCard [iActiveGuildBuffCount].transform.parent.gameObject, pSkill, iLevel, true, 453 - iActiveGuildBuffCount * 42 + 10, 63.610703f);
		}
		m_pGuildBuffCard [iActiveGuildBuffCount].SetCustomTexture (pTexture);
		iActiveGuildBuffCount++;
	}
	
	/// <summary>
	/// Binds the BuffCard1..6 textures and BuffButton1..6 buttons under pParent by name. Slots
	/// already bound are skipped, so the first match per slot is kept across calls.
	/// </summary>
	public void FineGuildBuffTex (GameObject pParent)
	{
		if (pParent == null) {
			return;
		}
		UITexture[] aTextures = pParent.GetComponentsInChildren<UITexture> (true);
		UIButton[] aButtons = pParent.GetComponentsInChildren<UIButton> (true);
		int _ = 0;
		for (_ = 0; _ < aTextures.Length; _++) {
			
			for (int i = 0; i < 6; i++) {
				if (m_pGuildBuffCard [i] != null) {
					continue;
				}
				if (aTextures [_].name == "BuffCard" + (i + 1)) {
					m_pGuildBuffCard [i] = aTextures [_];
				}
			}
			
		}
		for (_ = 0; _ < aButtons.Length; _++) {
			
			for (int i = 0; i < 6; i++) {
				if (m_pGuildBuffButton [i] != null) {
					continue;
				}
				if (aButtons [_].name == "BuffButton" + (i + 1)) {
					m_pGuildBuffButton [i] = aButtons [_];
				}
			}
		}
	}
	
	/// <summary>
	/// Main setup for a battle. It records the mode and sizes the skill slot array, then walks
	/// m_pParent's sprites, buttons, labels and transforms to bind widgets by name. It shows only
	/// this mode's panel, binds that panel's labels and buff cards, prepares the damage-number
	/// template and speech bubbles, and fills in the arena opponent's name. It must run before
	/// AddSkillUI, CreateChViewUI or Update, which index m_pSkillUIs and use the bound fields.
	/// </summary>
	public void SettingUIInfo (EPlaySlotType NowStageType)
	{
		m_NowStageType = NowStageType;
		
		// Tutorial play has a fixed five slots; other modes ask the network manager how many slots
		// the mode allows.
		if (NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
			m_iNowSlotCount = 5;
		} else {
			m_iNowSlotCount = JCNetworkManager.Instance.GetSlotCount (m_NowStageType);
		}
		
		
		m_iFriendSlotIndex = -1;
		
		SceneManager pScnMgr = SceneManager.Instance ();
		m_pGScene = pScnMgr.GetScene (SceneType.EScene_Game) as GameScene;
		
		// A friend in Stage or conquest raid play gets one extra slot at the end: with 5 slots,
		// the friend index becomes 5 and the count becomes 6.
		if (JCNetworkManager.Instance.m_FriendAccountUID > 0) {
			switch (m_NowStageType) {
			case EPlaySlotType.EPlaySlotType_Stage:
			case EPlaySlotType.EPlaySlotType_ConquestRaid:
					m_iFriendSlotIndex = m_iNowSlotCount;
					m_iNowSlotCount++;
					break;
			}
		}
		// Guild maze adds the helper slots on top of the player's own.
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze) {
			m_iNowSlotCount += JCNetworkManager.Instance.GetSlotCount (EPlaySlotType.EPlaySlotType_GuildMazeHelper);
		}
		int _ = 0;
		// The slot objects and the arena holder are recreated here, so earlier bindings in them
		// are lost on a second call.
		m_pArenaPanel = new GameVSUI ();
		m_pSkillUIs = new GameSkillUI[m_iNowSlotCount];
		for (_ = 0; _ < m_iNowSlotCount; _++) {
			m_pSkillUIs [_] = new GameSkillUI ();
		}
		UISprite[] aSprites = m_pParent.GetComponentsInChildren<UISprite> (true);
		for (_ = 0; _ < aSprites.Length; _++) {
			if (aSprites [_].name == "PoseidonSprite") {
				m_PoseidonSprite = aSprites [_];
			} else if (aSprites [_].name == "DragonSprite") {
				m_DragonSprite = aSprites [_];
			} else if (aSprites [_].name == "EmessSprite") {
				m_EmessSprite = aSprites [_];
			} else if (aSprites [_].name == "ConqeustBossSprite") {
				m_TowerEyeSprite = aSprites [_];
			} else if (aSprites [_].name == "WindowBack") {
				m_pBackUI = aSprites [_];
			} else if (aSprites [_].name == "ArenaMyHp") {
				m_pArenaPanel.pArenaMyHp = aSprites [_];
			} else if (aSprites [_].name == "ArenaEnemyHp") {
				m_pArenaPanel.pArenaEnemyHp = aSprites [_];
			} else if (aSprites [_].name == "PhaseDigit1") {
				// In Stage and tutorial play the phase digits are taken only from under
				// NormalPanel, since other panels may carry sprites of the same name. Other modes
				// take the last match found.
				if (NowStageType == EPlaySlotType.EPlaySlotType_Stage || NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
					if (IsParentName (aSprites [_].transform, "NormalPanel")) {
						m_PhaseDigit1 = aSprites [_];
					}
				} else {
					m_PhaseDigit1 = aSprites [_];
				}
				
			} else if (aSprites [_].name == "PhaseDigit2") {
				if (NowStageType == EPlaySlotType.EPlaySlotType_Stage || NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
					if (IsParentName (aSprites [_].transform, "NormalPanel")) {
						m_PhaseDigit2 = aSprites [_];
					}
				} else {
					m_PhaseDigit2 = aSprites [_];
				}
			}
		}
		// Raid index 1, 2 or 3 picks the dragon, Poseidon or Emess portrait and hides the others.
		// Conquest raid shows only the tower eye sprite.
		if (DataManager.Instance ().IsRaidType (m_NowStageType)) {
			RaidInfo raidInfo = DataManager.Instance ().GetRaidInfo (JCNetworkManager.Instance.GetSelStage ());
			if (raidInfo != null) {
				SetActive (m_DragonSprite, raidInfo.m_Index == 1);
				SetActive (m_PoseidonSprite, raidInfo.m_Index == 2);
				SetActive (m_EmessSprite, raidInfo.m_Index == 3);
			}
			SetActive (m_TowerEyeSprite, false);
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			SetActive (m_PoseidonSprite, false);
			SetActive (m_EmessSprite, false);
			SetActive (m_DragonSprite, false);
			SetActive (m_TowerEyeSprite, true);
		}
		UIButton[] aButtons = m_pParent.GetComponentsInChildren<UIButton> (true);
		if (aButtons == null) {
			return;
		}
		for (_ = 0; _ < aButtons.Length; _++) {
			if (aButtons [_] == null) {
				continue;
			}
			// In raid and conquest raid the auto-skill and 2X buttons shrink to 0.85 and move to y
			// −650. This is why the effect helpers scale their markers by 0.85 in those modes.
			if (aButtons [_].name == "AutoSkill") {
				aSprites = aButtons [_].GetComponentsInChildren<UISprite> (true);
				m_pAutoSkillButton = aButtons [_];
				if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
					m_pAutoSkillButton.gameObject.transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
					m_pAutoSkillButton.gameObject.transform.localPosition = new Vector3 (58f, -650f, m_pAutoSkillButton.gameObject.transform.localPosition.z);
				}
				// Called here, once the button is bound, so the marker reflects the scene's
				// current auto-skill state.
				SetAutoSkillEffect ();
			} else if (aButtons [_].name == "FriendButton") {
				m_FriendButton = aButtons [_];
				// The friend button is shown only in Stage play with a friend account set;
				// otherwise its prefab state stands.
				if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage) {
					if (JCNetworkManager.Instance.m_FriendAccountUID > 0) {
						aButtons [_].gameObject.SetActive (true);
					}
				}
			} else if (aButtons [_].name == "2X") {
				m_p2XButton = aButtons [_];
				if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
					m_p2XButton.gameObject.transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
					m_p2XButton.gameObject.transform.localPosition = new Vector3 (165f, -650f, m_p2XButton.gameObject.transform.localPosition.z);
				}
				Set2XEffect ();
			} else if (aButtons [_].name == "CloseButton") {
				m_CloseButton = aButtons [_];
			}
			
		}
		UILabel[] aLabels = m_pParent.GetComponentsInChildren<UILabel> (true);
		if (aLabels == null) {
			return;
		}
		// The drop counters are recreated here and, further down, zeroed regardless of mode.
		m_pDopItemValue = new GameItemCountView ();
		StageInfo stageInfo = null;
		// Only Stage play looks up stage info, so MapNameLabel keeps its prefab text in other
		// modes.
		if (NowStageType == EPlaySlotType.EPlaySlotType_Stage) {
			stageInfo = DataManager.Instance ().GetStageInfo (JCNetworkManager.Instance.GetSelStage ());
		}
		
		for (_ = 0; _ < aLabels.Length; _++) {
			if (aLabels [_].name == "ChatLabel") {
				m_ChatLabel = aLabels [_];
				m_ChatLabel.gameObject.SetActive (false);
			} else if (aLabels [_].name == "GuildChatLabel") {
				m_GuildChatLabel = aLabels [_];
				m_GuildChatLabel.gameObject.SetActive (false);
			} else if (aLabels [_].name == "NoticeLabel") {
				m_NoticeLabel = aLabels [_];
				m_NoticeLabel.gameObject.SetActive (false);
			} else if (aLabels [_].name == "MapNameLabel") {
				if (stageInfo != null) {
					aLabels [_].text = stageInfo.m_StageName;
				}
			} else if (aLabels [_].name == "ChestLabel") {
				// The chest and gold labels follow the same rule as the phase digits. Stage takes
				// the NormalPanel copy, tutorial takes any copy and writes "0", and other modes
				// take the last match.
				if (NowStageType == EPlaySlotType.EPlaySlotType_Stage) {
					if (IsParentName (aLabels [_].transform, "NormalPanel")) {
						m_pDopItemValue.pItemCntLabel = aLabels [_];
					}
				} else if (NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
					m_pDopItemValue.pItemCntLabel = aLabels [_];
					m_pDopItemValue.pItemCntLabel.text = "0";
				} else {
					m_pDopItemValue.pItemCntLabel = aLabels [_];
				}
			} else if (aLabels [_].name == "GoldLabel") {
				if (NowStageType == EPlaySlotType.EPlaySlotType_Stage) {
					if (IsParentName (aLabels [_].transform, "NormalPanel")) {
						m_pDopItemValue.pGoldLabel = aLabels [_];
					}
				} else if (NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
					m_pDopItemValue.pGoldLabel = aLabels [_];
					m_pDopItemValue.pGoldLabel.text = "0";
				} else {
					m_pDopItemValue.pGoldLabel = aLabels [_];
				}
			} else if (aLabels [_].name == "ArenaEnemyLabel") {
				m_pArenaPanel.pArenaEnemyLabel = aLabels [_];
			} else if (aLabels [_].name == "UnusableSkillLabel") {
				m_pUnusableSkillLabel = aLabels [_];
			} else if (aLabels [_].name == "UnusableSpeedLabel") {
				m_pUnusableSpeedLabel = aLabels [_];
			}
		}
		m_pDopItemValue.nItemCnt = 0;
		m_pDopItemValue.nGoldCnt = 0;
		if (m_pDopItemValue.pItemCntLabel != null) {
			m_pDopItemValue.pItemCntLabel.text = "0";
		}
		if (m_pDopItemValue.pGoldLabel != null) {
			m_pDopItemValue.pGoldLabel.text = "0";
		}
		// Transform pass: binds named objects, remembers the per-mode panels in locals and
		// activates only the one matching the mode.
		Transform[] aTransform = m_pParent.GetComponentsInChildren<Transform> (true);
		GameObject pObjDamage = null;
		GameObject pObjDamageFx = null;
		GameObject pObjGetItemIcon = null;
		GameObject pObjSkillSpeech = null;
		GameObject pObjSkillSpeechEnemy = null;
		GameObject pObjNormalPanel = null;
		GameObject pObjRaidPanel = null;
		GameObject pObjConquestPanel = null;
		GameObject pObjConquestRaidPanel = null;
		GameObject pGuildMazePanel = null;
		if (aTransform != null) {
			for (_ = 0; _ < aTransform.Length; _++) {
				// In raid and conquest raid this object is hidden but not bound, which leaves
				// m_BossChInfo for SetRaidSetting to fill from the raid panel.
				if (aTransform [_].name == "BossChInfo") {
					if (!DataManager.Instance ().IsRaidType (m_NowStageType) && m_NowStageType != EPlaySlotType.EPlaySlotType_ConquestRaid) {
						m_BossChInfo = aTransform [_].gameObject;
					}
					SetActive (aTransform [_].gameObject, false);
				} else if (aTransform [_].name == "ChInfo") {
					m_chInfo = aTransform [_].gameObject;
					m_chInfo.SetActive (false);
				} else if (aTransform [_].name == "Damage") {
					pObjDamage = aTransform [_].gameObject;
				} else if (aTransform [_].name == "DamageFx") {
					pObjDamageFx = aTransform [_].gameObject;
				} else if (aTransform [_].name == "CardButton1") {
					m_pSkillUIs [0].pCard = aTransform [_].gameObject;
				} else if (aTransform [_].name == "NormalPanel") {
					// Stage, dungeon, daily dungeon, explore and tutorial play share NormalPanel;
					// it is hidden in other modes.
					if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage ||
						DataManager.Instance ().IsDungeonType (m_NowStageType) ||
						DataManager.Instance ().IsDailyDungeonType (m_NowStageType) ||
						DataManager.Instance ().IsExploreType (m_NowStageType) ||
						m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
						pObjNormalPanel = aTransform [_].gameObject;
						aTransform [_].gameObject.SetActive (true);
					} else {
						aTransform [_].gameObject.SetActive (false);
					}
				} else if (aTransform [_].name == "RaidPanel") {
					if (DataManager.Instance ().IsRaidType (m_NowStageType)) {
						aTransform [_].gameObject.SetActive (true);
						pObjRaidPanel = aTransform [_].gameObject;
					} else {
						aTransform [_].gameObject.SetActive (false);
					}
				} else if (aTransform [_].name == "ConquestPanel") {
					if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest) {
						aTransform [_].gameObject.SetActive (true);
						pObjConquestPanel = aTransform [_].gameObject;
					} else {
						aTransform [_].gameObject.SetActive (false);
					}
				} else if (aTransform [_].name == "ConquestRaidPanel") {
					if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
						aTransform [_].gameObject.SetActive (true);
						pObjConquestRaidPanel = aTransform [_].gameObject;
					} else {
						aTransform [_].gameObject.SetActive (false);
					}
				} else if (aTransform [_].name == "DropItemIcon") {
					pObjGetItemIcon = aTransform [_].gameObject;
				} else if (aTransform [_].name == "SkillSpeech") {
					pObjSkillSpeech = aTransform [_].gameObject;
				} else if (aTransform [_].name == "SkillSpeechEnemy") {
					pObjSkillSpeechEnemy = aTransform [_].gameObject;
				} else if (aTransform [_].name == "GetItem") {
					m_pGetItemCheak = aTransform [_].gameObject;
				} else if (aTransform [_].name == "UnusableSpeed") {
					m_pUnusableSpeed = aTransform [_].gameObject;
				} else if (aTransform [_].name == "UnusableSkill") {
					m_pShowSkillUseWarning = aTransform [_].gameObject;
				} else if (aTransform [_].name == "ArenaPanel") {
					m_pArenaPanel.pArenaObj = aTransform [_].gameObject;
				} else if (aTransform [_].name == "RewardBox") {
					if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest ||
						DataManager.Instance ().IsExploreType (m_NowStageType)) {
						aTransform [_].gameObject.SetActive (false);
					}
				} else if (aTransform [_].name == "ChatSprite") {
					m_ChatSprite = aTransform [_].gameObject;
					m_ChatSprite.SetActive (false);
				} else if (aTransform [_].name == "GuildChatSprite") {
					m_GuildChatSprite = aTransform [_].gameObject;
					m_GuildChatSprite.SetActive (false);
				} else if (aTransform [_].name == "GuildMazePanel") {
					pGuildMazePanel = aTransform [_].gameObject;
				}
				
			}
		}
		aLabels = null;
		// Second pass over the panel that is active for this mode. It binds the panel's guild buff
		// cards, calls SetRaidSetting for raid-like panels, and collects the panel's labels for
		// the timer lookup below. Conquest also binds its HP gauge and debuff cards here.
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage ||
			DataManager.Instance ().IsDungeonType (m_NowStageType) ||
			DataManager.Instance ().IsDailyDungeonType (m_NowStageType) ||
			DataManager.Instance ().IsExploreType (m_NowStageType) ||
			m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
			if (pObjNormalPanel != null) {
				Transform[] tranforms = pObjNormalPanel.GetComponentsInChildren<Transform> (true);
				for (_ = 0; _ < tranforms.Length; _++) {
					if (tranforms [_].name == "GuildbuffInfo") {
						FineGuildBuffTex (tranforms [_].gameObject);
					}
				}
				aLabels = pObjNormalPanel.GetComponentsInChildren<UILabel> (true);
			}
		} else if (DataManager.Instance ().IsRaidType (m_NowStageType)) {
			if (pObjRaidPanel != null) {
				SetRaidSetting (pObjRaidPanel);
				aLabels = pObjRaidPanel.GetComponentsInChildren<UILabel> (true);
				Transform[] tranforms = pObjRaidPanel.GetComponentsInChildren<Transform> (true);
				for (_ = 0; _ < tranforms.Length; _++) {
					if (tranforms [_].name == "GuildbuffInfo") {
						FineGuildBuffTex (tranforms [_].gameObject);
					}
				}
			}
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest) {
			if (pObjConquestPanel != null) {
				aLabels = pObjConquestPanel.GetComponentsInChildren<UILabel> (true);
				for (_ = 0; _ < aLabels.Length; _++) {
					if (aLabels [_].name == "Label") {
						m_pConquestHPLabel = aLabels [_];
					}
				}
				aSprites = pObjConquestPanel.GetComponentsInChildren<UISprite> (true);
				for (_ = 0; _ < aSprites.Length; _++) {
					if (aSprites [_].name == "ConquestGaugeSprite") {
						m_pConquestHPSprite = aSprites [_];
					}
				}
				Transform[] tranforms = pObjConquestPanel.GetComponentsInChildren<Transform> (true);
				for (_ = 0; _ < tranforms.Length; _++) {
					if (tranforms [_].name == "ConquestGauge") {
						SetActive (tranforms [_].gameObject, true);
					} else if (tranforms [_].name == "DebuffInfo") {
						FindStageBuffTex (tranforms [_].gameObject);
					} else if (tranforms [_].name == "GuildbuffInfo") {
						FineGuildBuffTex (tranforms [_].gameObject);
					}
				}
			}
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			if (pObjConquestRaidPanel != null) {
				SetRaidSetting (pObjConquestRaidPanel);
				aLabels = pObjConquestRaidPanel.GetComponentsInChildren<UILabel> (true);
				Transform[] tranforms = pObjConquestRaidPanel.GetComponentsInChildren<Transform> (true);
				for (_ = 0; _ < tranforms.Length; _++) {
					if (tranforms [_].name == "GuildbuffInfo") {
						FineGuildBuffTex (tranforms [_].gameObject);
					}
				}
			}
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena || DataManager.Instance ().IsGuildWarType (m_NowStageType)) {
			if (m_pArenaPanel.pArenaObj != null) {
				aLabels = m_pArenaPanel.pArenaObj.GetComponentsInChildren<UILabel> (true);
				Transform[] tranforms = m_pArenaPanel.pArenaObj.GetComponentsInChildren<Transform> (true);
				for (_ = 0; _ < tranforms.Length; _++) {
					if (tranforms [_].name == "ArenaBuffInfo") {
						FindStageBuffTex (tranforms [_].gameObject);
					} else if (tranforms [_].name == "GuildbuffInfo") {
						FineGuildBuffTex (tranforms [_].gameObject);
					}
				}
			}
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze) {
			if (pGuildMazePanel != null) {
				aLabels = pGuildMazePanel.GetComponentsInChildren<UILabel> (true);
				pGuildMazePanel.SetActive (true);
				SetRaidSetting (pGuildMazePanel);
				FineGuildBuffTex (pGuildMazePanel);
			}
		} else if (pObjNormalPanel != null) {
			aLabels = pObjNormalPanel.GetComponentsInChildren<UILabel> (true);
		}
		// Labels found inside the active panel override the UnusableSkillLabel and
		// UnusableSpeedLabel bound earlier from the whole tree, so the panel's own copies are
		// used.
		if (aLabels != null) {
			for (_ = 0; _ < aLabels.Length; _++) {
				if (aLabels [_].name == "RemainTimeLabel") {
					m_TimeLabel = aLabels [_];
				} else if (aLabels [_].name == "UnusableSkillLabel") {
					m_pUnusableSkillLabel = aLabels [_];
				} else if (aLabels [_].name == "UnusableSpeedLabel") {
					m_pUnusableSpeedLabel = aLabels [_];
				}
			}
		}
		UIAnchor pAnchor = null;
		UIAnchor[] aAnchors = m_pParent.GetComponentsInChildren<UIAnchor> (true);
		if (aAnchors != null) {
			pAnchor = aAnchors [0];
		}
		// The loop body runs once, and the *_clone locals refer to the scene objects themselves.
		// So the original damage objects are renamed, placed at (162, 60) and hidden, becoming the
		// template that AddDmgEffect copies.
		if (pObjDamage != null && pObjDamageFx != null) {
			int j = 0;
			int i = 0;
			GameObject pObjDamage_clone = null;
			GameObject pObjDamageFx_clone = null;
			for (_ = 0; _ < 1; _++) {
				pObjDamage_clone = pObjDamage;
				pObjDamageFx_clone = pObjDamageFx;
				pObjDamage_clone.transform.name = "DMGEFFECT";
				pObjDamageFx_clone.transform.name = "DMGEFFECT_FX";
				pObjDamage_clone.transform.parent = pObjDamage.transform.parent;
				pObjDamageFx_clone.transform.parent = pObjDamageFx.transform.parent;
				Vector3 pos = new Vector3 (150f, 60f, 0f);
				pos.x += (_ + 1) * 12f;
				pObjDamageFx_clone.transform.localPosition = pObjDamage_clone.transform.localPosition = pos;
				pObjDamageFx_clone.transform.localScale = pObjDamage_clone.transform.localScale = new Vector3 (1f, 1f, 1f);
				HPDmgEffect = new GameDmgEffectNode ();
				HPDmgEffect.pDmgObj_Num = pObjDamage_clone;
				HPDmgEffect.pDmgObj_Fx = pObjDamageFx_clone;
				HPDmgEffect.pDmgObj_Num.SetActive (false);
				HPDmgEffect.pDmgObj_Fx.SetActive (false);
				HPDmgEffect.bUse = false;
				HPDmgEffect.nState = 0;
				UISprite[] pSprites = pObjDamage_clone.GetComponentsInChildren<UISprite> (true);
				for (i = 0; i < pSprites.Length; i++) {
					// Child sprites named Number1 to Number10 fill digit slots 0 to 9. A name
					// matches at most one slot, hence the break.
					for (j = 0; j < 10; j++) {
						if (pSprites [i].name == "Number" + (j + 1)) {
							HPDmgEffect.pDmgSprites [j] = pSprites [i];
							break;
						}
					}
				}
				UISprite[] pFxs = pObjDamageFx_clone.GetComponentsInChildren<UISprite> (true);
				for (i = 0; i < pFxs.Length; i++) {
					if (pFxs [i].name == "miss_fx") {
						HPDmgEffect.pMissSprite = pFxs [i];
						// SpriteNameLocalLanguage is applied to the template's miss and critical
						// sprites, so the copies made by AddDmgEffect inherit the result.
						SpriteNameLocalLanguage (HPDmgEffect.pMissSprite);
					} else if (pFxs [i].name == "critical_fx") {
						HPDmgEffect.pCriticalSprite = pFxs [i];
						SpriteNameLocalLanguage (HPDmgEffect.pCriticalSprite);
					}
				}
			}
		}
		m_pWordBox = new GameWordBox ();
		// The speech bubble is set up only when both the friendly and enemy objects exist;
		// otherwise m_pWordBox keeps null objects.
		if (pObjSkillSpeech != null && pObjSkillSpeechEnemy != null) {
			m_pWordBox.pWordBoxObj = pObjSkillSpeech;
			aLabels = pObjSkillSpeech.GetComponentsInChildren<UILabel> (true);
			for (int i = 0; i < aLabels.Length; i++) {
				if (aLabels [i].name == "SkillSpeechLabel") {
					m_pWordBox.pLabel = aLabels [i];
				}
			}
			m_pWordBox.pEnemyWordBoxObj = pObjSkillSpeechEnemy;
			aLabels = pObjSkillSpeechEnemy.GetComponentsInChildren<UILabel> (true);
			for (int i = 0; i < aLabels.Length; i++) {
				if (aLabels [i].name == "SkillSpeechLabel") {
					m_pWordBox.pEnemyLabel = aLabels [i];
				}
			}
			InitWordBox ();
		}
		// The opponent's nickname comes from the mode's network data: the arena, world arena or
		// guild war player.
		if (NowStageType == EPlaySlotType.EPlaySlotType_Arena) {
			m_pArenaPanel.pArenaEnemyLabel.text = JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_NickName;
			m_pArenaPanel.pArenaObj.SetActive (true);
		} else if (NowStageType == EPlaySlotType.EPlaySlotType_WorldArena) {
			m_pArenaPanel.pArenaEnemyLabel.text = JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_NickName;
			m_pArenaPanel.pArenaObj.SetActive (true);
		} else if (DataManager.Instance ().IsGuildWarType (m_NowStageType)) {
			m_pArenaPanel.pArenaEnemyLabel.text = JCNetworkManager.Instance.m_GuildWarPlayerData.m_NickName;
			m_pArenaPanel.pArenaObj.SetActive (true);
		}
		TutorialManager.ExecuteEvent (true);
		// In tutorial stages 0 to 2 the 2X speed is forced off and its button is hidden.
		if (TutorialManager.IsTutorialStage012 ()) {
			UnSet2XEffect ();
		}
		// While a ContinueUI is open, the auto-skill, 2X, close and chat buttons are hidden.
		if (UIManager.Instance ().GetUI ("ContinueUI") as ContinueUI is ContinueUI) {
			SetOptoinButtonsActive (false);
		}
	}
	
	/// <summary>
	/// Binds the boss widgets of a raid-style panel (raid, conquest raid, guild maze): debuff
	/// cards, the boss skill block, boss info bar, rage bar, skill progress bar, damage score
	/// digits and HP segments. Filled bars are switched to horizontal fill. Most elements start
	/// hidden or blank until SetHPViewUI, UpdateRaidUI or PlayRaidPassiveEnable show them.
	/// </summary>
	public void SetRaidSetting (GameObject goPanel)
	{
		UISprite[] aSprites = goPanel.GetComponentsInChildren<UISprite> (true);
		UITexture[] aTextures = goPanel.GetComponentsInChildren<UITexture> (true);
		UILabel[] aLabels = goPanel.GetComponentsInChildren<UILabel> (true);
		Transform[] aTransform = goPanel.GetComponentsInChildren<Transform> (true);
		for (int _ = 0; _ < aTransform.Length; _++) {
			if (aTransform [_].name == "DebuffInfo") {
				FindStageBuffTex (aTransform [_].gameObject);
			} else if (aTransform [_].name == "BossSkill") {
				m_pBossSkill = aTransform [_].gameObject;
				m_pBossSkill.gameObject.SetActive (false);
			} else if (aTransform [_].name == "BossInfo") {
				m_BossChInfo = aTransform [_].gameObject;
				SetActive (aTransform [_].gameObject, false);
			} else if (aTransform [_].name == "GaugeBlackBack") {
				m_BossGaugeBack = aTransform [_].gameObject;
				SetActive (aTransform [_].gameObject, false);
			}
		}
		for (int _ = 0; _ < aTextures.Length; _++) {
			// Either name binds the same field, so the last one found in the panel wins.
			if (aTextures [_].name == "BossSkillCard" || aTextures [_].name == "BossRageCard1") {
					m_pRaidSkillCard = aTextures [_];
			}
		}
		for (int _ = 0; _ < aSprites.Length; _++) {
			if (aSprites [_].name == "BossHpBar") {
				m_pRaidBossSprite = aSprites [_];
			} else if (aSprites [_].name == "BossRageBar") {
				m_pRaidPassiveSprite = aSprites [_];
				m_pRaidPassiveSprite.type = UISprite.Type.Filled;
				m_pRaidPassiveSprite.fillDirection = UISprite.FillDirection.Horizontal;
				m_pRaidPassiveSprite.gameObject.SetActive (false);
			} else if (aSprites [_].name == "BossRageAbilitySprite") {
				m_pRaidPassiveDisplaySprite = aSprites [_];
				m_pRaidPassiveDisplaySprite.gameObject.SetActive (false);
			} else if (aSprites [_].name == "BossSkillBar") {
				m_pRaidBossSkillProgress = aSprites [_];
				m_pRaidBossSkillProgress.type = UISprite.Type.Filled;
				m_pRaidBossSkillProgress.fillDirection = UISprite.FillDirection.Horizontal;
			} else if (aSprites [_].name == "FxBossSkillBar") {
				m_pRaidBossSkillFull = aSprites [_];
			} else if (aSprites [_].name == "BossRageInfoBack") {
				m_pRaidBossRageInfoBack = aSprites [_];
				m_pRaidBossRageInfoBack.gameObject.SetActive (false);
			} else if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
				for (int i = 0; i < 9; i++) {
					if (aSprites [_].name == "RaidScoreNum" + (i + 1)) {
						m_pRaidNumSprite [i] = aSprites [_];
						if (i != 0) {
							m_pRaidNumSprite [i].gameObject.SetActive (false);
						}
						break;
					}
				}
				for (int i = 0; i < 2; i++) {
					if (aSprites [_].name == "RaidScoreNumComma" + (i + 1)) {
						m_pRaidNumComma [i] = aSprites [_];
						m_pRaidNumComma [i].gameObject.SetActive (false);
						break;
					}
				}
			} else if (aSprites [_].name == "BossHpBar1") {
				m_pRaidBossSpriteList [0] = aSprites [_];
			} else if (aSprites [_].name == "BossHpBar2") {
				m_pRaidBossSpriteList [1] = aSprites [_];
			} else if (aSprites [_].name == "BossHpBar3") {
				m_pRaidBossSpriteList [2] = aSprites [_];
			} else if (aSprites [_].name == "BossHpBar4") {
				m_pRaidBossSpriteList [3] = aSprites [_];
			} else if (aSprites [_].name == "BossHpBar5") {
				m_pRaidBossSpriteList [4] = aSprites [_];
			}
		}
		for (int _ = 0; _ < aLabels.Length; _++) {
			if (aLabels [_].name == "BossRageLabel") {
				m_pRaidPassiveLabel = aLabels [_];
				m_pRaidPassiveLabel.text = string.Empty;
			} else if (aLabels [_].name == "RaidHPLabel") {
				m_pRaidHPLabel = aLabels [_];
				m_pRaidHPLabel.text = string.Empty;
			} else if (aLabels [_].name == "BossRageInfoLabel") {
				m_pRaidInfoLabel = aLabels [_];
				m_pRaidInfoLabel.gameObject.SetActive (false);
			} else if (aLabels [_].name == "BossRageAbilityLabel") {
				m_pRaidPassiveDisplayLabel = aLabels [_];
				m_pRaidPassiveDisplayLabel.gameObject.SetActive (false);
			} else if (aLabels [_].name == "BossSkillLabel") {
				m_pRaidBossSkillLabel = aLabels [_];
				m_pRaidBossSkillLabel.text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Adds to the running gold count and rewrites the label; adding 100 and then 50 shows "150".
	/// The gold label must have been bound by SettingUIInfo first.
	/// </summary>
	public void AddInGameGold (int nGold)
	{
		m_pDopItemValue.nGoldCnt += nGold;
		m_pDopItemValue.pGoldLabel.text = string.Empty + m_pDopItemValue.nGoldCnt;
	}
	
	/// <summary>
	/// Counts one more dropped item and rewrites the label.
	/// </summary>
	public void AddInGameItem ()
	{
		m_pDopItemValue.nItemCnt += 1;
		m_pDopItemValue.pItemCntLabel.text = string.Empty + m_pDopItemValue.nItemCnt;
	}
	
	/// <summary>
	/// Resets the bubble to unused and hides both sides. In raid and conquest raid it moves them to
	/// (100, −200) for the player and (1180, −200) for the enemy. Called at setup and when the
	/// fade-out finishes.
	/// </summary>
	public void InitWordBox ()
	{
		m_pWordBox.pUnit = null;
		m_pWordBox.fTime = 0f;
		m_pWordBox.fFinishTime = 0f;
		m_pWordBox.nState = 0;
		m_pWordBox.bUse = false;
		
		m_pWordBox.pWordBoxObj.SetActive (false);
		m_pWordBox.pEnemyWordBoxObj.SetActive (false);
		
		if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			m_pWordBox.pWordBoxObj.transform.localPosition = new Vector3 (100f, -200f, 0f);
			m_pWordBox.pEnemyWordBoxObj.transform.localPosition = new Vector3 (1180f, -200f, 0f);
		}
	}
	
	/// <summary>
	/// Shows word on the player or enemy bubble and starts the fade-in. fDelayTime becomes the hold
	/// time in state 1: with the default 0 the bubble starts fading out right after fading in, and
	/// a negative value holds it until UnsetWordBox is called.
	/// </summary>
	public void SetWordBox (GameUnit pUnit, string word, bool bEnemy, float fDelayTime = 0f)
	{
		if (!bEnemy) {
			m_pWordBox.pWordBoxObj.SetActive (true);
			m_pWordBox.pLabel.text = word;
		} else {
			m_pWordBox.pEnemyWordBoxObj.SetActive (true);
			m_pWordBox.pEnemyLabel.text = word;
		}
		
		m_pWordBox.bEnemy = bEnemy;
		m_pWordBox.pUnit = pUnit;
		m_pWordBox.bUse = true;
		m_pWordBox.fTime = 0f;
		m_pWordBox.fFinishTime = fDelayTime;
		m_pWordBox.nState = 0;
	}
	
	/// <summary>
	/// Jumps to the fade-out state with the timer reset; UpdataWordBox does the rest.
	/// </summary>
	public void UnsetWordBox ()
	{
		m_pWordBox.fTime = 0f;
		m_pWordBox.nState = 2;
	}
	
	/// <summary>
	/// Fades the active bubble each frame through its UIPanel alpha. Time advances by deltaTime
	/// divided by timeScale, which gives real seconds even while aiming slows the game: at
	/// timeScale 0.2, a 0.004 s frame counts as 0.02 s. The fade-in and fade-out each last 0.1 s.
	/// </summary>
	public void UpdataWordBox ()
	{
		if (!m_pWordBox.bUse) {
			return;
		}
		float fMaxTime;
		
		float fPercent;
		UIPanel pPanel = null;
		if (!m_pWordBox.bEnemy) {
			pPanel = m_pWordBox.pWordBoxObj.GetComponent<UIPanel> ();
		} else {
			pPanel = m_pWordBox.pEnemyWordBoxObj.GetComponent<UIPanel> ();
		}
		
		if (pPanel == null) {
			return;
		}
		switch (m_pWordBox.nState) {
		case 0:
				// Alpha rises linearly, so 0.05 s into the fade-in gives 0.5. Past 0.1 s, alpha is
				// pinned to 1 and the hold state begins.
				fMaxTime = 0.1f;
				float ttime = Time.deltaTime;
				float stime = Time.timeScale;
				float dt = Time.deltaTime / Time.timeScale;
				m_pWordBox.fTime += Time.deltaTime / Time.timeScale;
				fPercent = m_pWordBox.fTime;
				if (m_pWordBox.fTime > fMaxTime) {
					fPercent = fMaxTime;
					m_pWordBox.fTime = 0f;
					m_pWordBox.nState += 1;
				}
				
				pPanel.alpha = fPercent / fMaxTime;
				break;
				
		case 1:
				// A negative finish time skips the countdown, so the bubble stays until something
				// calls UnsetWordBox.
				if (m_pWordBox.fFinishTime >= 0f) {
					m_pWordBox.fTime += Time.deltaTime / Time.timeScale;
					if (m_pWordBox.fFinishTime <= m_pWordBox.fTime) {
						UnsetWordBox();
					}
				}
				break;
				
		case 2:
				fMaxTime = 0.1f;
				m_pWordBox.fTime += Time.deltaTime / Time.timeScale;
				fPercent = m_pWordBox.fTime;
				// After 0.1 s of fading out, InitWordBox hides the bubble and resets its state.
				if (m_pWordBox.fTime > fMaxTime) {
					InitWordBox();
				}
				
				pPanel.alpha = (1f - fPercent / fMaxTime);
				break;
		}
	}
	
	/// <summary>
	/// Decides whether auto skill may be used. A global data flag allows it everywhere. Stage play,
	/// other than mine stages, requires a stage score of at least 1, and tutorial play is refused;
	/// other modes are allowed.
	/// </summary>
	public EGAMEWARNINGMSG IsEnableAutoSkillPossible ()
	{
		if (DataManager.Instance().m_bTempAutoSkillAllways) {
			return EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE;
		}
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage) {
			if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage) {
				int iScore = JCNetworkManager.Instance.GetStageScore (JCNetworkManager.Instance.GetSelStage ());
			
				if (iScore < 1)
				{
					return EGAMEWARNINGMSG.EGAMEWARNINGMSG_STAGE_NONEUSEAUTOSKILL;
				}
			}
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
			return EGAMEWARNINGMSG.EGAMEWARNINGMSG_TUTORIAL_NONEUSEAUTOSKILL;
		}
		return EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE;
	}
	
	/// <summary>
	/// Syncs the auto-skill button and its marker with the scene's auto-skill state. The button is
	/// hidden in tutorial stages 0 to 3 and in tutorial play, and if auto skill is not allowed the
	/// method leaves things as they are. When auto skill is on, the marker is created once and
	/// placed over the button; when it is off, the marker is destroyed.
	/// </summary>
	public void SetAutoSkillEffect ()
	{
		if (TutorialManager.IsTutorialStage0123 () ||
			IsEnableAutoSkillPossible () == EGAMEWARNINGMSG.EGAMEWARNINGMSG_TUTORIAL_NONEUSEAUTOSKILL) {
			m_pAutoSkillButton.gameObject.SetActive (false);
			return;
		}
		if (IsEnableAutoSkillPossible () != EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE) {
			return;
		}
		if (m_pGScene.GetAutoSkill ()) {
			// In arena and world arena the button is disabled once auto skill is on, and a lock
			// marker is used instead of the normal one.
			if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena) {
				m_pAutoSkillButton.EnableButton (false);
			}
			if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena) {
				if (m_pAutoSkillEffect == null) {
					m_pAutoSkillEffect = UIManager.Instance ().Create2DEffect ("FxAutoSkillLock", true);
				}
			} else {
				if (m_pAutoSkillEffect == null) {
					m_pAutoSkillEffect = UIManager.Instance ().Create2DEffect ("FxAutoSkill", true);
				}
			}
			if (m_pAutoSkillEffect != null) {
				if (!DataManager.Instance ().IsRaidType (m_NowStageType) && m_NowStageType != EPlaySlotType.EPlaySlotType_ConquestRaid) {
					// Marker position is the parent position plus Get2DEffectPosX of the button's
					// x minus 640 and Get2DEffectPosY of its negated y minus 360; a button at
					// (165, −650) gives the arguments −475 and 290. Raid-like modes also scale the
					// marker by 0.85 to match the shrunken button.
					UIManager.Instance ().SetUI2DEffectPos (m_pAutoSkillEffect, new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_pAutoSkillButton.transform.localPosition.x - 640),
																							m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_pAutoSkillButton.transform.localPosition.y - 360), 1f));
				} else {
					UIManager.Instance ().SetUI2DEffectPos (m_pAutoSkillEffect, new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_pAutoSkillButton.transform.localPosition.x - 640),
																							m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_pAutoSkillButton.transform.localPosition.y - 360), 1f));
					UIManager.Instance ().SetUI2DEffectScale (m_pAutoSkillEffect, new Vector3 (0.85f, 0.85f, 0.85f));
				}
			}
		} else {
			if (m_pAutoSkillEffect != null) {
				UIManager.Instance ().Destroy2DEffect (m_pAutoSkillEffect);
				m_pAutoSkillEffect = null;
			}
		}
	}
	
	/// <summary>
	/// Same pattern for the 2X speed button. Nothing happens when the scene reports a 2X warning;
	/// otherwise the marker is created once while 2X is on and destroyed when it is off.
	/// </summary>
	public void Set2XEffect ()
	{
		if (m_pGScene.IsActive2XGameSpeed () != EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE) {
			return;
		}
		if (m_pGScene.Get2XGameSpeed ()) {
			if (m_p2XGameSpeedEffect == null) {
				m_p2XGameSpeedEffect = UIManager.Instance ().Create2DEffect ("Fx2X", true);
				if (m_p2XGameSpeedEffect != null) {
					if (!DataManager.Instance ().IsRaidType (m_NowStageType) && m_NowStageType != EPlaySlotType.EPlaySlotType_ConquestRaid) {
						UIManager.Instance ().SetUI2DEffectPos (m_p2XGameSpeedEffect, new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_p2XButton.transform.localPosition.x - 640),
																									m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_p2XButton.transform.localPosition.y - 360), 1f));
					} else {
						UIManager.Instance ().SetUI2DEffectPos (m_p2XGameSpeedEffect, new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_p2XButton.transform.localPosition.x - 640),
																									m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_p2XButton.transform.localPosition.y - 360), 1f));
						UIManager.Instance ().SetUI2DEffectScale (m_p2XGameSpeedEffect, new Vector3 (0.85f, 0.85f, 0.85f));
					}
				}
			}
		} else {
			if (m_p2XGameSpeedEffect != null) {
				UIManager.Instance ().Destroy2DEffect (m_p2XGameSpeedEffect);
				m_p2XGameSpeedEffect = null;
			}
		}
	}
	
	/// <summary>
	/// Turns 2X speed off in the scene, hides its button and destroys its marker. Each step is
	/// skipped when its object is null.
	/// </summary>
	public void UnSet2XEffect ()
	{
		if (m_pGScene != null) {
			m_pGScene.Set2XGameSpeed (false);
		}
		if (m_p2XButton != null) {
			m_p2XButton.gameObject.SetActive (false);
		}
		if (m_p2XGameSpeedEffect != null) {
			UIManager.Instance ().Destroy2DEffect (m_p2XGameSpeedEffect);
			m_p2XGameSpeedEffect = null;
		}
	}
	
	/// <summary>
	/// Creates the floating HP bar for a unit. Enemies in raid and conquest raid share the single
	/// boss bar bound by SetRaidSetting; other units get a clone of the normal or boss template,
	/// placed under the template's parent. The bar is named after the unit's net ID, coloured green
	/// for allies and red for enemies, given a size of 98×6 for bosses or 68×6 otherwise, and
	/// positioned at once by SetHPViewUI. Returns null when the needed template is missing.
	/// </summary>
	public GameHPView CreateChViewUI (GameUnit pUnit)
	{
		GameHPView pView = null;
		
		GameObject pHPUI = null;
		GameObject pClone = m_chInfo;
		
		if ((DataManager.Instance ().IsRaidType (m_pGScene.GetNowStageType ()) || m_pGScene.GetNowStageType () == EPlaySlotType.EPlaySlotType_ConquestRaid) && pUnit.GetEnemy ()) {
			if (m_BossChInfo == null) {
				return null;
			}
			pHPUI = m_BossChInfo;
		} else {
			if (pUnit.m_pUnitInfo.m_bBoss) {
				pClone = m_BossChInfo;
			}
			if (pClone == null) {
				return null;
			}
			pHPUI = UnityEngine.Object.Instantiate (pClone) as GameObject;
			pHPUI.transform.parent = pClone.transform.parent;
			pHPUI.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		pView = AddChInfo (pHPUI, pUnit.m_pUnitInfo.m_bBoss);
		if (pHPUI == null) {
			return null;
		}
		if (pView != null) {
			pView.iNetID = pUnit.GetUnitNetID ();
			pView.pHPUI.name = "ChInfo" + pView.iNetID;
			if (pView.pHPPercent != null) {
				if (!pUnit.GetEnemy ()) {
					pView.pHPPercent.spriteName = "ui_gauge_green";
				} else {
					pView.pHPPercent.spriteName = "ui_gauge_red";
				}
			}
			if (pUnit.m_pUnitInfo.m_bBoss) {
				pView.fpHPPercentScaleX = 98f;
				pView.fpHPPercentScaleY = 6f;
			} else {
				pView.fpHPPercentScaleX = 68f;
				pView.fpHPPercentScaleY = 6f;
			}
			SetHPViewUI (pView, pUnit);
		}
		return pView;
	}
	
	/// <summary>
	/// Wraps a bar object in a GameHPView and binds its level label, HP label, HP fill sprite and
	/// up to six buff icons (hidden), then activates the object. Outside guild maze the HP label is
	/// bound and hidden; in guild maze it is not bound, so SetHPViewUI writes no HP text there.
	/// </summary>
	public GameHPView AddChInfo (GameObject pChInfo, bool bBoss)
	{
		if (pChInfo == null) {
			return null;
		}
		GameHPView pView = new GameHPView ();
		pView.iNetID = 0;
		pView.pHPUI = pChInfo;
		int _ = 0;
		UILabel[] aLabels = pChInfo.GetComponentsInChildren<UILabel> (true);
		if (aLabels != null) {
			for (_ = 0; _ < aLabels.Length; _++) {
				if (aLabels [_].name == "CHLevel") {
					pView.pLevel = aLabels [_];
				} else if (aLabels [_].name == "HPLabel") {
					if (m_NowStageType != EPlaySlotType.EPlaySlotType_GuildMaze) {
						pView.pHP = aLabels [_];
						pView.pHP.gameObject.SetActive (false);
					}
				}
			}
		}
		UISprite[] aSprites = pChInfo.GetComponentsInChildren<UISprite> (true);
		if (aSprites != null) {
			for (_ = 0; _ < aSprites.Length; _++) {
				if (aSprites [_].name == "HPPercent") {
					pView.pHPPercent = aSprites [_];
				}
			}
		}
		UITexture[] aTextures = pChInfo.GetComponentsInChildren<UITexture> (true);
		if (aTextures != null) {
			int j = 0;
			for (_ = 0; _ < aTextures.Length; _++) {
				for (j = 1; j <= 6; j++) {
					if (aTextures [_].name == "BuffCard" + j) {
						pView.pBuffTexs [j - 1] = aTextures [_];
						pView.pBuffTexs [j - 1].gameObject.SetActive (false);
					}
				}
			}
		}
		pView.pHPUI.SetActive (true);
		return pView;
	}
	
	/// <summary>
	/// Refreshes one unit's bar each frame. Dead units have the bar hidden, and inactive units hide
	/// it once and return, while a bar that is already hidden keeps being updated. In raid,
	/// conquest raid and guild maze, an enemy updates the shared boss widgets and returns without
	/// moving its bar. Other units get the bar moved above their top bone, filled to the HP ratio
	/// and labelled with level and HP.
	/// </summary>
	public void SetHPViewUI (GameHPView pView, GameUnit pUnit)
	{
		if (pView == null 
			|| pUnit == null
			|| pUnit.GetDraw() == null
			|| m_pEffectCamera == null
			||  pView.pHPUI == null) {
			return;
		}
		if (pUnit.m_UnitState == (int)UNITSTATE.UNITSTATE_DEAD) {
			if (pView.pHPUI.gameObject.activeSelf) {
				pView.pHPUI.gameObject.SetActive (false);
			}
			return;
		}
		Transform bone = pUnit.GetDraw ().FindAttachBone (BoneType.TopBone);
		
		Vector3 pos = pUnit.GetPosition ();
		if (pUnit.GetActive ()) {
			if (!pView.pHPUI.gameObject.activeSelf) {
				pView.pHPUI.SetActive (true);
				pUnit.RefreshBuffUI ();
			}
		} else {
			if (pView.pHPUI.gameObject.activeSelf) {
				pView.pHPUI.SetActive (false);
				return;
			}
		}
		// Negative HP counts as 0, and the ratio is capped at 1; a max HP of 0 gives a ratio of 0
		// instead of dividing.
		long llHP = pUnit.GetHP ();
		if (llHP < 0) {
			llHP = 0;
		}
		long llMaxHP = pUnit.GetMaxHP ();
		
		double dHPPer = 0d;
		float fPercent = 0f;
		
		if (llMaxHP > 0) {
			dHPPer = (double)llHP / (double)llMaxHP;
		}
		if (dHPPer > 1d) {
			dHPPer = 1d;
		}
		if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid || m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze) {
			if (pUnit.GetEnemy ()) {
				if (m_pRaidBossSprite != null) {
					if (dHPPer == 0d) {
						m_pRaidBossSprite.gameObject.SetActive (false);
					} else {
						m_pRaidBossSprite.gameObject.SetActive (true);
						SetProgress (false, m_pRaidBossSprite, (float)dHPPer);
					}
				}
				if (m_pRaidBossSpriteList[0] != null) {
					// Each segment shows its own fifth of the health. At 70% HP, segment 0 gets
					// max(0, −0.1)/0.2 = 0 and segment 1 gets 0.1/0.2 = 0.5, while segments 2 to 4
					// exceed 1 and are capped full.
					double dPercent = Math.Min (1d, Math.Max (0d, dHPPer - 0.8) / 0.2);
					SetProgress (false, m_pRaidBossSpriteList [0], (float)dPercent);
				}
				if (m_pRaidBossSpriteList[1] != null) {
					double dPercent = Math.Min (1d, Math.Max (0d, dHPPer - 0.6) / 0.2);
					SetProgress (false, m_pRaidBossSpriteList [1], (float)dPercent);
				}
				if (m_pRaidBossSpriteList[2] != null) {
					double dPercent = Math.Min (1d, Math.Max (0d, dHPPer - 0.4) / 0.2);
					SetProgress (false, m_pRaidBossSpriteList [2], (float)dPercent);
				}
				if (m_pRaidBossSpriteList[3] != null) {
					double dPercent = Math.Min (1d, Math.Max (0d, dHPPer - 0.2) / 0.2);
					SetProgress (false, m_pRaidBossSpriteList [3], (float)dPercent);
				}
				if (m_pRaidBossSpriteList[4] != null) {
					double dPercent = Math.Min (1d, dHPPer / 0.2);
					SetProgress (false, m_pRaidBossSpriteList [4], (float)dPercent);
				}
				if (m_pRaidHPLabel != null) {
					// The percent text has four decimals. A tiny positive share is raised to
					// 0.0001 so it does not read as zero: 1 HP of 100,000,000 is 0.000001% and
					// shows as 0.0001%.
					float fRate = (float)(dHPPer * 100d);
					if (fRate == 0) {
						fRate = 0;
					} else if (fRate < 0.0001f && fRate > 0) {
						fRate = 0.0001f;
					}
					m_pRaidHPLabel.text = string.Format ("{0}/{1}({2:0.0000}%)", llHP, llMaxHP, fRate);
				}
				GameUnitInfo pUnitInfo = pUnit.m_pUnitInfo;
				if (pUnitInfo != null) {
					SkillData RaidBossSkillSkillData;
					// Raid-type bosses report their current skill and charge ratio themselves.
					// Guild maze takes the skill from the battle manager and leaves the ratio at
					// 0, so its progress bar stays hidden.
					if (m_NowStageType != EPlaySlotType.EPlaySlotType_GuildMaze) {
						pUnitInfo.GetNowRaidBossSkillInfo (out RaidBossSkillSkillData, out fPercent);
					} else {
						RaidBossSkillSkillData = DataManager.Instance ().GetSkillData (m_pBattleMgr.GetGuildMazeSkillID ());
					}
					if (fPercent > 1f) {
						fPercent = 1f;
					}
					if (fPercent < 0f) {
						fPercent = 0f;
					}
					if (RaidBossSkillSkillData != null) {
						if (m_pBossSkill != null) {
							SetActive (m_pBossSkill, true);
							SetActive (m_BossGaugeBack, true);
						}
						string strIconKey = "skill/icon_" + string.Format ("{0:0000}", RaidBossSkillSkillData.iIconID);
						if (m_pRaidSkillCard != null) {
							// The icon and tooltip are reloaded only when the loaded file name
							// differs from the wanted key, so an unchanged skill costs no texture
							// lookup each frame. The tooltip x is 453 − 52·n, or 383 − 52·n in
							// guild maze, where n is the number of guild buffs shown; with two
							// buffs it is 349 or 279.
							if (m_pRaidSkillCard.m_pCustomTex == null || m_pRaidSkillCard.m_pCustomTex.GetFileName () != strIconKey) {
								UITextureInfo pTexture = UIManager.Instance ().GetUITex ("skill/icon_" + string.Format ("{0:0000}", RaidBossSkillSkillData.iIconID));
								
								if (pTexture != null) {
									m_pRaidSkillCard.SetCustomTexture (pTexture);
								}
								if (GetSkillDataInTip (m_pRaidSkillCard.transform.parent.gameObject) != RaidBossSkillSkillData) {
									if (m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze) {
										SetTip (m_pRaidSkillCard.transform.parent.gameObject, RaidBossSkillSkillData, 1, true, 383 - iActiveGuildBuffCount * 52, 118.6107f);
									}
									else{
										SetTip (m_pRaidSkillCard.transform.parent.gameObject, RaidBossSkillSkillData, 1, true, 453 - iActiveGuildBuffCount * 52, 118.6107f);
									}
								}
							}
						}
						if (m_pRaidBossSkillLabel != null) {
							m_pRaidBossSkillLabel.text = RaidBossSkillSkillData.pSkillName;
						}
						if (m_pRaidBossSkillProgress != null) {
							if (fPercent == 0f) {
								m_pRaidBossSkillProgress.gameObject.SetActive (false);
							} else {
								m_pRaidBossSkillProgress.gameObject.SetActive (true);
								m_pRaidBossSkillProgress.fillAmount = fPercent;
							}
						}
						// The full-charge glow is switched on when the ratio is exactly 1.
						if (m_pRaidBossSkillFull != null && fPercent == 1f) {
							m_pRaidBossSkillFull.gameObject.SetActive (true);
						}
					} else {
						if (m_pRaidBossSkillProgress != null) {
							m_pRaidBossSkillProgress.gameObject.SetActive (false);
							m_pRaidBossSkillFull.gameObject.SetActive (false);
						}
					}
				}
				return;
			}	
		}
		// The bone or unit position is projected through D2DPoint with the effect camera, 0.5
		// above the bone. Depths of 100 or less are pushed 1000 further before projecting.
		if (bone != null) {
			if (bone.position.z > 100f) {
				pos = D2DPoint (m_pEffectCamera, new Vector3 (bone.position.x, bone.position.y + 0.5f, bone.position.z));
			} else {
				pos = D2DPoint (m_pEffectCamera, new Vector3 (bone.position.x, bone.position.y + 0.5f, bone.position.z + 1000));
			}
		} else {
			if (pos.z > 100f) {
				pos = D2DPoint (m_pEffectCamera, pos);
			} else {
				pos = D2DPoint (m_pEffectCamera, new Vector3 (pos.x, pos.y, pos.z + 1000));
			}
		}
		// An empty bar is drawn through the same call with an extra false flag.
		if (dHPPer > 0d) {
			SetProgress (false, pView.pHPPercent, (float)dHPPer);
		} else {
			SetProgress (false, pView.pHPPercent, (float)dHPPer, false);
		}
		pView.pHPUI.transform.localPosition = pos;
		if (pView.pLevel != null) {
			pView.pLevel.text = pUnit.GetLV ().ToString ();
		}
		
		if (pView.pHP != null) {
			pView.pHP.text = llHP + "/" + llMaxHP;
		}
	}

	/// <summary>
	/// Shows or hides the auto-skill, 2X, close and chat buttons found under the parent, together
	/// with the auto-skill and 2X markers. When showing, SetAutoSkillEffect and Set2XEffect run
	/// again so the markers match the current state.
	/// </summary>
	public void SetOptoinButtonsActive (bool bActive)
	{
		
		UIButton pBtn = null;
		Transform[] pTms = m_pParent.GetComponentsInChildren<Transform> (true);
		for (int _ = 0; _ < pTms.Length; _++) {
			if ((pBtn = pTms [_].GetComponent<UIButton> ()) != null) {
				switch (pBtn.name) {
				case "AutoSkill":
					if (m_pAutoSkillButton != null) {
						m_pAutoSkillButton.gameObject.SetActive (bActive);
					}
					if (m_pAutoSkillEffect != null && m_pAutoSkillEffect.m_pEffect != null) {
						m_pAutoSkillEffect.m_pEffect.gameObject.SetActive (bActive);
					}
					if (bActive) {
						SetAutoSkillEffect ();
					}
					break;

				case "2X":
					if (m_p2XButton != null) {
						m_p2XButton.gameObject.SetActive (bActive);
					}
					if (m_p2XGameSpeedEffect != null && m_p2XGameSpeedEffect.m_pEffect != null) {
						m_p2XGameSpeedEffect.m_pEffect.gameObject.SetActive (bActive);
					}
					if (bActive) {
						Set2XEffect ();
					}
					break;
				case "CloseButton":
					pBtn.gameObject.SetActive (bActive);
					break;
				case "ChatBtn":
					pBtn.gameObject.SetActive (bActive);
					break;
				}
			}
		}

	}
	
	/// <summary>
	/// Handles taps. AutoSkill and 2X toggle their scene setting when allowed and otherwise show
	/// the returned warning. The close button opens the quit popup, chat opens ChatUI, and the
	/// friend button spawns the friend unit or explains why not. Other taps outside arena modes are
	/// matched against the skill card buttons for tap-to-cast.
	/// </summary>
	public override void OnClick (GameObject gs)
	{
		if (gs == null) {
			return;
		}
		if (m_pGScene == null) {
			return;
		}

		if (gs.name == "AutoSkill") {
			
			EGAMEWARNINGMSG eMsg;
			eMsg = IsEnableAutoSkillPossible ();
			if (eMsg == EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE) {
				bool bAutoSkill = true;
				if (m_pGScene.GetAutoSkill ()) {
					bAutoSkill = false;
				}
				m_pGScene.SetAutoSkill (bAutoSkill);
				SetAutoSkillEffect ();
			} else {
				GameWarningMsg (eMsg);
			}
		}
		if (gs.name == "2X") {
			EGAMEWARNINGMSG eMsg = m_pGScene.IsActive2XGameSpeed ();
			if (eMsg == EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE) {
				bool popen = true;
				if (m_pGScene.Get2XGameSpeed ()) {
					popen = false;
				}
				m_pGScene.Set2XGameSpeed (popen);
				Set2XEffect ();
			} else {
				GameWarningMsg (eMsg);
			}
		}
		if (gs.name == "CloseButton") {
			RequstCloseGame ();
		} else if (gs.name == "ChatBtn") {
			UIManager.Instance ().AddUI ("ChatUI");
		} else if (gs == m_FriendButton.gameObject) {
			// The friend unit spawns only after the game has started and while no phase move or
			// phase skill is running. Otherwise the warning names the blocking reason, and Update
			// clears it after 0.8 s.
			if (!m_pBattleMgr.m_bNextPhaseUpdate && !m_pBattleMgr.m_bPhaseSkillUpdate && m_pBattleMgr.IsGameStart ()) {
				m_pGScene.SpawnFriendUnit ();
			} else {
				string strWarningMsg = null;
				if (m_pBattleMgr.m_bNextPhaseUpdate || !m_pBattleMgr.IsGameStart ()) {
					strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_phasemove");
					
				} else if (m_pBattleMgr.m_bPhaseSkillUpdate) {
					strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_phaseskill");
				}
				m_pShowSkillUseWarning.gameObject.SetActive (true);
				m_pUnusableSkillLabel.text = strWarningMsg;
				m_fShowSkillUseFailTime = Time.realtimeSinceStartup;
			}
			return;
		}
		if (m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena) {
			int _ = 0;
			int nres = 0;
			for (_ = 0; _ < m_iNowSlotCount; _++) {
				// Slots without a living unit, and the friend slot, are skipped. A matching slot
				// with no summoner skill, or a match during a phase change, ends the search.
				if (m_pSkillUIs [_].pCardUnit == null || m_pSkillUIs [_].pCardUnit.GetHP () <= 0) {
					continue;
				}
				if (gs != m_pSkillUIs [_].pSkillButton.gameObject) {
					continue;
				}
				if (_ == m_iFriendSlotIndex) {
					continue;
				}
				SkillData pSkill = m_pSkillUIs [_].pCardUnit.GetSummonerSkill ();
				if (pSkill == null) {
					break;
				}
				if (m_bNextPhase) {
					break;
				}
				
				// Skills that are not aimed anywhere-types are cast on tap, and so are aimed ones
				// when no drag happened; dragged anywhere-types are left to OnRelease. The
				// selection is cleared so UpdateSkillSlot stops drawing the aim preview.
				if (((pSkill.byUseType != (byte)SKILL_USE_TYPE.SKILL_USER_UTILITY1) &&
					(pSkill.byUseType != (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE) &&
					(pSkill.byUseType != (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING) &&
					(pSkill.byUseType != (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING_RECTANGLE)) ||
					!m_bSelCardRelease) {
					
					ESKILLUSEWARNING eUseSkill;
					m_iSelCard = -1;
					m_bSelCardRelease = false;
					eUseSkill = IsUseSkill (_, false);
					if (eUseSkill == ESKILLUSEWARNING.E_USE) {
						AddUseSkill (_, 0, 0, false);
						// Outside tutorial stages 0 to 2 the entry stays queued. If the current
						// summoner-skill user is friendly and the team reports other units with
						// reserved skills, the scene's reserve-skill speed is applied. In those
						// tutorial stages the queued entry is fired at once.
						if (!TutorialManager.IsTutorialStage012 ()) {
							if (m_pGScene != null &&
								m_pGScene.GetSummonerSkillUnit () != null &&
								m_pGScene.GetSummonerSkillUnit ().m_pTeam.IsFriend (1)) {
								nres = m_pSkillUIs [_].pCardUnit.m_pUnitInfo.m_pTeam.IsCheckReserveSummmonerSkillOtherUnit (m_pSkillUIs [_].pCardUnit.m_pUnitInfo.m_iUID);
								if (nres > 0) {
									m_pGScene.SetBattleReserveSkillSpeed ();
								}
							}
						} else {
							SettingReserveSummonSkill (_);
						}
					} else if (eUseSkill == ESKILLUSEWARNING.E_RESERVED) {
						// Tapping an already reserved slot cancels the reservation on the unit and
						// removes its "reserved" marker.
						m_pSkillUIs [_].pCardUnit.m_pUnitInfo.Cancle_SummonSkill ();
						if (m_pSkillUIs [_].pReservedSkillFont != null) {
							UIManager.Instance ().Destroy2DEffect (m_pSkillUIs [_].pReservedSkillFont);
						}
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Forwards to the scene; returns false when no scene is bound.
	/// </summary>
	public bool IsPauseGame ()
	{
		if (m_pGScene != null) {
			return m_pGScene.IsPauseGame ();
		}
		return false;
	}
	
	/// <summary>
	/// Opens the quit confirmation. It does nothing when no scene is bound, the game has ended, a
	/// ContinueUI or popup is open, or the close button is hidden. Otherwise it pauses the scene
	/// first, which is why EndGameFunc must unpause on cancel.
	/// </summary>
	public void RequstCloseGame ()
	{
		if (m_pGScene == null) {
			return;
		}
		if (m_pGScene.IsGameEnd ()) {
			return;
		}
		if (UIManager.Instance ().GetUI ("ContinueUI") as ContinueUI is ContinueUI) {
			return;
		}
		if (UIManager.Instance ().GetUI ("PopupUI") != null) {
			return;
		}
		if (!m_CloseButton.gameObject.activeSelf) {
			return;
		}
		m_pGScene.PauseGame ();
		
		UIManager.Instance ().OpenPopup (new PopupCallBack (EndGameFunc), 
				new UICallback (CallbackGameEndUI), 
				DataManager.Instance ().GetGameText ("ReqGameEnd"),
				ePopupType.ePopup_Basic,
				ePopupButtonType.eOKCancel);
	}
	
	/// <summary>
	/// Popup setup callback: shows the popup's TitleLabel and fills it with the localised pause
	/// text.
	/// </summary>
	public void CallbackGameEndUI (UIBase pUi, int nSel)
	{
		if (pUi == null) {
			return;
		}
		
		UILabel[] aLabels = pUi.GetParentUI ().GetComponentsInChildren<UILabel> (true);
		if (aLabels != null) {
			for (int i = 0; i < aLabels.Length; i++) {
				if (aLabels [i].name == "TitleLabel") {
					aLabels [i].gameObject.SetActive (true);
					aLabels [i].text = DataManager.Instance ().GetGameText ("Game_Pause");
				}
			}
		}
	}
	
	/// <summary>
	/// Handles the popup result. On OK it sends the end request matching the mode, with OnLeaveGame
	/// as the reply handler, while tutorial play goes straight to the lobby. On cancel the scene is
	/// unpaused. Nothing happens once the game has ended.
	/// </summary>
	public void EndGameFunc (bool bOK)
	{
		if (m_pGScene == null) {
			return;
		}
		if (m_pGScene.IsGameEnd ()) {
			return;
		}
		if (bOK) {
			// Stage play branches again on the play type: normal stages, mines and event dungeons
			// each have their own end request.
			if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage) {
				if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.NormalStage) {
					JCNetworkManager.Instance.SendStageEndReq (new JCCallbackFunc (OnLeaveGame));
				} else if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage) {
					JCNetworkManager.Instance.SendMineEndReq (new JCCallbackFunc (OnLeaveGame));
				} else if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.EventStage) {
					JCNetworkManager.Instance.SendEventDungeonEndReq (new JCCallbackFunc (OnLeaveGame));
				}
			} else if (DataManager.Instance ().IsRaidType (m_NowStageType)) {
				JCNetworkManager.Instance.SendRaidEndReq (new JCCallbackFunc (OnLeaveGame));
			} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena) {
				JCNetworkManager.Instance.SendArenaEndBattleReq (new JCCallbackFunc (OnLeaveGame));
			} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena) {
				JCNetworkManager.Instance.SendWorldArenaBattleEndReq (new JCCallbackFunc (OnLeaveGame));
			} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest) {
				JCNetworkManager.Instance.SendConquestEndReq (new JCCallbackFunc (OnLeaveGame));
			} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
				JCNetworkManager.Instance.SendConquestRaidEndReq (new JCCallbackFunc (OnLeaveGame));
			} else if (DataManager.Instance ().IsDungeonType (m_NowStageType)) {
				JCNetworkManager.Instance.SendDungeonEndReq (new JCCallbackFunc (OnLeaveGame));
			} else if (DataManager.Instance ().IsDailyDungeonType (m_NowStageType)) {
				JCNetworkManager.Instance.SendDailyDungeonEndReq (new JCCallbackFunc (OnLeaveGame));
			} else if (DataManager.Instance ().IsExploreType (m_NowStageType)) {
				JCNetworkManager.Instance.SendExploreRetireBattleReq (new JCCallbackFunc (OnLeaveGame));
			} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial) {
				SceneManager.Instance ().ChangeScene (SceneType.EScene_Lobby);
			} else if (DataManager.Instance ().IsGuildWarType (m_NowStageType)) {
				JCNetworkManager.Instance.SendSetGuildWarEndBattleReq (new JCCallbackFunc (OnLeaveGame));
			} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze) {
				JCNetworkManager.Instance.SendGuildMazeEndReq (new JCCallbackFunc (OnLeaveGame));
			}
		} else {
			m_pGScene.UnPauseGame ();
		}
	}
	
	/// <summary>
	/// Starts aiming. It clears any previous preview, then, for a living non-friend slot whose
	/// skill is usable or reserved, records the slot in m_iSelCard with the drag flag clear. This
	/// is skipped in arenas and while a summoner skill is being performed. The IsUseSkill call here
	/// shows its warning when the skill cannot be used.
	/// </summary>
	public override void OnPress (GameObject gs)
	{
		int _ = 0;
		
		if (m_pGScene == null) {
			return;
		}
		if (m_pGScene.m_pSummonerSkillUnit != null) {
			return;
		}
		if (m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena) {
			InitSkillAreaImagePostion();
			for (_ = 0; _ < m_iNowSlotCount; _++) {
				if (m_pSkillUIs [_].pCardUnit == null || m_pSkillUIs [_].pCardUnit.GetHP () <= 0) {
					continue;
				}
				if (gs != m_pSkillUIs [_].pSkillButton.gameObject) {
					continue;
				}
				if (_ == m_iFriendSlotIndex) {
					continue;
				}
				
				ESKILLUSEWARNING eWarnningMsg = IsUseSkill (_);
				if (eWarnningMsg != ESKILLUSEWARNING.E_USE && eWarnningMsg != ESKILLUSEWARNING.E_RESERVED) {
					break;
				}
				if (m_bNextPhase) {
					break;
				}
				SkillData pSkill = m_pSkillUIs [_].pCardUnit.GetSummonerSkill ();
				
				if (pSkill == null) {
					break;
				}
				m_iSelCard = _;
				m_bSelCardRelease = false;
			}
		}
	}
	
	/// <summary>
	/// Finishes a drag. It casts only when a card was selected, the pointer left that card during
	/// the press, and the release lands on no UI object. Raid-like modes cast without a target.
	/// Other modes project the pointer to the ground (z capped at 3, y set to 0), switch the
	/// preview effects back to normal speed and cast at that point. The preview is cleared
	/// afterwards in all cases.
	/// </summary>
	public override void OnRelease (GameObject gs)
	{
		if (m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena) {
			if (m_iSelCard >= 0 && m_bSelCardRelease && UICamera.hoveredObject == null) {
				if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
					AddUseSkill (m_iSelCard, 0, 0, false);
				} else {
					Vector2 pos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				
					GameScene gsScene = SceneManager.Instance ().GetScene (SceneType.EScene_Game) as GameScene;
					Vector3 vTargetPos = gsScene.ScreenToWorld (m_pMainCamera, pos, false);
					if (vTargetPos.z > 3f) {
						vTargetPos.z = 3f;
					}
					vTargetPos.y = 0;
					SetSkillAreaImagePostionDraw ();
					AddUseSkill (m_iSelCard, vTargetPos.x, vTargetPos.z, true);
					// In tutorial stages 0 to 2 the queued entry fires at once instead of waiting
					// in the queue.
					if (TutorialManager.IsTutorialStage012 ()) {
						SettingReserveSummonSkill (m_iSelCard);
					}
				}
			}
		}
		InitSkillAreaImagePostion();
	}

	/// <summary>
	/// Checks slot iCount. A slot with a queued entry reports E_RESERVED before anything else, even
	/// before the stage is ready. An unready stage gives E_NOTUSE; otherwise the scene decides from
	/// the unit's net ID. With bViewMessage_NotuseSkill set, blocking results are shown through
	/// SkillUseWarningMsg.
	/// </summary>
	public ESKILLUSEWARNING IsUseSkill (int iCount, bool bViewMessage_NotuseSkill = true)
	{
		ESKILLUSEWARNING eWarnningMsg = ESKILLUSEWARNING.E_USE;

		GameScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		if (pScene.m_bPlayStageReady == false) {
			eWarnningMsg = ESKILLUSEWARNING.E_NOTUSE;
		}

		for (int _ = 0; _ < m_lstReserveSkillData.Count; _++) {
			if (m_lstReserveSkillData [_].iCount == iCount) {
				return ESKILLUSEWARNING.E_RESERVED;
			}
		}
		if (eWarnningMsg == ESKILLUSEWARNING.E_USE || eWarnningMsg == ESKILLUSEWARNING.E_RESERVED) {
			eWarnningMsg = pScene.IsUseSkill (m_pSkillUIs [iCount].pCardUnit.GetUnitNetID ());
		}
		if (eWarnningMsg != ESKILLUSEWARNING.E_USE &&
			eWarnningMsg != ESKILLUSEWARNING.E_RESERVED && bViewMessage_NotuseSkill) {
			SkillUseWarningMsg (eWarnningMsg);
		}
		return eWarnningMsg;
	}
	
	/// <summary>
	/// True when the stage is ready, the slot's skill is usable or reserved, the ready marker
	/// exists, no summoner skill is being performed, and the slot's active effect is absent or has
	/// no effect object.
	/// </summary>
	public bool IsTutorialUseSkill (int iCount)
	{
		bool bUseSkill = false;
		if (m_pGScene == null) {
			return false;
		}
		if (m_pGScene.m_bPlayStageReady) {
			ESKILLUSEWARNING eWarnningMsg = m_pGScene.IsUseSkill (m_pSkillUIs [iCount].pCardUnit.GetUnitNetID ());
			if (eWarnningMsg == ESKILLUSEWARNING.E_USE || eWarnningMsg == ESKILLUSEWARNING.E_RESERVED) {
				if (m_pSkillUIs [iCount].pReadySkill != null &&
					m_pGScene.m_bIsSummonerSkillUse == false) {
					if (m_pSkillUIs[iCount].pActiveSkill == null ||
						m_pSkillUIs [iCount].pActiveSkill.m_pEffect == null) {
						bUseSkill = true;
					}
				}
			}
		}
		return bUseSkill;
	}
	
	/// <summary>
	/// Casts slot iSlot without a target, clearing any aim selection first.
	/// </summary>
	public void TutorialUseSkill (int iSlot)
	{
		m_iSelCard = -1;
		m_bSelCardRelease = false;
		AddUseSkill (iSlot, 0f, 0f, false);
	}
	
	public void SetTutorialCharCard (int iSelCard)
	{
		m_iSelCard = iSelCard;
	}
	
	/// <summary>
	/// Projects a point 0.5 above the unit through the main camera and accepts (fX, fY) when it is
	/// within 70 pixels on both axes. A unit at screen (400, 300) accepts (460, 250) but not (480,
	/// 300).
	/// </summary>
	public bool IsTutorialTarget (GameUnit pUnit, float fX, float fY)
	{
		Vector3 pos = m_pMainCamera.WorldToScreenPoint (
						new Vector3 (pUnit.GetPosition ().x , pUnit.GetPosition ().y + 0.5f, pUnit.GetPosition ().z));
		if ((Math.Abs (fX - pos.x) < 70) &&
				(Math.Abs (fY - pos.y) < 70)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Validates the slot, removes its existing queued entry and marker, and asks the scene for
	/// reserve data, aimed at (fTargetX, fTargetZ) when bPosition is set. When the scene returns
	/// data, it is queued for UpdateSkillSlot or SettingReserveSummonSkill to dispatch; otherwise a
	/// blocking result is shown as a warning.
	/// </summary>
	public ESKILLUSEWARNING AddUseSkill (int iCount, float fTargetX, float fTargetZ, bool bPosition)
	{
		ESKILLUSEWARNING eWarnningMsg = IsUseSkill (iCount);
		if (eWarnningMsg != ESKILLUSEWARNING.E_USE && eWarnningMsg != ESKILLUSEWARNING.E_RESERVED) {
			return eWarnningMsg;
		}
		
		ClearReserveSkillEffect( m_pSkillUIs[iCount].pCardUnit);
		ReserveInfo pInfo = null;

		if (m_pGScene != null) {
			eWarnningMsg = m_pGScene.GetReserveSkill (
					m_pSkillUIs [iCount].pCardUnit.GetUnitNetID (), 
					fTargetX, 
					fTargetZ, 
					bPosition, 
					out pInfo);
		}
		if (pInfo != null) {
			ReserveSkillInfo pReserveinfo = new ReserveSkillInfo ();
			pReserveinfo.iCount = iCount;
			pReserveinfo.pInfo = pInfo;
			m_lstReserveSkillData.Add (pReserveinfo);
		} else if (eWarnningMsg != ESKILLUSEWARNING.E_USE && eWarnningMsg != ESKILLUSEWARNING.E_RESERVED) {
			SkillUseWarningMsg (eWarnningMsg);
		}
		return eWarnningMsg;
	}
	
	/// <summary>
	/// Shows a game warning, using the enum name as the text key, e.g.
	/// "EGAMEWARNINGMSG_STAGE_NONEUSEAUTOSKILL". A missing translation shows the enum name itself.
	/// Update hides the warning 1.5 s later.
	/// </summary>
	public void GameWarningMsg (EGAMEWARNINGMSG eMsg)
	{
		if (eMsg == EGAMEWARNINGMSG.EGAMEWARNINGMSG_NONE) {
			return;
		}
		string strWarningMsg = null;
		strWarningMsg = DataManager.Instance ().GetGameText (eMsg.ToString ());
		
		if (string.IsNullOrEmpty (strWarningMsg)) {
			strWarningMsg = eMsg.ToString ();
		}
		
		SetActive (m_pUnusableSpeed, true);
		if (m_pUnusableSpeedLabel != null) {
			m_pUnusableSpeedLabel.text = strWarningMsg;
		}
		m_fShowGameWarningMsgTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Maps each blocking skill result to its localised text. Values with no case here get the
	/// generic "Skills_not_available" text followed by the enum name. Update hides the warning 0.8
	/// s later.
	/// </summary>
	public void SkillUseWarningMsg (ESKILLUSEWARNING eMsg)
	{
		if (eMsg == ESKILLUSEWARNING.E_USE || eMsg == ESKILLUSEWARNING.E_RESERVED) {
			return;
		}
		string strWarningMsg = null;
		switch (eMsg) {
		case ESKILLUSEWARNING.E_GLOBAL:
			strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_Globaltime");
			break;
		case ESKILLUSEWARNING.E_MES:
			strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_mes");
			break;
		case ESKILLUSEWARNING.E_NOTUSE:
			strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available");
			break;
		case ESKILLUSEWARNING.E_PHASEMOVE:
			strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_phasemove");
			break;
		case ESKILLUSEWARNING.E_PHASESKILL:
			strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_phaseskill");
			break;
		case ESKILLUSEWARNING.E_RESOURCE:
			strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_Resource");
			break;
		case ESKILLUSEWARNING.E_STARTSKILL:
			strWarningMsg = DataManager.Instance ().GetGameText ("Skills_not_available_Startskill");
			break;
		}
		if (strWarningMsg == null) {
			string strAlertPerson = DataManager.Instance ().GetGameText ("Skills_not_available");
			if (strAlertPerson != null) {
				strWarningMsg = string.Format (strAlertPerson + "{0}", eMsg.ToString ());
			}
		}
		
		SetActive (m_pShowSkillUseWarning, true);
		if (m_pUnusableSkillLabel != null) {
			m_pUnusableSkillLabel.text = strWarningMsg;
		}
		m_fShowSkillUseFailTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Destroys the four aim preview effects and the ten target arrows, clears the card selection,
	/// and records bTutorialStop, which keeps UpdateSkillSlot from restoring speed while it is
	/// true. InitSkillAreaImagePostion calls it, so presses, releases and phase changes pass
	/// through here.
	/// </summary>
	public void ReleaseDragEffect (bool bTutorialStop = false)
	{
		if (m_pDragEffect_Order != null) {
			EffectManager.Instance ().DestroyEffect (m_pDragEffect_Order);
			m_pDragEffect_Order = null;
		}
		if (m_pDragEffect_Line != null) {
			EffectManager.Instance ().DestroyEffect (m_pDragEffect_Line);
			m_pDragEffect_Line = null;
		}
		if (m_pDragEffect_Default != null) {
			EffectManager.Instance ().DestroyEffect (m_pDragEffect_Default);
			m_pDragEffect_Default = null;
		}
		
		if (m_pDragEffect_Plane != null) {
			EffectManager.Instance ().DestroyEffect (m_pDragEffect_Plane);
			m_pDragEffect_Plane = null;
		}
		if (m_pTagetEffect [0] != null) {
			for (int _ = 0; _ < 10; _++) {
				EffectManager.Instance ().DestroyEffect (m_pTagetEffect [_]);
				m_pTagetEffect [_] = null;
			}
		}
		m_iSelCard = -1;
		m_bSelCardRelease = false;
		m_bTutorialStop = bTutorialStop;
	}
	
	/// <summary>
	/// True while the default preview effect exists and still has link data.
	/// </summary>
	public bool IsDragEffect ()
	{
		if (m_pDragEffect_Default != null && m_pDragEffect_Default.m_pLinkData != null) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Reply handler for the end requests: tells the lobby which menu to reopen and changes to the
	/// lobby scene. Conquest raid reopens conquest with the raid replay flag set. Guild war reopens
	/// Stage with the exit flag set and the selected stage cleared to −1. Dungeons, daily dungeons,
	/// raids and explore map to the first entry of their family.
	/// </summary>
	public void OnLeaveGame (Int16 sError)
	{
		SceneManager pScnMgr = SceneManager.Instance ();
		if (pScnMgr != null) {
			LobbyScene pLbScene = pScnMgr.GetScene (SceneType.EScene_Lobby) as LobbyScene;
			if (pLbScene != null) {
				if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Arena;
				} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_WorldArena;
				} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Conquest;
				} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Conquest;
					JCNetworkManager.Instance.m_ConquestData.m_bReplayRaid = true;
				} else if (DataManager.Instance ().IsDungeonType (m_NowStageType)) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Dungeon1;
				} else if (DataManager.Instance ().IsDailyDungeonType (m_NowStageType)) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_DailyDungeon1;
				} else if (DataManager.Instance ().IsRaidType (m_NowStageType)) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Raid1;
				} else if (DataManager.Instance ().IsExploreType (m_NowStageType)) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Explore1;
				} else if (DataManager.Instance().IsGuildWarType(m_NowStageType)) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Stage;
					UIManager.Instance().m_pReplayInfo.bExitStage = true;
					JCNetworkManager.Instance.SetSelStage(-1);
				} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze) {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_GuildMaze;
				} else {
					pLbScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Stage;
				}
			}
			pScnMgr.ChangeScene (SceneType.EScene_Lobby);
		}
	}
	
	/// <summary>
	/// Queues a floating number for a hit on pUnit. Zero amounts are dropped unless the hit is a
	/// miss, and nothing is shown when damage fonts are off. The number starts 0.5 above the top
	/// bone (the middle bone for raid bosses), goes into the unit's group in LstHPDmgEffect, and
	/// gets its own copies of the template objects. Negative iDmg is damage and shows red, yellow
	/// or white; zero or positive values show green.
	/// </summary>
	public void AddDmgEffect (GameUnit pUnit, int iDmg, byte byDmgType)
	{
		if ((pUnit == null) || (pUnit.GetDraw () == null)) {
			return;
		}
		if (iDmg == 0 && byDmgType != (byte)DAMAGE_TYPE.DAMAGE_MISS) {
			return;
		}
		if (DataManager.Instance().m_bDamgeFontView == false) {
			return;
		}
		Transform bone = null;
		if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			if (pUnit.GetEnemy ()) {
				bone = pUnit.GetDraw ().FindAttachBone (BoneType.MiddleBone);
				
			} else {
				bone = pUnit.GetDraw ().FindAttachBone (BoneType.TopBone);
			}
		} else {
			bone = pUnit.GetDraw ().FindAttachBone (BoneType.TopBone);
		}
		
		Vector3 pos = pUnit.GetPosition ();
		
		float AddX = 0f;
		float AddY = 0f;
		
		if (bone != null) {
			pos = new Vector3 (bone.position.x + AddX, bone.position.y + 0.5f + AddY, bone.position.z);
		} else {
			pos = new Vector3 (pos.x + AddX, pos.y + AddY, pos.z);
		}
		
		// Start depths beyond 100 are pulled back by 1000 before the position is stored.
		if (pos.z > 100f) {
			pos = new Vector3 (pos.x, pos.y, pos.z - 1000);
		}
		
		bool bEnemy = pUnit.GetEnemy ();
		// Damage to a friendly unit also flashes its skill card through PlayUIDmg.
		if (!bEnemy) {
			if (iDmg < 0) {
				PlayUIDmg(pUnit);
			}
		}
		GameDmgEffectNode pDmgEffect = new GameDmgEffectNode ();
		GameDmgEffectLst pLst = null;
		
		// add Lst.
		for (int k = 0; k < LstHPDmgEffect.Count; k++) {
			if (LstHPDmgEffect [k].nID == pUnit.m_pUnitInfo.m_iUID) {
				pLst = LstHPDmgEffect [k];
				break;
			}
		}
		if (pLst != null) {
			pLst.lst.Add (pDmgEffect);
		} else {
			pLst = new GameDmgEffectLst ();
			pLst.nID = pUnit.m_pUnitInfo.m_iUID;
			LstHPDmgEffect.Add (pLst);
			// add Lst.
			pLst.lst.Add (pDmgEffect);
		}
		
		pDmgEffect.bEnemy = bEnemy;
		
		// set new Effect Node.
		pDmgEffect.pDmgObj_Num = UnityEngine.Object.Instantiate (HPDmgEffect.pDmgObj_Num) as GameObject;
		pDmgEffect.pDmgObj_Fx = UnityEngine.Object.Instantiate (HPDmgEffect.pDmgObj_Fx) as GameObject;
		// Names are derived from the UID and the group size after adding: UID 7 with this as the
		// group's first entry gives "DMGEFFECT_802".
		pDmgEffect.pDmgObj_Num.transform.name = "DMGEFFECT_" + (pUnit.m_pUnitInfo.m_iUID * 100 + 100 + (pLst.lst.Count + 1));
		pDmgEffect.pDmgObj_Fx.transform.name = "DMGEFFECT_FX_" + (pUnit.m_pUnitInfo.m_iUID * 100 + 100 + (pLst.lst.Count + 1));
		pDmgEffect.pDmgObj_Num.transform.parent = HPDmgEffect.pDmgObj_Num.transform.parent;
		pDmgEffect.pDmgObj_Fx.transform.parent = HPDmgEffect.pDmgObj_Fx.transform.parent;
		pDmgEffect.bUse = false;
		pDmgEffect.nState = 0;
		// find Number Sprite.
		int j = 0;
		int i = 0;
		UISprite[] pSprites = pDmgEffect.pDmgObj_Num.GetComponentsInChildren<UISprite> (true);
		for (i = 0; i < pSprites.Length; i++) {
			for (j = 0; j < 10; j++) {
				if (pSprites [i].name == "Number" + (j + 1)) {
					pDmgEffect.pDmgSprites [j] = pSprites [i];
					break;
				}
			}
		} // find Number Sprite. end
		
		// find Fx Sprite.
		UISprite[] pFxs = pDmgEffect.pDmgObj_Fx.GetComponentsInChildren<UISprite> (true);
		for (i = 0; i < pFxs.Length; i++) {
			if (pFxs [i].name == "miss_fx") {
				pDmgEffect.pMissSprite = pFxs [i];
			} else if (pFxs [i].name == "critical_fx") {
				pDmgEffect.pCriticalSprite = pFxs [i];
			}
		} // find Fx Sprite. end
		
		// The digits and the miss and critical sprites start opaque; CalcDmgPos then overrides
		// their alpha each frame from its table.
		for (j = 0; j < 10; j++) {
			if (pDmgEffect.pDmgSprites [j] == null) {
				continue;
			}
			pDmgEffect.pDmgSprites [j].color = new Color (1f, 1f, 1f, 1f);
		}
		pDmgEffect.pMissSprite.color = new Color (1f, 1f, 1f, 1f);
		pDmgEffect.pCriticalSprite.color = new Color (1f, 1f, 1f, 1f);
		pDmgEffect.vStartPos = pos;
		pDmgEffect.fTime = 0f;
		pDmgEffect.nDmg = iDmg;
		pDmgEffect.fRemainTime = 0f;
		pDmgEffect.bUse = true;
		pDmgEffect.nDmgType = byDmgType;
		pDmgEffect.nState = 0;
	}
	
	/// <summary>
	/// Destroys a slot's ready and reserved markers and clears both references.
	/// </summary>
	private void ReleaseSkilSlotOnEff (int nIdx)
	{
		if (m_pSkillUIs [nIdx].pReadySkill != null) {
			UIManager.Instance ().Destroy2DEffect (m_pSkillUIs [nIdx].pReadySkill);
		}
		if (m_pSkillUIs [nIdx].pReservedSkillFont != null) {
			UIManager.Instance ().Destroy2DEffect (m_pSkillUIs [nIdx].pReservedSkillFont);
		}
		m_pSkillUIs [nIdx].pReservedSkillFont = null;
		m_pSkillUIs [nIdx].pReadySkill = null;
	}
	
	/// <summary>
	/// Lays out the digits of iDmg (0 or more) on the node's digit sprites, with the most
	/// significant digit in slot 0, centred around the origin, and hides the unused slots. Zero
	/// hides all ten digits, which is what a miss shows. bRed picks damage colours (yellow for
	/// criticals, white on enemies, red on allies); otherwise the digits are green.
	/// </summary>
	public void SetDmgNumber (GameDmgEffectNode pDmgEffect, bool bRed, int iDmg, bool bEnemy)
	{
		if (pDmgEffect == null) {
			return;
		}
		int i = 0;
		if (iDmg == 0) {
			for (i = 0; i < 10; i++) {
				if (pDmgEffect.pDmgSprites [i] == null) {
					continue;
				}
				pDmgEffect.pDmgSprites [i].gameObject.SetActive (false);
			}
			return;
		}
		int Num = 1;
		int fnNum = 1;
		// Counts the digits: for 345, Num passes 1, 10 and 100, fnNum ends at 3, and the loop
		// stops at 1000. At most ten digits are counted.
		for (i = 1; i <= 10; i++) {
			if (iDmg >= Num) {
				fnNum = i;
				Num *= 10;
			} else {
				break;
			}
		}
		Num = 10;
		
		// Digits are written from the last slot backwards while dividing by 10, so 345 puts 5 in
		// slot 2, 4 in slot 1 and 3 in slot 0.
		for (i = fnNum - 1; i >= 0; i--) {
			if (pDmgEffect.pDmgSprites [i] == null) {
				continue;
			}
			pDmgEffect.pDmgSprites [i].gameObject.SetActive (true);
			pDmgEffect.pDmgSprites [i].bMakePixelPerfect = true;
			if (bRed) {
				if (pDmgEffect.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_CRITICAL) {
					pDmgEffect.pDmgSprites [i].spriteName = "yellow_" + iDmg % 10;
				} else {
					if (bEnemy) {
						pDmgEffect.pDmgSprites [i].spriteName = "white_" + iDmg % 10;
					} else {
						pDmgEffect.pDmgSprites [i].spriteName = "red_" + iDmg % 10;
					}
				}
			} else {
				pDmgEffect.pDmgSprites [i].spriteName = "green_" + iDmg % 10;
			}
			pDmgEffect.pDmgSprites [i].transform.localPosition = new Vector3 (0f, 0f, 0f);
			pDmgEffect.pDmgSprites [i].MakePixelPerfect ();
			iDmg = iDmg / 10;
		}
		int add0 = 0;
		int addpos = 0;
		float fStartPos = 0f;
		// Centring uses width w (18, or 27 for criticals). An odd count like 3 puts slot 0 at −w
		// and the rest at 0 and w, giving −18, 0, 18. An even count like 4 puts slot 1 at −w/2,
		// slot 0 at −27, and slots 2 and 3 at 9 and 27. A single digit stays at 0.
		if (fnNum > 1) {
			addpos = fnNum / 2 - 1;
			float fFontWidth = 18f;
			if (pDmgEffect.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_CRITICAL) {
				fFontWidth = 27f;
			}
			if (pDmgEffect.pDmgSprites [addpos] != null) {
				if (fnNum % 2 != 0) { // 홀수.
					pDmgEffect.pDmgSprites [addpos].transform.localPosition = new Vector3 (-fFontWidth, 0, 0);
					fStartPos = 0;
				} else { // 짝수.
					pDmgEffect.pDmgSprites [addpos].transform.localPosition = new Vector3 (-fFontWidth / 2, 0, 0);
					fStartPos = fFontWidth / 2;
				}
				add0 = 0; // 왼쪽 숫자들.
				for (i = addpos - 1; i >= 0; i--) {
					add0 += (int)fFontWidth;
					pDmgEffect.pDmgSprites [i].transform.localPosition = 
						new Vector3 (pDmgEffect.pDmgSprites [addpos].transform.localPosition.x - add0, 0, 0);
				}
				add0 = 0; // 오른쪽 숫자들.
				for (i = addpos + 1; i < fnNum; i++) {
					pDmgEffect.pDmgSprites [i].transform.localPosition = new Vector3 (fStartPos + add0, 0, 0);
					add0 += (int)fFontWidth;
				}
			}
			
		}
		for (i = fnNum; i < 10; i++) {
			if (pDmgEffect.pDmgSprites [i] == null) {
				continue;
			}
			pDmgEffect.pDmgSprites [i].gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// True when any living slot unit has its summoner-skill reserve flag active, or when queued
	/// entries remain after dropping those whose slot index is out of range or whose unit is gone
	/// or dead.
	/// </summary>
	public bool IsReserveSkill ()
	{
		bool bIs = false;
		for (int _ = 0; _ < m_iNowSlotCount; _++) {
			if (m_pSkillUIs [_].pCardUnit == null ||
					m_pSkillUIs [_].pCardUnit.m_pUnitInfo == null ||
					m_pSkillUIs [_].pCardUnit.m_pUnitInfo.m_iUnitState == (int)UNITSTATE.UNITSTATE_DEAD) {
				continue;
			}
			if (m_pSkillUIs [_].pCardUnit.m_pUnitInfo.m_ReserveInfos [ReserveInfo.RESERVESUMMONSKILL].bActive) {
				bIs = true;
			}
		}
		if (bIs) {
			return true;
		}
		if (m_lstReserveSkillData != null && m_lstReserveSkillData.Count > 0) {
			int _ = 0;
			for (_ = 0; _ < m_lstReserveSkillData.Count; _++) {
				int key = m_lstReserveSkillData [_].iCount;
				if (key >= m_pSkillUIs.Length || key < 0) {
					continue;
				}
				if (m_pSkillUIs [key] == null ||
					m_pSkillUIs [key].pCardUnit == null ||
					m_pSkillUIs [key].pCardUnit.m_pUnitInfo == null ||
					m_pSkillUIs [key].pCardUnit.m_pUnitInfo.m_iUnitState == (int)UNITSTATE.UNITSTATE_DEAD) {
					m_lstReserveSkillData.RemoveAt (_);
					_ = 0;
				}
			}
			if (m_lstReserveSkillData.Count > 0) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Removes the first queued entry belonging to pUnitInfo and clears its reserve flag. If that
	/// leaves no summoner-skill user, no queued entries and no other reserving unit on the team,
	/// the scene's game speed is reset through InitXGameSpeed.
	/// </summary>
	public void ReserveSkillRemove (GameUnitInfo pUnitInfo)
	{
		if (m_lstReserveSkillData != null && m_lstReserveSkillData.Count > 0) {
			int _ = 0;
			int nRemoveCount = -1;
			int nRemoveSlot = -1;
			for (_ = 0; _ < m_lstReserveSkillData.Count; _++) {
				int key = m_lstReserveSkillData [_].iCount;
				if (m_pSkillUIs [key].pCardUnit.m_pUnitInfo == pUnitInfo) {
					nRemoveCount = _;
					nRemoveSlot = key;
					break;
				}
			}
			if (nRemoveCount >= 0) {
				m_pSkillUIs [nRemoveSlot].pCardUnit.m_pUnitInfo.m_ReserveInfos [ReserveInfo.RESERVESUMMONSKILL].bActive = false;
				// 남는 시법 지우기.
				m_lstReserveSkillData.RemoveAt (nRemoveCount);
				if (m_pGScene.GetSummonerSkillUnit () == null &&
					m_lstReserveSkillData.Count <= 0 &&
					m_pSkillUIs [nRemoveSlot].pCardUnit.m_pUnitInfo.m_pTeam.IsCheckReserveSummmonerSkillOtherUnit(
																m_pSkillUIs[nRemoveSlot].pCardUnit.m_pUnitInfo.m_iUID) <= 0) {
					m_pGScene.InitXGameSpeed ();
				}
			}
		}
	}
	
	/// <summary>
	/// Fires the queued entry for one slot straight away through the battle manager and removes it;
	/// nothing happens when the slot has no entry.
	/// </summary>
	public void SettingReserveSummonSkill (int nSkillSlotIdx) {
		int nRemove = -1;
		for (int _ = 0; _ < m_lstReserveSkillData.Count; _++) {
			if (m_lstReserveSkillData [_].iCount == nSkillSlotIdx && m_pBattleMgr != null && m_pSkillUIs [nSkillSlotIdx].pCardUnit != null && m_pSkillUIs [nSkillSlotIdx].pCardUnit.m_pUnitInfo != null) {
				m_pBattleMgr.UseSummonerSkill (m_pSkillUIs [nSkillSlotIdx].pCardUnit.m_pUnitInfo.m_iUID, m_lstReserveSkillData [_].pInfo);
				nRemove = _;
				break;
			}
		}
		if (nRemove >= 0) {
			m_lstReserveSkillData.RemoveAt (nRemove);
		}
	}
	
	/// <summary>
	/// Stores the new target list for the next call and reports whether it is non-empty and differs
	/// from the previous one, ignoring order and comparing by reference. [A, B] after [B, A] gives
	/// false, [A, C] after [A, B] gives true, and an empty list gives false.
	/// </summary>
	private bool IsSummonerSkillTagetSoundCheck (List<GameUnitInfo> plstUnitInfo)
	{
		List<GameUnitInfo> plstPrvSummonerSkillTagetUnitInfos = m_plstPrvSummonerSkillTagetUnitInfos;
		m_plstPrvSummonerSkillTagetUnitInfos = plstUnitInfo;
		if (plstUnitInfo == null || plstUnitInfo.Count <= 0) {
			return false;
		}
		if (plstPrvSummonerSkillTagetUnitInfos == null) {
			return true;
		}
		if (plstPrvSummonerSkillTagetUnitInfos.Count != plstUnitInfo.Count) {
			return true;
		}
		int i = 0;
		int j = 0;
		bool bIsSame = false;
		for (i = 0; i < plstUnitInfo.Count; i++) {
			bIsSame = false;
			for (j = 0; j < plstPrvSummonerSkillTagetUnitInfos.Count; j++) {
				if (plstUnitInfo [i] == plstPrvSummonerSkillTagetUnitInfos [j]) {
					bIsSame = true;
				}
			}
			if (bIsSame == false) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Per-frame work on the skill cards. It dispatches one queued skill when no unit is reserving,
	/// fades hit flashes, marks dead cards, and updates the cooldown, HP and ready markers. While a
	/// card is being dragged, it draws the aim preview and ramps Time.timeScale toward the
	/// configured drag rate, then ramps it back afterwards.
	/// </summary>
	public void UpdateSkillSlot ()
	{
		float fViewCoolTime = 0f;
		float fFillAmount = 0f;
		float fGlobalCoolTime = 0f;
		ESKILLUSEWARNING eWarnningMsg;
		// With a global cooldown g, the icon fill becomes 1 − (1 − g) = g, so a cooldown of 0.3
		// fills 30% of each non-friend icon. With no global cooldown the fill is 0.
		fGlobalCoolTime = m_pGScene.GetGlobalCoolTime ();
		if (fGlobalCoolTime > 0) {
			fFillAmount = (1f - fGlobalCoolTime) / 1f;
		}
		
		//skill create
		bool bSummonerActive = false;
		int nRemove = -1;
		// Queued skills wait while any living slot unit still has an active reserve flag.
		// Otherwise the first entry with a valid unit is sent to the battle manager and removed,
		// one per frame.
		for (int _ = 0; _ < m_iNowSlotCount; _++) {
			if (m_pSkillUIs [_].pCardUnit == null ||
					m_pSkillUIs [_].pCardUnit.m_pUnitInfo == null ||
					m_pSkillUIs [_].pCardUnit.m_pUnitInfo.m_iUnitState == (int)UNITSTATE.UNITSTATE_DEAD) {
				continue;
			}
			if (m_pSkillUIs [_].pCardUnit.m_pUnitInfo.m_ReserveInfos [ReserveInfo.RESERVESUMMONSKILL].bActive) {
				bSummonerActive = true;
			}
		}
		if (bSummonerActive == false) {
			int key = 0;
			for (int _ = 0; _ < m_lstReserveSkillData.Count; _++) {
				key = m_lstReserveSkillData [_].iCount;
				if (m_pBattleMgr != null && m_pSkillUIs [key].pCardUnit != null && m_pSkillUIs [key].pCardUnit.m_pUnitInfo != null) {
					m_pBattleMgr.UseSummonerSkill (m_pSkillUIs [key].pCardUnit.m_pUnitInfo.m_iUID, m_lstReserveSkillData [_].pInfo);
					nRemove = _;
					break;
				}
			}
		}
		if (nRemove >= 0) {
			m_lstReserveSkillData.RemoveAt (nRemove);
		}
		for (int _ = 0; _ < m_iNowSlotCount; _++) {
			if (m_pSkillUIs [_].pCard == null) {
				continue;
			}
			
			// A hit flash stays white for fHITTIME seconds, then fades over fHITFADETIME and
			// hides. fHitBeginTime returns to 0 so PlayUIDmg can start the next flash.
			if (m_pSkillUIs [_].fHitBeginTime > 0f && m_pSkillUIs [_].pHitSprite != null) {
				if (Time.realtimeSinceStartup - m_pSkillUIs [_].fHitBeginTime < GameSkillUI.fHITTIME) {
					m_pSkillUIs [_].pHitSprite.color = Color.white;
				} else {
					float fRemainTime = Time.realtimeSinceStartup - m_pSkillUIs [_].fHitBeginTime - GameSkillUI.fHITTIME;
					if (fRemainTime > GameSkillUI.fHITFADETIME) {
						m_pSkillUIs [_].pHitSprite.gameObject.SetActive (false);
						m_pSkillUIs [_].fHitBeginTime = 0f;
					} else {
						m_pSkillUIs [_].pHitSprite.color = new Color (1f, 1f, 1f, 1f - (fRemainTime / GameSkillUI.fHITFADETIME));
					}
				}
			}
			if (m_pSkillUIs [_].pCardUnit != null) {
				// fHPPercent above 0 marks a card not yet shown as dead, so the death icon and
				// marker cleanup run once. The friend slot gets no death icon.
				if (m_pSkillUIs [_].pCardUnit.IsDead ()) {
					if (m_pSkillUIs [_].fHPPercent > 0f) {
						// set deathIcon.
						if (_ != m_iFriendSlotIndex) {
							SetDeathImgEnable (m_pSkillUIs [_], true);
							m_pSkillUIs [_].pCoolTimeIcon.fillAmount = 0f;
						}
						m_pSkillUIs [_].fHPPercent = 0f;
						m_pSkillUIs [_].pHPSprite.gameObject.SetActive (false);
						m_pSkillUIs [_].pSkillCoolTimeSprtie.gameObject.SetActive (false);
						ReleaseSkilSlotOnEff (_);
					}
				} else {
					//+.Set CoolTime
					float fSummonerSkillCoolTimePercent = m_pSkillUIs [_].pCardUnit.GetSummonerSkillCoolTimePercent ();
					if (m_pSkillUIs [_].pCoolTimeIcon != null) {
						if (_ != m_iFriendSlotIndex) {
							if (fFillAmount > 0) {
								fViewCoolTime = 1f - fFillAmount;
								m_pSkillUIs [_].pCoolTimeIcon.fillAmount = fViewCoolTime;
							} else {
								m_pSkillUIs [_].pCoolTimeIcon.fillAmount = 0f;
							}
						} else {
							// The friend slot's icon fills as its play time runs out: 20 s left of
							// 60 s gives 1 − 20/60 ≈ 0.67.
							fViewCoolTime = 1f - m_pSkillUIs [_].pCardUnit.m_pUnitInfo.m_fFriendPlayRemainTime / 
										DataManager.Instance ().m_pClientCofing.m_fFriendUnitRemainTime;
							m_pSkillUIs [_].pCoolTimeIcon.fillAmount = fViewCoolTime;
						}
					}
					// The skill bar shows 1 minus the cooldown ratio, so 0.25 remaining draws 75%,
					// and a ratio of 0 draws the bar full.
					if (m_pSkillUIs [_].pSkillCoolTimeSprtie != null) {
						if (fSummonerSkillCoolTimePercent != 0f) {
							SetProgress (false, m_pSkillUIs [_].pSkillCoolTimeSprtie, 1f - fSummonerSkillCoolTimePercent);
						} else {
							SetProgress (false, m_pSkillUIs [_].pSkillCoolTimeSprtie, 1f);
						}
					}
					
					//+.Set Hp.
					if (m_pSkillUIs [_].pHPSprite != null) {
						// Same HP ratio as in SetHPViewUI, capped at 1, and 0 for a zero max. The
						// ratio is stored so death handling can tell the card was alive.
						long llHP = m_pSkillUIs [_].pCardUnit.GetHP ();
						long llMaxHP = m_pSkillUIs [_].pCardUnit.GetMaxHP ();
						
						double dHPPer;
						
						if (llMaxHP > 0) {
							dHPPer = (float)llHP / (float)llMaxHP;
						} else {
							dHPPer = 0;
						}
						if (dHPPer > 1) {
							dHPPer = 1;
						}
						if (dHPPer > 0) {
							SetProgress (false, m_pSkillUIs [_].pHPSprite, (float)dHPPer);
						} else {
							SetProgress (false, m_pSkillUIs [_].pHPSprite, (float)dHPPer, false);
						}
						m_pSkillUIs [_].fHPPercent = (float)dHPPer;
					}
					//+.Set ReadySkill
					eWarnningMsg = IsUseSkill (_, false);
					// Reserved slots get a "reserved" marker once, and blocked slots lose their
					// markers. Usable slots get the ready markers when the cooldown reaches 0;
					// when the cooldown starts again, they lose the ready marker and
					// FxSkillActive3 is created at the card.
					if (eWarnningMsg == ESKILLUSEWARNING.E_RESERVED) {
						if (m_pSkillUIs [_].pReservedSkillFont == null) {
							m_pSkillUIs [_].pReservedSkillFont = UIManager.Instance ().Create2DEffect ("FxSkillReserved", true);
							if (m_pSkillUIs [_].pReservedSkillFont != null) {
								// Markers sit over the card: a card at (581, −629) passes −59 and
								// 269 to the position helpers. Raid-like modes scale them by
								// 0.8245.
								UIManager.Instance ().SetUI2DEffectPos (m_pSkillUIs [_].pReservedSkillFont, new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_pSkillUIs [_].pCard.gameObject.transform.localPosition.x - 640),
																														m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_pSkillUIs [_].pCard.gameObject.transform.localPosition.y - 360), 1f));
								if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
									UIManager.Instance ().SetUI2DEffectScale (m_pSkillUIs [_].pReservedSkillFont, new Vector3 (0.8245f, 0.8245f, 0.8245f));
								}
							}
						}
					} else if (eWarnningMsg != ESKILLUSEWARNING.E_USE) {
						ReleaseSkilSlotOnEff (_);
					} else  {
						bool	blflag = false;
						blflag = DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid;
						// Reaching zero cooldown plays the "skillready" sound and creates both
						// ready markers. The ready marker's presence keeps this from repeating
						// each frame.
						if (fSummonerSkillCoolTimePercent == 0 && m_pSkillUIs [_].pReadySkill == null) {
							
							SoundManager.Instance().PlayEffect("skillready", false);
							m_pSkillUIs [_].pReadySkill = UIManager.Instance ().Create2DEffect ("FxSkillActive2", true);
							if (m_pSkillUIs [_].pReadySkill != null) {
								UIManager.Instance ().SetUI2DEffectPos (m_pSkillUIs [_].pReadySkill, 
																		new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_pSkillUIs [_].pCard.gameObject.transform.localPosition.x - 640), 
																						m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_pSkillUIs [_].pCard.gameObject.transform.localPosition.y - 360), 1f));
								if(blflag)
								{
									UIManager.Instance().SetUI2DEffectScale(m_pSkillUIs[_].pReadySkill, new Vector3(0.8245f, 0.8245f, 0.8245f));
								}
							}
							
							m_pSkillUIs [_].pActiveSkill = UIManager.Instance ().Create2DEffect ("FxSkillActive1", false);
							if (m_pSkillUIs [_].pActiveSkill != null) {
								UIManager.Instance().SetUI2DEffectPos(m_pSkillUIs[_].pActiveSkill, 
																		new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_pSkillUIs [_].pCard.gameObject.transform.localPosition.x - 640), 
																						m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_pSkillUIs [_].pCard.gameObject.transform.localPosition.y - 360), 1f));
								if(blflag)
								{
									UIManager.Instance().SetUI2DEffectScale(m_pSkillUIs[_].pActiveSkill, new Vector3(0.8245f, 0.8245f, 0.8245f));
								}
							}
						} else if (fSummonerSkillCoolTimePercent > 0 && m_pSkillUIs [_].pReadySkill != null) {
							UIManager.Instance ().Destroy2DEffect (m_pSkillUIs [_].pReadySkill);
							m_pSkillUIs [_].pReadySkill = null;
		
							UI2DEffect pActiveEffect = UIManager.Instance ().Create2DEffect ("FxSkillActive3", false);
							
							if (pActiveEffect != null) {
								UIManager.Instance ().SetUI2DEffectPos (pActiveEffect, new Vector3 (m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX ((int)m_pSkillUIs [_].pCard.gameObject.transform.localPosition.x - 640),
																									m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY ((int)-m_pSkillUIs [_].pCard.gameObject.transform.localPosition.y - 360), 1f));
								if(blflag)
								{
									UIManager.Instance().SetUI2DEffectScale(pActiveEffect, new Vector3(0.8245f, 0.8245f, 0.8245f));
								}
							}
						}
					}
				}
			}
		}
		
		// Draws the aim preview only outside raids, arenas and conquest raid, and only while a
		// card is selected. EFFECT_TIMERATE is the reciprocal of the configured drag rate (10 when
		// the rate is 0) and is handed to the preview effects' Eff_Timescheduler.
		if (m_iSelCard >= 0 && 
			!DataManager.Instance ().IsRaidType (m_NowStageType) && 
			m_NowStageType != EPlaySlotType.EPlaySlotType_Arena && 
			m_NowStageType != EPlaySlotType.EPlaySlotType_WorldArena && 
			m_NowStageType != EPlaySlotType.EPlaySlotType_ConquestRaid) {
			
			float EFFECT_TIMERATE_BASE = DataManager.Instance ().m_pClientCofing.m_fDragEff_TimeRate;
			float EFFECT_TIMERATE = 10f;
			if (EFFECT_TIMERATE_BASE != 0) {
				EFFECT_TIMERATE = 1 / EFFECT_TIMERATE_BASE;
			}
			// Leaving the card once is enough: m_bSelCardRelease stays set for the rest of the
			// press.
			if (m_bSelCardRelease || (!m_bSelCardRelease && UICamera.hoveredObject != m_pSkillUIs [m_iSelCard].pCard)) {
				m_bSelCardRelease = true;
				
				//+.Get Mouse Position.
				Vector2 pos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				
				// The pointer is projected to the ground with z capped at 3 and y set to 0. A
				// stored skill area position replaces it and switches speed handling to ramping
				// back up.
				Vector3 vTargetPos = m_pGScene.ScreenToWorld (m_pMainCamera, pos, false);
				if (vTargetPos.z > 3f) {
					vTargetPos.z = 3f;
				}
				vTargetPos.y = 0;
				
				bool bFindTargetEnable = true;
				Vector3 pPostion = new Vector3();
				if (GetSkillAreaImagePostion (out pPostion) == true) {
					vTargetPos = pPostion;
					bFindTargetEnable = false;
				};
				SkillData pSkill = m_pSkillUIs[m_iSelCard].pCardUnit.GetSummonerSkill();
				if (pSkill == null) {
					
					ReleaseSkilSlotOnEff (m_iSelCard);
					InitSkillAreaImagePostion();
					m_iSelCard = -1;
					m_bSelCardRelease = false;
				} else {
					
					// Units the skill would hit around the aim point are collected into pVector;
					// single-target skills snap the aim to the first unit found.
					List<GameUnitInfo> pVector = new List<GameUnitInfo>();
					if (m_pBattleMgr != null) {
						m_pBattleMgr.FindSkillInUnit(
													m_pSkillUIs[m_iSelCard].pCardUnit.m_pUnitInfo, 
													null, 
													vTargetPos.x, vTargetPos.z, 20, pSkill, 1, pVector);
					}
					if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_TARGET) {
						if (pVector.Count > 0) {
							if (pVector[0].m_pControlGameUnit != null) {
								vTargetPos = pVector[0].m_pControlGameUnit.GetDraw().GetPosition();
								vTargetPos.y = 0;
							}
						}
					}
					// If the card's unit is gone or dead, the preview is cleared and the method
					// returns before the speed ramp.
					if (m_pSkillUIs [m_iSelCard].pCard == null ||
							m_pSkillUIs [m_iSelCard].pCardUnit == null ||
							m_pSkillUIs [m_iSelCard].pCardUnit.GetHP () <= 0) {
						InitSkillAreaImagePostion();
						return;
					} else {
						// Preview effects are created once per aim and then moved each frame.
						// Anywhere-types get a ring and a ground plane, whole-field skills get a
						// full-range marker and a ring, and other skills get a range marker sized
						// to the skill's use range, plus an arrow and a ring.
						if (m_pDragEffect_Default == null) {
							
							if (pSkill == null) {
								return;
							}
							if ((pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE)	||
									(pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING) ||
									(pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING_RECTANGLE)) {
								m_pDragEffect_Default = EffectManager.Instance ().PlayEffect ("SKILL_DIRECTION_RING", vTargetPos, 0.0f, 1f);
								m_pDragEffect_Plane = EffectManager.Instance ().PlayEffect ("SKILL_DIRECTION_PLANE", new Vector3 (vTargetPos.x, 0.03f, vTargetPos.z), 0.0f, 1f);
							} else if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ALL) {
								m_pDragEffect_Default = EffectManager.Instance ().PlayEffect ("USE_ALLRANGE_SKILL", new Vector3 (m_pGScene.m_pMainCamera.transform.localPosition.x, 0, 0), 0.0f, 1f);
								m_pDragEffect_Order = EffectManager.Instance ().PlayEffect ("SKILL_DIRECTION_RING", vTargetPos, 0.0f, 1f);
							} else {
								// The use range is at least 75, and the marker scales by range/50:
								// range 150 gives 3, and range 40 is raised to 75 and gives 1.5.
								float iSkillUseRange = pSkill.GetUseRange (1);
								if (iSkillUseRange <= 75) {
									iSkillUseRange = 75;
								}
								if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_SURROUNDING) {
									m_pDragEffect_Default = EffectManager.Instance().PlayEffect("USE_SURROUNDING_SKILL", vTargetPos, 
																								0.0f, iSkillUseRange / 50);
								} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial &&
											TutorialUI.IsDragSkillMode ()) {
											if (m_iSelCard == 0) {
												m_pDragEffect_Default = EffectManager.Instance().PlayEffect("USE_SKILL", vTargetPos, 
																											0.0f, iSkillUseRange / 50);
										
											} else {
												m_pDragEffect_Default = EffectManager.Instance ().PlayEffect ("USE_SKILL_T", vTargetPos, 0.0f, 1f);
											}
								} else {
									m_pDragEffect_Default = EffectManager.Instance().PlayEffect("USE_SKILL", vTargetPos, 
																								0.0f, iSkillUseRange / 50);
								}
								m_pDragEffect_Line = EffectManager.Instance ().PlayEffect ("SKILL_DIRECTION_ARROW", vTargetPos, 0.0f, 1f);
								m_pDragEffect_Order = EffectManager.Instance ().PlayEffect ("SKILL_DIRECTION_RING", vTargetPos, 0.0f, 1f);
							}
							for (int _ = 0; _ < 10; _++) {
								m_pTagetEffect [_] = EffectManager.Instance ().PlayEffect ("USE_TARGET_ARROW", vTargetPos, 0.0f, 1.5f);
							}
						}
						// Outside tutorial drag mode, each preview effect gets an
						// Eff_Timescheduler with the slow rate the first time it is seen.
						if (m_pDragEffect_Default != null && m_pDragEffect_Default.m_pEffectLink != null) {
							if (m_NowStageType != EPlaySlotType.EPlaySlotType_Tutorial ||
								!TutorialUI.IsDragSkillMode ()) {
								Eff_Timescheduler pEff = m_pDragEffect_Default.m_pEffectLink.GetComponent<Eff_Timescheduler> ();
								
								if (pEff == null) {
									pEff = m_pDragEffect_Default.m_pEffectLink.AddComponent<Eff_Timescheduler> ();
									pEff.SetSlowTime (EFFECT_TIMERATE);
								}
							}
							Vector3 vLook = new Vector3 (m_pSkillUIs [m_iSelCard].pCardUnit.GetPosition ().x, 0f, m_pSkillUIs [m_iSelCard].pCardUnit.GetPosition ().z);
							if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE ||
								pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING ||
								pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING_RECTANGLE)
							{
								// Anywhere-types anchor the ring on the caster. The plane's length
								// is the use distance over 100 (300 gives 3); it is laid across
								// the field at the camera for SURROUNDING, along x for RECTANGLE,
								// or from the caster toward the aim point otherwise.
								float fUseDistance = pSkill.iUseDistance;

								m_pDragEffect_Default.m_pEffectLink.transform.position = vLook;
								if (m_pDragEffect_Plane != null && m_pDragEffect_Plane.m_pEffectLink != null) {
									Eff_Timescheduler pEff = m_pDragEffect_Plane.m_pEffectLink.GetComponent<Eff_Timescheduler> ();
									if (pEff == null) {
										pEff = m_pDragEffect_Plane.m_pEffectLink.AddComponent<Eff_Timescheduler> ();
										pEff.SetSlowTime (EFFECT_TIMERATE);
									}
									if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING){
										m_pDragEffect_Plane.m_pEffectLink.transform.localPosition = 
											new Vector3 (m_pGScene.m_pMainCamera.transform.localPosition.x, 0.03f, vTargetPos.z);
										m_pDragEffect_Plane.m_pEffectLink.transform.localScale = new Vector3 (1f, 1f, fUseDistance / 100f);
									} else if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING_RECTANGLE){ // 지역 제한 스킬 처리
										m_pDragEffect_Plane.m_pEffectLink.transform.rotation = new Quaternion(0,90f,0,0);
										m_pDragEffect_Plane.m_pEffectLink.transform.localPosition = 
											new Vector3 (vTargetPos.x, 0.03f, 0.2f);
										m_pDragEffect_Plane.m_pEffectLink.transform.localScale = new Vector3 (fUseDistance / 100f, 1f, 1f);
									} else {
										Vector3 tPos = new Vector3 (vLook.x, 0.03f, vLook.z);
										m_pDragEffect_Plane.m_pEffectLink.transform.position = tPos;
										m_pDragEffect_Plane.m_pEffectLink.transform.LookAt (new Vector3 (vTargetPos.x, 0.03f, vTargetPos.z));
										m_pDragEffect_Plane.m_pEffectLink.transform.localScale = new Vector3(1f, 1f, fUseDistance / 100f);
									}
								}
								
							} else if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ALL) {
								// Whole-field skills stretch the marker to 15 by 8.5, centred on
								// the camera's x.
								m_pDragEffect_Default.m_pEffectLink.transform.localScale = new Vector3 (15, 1f, 8.5f);
								m_pDragEffect_Default.m_pEffectLink.transform.localPosition = 
										new Vector3 (m_pGScene.m_pMainCamera.transform.localPosition.x, 0f, 0.2f);
							} else {
								if (pSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_USER) { // 1 : 시전자 주변.
									vTargetPos = vLook;
								}
								m_pDragEffect_Default.m_pEffectLink.transform.localPosition = vTargetPos;
							}
							if (m_pDragEffect_Order != null && m_pDragEffect_Order.m_pEffectLink != null) {
								if (m_NowStageType != EPlaySlotType.EPlaySlotType_Tutorial ||
									!TutorialUI.IsDragSkillMode ()) {
									Eff_Timescheduler pEff = m_pDragEffect_Order.m_pEffectLink.GetComponent<Eff_Timescheduler> ();
									
									if (pEff == null) {
										pEff = m_pDragEffect_Order.m_pEffectLink.AddComponent<Eff_Timescheduler> ();
										pEff.SetSlowTime (EFFECT_TIMERATE);
										
									}
								}
								
								// The ring follows the caster, while the arrow runs from the
								// caster to the aim point.
								m_pDragEffect_Order.m_pEffectLink.transform.position = vLook;
							}
							if (m_pDragEffect_Line != null && m_pDragEffect_Line.m_pEffectLink != null) {
								if (m_NowStageType != EPlaySlotType.EPlaySlotType_Tutorial ||
									!TutorialUI.IsDragSkillMode ()) {
									Eff_Timescheduler pEff = m_pDragEffect_Line.m_pEffectLink.GetComponent<Eff_Timescheduler> ();
									
									if (pEff == null) {
										pEff = m_pDragEffect_Line.m_pEffectLink.AddComponent<Eff_Timescheduler> ();
										pEff.SetSlowTime (EFFECT_TIMERATE);
										
									}
								}
								// The arrow is stretched to the caster-to-aim distance, and its
								// texture repeats twice per unit, so a distance of 3 tiles it 6
								// times.
								float fDistance = Vector3.Distance (vLook, vTargetPos);
								m_pDragEffect_Line.m_pEffectLink.transform.localScale = new Vector3 (1.5f, 1f, fDistance);
								m_pDragEffect_Line.m_pEffectLink.transform.position = vLook;
								m_pDragEffect_Line.m_pEffectLink.transform.LookAt (vTargetPos);
								Transform[] pTransforms = m_pDragEffect_Line.m_pEffectLink.GetComponentsInChildren<Transform> (true);
								GameObject pObjSkillDirectionArrow = null;
								for (int _ = 0; _ < pTransforms.Length; _++) {
									if (pTransforms [_].name == "Skill_Direction_Arrow") {
										pObjSkillDirectionArrow = pTransforms [_].gameObject;
									}
								}
								if (pObjSkillDirectionArrow != null) {
									Renderer pLineRenderer = pObjSkillDirectionArrow.GetComponent<Renderer> ();
									if (pLineRenderer.sharedMaterials != null && pLineRenderer.sharedMaterials.Length > 0) {
										pLineRenderer.sharedMaterials [0].mainTextureScale = new Vector2 (fDistance * 2, 1);
									}
								}
							}
							// The first ten units found get an arrow 0.1 above their top bone and
							// are highlighted with SelSkillUnit; unused arrows are hidden.
							for (int _ = 0; _ < 10; _++) {
								if (_ < pVector.Count) {
									if (m_pTagetEffect [_] != null && m_pTagetEffect [_].m_pEffectLink != null) {
										Transform bone = 
										 pVector[_].m_pControlGameUnit.GetDraw ().FindAttachBone (BoneType.TopBone);
										m_pTagetEffect [_].m_pEffectLink.SetActive (true);
										m_pTagetEffect [_].m_pEffectLink.transform.position = 
											new Vector3 (bone.position.x, bone.position.y + (1 / 10f), bone.position.z);
										pVector [_].m_pControlGameUnit.SelSkillUnit ();
									} else {
										m_pTagetEffect [_].m_pEffectLink.SetActive (false);
									}
								} else {
									m_pTagetEffect [_].m_pEffectLink.SetActive (false);
								}
							}
						}
						if (IsSummonerSkillTagetSoundCheck (pVector)) {
							SoundManager.Instance ().PlayEffect ("DRAG_TARGET", false);
						}
					}
				}
				// Speed ramps in steps of (GameSpeed − rate) × unscaledDeltaTime / 0.3, so a full
				// change takes about 0.3 s of real time; GameSpeed 1, rate 0.25 and a 0.03 s frame
				// give a step of 0.075. A step is applied only when it stays within the target.
				if (!bFindTargetEnable) {
					if (Time.timeScale < m_pGScene.m_GameSpeed) {
						if (Time.timeScale + (m_pGScene.m_GameSpeed - EFFECT_TIMERATE_BASE) * (Time.unscaledDeltaTime / 0.3f) <= m_pGScene.m_GameSpeed) {
							Time.timeScale += (m_pGScene.m_GameSpeed - EFFECT_TIMERATE_BASE) * (Time.unscaledDeltaTime / 0.3f);
							if (Time.timeScale >= m_pGScene.m_GameSpeed) {
								Time.timeScale = m_pGScene.m_GameSpeed;
								m_eDragEff_GameSpeed = EDRAGEFF_GAMESPEED.GAMESPEED_NORMAL;
							}
						}
					}
				} else {
					// While aiming, and while no summoner skill is being performed, the state
					// becomes GAMESPEED_DOWN and time slows toward the configured rate.
					if (m_pGScene.m_bIsSummonerSkillUse == false) {
						m_eDragEff_GameSpeed = EDRAGEFF_GAMESPEED.GAMESPEED_DOWN;
						if (Time.timeScale - (m_pGScene.m_GameSpeed - EFFECT_TIMERATE_BASE) * (Time.unscaledDeltaTime / 0.3f) >= EFFECT_TIMERATE_BASE) {
							Time.timeScale -= (m_pGScene.m_GameSpeed - EFFECT_TIMERATE_BASE) * (Time.unscaledDeltaTime / 0.3f);
							if (Time.timeScale < EFFECT_TIMERATE_BASE) {
								Time.timeScale = EFFECT_TIMERATE_BASE;
							}
						}
					}
				}
				
			}
		} else if(!m_bTutorialStop && m_eDragEff_GameSpeed == EDRAGEFF_GAMESPEED.GAMESPEED_DOWN){
			// After aiming ends, the same step ramps back to the scene speed unless the tutorial
			// stop flag is set. Reaching that speed, or already being at it, sets
			// GAMESPEED_NORMAL.
			if (Time.timeScale < m_pGScene.m_GameSpeed) {
					float EFFECT_TIMERATE_BASE = DataManager.Instance ().m_pClientCofing.m_fDragEff_TimeRate;
					
					if (Time.timeScale + (m_pGScene.m_GameSpeed - EFFECT_TIMERATE_BASE) * (Time.unscaledDeltaTime / 0.3f) <= m_pGScene.m_GameSpeed) {
					Time.timeScale += (m_pGScene.m_GameSpeed - EFFECT_TIMERATE_BASE) * (Time.unscaledDeltaTime / 0.3f);
						if (Time.timeScale >= m_pGScene.m_GameSpeed) {
							Time.timeScale = m_pGScene.m_GameSpeed;
							m_eDragEff_GameSpeed = EDRAGEFF_GAMESPEED.GAMESPEED_NORMAL;
						}
					}
				} else {
					m_eDragEff_GameSpeed = EDRAGEFF_GAMESPEED.GAMESPEED_NORMAL;
				}
			}
		
	}
	
	/// <summary>
	/// Takes pending text from pText and clears it so it shows once, then displays it with its
	/// backing sprite. The label hides again ChatUI.m_fMaxChatTime real seconds after the last
	/// message.
	/// </summary>
	public void ChatUpdate (UILabel pLabel, GameObject pSprite, ref string pText, ref float fShowTime)
	{
		if (pLabel != null) {
			if (!string.IsNullOrEmpty (pText)) {
				fShowTime = Time.realtimeSinceStartup;
				pLabel.text = pText;
				pText = string.Empty;
				pLabel.gameObject.SetActive (true);
				if (pSprite != null) {
					pSprite.SetActive (true);
				}
			} else if (pLabel.gameObject.activeSelf && Time.realtimeSinceStartup - fShowTime > ChatUI.m_fMaxChatTime) {
				pLabel.gameObject.SetActive (false);
				if (pSprite != null) {
					pSprite.SetActive (false);
				}
			}
		}		
	}
	
	/// <summary>
	/// Per-frame driver. Damage numbers advance first, even after CloseGameUI, and the method then
	/// returns early once closed. Otherwise it runs the skill cards, chat and notice, speech
	/// bubble, timer, warning timeouts and the gauge for the mode, then returns true.
	/// </summary>
	public override bool Update ()
	{
		int i = 0;
		int j = 0;
		int nRemove = -1;
		if (LstHPDmgEffect.Count > 0) {
			List<GameDmgEffectNode> lst = null;
			GameDmgEffectNode pNode = null;
			for (i = 0; i < LstHPDmgEffect.Count; i++) {
				lst = LstHPDmgEffect [i].lst;
				float fAddY = 0;
				// Each group is walked from newest to oldest, passing the next older node so newer
				// numbers push older ones upward. The running offset returned by CalcDmgPos flows
				// down the chain.
				for (j = lst.Count - 1; j > 0; j--) {
					fAddY = CalcDmgPos (lst [j], lst [(j - 1)], fAddY);
					if (!lst [j].bUse) {
						pNode = lst [j];
					}
				}
				if (lst.Count > 0) {
					fAddY = CalcDmgPos (lst [0], null, fAddY);
					if (!lst [0].bUse) {
						pNode = lst [0];
					}
				}
				// The finished node found nearest the front of the group is removed along with its
				// objects. At most one empty group is dropped per frame.
				if (pNode != null) {
					pNode.Remove ();
					lst.Remove (pNode);
				}
				if (lst.Count <= 0) {
					nRemove = i;
				}
			}
			if (nRemove >= 0) {
				LstHPDmgEffect.RemoveAt (nRemove);
			}
		}
		if (m_bCloseUI) {
			return true;
		}
		UpdateSkillSlot ();
		ChatUpdate (m_ChatLabel, m_ChatSprite, ref ChatUI.m_strNewChat, ref m_fShowChatTime);
		ChatUpdate (m_GuildChatLabel, m_GuildChatSprite, ref ChatUI.m_strNewGuildChat, ref m_fShowGuildChatTime);
		
		if (m_NoticeLabel != null) {
			if (!string.IsNullOrEmpty (ChatUI.m_strNewNotice)) {
				m_fShowNoticeTime = Time.realtimeSinceStartup;
				m_NoticeLabel.text = ChatUI.m_strNewNotice;
				ChatUI.m_strNewNotice = string.Empty;
				m_NoticeLabel.gameObject.SetActive (true);
			} else if (m_NoticeLabel.gameObject.activeSelf &&
						Time.realtimeSinceStartup - m_fShowNoticeTime > ChatUI.m_fMaxNoticeTime) {
				m_NoticeLabel.gameObject.SetActive (false);
			}
		}
		UpdataWordBox ();
		// Remaining battle time in seconds, shown as two two-digit fields: 125.7 becomes 125 and
		// shows as "02:05", and negatives show "00:00".
		if (m_TimeLabel != null) {
			int iMin = 0;
			if (m_pBattleMgr != null) {
				iMin = (int)((m_pBattleMgr).m_fGameEndTime);
			}
			if (iMin < 0) {
				iMin = 0;
			}
			int iHour = iMin / 60;
			int iSec = iMin % 60;
			m_TimeLabel.text = string.Format ("{0:00}", iHour) + ":" + string.Format ("{0:00}", iSec);
		}
		if (m_fShowGameWarningMsgTime > 0f && Time.realtimeSinceStartup - m_fShowGameWarningMsgTime > 1.5f) {
			m_pUnusableSpeed.gameObject.SetActive (false);
			m_fShowGameWarningMsgTime = 0;
		}
		if (m_fShowSkillUseFailTime > 0f && Time.realtimeSinceStartup - m_fShowSkillUseFailTime > 0.8f) {
			m_pShowSkillUseWarning.gameObject.SetActive (false);
			m_fShowSkillUseFailTime = 0;
		}
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena || m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena || DataManager.Instance ().IsGuildWarType (m_NowStageType)) {
			if (m_pBattleMgr != null && m_pBattleMgr.m_pTeams != null) {
				for (i = 0; i < m_pBattleMgr.m_pTeams.Count; i++) {
					SetArenaHPBar (m_pBattleMgr.m_pTeams [i]);
				}
			}
		} else if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			UpdateRaidUI ();
		} else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest) {
			UpdateConquestUI ();
		}
		if (m_DungeonImmuneUI != null) {
			    UpdateDungeonImmuneUI ();
		}
		return true;
	}
	/// <summary>
	/// Passes each team to SetConquestHpBar, which ignores the friendly team.
	/// </summary>
	public void UpdateConquestUI(){
		if (m_pBattleMgr != null && m_pBattleMgr.m_pTeams != null) {
			for (int _ = 0; _ < m_pBattleMgr.m_pTeams.Count; _++) {
				SetConquestHpBar (m_pBattleMgr.m_pTeams [_]);
			}
		}
	}
	
	/// <summary>
	/// Updates the rage bar from the battle manager, fades the rage info after
	/// PlayRaidPassiveEnable, and draws the damage score by negating team 1's total damage.
	/// </summary>
	public void UpdateRaidUI ()
	{
		if(m_pBattleMgr == null)
		{
			return;
		}
		GameBattleManager battleMgr = m_pBattleMgr;
		if (m_pRaidPassiveSprite != null) {
			if (battleMgr.m_fNextRaidPassiveSkillPercent == 0) {
				m_pRaidPassiveSprite.gameObject.SetActive (false);
			} else {
				if (!m_pRaidPassiveSprite.gameObject.activeSelf) {
					m_pRaidPassiveSprite.gameObject.SetActive (true);
				}
				m_pRaidPassiveSprite.fillAmount = battleMgr.m_fNextRaidPassiveSkillPercent;
			}
		}
		if (m_fRaidInfoRemainTime > 0f) {
			m_fRaidInfoRemainTime -= Time.deltaTime;
		}
		// After the 3 s hold, the info label and its backing fade over 0.5 s; 0.25 s into the
		// fade, alpha is 0.5.
		if (m_fRaidInfoRemainTime <= 0 && m_fRaidInfoFaidTime > 0) {
			m_fRaidInfoFaidTime -= Time.deltaTime;
			
			if (m_fRaidInfoFaidTime <= 0) {
				m_pRaidInfoLabel.gameObject.SetActive (false);
				m_pRaidBossRageInfoBack.gameObject.SetActive (true);
			} else {
				m_pRaidInfoLabel.color = new Color (1f, 1f, 1f, m_fRaidInfoFaidTime / 0.5f);
				m_pRaidBossRageInfoBack.color = new Color (1f, 1f, 1f, m_fRaidInfoFaidTime / 0.5f);
			}
			
		}
		int iDmg = (int)(-battleMgr.m_pTeams [1].m_iTotalDmg);
		if (iDmg >= 1000 && !m_pRaidNumComma [0].gameObject.activeSelf) {
			m_pRaidNumComma [0].gameObject.SetActive (true);
		}
		if (iDmg >= 1000 * 1000 && !m_pRaidNumComma [1].gameObject.activeSelf) {
			m_pRaidNumComma [1].gameObject.SetActive (true);
		}
		int i = 0;
		// Digit i shows (iDmg / 10^i) mod 10, so 12,345 gives 5, 4, 3, 2, 1 in slots 0 to 4, and
		// the loop stops at 100,000. Digits are only switched on here.
		for (i = 0; i < 9; i++) {
			
			int nDigit = (int)Math.Pow (10, i);
			if (iDmg >= nDigit) {
				int nNum = (iDmg / nDigit) % 10;
				if (!m_pRaidNumSprite [i].gameObject.activeSelf) {
					m_pRaidNumSprite [i].gameObject.SetActive (true);
				}
				m_pRaidNumSprite [i].spriteName = "RaidScoreNum_" + nNum;
				m_pRaidNumSprite [i].MakePixelPerfect ();
			} else {
				break;
			}
		}
	}
	
	/// <summary>
	/// Announces a boss rage skill. It shows the skill's name and picks the info and display texts
	/// by its abnormal type or that of its linked skill: attack rage, cooldown rage, or a generic
	/// info text. It also starts the 3 s hold and 0.5 s fade run by UpdateRaidUI. An empty text
	/// hides the matching widgets.
	/// </summary>
	public void PlayRaidPassiveEnable (SkillData pRaidPassiveSkill)
	{
		if (m_pRaidPassiveLabel != null) {
			m_pRaidPassiveLabel.text = pRaidPassiveSkill.pSkillName;
		}
		m_fRaidInfoRemainTime = 3f;
		m_fRaidInfoFaidTime = 0.5f;
		string strRaidInfo = string.Empty;
		string strDisplay = string.Empty;
		SkillData pSkillData = DataManager.Instance ().GetSkillData (pRaidPassiveSkill.iLinkSkillTID);
		
		if (pRaidPassiveSkill.byAbnormalType == (byte)SKILL_ABNORMAL_TYPE.SKILL_ABNORMAL_RAID_RAGE_ATTACK ||
			(pSkillData != null && (pSkillData.byAbnormalType == (byte)SKILL_ABNORMAL_TYPE.SKILL_ABNORMAL_RAID_RAGE_ATTACK))) {
			strRaidInfo = DataManager.Instance ().GetGameText ("RAID_RAGE_INFO_001");
			strDisplay = DataManager.Instance ().GetGameText ("RAID_RAGE_001");
		} else if (pRaidPassiveSkill.byAbnormalType == (byte)SKILL_ABNORMAL_TYPE.SKILL_ABNORMAL_RAID_RAGE_COOLTIMEUP ||
			(pSkillData != null && (pSkillData.byAbnormalType == (byte)SKILL_ABNORMAL_TYPE.SKILL_ABNORMAL_RAID_RAGE_COOLTIMEUP))) {
			strRaidInfo = DataManager.Instance ().GetGameText ("RAID_RAGE_INFO_002");
			strDisplay = DataManager.Instance ().GetGameText ("RAID_RAGE_002");
		} else {
			strRaidInfo = DataManager.Instance ().GetGameText ("RAID_RAGE_INFO_003");
		}
		// Conquest raid replaces the info text whatever the skill.
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			strRaidInfo = DataManager.Instance ().GetGameText ("RAID_RAGE_INFO_004");
		}
		
		if (m_pRaidInfoLabel != null) {
			if (string.IsNullOrEmpty (strRaidInfo)) {
				m_pRaidInfoLabel.gameObject.SetActive (false);
				m_pRaidBossRageInfoBack.gameObject.SetActive (false);
			} else {
				m_pRaidInfoLabel.gameObject.SetActive (true);
				m_pRaidInfoLabel.color = Color.white;
				m_pRaidInfoLabel.text = strRaidInfo;
				m_pRaidBossRageInfoBack.gameObject.SetActive (true);
				m_pRaidBossRageInfoBack.color = Color.white;
			}
		}
		if (string.IsNullOrEmpty (strDisplay)) {
			if (m_pRaidPassiveDisplayLabel != null) {
				m_pRaidPassiveDisplayLabel.gameObject.SetActive (false);
			}
			if (m_pRaidPassiveDisplaySprite != null) {
				m_pRaidPassiveDisplaySprite.gameObject.SetActive (false);
			}
		} else {
			if (m_pRaidPassiveDisplayLabel != null) {
				m_pRaidPassiveDisplayLabel.gameObject.SetActive (true);
				m_pRaidPassiveDisplayLabel.text = strDisplay;
			}
			if (m_pRaidPassiveDisplaySprite != null) {
				m_pRaidPassiveDisplaySprite.gameObject.SetActive (true);
			}
		}
		if (m_pRaidSkillCard != null) {
			m_pRaidSkillCard.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Shows the enemy team's HP as a whole percent with a 0.49-point rounding bias: 0.505 gives 50
	/// and 0.996 gives 100. A share of 0.0001 would give 0, but it is raised to 1, so a team with
	/// more than 0.000001 left does not read 0%.
	/// </summary>
	public void SetConquestHpBar(GameTeamInfo pTeam){
		if (pTeam.m_iTeamID == (int)ETeamType.ETeamType_Friend) {
			return;
		}
		int nPercent = (int)((pTeam.m_fTeamHPPer + 0.0049f) * 100);
		
		if (nPercent == 0 && pTeam.m_fTeamHPPer > 0.000001f) {
			nPercent = 1;
		}
		
		if (m_pConquestHPLabel != null) {
			m_pConquestHPLabel.text = string.Format ("{0}%", nPercent);
		}
		SetProgress (false, m_pConquestHPSprite, nPercent / 100.0f, true, 0.008f);
	}
	
	/// <summary>
	/// Routes the team's HP ratio to the friendly or enemy arena bar.
	/// </summary>
	public void SetArenaHPBar (GameTeamInfo pTeam)
	{
		UISprite pSprite;
		
		if (pTeam.m_iTeamID == (int)ETeamType.ETeamType_Friend) {
			pSprite = m_pArenaPanel.pArenaMyHp;
		} else {
			pSprite = m_pArenaPanel.pArenaEnemyHp;
		}
		
		if (pSprite != null) {
			SetProgress (false, pSprite, pTeam.m_fTeamHPPer, true, 0.008f);
		}
	}
	
	/// <summary>
	/// Shows or hides the card's Death child and does the opposite to its HP and cooldown bars.
	/// </summary>
	public void SetDeathImgEnable (GameSkillUI pSkillUI, bool bEnable)
	{
		if (pSkillUI == null || pSkillUI.pCard == null) {
			return;
		}
		Transform[] aTransform = pSkillUI.pCard.gameObject.GetComponentsInChildren<Transform> (true);
		for (int i = 0; i < aTransform.Length; i++) {
			if (aTransform [i].name == "Death") {
				aTransform [i].gameObject.SetActive (bEnable);
				break;
			}
		}
		if (bEnable) {
			bEnable = false;
		} else {
			bEnable = true;
		}
		if (pSkillUI.pHPSprite != null) {
			pSkillUI.pHPSprite.gameObject.SetActive (bEnable);
		}
		if (pSkillUI.pSkillCoolTimeSprtie != null) {
			pSkillUI.pSkillCoolTimeSprtie.gameObject.SetActive (bEnable);
		}
	}
	
/// <summary>
/// Advances one floating number by a frame and returns the running vertical offset passed to older
/// numbers. Each node walks a keyframe table with one row of four values per state (duration, rise,
/// scale, alpha), ending at a −1 row. State 0 only sets the number up; each later state
/// interpolates scale and alpha from the previous row to its own while rising by its rise value.
/// The node stops when the next row is the −1 end.
/// </summary>
public float CalcDmgPos (GameDmgEffectNode pDmgE, GameDmgEffectNode pPrvDmgE, float fAddY)
	{
		if (pDmgE == null || !pDmgE.bUse) {
			return fAddY;
		}
		pDmgE.fTime += Time.deltaTime;
		pDmgE.fRemainTime += Time.deltaTime;
		
		UISprite pSprite = null;
		Vector3 numPos = pDmgE.pDmgObj_Num.transform.position;
		Vector3 fxPos = pDmgE.pDmgObj_Fx.transform.position;
		
		float width = 1280f / (float)Screen.width;
		float height = 720f / (float)Screen.height;
		
		float fPercent = 0f;
		float fScale = 1.0f;
		float fAlpha = 0.0f;
		float fMaxTime = pDmgE.fTime + 10;
		int i = 0;
		int nState = pDmgE.nState;
		// Normal hits fade in over 0.10 s while rising 20 and growing from 0 to 1.2, hold for 0.25
		// s, then rise 75 more while fading out over 0.25 s.
		float[] fNormalPos = new float[] {
			0.000f, 0.000f, 0.000f, 0.00f,
			0.10f, 20f, 1.2f, 1.0f, 
			0.25f, 0.0f, 1.2f, 1.0f,
			0.25f, 75f, 1.2f, 0f,
			-1.0f};
		
		// Criticals pop from 0.2 to 2 in 0.11 s, settle to 1.2 in 0.07 s, hold for 0.35 s, shrink
		// to 0.8 in 0.10 s, then rise 80 and fade out over 0.20 s.
		float[] fCriticalPos = new float[] {
			0.000f, 0.000f, 0.2f, 0.00f,
			0.11f, 0.0f, 2f, 1.0f,
			0.07f, 0.0f, 1.2f, 1.0f,
			0.35f, 0.0f, 1.2f, 1.0f,
			0.10f, 0.0f, 0.8f, 1.0f,
			0.20f, 80f, 0.8f, 0f,
			-1.0f};
		float[] fPos = fNormalPos;
		
		if (pDmgE.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_CRITICAL) {
			pSprite = pDmgE.pCriticalSprite;
			fMaxTime = pDmgE.fTime;
			fPos = fCriticalPos;
		} else if (pDmgE.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_MISS) {
			pSprite = pDmgE.pMissSprite;
		}
		float fY = 0f;
		
		// fY sums the rises of finished states; in normal state 3 it is 20 + 0 = 20. The loop also
		// leaves i equal to the state number, which the stacking check below uses.
		for (i = 0; i < nState; i++) {
			fY += fPos [i * 4 + 1];
		}
		Vector3 pPos = pDmgE.vStartPos;
		Vector3 pLocalPos = pDmgE.vStartPos;
		
		// First frame: projects the start point, fills the digits and the miss or critical sprite,
		// and shows both objects. Alpha stays 0 this frame.
		if (nState == 0) {
			pLocalPos = D2DPoint (m_pMainCamera, pDmgE.vStartPos);
			pLocalPos.y = pLocalPos.y + fY;
			pDmgE.pDmgObj_Num.transform.localScale = new Vector3 (1, 1, 1);
			pDmgE.pDmgObj_Fx.transform.localScale = new Vector3 (1, 1, 1);
			pDmgE.nState += 1;
			pDmgE.fTime = 0;
			fPercent = 0;
			
			// Negative amounts are damage and are drawn as their absolute value in damage colours.
			if (pDmgE.nDmg >= 0) {
				SetDmgNumber (pDmgE, false, pDmgE.nDmg, pDmgE.bEnemy);
			} else {
				SetDmgNumber (pDmgE, true, -pDmgE.nDmg, pDmgE.bEnemy);
			}
			if (pDmgE.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_MISS) {
				pDmgE.pCriticalSprite.gameObject.SetActive (false);
				pDmgE.pMissSprite.gameObject.SetActive (true);
			} else if (pDmgE.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_CRITICAL) {
				pDmgE.pCriticalSprite.gameObject.SetActive (true);
				pDmgE.pMissSprite.gameObject.SetActive (false);
			} else {
				pDmgE.pCriticalSprite.gameObject.SetActive (false);
				pDmgE.pMissSprite.gameObject.SetActive (false);
			}
			pDmgE.pDmgObj_Num.gameObject.SetActive (true);
			pDmgE.pDmgObj_Fx.gameObject.SetActive (true);
		} else {
			float fScaleTime = fPos [pDmgE.nState * 4];
			float fMoveY = fPos [pDmgE.nState * 4 + 1];
			
			float fStartScale = fPos [(pDmgE.nState - 1) * 4 + 2];
			float fEndScale = fPos [pDmgE.nState * 4 + 2];
			
			float fStartAlpha = fPos [(pDmgE.nState - 1) * 4 + 3];
			float fEndAlpha = fPos [pDmgE.nState * 4 + 3];
			
			fPercent = pDmgE.fTime / fScaleTime;
			
			// A state ends at 99% of its duration. The frame is drawn at 100%, and the timer
			// restarts for the next state.
			if (fPercent >= 0.99f) {
				pDmgE.nState += 1;
				pDmgE.fTime = 0;
				fPercent = 1;
			}
			fScale = fStartScale + (fEndScale - fStartScale) * fPercent;
			fAlpha = fStartAlpha + (fEndAlpha - fStartAlpha) * fPercent;
			
			if (fAlpha > 1) {
				fAlpha = 1;
			}
			pDmgE.pDmgObj_Num.transform.localScale = new Vector3 (fScale, fScale, fScale);
			
			// While this number is in its first state (its first two for a critical) and the older
			// one is in its first two or three, the older one's start rises by 23 (30 for
			// criticals), spread over the state. A 0.10 s state at 0.02 s frames adds 4.6 per
			// frame.
			if (pPrvDmgE != null) {
				int nCri = 1;
				int nCri2 = 2;
				if (pPrvDmgE.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_CRITICAL) {
					nCri2 += 1;
				}
				if (pDmgE.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_CRITICAL) {
					nCri += 1;
				}
				if (pPrvDmgE.nState > 0 && pPrvDmgE.nState <= nCri2 && i > 0 && i <= nCri) {
					float nNumTime = fScaleTime / Time.deltaTime;
					float nNumAdd = 23f;
					if (pDmgE.nDmgType == (byte)DAMAGE_TYPE.DAMAGE_CRITICAL) {
						nNumAdd = 30f;
					}
					fAddY += nNumAdd / nNumTime;
				}
				pPrvDmgE.vStartPos.y += fAddY;
			}
			pLocalPos = D2DPoint (m_pMainCamera, pDmgE.vStartPos);
			pLocalPos.y = pLocalPos.y + (fY + fMoveY * fPercent);
			
			// Reaching the −1 row ends the node; Update then removes it from its group.
			if (fPos [pDmgE.nState * 4] < 0) {
				pDmgE.bUse = false;
				fPercent = 1;
				pDmgE.nState = 0;
				pDmgE.fTime = 0;
			}
		}
		i = 0;
		// The digits and the miss or critical sprite share the computed alpha, and the fx object
		// sits 10 to the right of the number.
		for (i = 0; i < 10; i++) {
			if (pDmgE.pDmgSprites [i] == null) {
				continue;
			}
			pDmgE.pDmgSprites [i].color = new Color (1f, 1f, 1f, fAlpha);
		}
		if (pSprite != null) {
			pSprite.color = new Color (1f, 1f, 1f, fAlpha);
		}
		pDmgE.pDmgObj_Num.transform.localPosition = pLocalPos;
		pDmgE.pDmgObj_Fx.transform.localPosition = new Vector3 (pLocalPos.x + 10, pLocalPos.y, pLocalPos.z);
		
		return fAddY;
	}
	
	/// <summary>
	/// Binds the spawned friend unit to the friend slot, using the friend button as its card, moves
	/// it to the card row at y −629, and fills in icon, grade, rarity and skill. SettingUIInfo must
	/// have set m_iFriendSlotIndex first.
	/// </summary>
	public void AddFriendUI (GameUnit pUnit)
	{
		if (pUnit == null) {
			return;
		}
		m_pSkillUIs [m_iFriendSlotIndex].pCard = m_FriendButton.gameObject;
		
		m_pSkillUIs [m_iFriendSlotIndex].pCardUnit = pUnit;
		
		SkillData pSummonerSkill = pUnit.GetSummonerSkill ();
		
		int iIconID = pUnit.GetMyChDat().iIconID;

		float fposy = -629;
		
		Vector3 pos = new Vector3 (
				m_pSkillUIs [m_iFriendSlotIndex].pCard.gameObject.transform.transform.localPosition.x, 
				fposy,
				m_pSkillUIs [m_iFriendSlotIndex].pCard.gameObject.transform.transform.localPosition.z);
		m_pSkillUIs [m_iFriendSlotIndex].pCard.gameObject.transform.transform.localPosition = pos;
		SetSkillUIInfo (m_pSkillUIs [m_iFriendSlotIndex], 
						iIconID, 
						pUnit.GetGrade (), 
						pUnit.GetRare (), 
						pSummonerSkill);
	}
	
	/// <summary>
	/// Shows the friend's card from character data before the unit exists. The slot gets no unit
	/// and no skill, so the drag hint is hidden and the skill bar keeps its sprite.
	/// </summary>
	public void AddFriendUI (DB_CHARACTER_DATA FriendSlot)
	{
		CharacterData pCharData = DataManager.Instance ().GetCharacterData (FriendSlot.m_TID);
		if (pCharData == null) {
			return;
		}
		m_pSkillUIs [m_iFriendSlotIndex].pCard = m_FriendButton.gameObject;
		m_pSkillUIs [m_iFriendSlotIndex].pCardUnit = null;
		int iIconID = 1;
		
		float fposy = -629;
		
		Vector3 pos = new Vector3 (
				m_pSkillUIs [m_iFriendSlotIndex].pCard.gameObject.transform.transform.localPosition.x, 
				fposy,
				m_pSkillUIs [m_iFriendSlotIndex].pCard.gameObject.transform.transform.localPosition.z);
		m_pSkillUIs [m_iFriendSlotIndex].pCard.gameObject.transform.transform.localPosition = pos;
		SetSkillUIInfo (m_pSkillUIs [m_iFriendSlotIndex], 
						pCharData.iIconID, 
						FriendSlot.m_Grade, 
						FriendSlot.m_Rare, 
						null);
	}
	
	/// <summary>
	/// Adds a card for a party unit. Card 0 is the one bound in SettingUIInfo, and later cards are
	/// copies of it named CardButton2, CardButton3 and so on. Only units with a summoner skill
	/// advance m_iUnitCount, so a unit without one leaves its copied card at the index the next
	/// call reuses. The layout depends on the mode.
	/// </summary>
	public void AddSkillUI (GameUnit pUnit)
	{
		if (pUnit == null) {
			return;
		}
		if (m_iUnitCount > 0) { // 복사.
			m_pSkillUIs [m_iUnitCount].pCard = UnityEngine.Object.Instantiate (m_pSkillUIs [0].pCard) as GameObject;
			m_pSkillUIs [m_iUnitCount].pCard.transform.parent = m_pSkillUIs [0].pCard.transform.parent;
			m_pSkillUIs [m_iUnitCount].pCard.transform.localPosition = new Vector3 (0, 0, 0);
			m_pSkillUIs [m_iUnitCount].pCard.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
			m_pSkillUIs [m_iUnitCount].pCard.name = "CardButton" + (m_iUnitCount + 1);
		}
		SkillData pSummonerSkill = pUnit.GetSummonerSkill ();
		
		if (pSummonerSkill == null) {
			return;
		}
		int i = 0;
		m_pSkillUIs [m_iUnitCount].pCardUnit = pUnit;
		m_iUnitCount++;
		
		float fposx = 640;
		float fposy = 0f;
		if (DataManager.Instance ().IsRaidType (m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid) {
			fposx = 708;
			fposy = 110;
		} else {
			fposx = 640f;
			fposy = 118;
		}
		// Raids put cards in two columns at scale 0.7. The first four go at x 56 and y −147, −271,
		// −395, −519; the rest go at x 1227, starting again at −147.
		if (DataManager.Instance ().IsRaidType (m_NowStageType)) {
				if (m_iUnitCount < 5){
						m_pSkillUIs[m_iUnitCount - 1].pCard.gameObject.transform.localPosition = new Vector3(56, -147-(124 * (m_iUnitCount - 1)), 0);
				}else{
						m_pSkillUIs[m_iUnitCount - 1].pCard.gameObject.transform.localPosition = new Vector3(1227, -147-(124 * (m_iUnitCount - 5)), 0);
				}
				m_pSkillUIs[m_iUnitCount - 1].pCard.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		} else if(m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid){
			if (m_iUnitCount < 4){
				 m_pSkillUIs[m_iUnitCount - 1].pCard.gameObject.transform.localPosition = new Vector3(55, -214-(124 * (m_iUnitCount - 1)), 0);
			}else{
				 m_pSkillUIs[m_iUnitCount - 1].pCard.gameObject.transform.localPosition = new Vector3(1226, -214-(124 * (m_iUnitCount - 4)), 0);
			}
				m_pSkillUIs[m_iUnitCount - 1].pCard.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}else{  
			// Other modes centre the row on x 640 at y −629, with 118 between cards, and
			// reposition all cards so far: three cards land at 522, 640, 758, and four at 463,
			// 581, 699, 817.
			float fposYU	= -629.0f;
			if (m_iUnitCount % 2 == 0) { // 짝수.
				fposx -= (m_iUnitCount / 2 - 1) * fposy + fposy / 2;
			} else { // 홀수.
				fposx -= (m_iUnitCount / 2) * fposy;
			}
			for (i = 0; i < m_iUnitCount; i++) {
				m_pSkillUIs [i].pCard.gameObject.transform.localPosition = new Vector3 (fposx + (i * fposy), fposYU, 0);
					                                                   
				m_pSkillUIs [i].pCard.gameObject.transform.localScale = new Vector3 (0.8f, 0.8f, 1);                 
			}
			
		}
		
		SetSkillUIInfo (m_pSkillUIs [m_iUnitCount - 1], 
						pUnit.GetMyChDat().iIconID, 
						pUnit.GetGrade (), 
						pUnit.GetRare (), 
						pSummonerSkill);

	}

	/// <summary>
	/// Fills a card's widgets: hero icon texture, cooldown overlay, skill bar, hit flash, drag
	/// hint, HP bar, grade frame and rarity stars. It then binds the first button under the card as
	/// the slot's skill button, which OnClick and OnPress use.
	/// </summary>
	public void SetSkillUIInfo (GameSkillUI pUI, int iIconID, int iGrade, int iRare, SkillData pSummonerSkill)
	{
		
		if (pUI == null) {
			return;
		}
		UITexture[] aTextures = pUI.pCard.GetComponentsInChildren<UITexture> (true);
		UISprite[] aSprites = pUI.pCard.GetComponentsInChildren<UISprite> (true);
		UIButton[] aButtons = pUI.pCard.GetComponentsInChildren<UIButton> (true);
		if (aTextures == null) {
			return;
		}
		int i = 0;
		for (i = 0; i < aTextures.Length; i++) {
			if (aTextures [i].name == "ItemCard1") {
				UITextureInfo pTexture = UIManager.Instance ().GetUITex (UIBase.GetIconPath (iIconID));
					
				if (pTexture == null) {
					continue;
				}
				aTextures [i].m_OriginColor = new Color (1f, 1f, 1f, 1f);
				aTextures [i].color = new Color (1f, 1f, 1f, 1f);
				aTextures [i].SetCustomTexture (pTexture);
			}
		}
		if (aSprites == null) {
			return;
		}
		for (i = 0; i < aSprites.Length; i++) {
			if (aSprites [i].name == "CoolTime1") {
				pUI.pCoolTimeIcon = aSprites [i];
				pUI.pCoolTimeIcon.fillAmount = 0;
			} else if (aSprites [i].name == "SkillBar") {
				pUI.pSkillCoolTimeSprtie = aSprites [i];
				// The first cooldown and HP bars seen record their original scale in shared
				// fields, and each skill bar starts at half.
				if (m_fCooltimeviewScaleX == 0f) {
					m_fCooltimeviewScaleX = aSprites [i].transform.localScale.x;
					m_fCooltimeviewScaleY = aSprites [i].transform.localScale.y;
					SetProgress (false, aSprites [i], 0.5f, false);
				} else {
					SetProgress (false, aSprites [i], 0.5f, false);
				}
				// The bar sprite reflects the skill's cost: RageBar for rage, ForceBar for force,
				// and CoolTimeBar otherwise.
				if (pSummonerSkill != null) {
					if (pSummonerSkill.iUseRagePoint > 0) {
							pUI.pSkillCoolTimeSprtie.spriteName = "RageBar";
					}else if (pSummonerSkill.iUseForcePoint > 0)
					{
							pUI.pSkillCoolTimeSprtie.spriteName = "ForceBar";
					}
					else {
							pUI.pSkillCoolTimeSprtie.spriteName = "CoolTimeBar";
					}
				}
				
			} else if (aSprites [i].name == "HitSprite") {
				pUI.pHitSprite = aSprites [i];
			} else if (aSprites [i].name == "DragSprite1") {
				// The drag hint shows only for anywhere-aimed or utility-type skills, matching the
				// skills OnClick leaves to dragging.
				if (pSummonerSkill != null) {
					if (pSummonerSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE ||
						pSummonerSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USER_UTILITY1 ||
						pSummonerSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING ||
						pSummonerSkill.byUseType == (byte)SKILL_USE_TYPE.SKILL_USE_ANYWHERE_SURROUNDING_RECTANGLE) {
						aSprites [i].gameObject.SetActive (true);
					} else {
						aSprites [i].gameObject.SetActive (false);
					}
				} else {
					aSprites [i].gameObject.SetActive (false);
				}
			} else if (aSprites [i].name == "HpBar") {
				pUI.pHPSprite = aSprites [i];
				if (m_fHPviewScaleX == 0f) {
					m_fHPviewScaleX = aSprites [i].transform.localScale.x;
					m_fHPviewScaleY = aSprites [i].transform.localScale.y;
				}
			} else if (aSprites [i].name == "BoxSprite") {
				aSprites [i].spriteName = "HeroIcon" + iGrade;
			} else if (aSprites [i].name == "RareImg") {
				// Rarity 3 shows sprite StarSmall5, and grade 4 shows frame HeroIcon4.
				int iSpriteIdx = iRare + 2;
				aSprites [i].spriteName = "StarSmall" + iSpriteIdx;
				aSprites [i].MakePixelPerfect ();
			}
		} // 스프라이트 읽기. 끝.
		if (aButtons == null) {
			return;
		}
		pUI.pSkillButton = aButtons [0];
	}

	/// <summary>
	/// Shuts the overlay at battle end. It hides the child panels except DamagePanel so the numbers
	/// can finish, destroys the markers, restores the scene's game speed, opens treasure boxes,
	/// clears the aim preview and sets m_bCloseUI.
	/// </summary>
	public void CloseGameUI ()
	{
		UIPanel[] aPanels = m_pParent.GetComponentsInChildren<UIPanel> (true);
		int _ = 0;
		for (_ = 0; _ < aPanels.Length; _++) {
			if (aPanels [_].gameObject != m_pParent.gameObject && aPanels [_].name != "DamagePanel") {
				aPanels [_].gameObject.SetActive (false);
			}
		}
		if (m_pAutoSkillEffect != null) {
			UIManager.Instance ().Destroy2DEffect (m_pAutoSkillEffect);
		}
		if (m_p2XGameSpeedEffect != null) {
			UIManager.Instance ().Destroy2DEffect (m_p2XGameSpeedEffect);
		}
		for (_ = 0; _ < m_iNowSlotCount; _++) {
			if (m_pSkillUIs [_].pCard != null) {
				ReleaseSkilSlotOnEff (_);
				if (m_pSkillUIs [_].pActiveSkill != null) {
					UIManager.Instance ().Destroy2DEffect (m_pSkillUIs [_].pActiveSkill);
				}
				m_pSkillUIs [_].pActiveSkill = null;
			}
		}
		Time.timeScale = m_pGScene.m_GameSpeed;
		GetAllTresure ();
		InitSkillAreaImagePostion();
		m_bCloseUI = true;
	}
	
	/// <summary>
	/// Hiding the UI while aiming has slowed time restores the default battle time; showing it
	/// refreshes each texture under the parent.
	/// </summary>
	public override void SetActive (bool bActive)
	{
		base.SetActive (bActive);
		if (bActive == false) {
			if (m_eDragEff_GameSpeed == EDRAGEFF_GAMESPEED.GAMESPEED_DOWN) {
				m_pGScene.SetBattleDefaultTime ();
				m_eDragEff_GameSpeed = EDRAGEFF_GAMESPEED.GAMESPEED_NORMAL;
			}
		} else {
			UITexture[] pTextures = m_pParent.GetComponentsInChildren<UITexture> (true);
			if (pTextures != null) {
				for (int i = 0; i < pTextures.Length; i++) {
					pTextures [i].Refresh ();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows phase iPhase of iMaxPhase as sprites (2 of 5 uses PhaseNum2 and PhaseNum5) and opens
	/// treasure boxes left on the field.
	/// </summary>
	public void SetPhaseInfo (int iPhase, int iMaxPhase)
	{
		if (m_PhaseDigit1 == null || m_PhaseDigit2 == null) {
			return;
		}
		m_PhaseDigit1.spriteName = "PhaseNum" + iPhase;
		m_PhaseDigit1.bMakePixelPerfect = true;
		m_PhaseDigit1.MakePixelPerfect ();
		m_PhaseDigit2.spriteName = "PhaseNum" + iMaxPhase;
		m_PhaseDigit2.bMakePixelPerfect = true;
		m_PhaseDigit2.MakePixelPerfect ();
		GetAllTresure ();
	}
	
	/// <summary>
	/// Calls BoxOpen on each Eff_TreasureBox found in the scene.
	/// </summary>
	public void GetAllTresure ()
	{
		Eff_TreasureBox[] pTresures = UnityEngine.Object.FindObjectsOfType<Eff_TreasureBox> ();
		if (pTresures != null) {
			for (int _ = 0; _ < pTresures.Length; _++) {
				pTresures [_].BoxOpen ();
			}
		}
	}
	
	/// <summary>
	/// Starts a phase change: blocks skill input, clears the aim preview and selection, and drops
	/// all queued skills and their markers.
	/// </summary>
	public void SetNextPhase (int iPhase)
	{
		m_bNextPhase = true;
		InitSkillAreaImagePostion ();
		m_iSelCard = -1;
		m_bSelCardRelease = false;
		ClearReserveSkillEffect(null);
	}
	
	/// <summary>
	/// Removes the reserved marker and queued entry of the slots holding pUnit, or of all slots
	/// when pUnit is null.
	/// </summary>
	public void ClearReserveSkillEffect(GameUnit pUnit)
	{
		for (int _ = 0; _ < m_iNowSlotCount; _++) {
			if (pUnit == null || m_pSkillUIs[_].pCardUnit == pUnit) {
				if (m_pSkillUIs[_].pReservedSkillFont != null) {
					UIManager.Instance ().Destroy2DEffect (m_pSkillUIs [_].pReservedSkillFont);
					m_pSkillUIs[_].pReservedSkillFont = null;
				}
				for (int idx = 0; idx < m_lstReserveSkillData.Count; idx++) {
					if (m_lstReserveSkillData [idx].iCount == _) {
						m_lstReserveSkillData.RemoveAt(idx);
						break;
					}
				}
			}
		}
	}
	
	public void EndNextPhase ()
	{
		m_bNextPhase = false;
	}
	
	public void EnableBackUI (bool bEnable)
	{
		if (m_pBackUI != null) {
			m_pBackUI.gameObject.SetActive (bEnable);
		}
	}
	
	/// <summary>
	/// Starts the hit flash on pUnit's card unless one is already running; UpdateSkillSlot fades
	/// it.
	/// </summary>
	public void PlayUIDmg (GameUnit pUnit)
	{
		int i = 0;
		for (i = 0; i < m_pSkillUIs.Length; i++) {
			if (m_pSkillUIs [i].pCardUnit == pUnit) {
				if (m_pSkillUIs [i].fHitBeginTime == 0f) {
					m_pSkillUIs [i].fHitBeginTime = Time.realtimeSinceStartup;
					if (m_pSkillUIs [i].pHitSprite != null) {
						m_pSkillUIs [i].pHitSprite.gameObject.SetActive (true);
						m_pSkillUIs [i].pHitSprite.color = Color.white;
					}
				}
				return;
			}
		}
	}
	
	/// <summary>
	/// Clears the death look on pUnit's card, showing its bars again.
	/// </summary>
	public void SetSkillUIEnable (GameUnit pUnit)
	{
		if (pUnit == null) {
			return;
		}
		int i = 0;
		for (i = 0; i < m_iNowSlotCount; i++) {
			if (m_pSkillUIs [i] == null || m_pSkillUIs [i].pCardUnit != pUnit) {
				continue;
			}
			SetDeathImgEnable (m_pSkillUIs [i], false);
		}
	}
	
	/// <summary>
	/// In dungeon and daily dungeon play, shows the dungeon's effect description on the
	/// DungeonImmune panel. It sets a 5 s wait and a 2 s fade, 7 s in total, which
	/// UpdateDungeonImmuneUI counts down, and saves the original alphas as fade bases.
	/// </summary>
	public void SetDungeonImmuneString ()
	{
		bool bDungeonType = false;
		
		DungeonInfo pDungeonInfo = null;
		if (DataManager.Instance ().IsDungeonType (m_NowStageType)) {
			pDungeonInfo = DataManager.Instance ().GetDungeonInfo (JCNetworkManager.Instance.GetSelStage ());
			bDungeonType = true;
		}
		if (DataManager.Instance ().IsDailyDungeonType (m_NowStageType)) {
			pDungeonInfo = DataManager.Instance ().GetDailyDungeonInfo (JCNetworkManager.Instance.GetSelStage ());
			bDungeonType = true;
		}
		if (!bDungeonType || pDungeonInfo == null) {
			return;
		}
		m_DungeonImmuneUI = new DungeonImmuneUI ();
		
		Transform[] aTransform = m_pParent.GetComponentsInChildren<Transform> (true);
		int i = 0;
		for (i = 0; i < aTransform.Length; i++) {
			if (aTransform [i].name == "DungeonImmune") {
				m_DungeonImmuneUI.pRootUI = aTransform [i].gameObject;
				m_DungeonImmuneUI.pRootUI.gameObject.SetActive (true);
				break;
			}
		}
		if (m_DungeonImmuneUI.pRootUI != null) {
			UILabel[] aLabels = m_DungeonImmuneUI.pRootUI.GetComponentsInChildren<UILabel> (true);
			for (i = 0; i < aLabels.Length; i++) {
				if (aLabels [i].name == "DungeonImmuneLabel") {
					m_DungeonImmuneUI.DungeonImmuneLabel = aLabels [i];
					m_DungeonImmuneUI.fLabelAlpha = aLabels [i].color.a;
					m_DungeonImmuneUI.DungeonImmuneLabel.text = pDungeonInfo.m_DungeonEffectDesc;
					break;
				}
			}
			UISprite[] aSprites = m_DungeonImmuneUI.pRootUI.GetComponentsInChildren<UISprite> (true);
			for (i = 0; i < aSprites.Length; i++) {
				if (aSprites [i].name == "Sprite") {
					m_DungeonImmuneUI.DungeonImmuneSprite = aSprites [i];
					m_DungeonImmuneUI.fSpriteAlpha = aSprites [i].color.a;
					break;
				}
			}
			m_DungeonImmuneUI.fWaitTime = 5f;
			m_DungeonImmuneUI.fFadeTime = 2f;
			m_DungeonImmuneUI.fRemainTime = m_DungeonImmuneUI.fWaitTime + m_DungeonImmuneUI.fFadeTime;
		}
	}
	
	/// <summary>
	/// Counts down and, inside the fade window, scales the saved alphas by 1 − (fade − remaining),
	/// so 1.5 s remaining gives 0.5. At zero the panel hides and the state is dropped.
	/// </summary>
	public void UpdateDungeonImmuneUI ()
	{
		if (m_DungeonImmuneUI == null) {
			return;
		}
		m_DungeonImmuneUI.fRemainTime -= Time.deltaTime;
		if (m_DungeonImmuneUI.fRemainTime <= 0) {
			if (m_DungeonImmuneUI.pRootUI != null) {
				m_DungeonImmuneUI.pRootUI.gameObject.SetActive (false);
			}
			m_DungeonImmuneUI = null;
			
		} else if (m_DungeonImmuneUI.fRemainTime < m_DungeonImmuneUI.fFadeTime) {
			float fFactor = 1 - (m_DungeonImmuneUI.fFadeTime - m_DungeonImmuneUI.fRemainTime);
			if (m_DungeonImmuneUI.DungeonImmuneSprite != null) {
				m_DungeonImmuneUI.DungeonImmuneSprite.color = new Color (
																		m_DungeonImmuneUI.DungeonImmuneSprite.color.r,
																		m_DungeonImmuneUI.DungeonImmuneSprite.color.g,
																		m_DungeonImmuneUI.DungeonImmuneSprite.color.b,
																		m_DungeonImmuneUI.fSpriteAlpha * fFactor);
			}
			if (m_DungeonImmuneUI.DungeonImmuneLabel != null) {
				m_DungeonImmuneUI.DungeonImmuneLabel.color = new Color (
																		m_DungeonImmuneUI.DungeonImmuneLabel.color.r,
																		m_DungeonImmuneUI.DungeonImmuneLabel.color.g,
																		m_DungeonImmuneUI.DungeonImmuneLabel.color.b,
																		m_DungeonImmuneUI.fLabelAlpha * fFactor);
			}
		}
	}
	
	/// <summary>
	/// Clears the aim preview before the base cleanup.
	/// </summary>
	public override void Release ()
	{
		InitSkillAreaImagePostion();
		base.Release ();
	}
	
	/// <summary>
	/// Removes the aim preview and forgets the stored aim target, ending the area-position
	/// override.
	/// </summary>
	public void InitSkillAreaImagePostion()
	{
		ReleaseDragEffect (false);
		m_pSkillAreaImageUnitInfo = null;
		m_bSkillAreaImagePostionDraw = false;
	}
	
	/// <summary>
	/// Puts the preview effects back to normal speed and turns on the stored-position override used
	/// by UpdateSkillSlot.
	/// </summary>
	public void SetSkillAreaImagePostionDraw()
	{
		if (m_pDragEffect_Order != null && m_pDragEffect_Order.m_pEffectLink != null) {
			Eff_Timescheduler pEff = m_pDragEffect_Order.m_pEffectLink.GetComponent<Eff_Timescheduler> ();

			if (pEff != null) {
				pEff.SetSlowTime(1f);
			}
		}
		if (m_pDragEffect_Line != null && m_pDragEffect_Line.m_pEffectLink != null) {
			Eff_Timescheduler pEff = m_pDragEffect_Line.m_pEffectLink.GetComponent<Eff_Timescheduler> ();
			
			if (pEff != null) {
				pEff.SetSlowTime(1f);
			}
		}
		if (m_pDragEffect_Default != null && m_pDragEffect_Default.m_pEffectLink != null) {
			Eff_Timescheduler pEff = m_pDragEffect_Default.m_pEffectLink.GetComponent<Eff_Timescheduler> ();
			
			if (pEff != null) {
				pEff.SetSlowTime(1f);
			}
		}
		if (m_pDragEffect_Plane != null && m_pDragEffect_Plane.m_pEffectLink != null) {
			Eff_Timescheduler pEff = m_pDragEffect_Plane.m_pEffectLink.GetComponent<Eff_Timescheduler> ();
			
			if (pEff != null) {
				pEff.SetSlowTime(1f);
			}
		}
		m_bSkillAreaImagePostionDraw = true;
	}
	
	/// <summary>
	/// Stores a unit to follow when it has a controlling game unit; otherwise stores a fixed
	/// position and clears the unit.
	/// </summary>
	public void SetSkillAreaImagePostion(GameUnitInfo pUnitInfo, Vector3 vPostion)
	{
		if (pUnitInfo != null && pUnitInfo.m_pControlGameUnit != null) {
			m_pSkillAreaImageUnitInfo = pUnitInfo;
		} else {
			m_pSkillAreaImageUnitInfo = null;
			
			m_pSkillAreaImagePostion = vPostion;
		}
	}
	
	/// <summary>
	/// Gives the followed unit's drawn position or the stored point, and returns whether the
	/// override is on.
	/// </summary>
	public bool GetSkillAreaImagePostion(out Vector3 vPostion)
	{
		if (m_pSkillAreaImageUnitInfo != null && m_pSkillAreaImageUnitInfo.m_pControlGameUnit != null) {
			vPostion = m_pSkillAreaImageUnitInfo.m_pControlGameUnit.GetDraw().GetPosition();
		} else {
			vPostion = m_pSkillAreaImagePostion;
		}
		return m_bSkillAreaImagePostionDraw;
	}
	
	/// <summary>
	/// Returns the mode recorded by SettingUIInfo.
	/// </summary>
	public EPlaySlotType GetNowStageType ()
	{
		return m_NowStageType;
	}
}
