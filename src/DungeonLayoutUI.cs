/*
 * Plain data holders for the dungeon screen's UI: a reserve-skill count, item and gold counters,
 * speech bubbles, treasure box items, floating damage numbers, HP bars, skill cards, arena HP bars
 * and the affinity notice. Only GameDmgEffectNode has behaviour of its own, which destroys its
 * spawned objects; the other classes only carry references and timing or state values that other
 * code sets and reads. Several of them carry a bUse flag next to their time and state fields.
 */
using System.Collections.Generic;
using UnityEngine;

///정보가 들어가있는 노드.
public class ReserveSkillInfo
{
	/// <summary>
	/// Starts at zero; nothing in this class changes it, so the count is kept by whoever holds the
	/// node.
	/// </summary>
	public int iCount = 0;
	public ReserveInfo pInfo;
}

public class GameItemCountView
{
	public UILabel pItemCntLabel = null;
	public UILabel pGoldLabel = null;

	public int nItemCnt;
	public int nGoldCnt;
}

///말풍선 하나의 정보.
public class GameWordBox
{
	/// <summary>
	/// The unit the bubble belongs to; the bEnemy flag below goes with the second object and label
	/// pair.
	/// </summary>
	public GameUnit pUnit = null;
	
	public GameObject pWordBoxObj = null;
	public GameObject pEnemyWordBoxObj = null;
	public UILabel pLabel = null;
	public UILabel pEnemyLabel = null;
	
	public bool		bEnemy = false;
	
	public float fTime = 0;
	public float fFinishTime = 0;
	
	public int nState = 0;
	public bool bUse = false;
}

///보물상자 띄우는 UI에 들어갈 아이템 정보.
public class GameTreasureBox_Item
{
	public GameObject pItemObj = null;
	public UIPanel pPanel = null;
	public UITexture pItemSprite = null;
	public int nItemIdx = 0;	
	/// <summary>
	/// Starts at zero and is set only from outside this class.
	/// </summary>
	public int nItemCnt = 0;	//남는 아이템 갯수.
	
	public bool bUse = false;
}

///UI에 뿌려줄 텍스트에 대한 정보를 갖는 노드.
public class GameDmgEffectLst
{
	public int nID;
	/// <summary>
	/// Groups damage nodes under one nID, so one owner can hold several active damage popups in a
	/// single list.
	/// </summary>
	public List<GameDmgEffectNode> lst = new List<GameDmgEffectNode>();
}
public class GameDmgEffectNode
{
    public GameObject   pDmgObj_Num         = null;
    public GameObject   pDmgObj_Fx          = null;
    public UISprite     pCriticalSprite     = null;
    public UISprite     pMissSprite         = null;
	/// <summary>
	/// A fixed array of ten sprite slots; each entry is null until other code assigns it.
	/// </summary>
	public UISprite[] pDmgSprites = new UISprite[10];
	
	public Vector3 vStartPos = new Vector3();
	public Vector3 vViewPos = new Vector3();

	public bool bUse = false;
	public bool bEnemy = false;

	public float fTime = 0.0f;
	public float fRemainTime = 0.0f;
	public int nDmg;	
	
	public int nState = 0;

	/// <summary>
	/// Zero is the default type, which the existing note gives as white text.
	/// </summary>
	public int nDmgType = 0;	//0 기본 데미지: 흰색, 상성 데미지 시 오렌지색

	/// <summary>
	/// Destroys only the two root objects, and skips either one when it is null; the sprite
	/// references, bUse, the timers and the state keep their values, so code that reuses the node
	/// has to reset them itself.
	/// </summary>
	public void Remove()
	{
		if (pDmgObj_Num != null)
		{
			GameObject.DestroyObject(pDmgObj_Num);
		}

		if (pDmgObj_Fx != null)
		{
			GameObject.DestroyObject(pDmgObj_Fx);
		}
	}
}

///체력 바에 대한 정보를 갖는 노드.
public class GameHPView
{
	public GameObject pHPUI = null;
	public UISprite pHPPercent = null;
	public UILabel pLevel = null;
	public UILabel pHP = null;
	/// <summary>
	/// Six buff icon slots, all null until filled from outside.
	/// </summary>
	public UITexture[] pBuffTexs = new UITexture[6];

	public int iNetID = 0;
	
	/// <summary>
	/// Holds the two scale components of the HP sprite for other code to use; both start at zero.
	/// </summary>
	public float fpHPPercentScaleX = 0.0f;
	public float fpHPPercentScaleY = 0.0f;
}

///스킬 UI에 대한 정보를 갖는 노드.
public class GameSkillUI
{
	/// <summary>
	/// Static, so every skill card shares this value and the fade time below, and changing either
	/// one affects all cards at once.
	/// </summary>
	public static float fHITTIME	= 0.1f;
	public static float fHITFADETIME= 0.4f;

	public GameObject pCard = null;
	public GameUnit pCardUnit = null;
	public UISprite pCoolTimeIcon = null;
	public UISprite pSkillCoolTimeSprtie = null;
	public UISprite pDragSprite = null;
	public UISprite pHitSprite = null;

	/// <summary>
	/// Starts at zero and is set only by other code.
	/// </summary>
	public float fHitBeginTime = 0.0f;

	public UISprite pHPSprite = null;
	public float fHPPercent = 0.0f;
	
	public UIButton pSkillButton = null;

	public UI2DEffect pReservedSkillFont = null;
	public UI2DEffect pReadySkill = null;
	public UI2DEffect pActiveSkill = null;
}

///아레나 관련 UI에 대한 정보를 갖는 노드.
public class GameVSUI
{
	public GameObject pArenaObj = null;
	public UISprite pArenaMyHp = null;
	public UISprite pArenaEnemyHp = null;
	public UILabel pArenaEnemyLabel = null;
}

///상성에 대한 UI에 대한 정보를 갖는 노드.
public class DungeonImmuneUI
{
	public UnityEngine.GameObject pRootUI      = null;

	public UISprite DungeonImmuneSprite = null;
	public float fSpriteAlpha;

	public UILabel DungeonImmuneLabel = null;
	public float fLabelAlpha;

	public float fRemainTime = 0f;
	public float fWaitTime = 0f;
	public float fFadeTime = 0f;
}
