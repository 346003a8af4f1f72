/*
 * Runs the two-dice roll display of the New Year event minigame on top of the shared
 * EventNewyearUI flow. Create builds a table of face pairs keyed by move count plus four, finds
 * the effect objects by name and loads six face textures, and InitDice collects the four shot
 * effects. DiceAnimation picks a shot effect and a face pair whose sum matches the move count,
 * then paints both dice. TextAnimation reads the shot index that DiceAnimation stored and shows
 * the matching number effect. CloseUI keeps the UI open while a roll, action, reward or timer is
 * still running.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventNewYearDiceUI : EventNewyearUI
{
	/// <summary>
	/// The values match the literal bounds used below: three random shot effects, four shot effects
	/// and the offset added to the move count, eleven number text effects, and six face textures.
	/// </summary>
	private enum DiceBaseInfo
	{
		DiceBaseMax = 3,
		DiceTotalMax = 4,
		TextTotalMax = 11,
		DiceNumMax = 6
	}

	private struct Dice
	{
		public int OneDice;

		public int TwoDice;

		public Dice(int one, int two)
		{
			OneDice = one;
			TwoDice = two;
		}
	}

	/// <summary>
	/// The outer index is the move count plus four. Each inner list holds the face pairs that sum
	/// to that move count, so list 1 sums to -3 and list 9 sums to 5. List 0 stays empty.
	/// </summary>
	private List<List<Dice>> DiceNumberCases = new List<List<Dice>>();

	/// <summary>
	/// Face values run from -2 to 3. GetDiceIndex adds two, so -2 uses slot 0 (texture dice_1) and
	/// 3 uses slot 5 (dice_6).
	/// </summary>
	private UITextureInfo[] DiceTexture = new UITextureInfo[6];

	public override void Create()
	{
		base.Create();
		for (int i = 0; i < 10; i++)
		{
			DiceNumberCases.Add(new List<Dice>());
		}
		// Each pair sums to its list index minus four. For example, list 5 holds (1, 0), (3, -2)
		// and (2, -1) in both orders, and all of them sum to 1.
		DiceNumberCases[1].Add(new Dice(-1, -2));
		DiceNumberCases[1].Add(new Dice(-2, -1));
		DiceNumberCases[2].Add(new Dice(-2, 0));
		DiceNumberCases[2].Add(new Dice(0, -2));
		DiceNumberCases[3].Add(new Dice(-1, 0));
		DiceNumberCases[3].Add(new Dice(0, -1));
		DiceNumberCases[3].Add(new Dice(-2, 1));
		DiceNumberCases[3].Add(new Dice(1, -2));
		DiceNumberCases[4].Add(new Dice(2, -2));
		DiceNumberCases[4].Add(new Dice(-2, 2));
		DiceNumberCases[4].Add(new Dice(1, -1));
		DiceNumberCases[4].Add(new Dice(-1, 1));
		DiceNumberCases[5].Add(new Dice(1, 0));
		DiceNumberCases[5].Add(new Dice(0, 1));
		DiceNumberCases[5].Add(new Dice(3, -2));
		DiceNumberCases[5].Add(new Dice(-2, 3));
		DiceNumberCases[5].Add(new Dice(2, -1));
		DiceNumberCases[5].Add(new Dice(-1, 2));
		DiceNumberCases[6].Add(new Dice(3, -1));
		DiceNumberCases[6].Add(new Dice(-1, 3));
		DiceNumberCases[6].Add(new Dice(2, 0));
		DiceNumberCases[6].Add(new Dice(0, 2));
		DiceNumberCases[7].Add(new Dice(1, 2));
		DiceNumberCases[7].Add(new Dice(2, 1));
		DiceNumberCases[7].Add(new Dice(3, 0));
		DiceNumberCases[7].Add(new Dice(0, 3));
		DiceNumberCases[8].Add(new Dice(3, 1));
		DiceNumberCases[8].Add(new Dice(1, 3));
		DiceNumberCases[9].Add(new Dice(2, 3));
		DiceNumberCases[9].Add(new Dice(3, 2));
		// Children are matched by exact name, inactive ones included. If two children share a
		// name, the last one visited wins.
		Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			if (componentsInChildren[j].name == "eff_dice_block")
			{
				m_pUserEffect = componentsInChildren[j].gameObject;
			}
			else if (componentsInChildren[j].name == "eff_dice_block_npc")
			{
				m_pEnemyEffect = componentsInChildren[j].gameObject;
			}
			else if (componentsInChildren[j].name == "eff_dice_block_arrow")
			{
				m_pArrowEffect = componentsInChildren[j].gameObject;
			}
			else if (componentsInChildren[j].name == "eff_dice_start")
			{
				m_pStartEffect = componentsInChildren[j].gameObject;
			}
		}
		for (int k = 0; k < 6; k++)
		{
			DiceTexture[k] = UIManager.Instance().GetUITex("dice/dice_" + (k + 1));
		}
		// Game points start from the owned count of item material 20154, or zero when the network
		// manager has no entry for it.
		JCItemMaterial itemMaterialInfo = JCNetworkManager.Instance.GetItemMaterialInfo(20154);
		if (itemMaterialInfo != null)
		{
			UpdateGamePoint(itemMaterialInfo.m_Count);
		}
		else
		{
			UpdateGamePoint(0);
		}
	}

	protected override void InitDice()
	{
		// No text effect objects are kept here; TextAnimation creates the number effect through
		// UIManager on each roll.
		m_pShotEffect = new GameObject[4];
		m_pTextEffect = new GameObject[0];
		Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "eff_dice_shot01")
			{
				m_pShotEffect[0] = componentsInChildren[i].gameObject;
			}
			else if (componentsInChildren[i].name == "eff_dice_shot02")
			{
				m_pShotEffect[1] = componentsInChildren[i].gameObject;
			}
			else if (componentsInChildren[i].name == "eff_dice_shot03")
			{
				m_pShotEffect[2] = componentsInChildren[i].gameObject;
			}
			else if (componentsInChildren[i].name == "eff_dice_shot04")
			{
				m_pShotEffect[3] = componentsInChildren[i].gameObject;
			}
		}
	}

	protected override void DiceAnimation()
	{
		// Doubles always use the fourth shot effect (index 3). Other rolls pick one of the first
		// three, because the int overload of Random.Range excludes its upper bound.
		if (GetDiceDubleState())
		{
			m_iEffectShotID = GetDiceDubleIndex();
		}
		else
		{
			m_iEffectShotID = GetDiceBaseIndex();
		}
		Dice diceCasesRandom = GetDiceCasesRandom();
		if (m_pShotEffect.Length > m_iEffectShotID && !(m_pShotEffect[m_iEffectShotID] == null))
		{
			SkinnedMeshRenderer[] componentsInChildren = m_pShotEffect[m_iEffectShotID].GetComponentsInChildren<SkinnedMeshRenderer>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == "dice_01")
				{
					// A face value becomes a texture slot by adding two. For example, the pair (3,
					// -1) for move count 2 shows dice_6 and dice_2.
					componentsInChildren[i].material.mainTexture = DiceTexture[GetDiceIndex(diceCasesRandom.OneDice)].GetTex();
				}
				else if (componentsInChildren[i].name == "dice_02")
				{
					componentsInChildren[i].material.mainTexture = DiceTexture[GetDiceIndex(diceCasesRandom.TwoDice)].GetTex();
				}
			}
		}
	}

	private string GetTextEffectName(int Index)
	{
		// The index is the move count plus four, so 0 is the -4 effect, 4 is the zero effect and
		// 10 is the +6 effect. Any other index yields an empty name.
		switch (Index)
		{
		case 0:
			return "FxDiceNumberM04";
		case 1:
			return "FxDiceNumberM03";
		case 2:
			return "FxDiceNumberM02";
		case 3:
			return "FxDiceNumberM01";
		case 4:
			return "FxDiceNumber00";
		case 5:
			return "FxDiceNumber01";
		case 6:
			return "FxDiceNumber02";
		case 7:
			return "FxDiceNumber03";
		case 8:
			return "FxDiceNumber04";
		case 9:
			return "FxDiceNumber05";
		case 10:
			return "FxDiceNumber06";
		default:
			return string.Empty;
		}
	}

	protected override void TextAnimation()
	{
		// The number effect is skipped when the shot index is outside the four shot effects, or
		// when the move count plus four is past the eleven text effects.
		if (m_iEffectShotID >= 4)
		{
			return;
		}
		m_iEffectTextID = GetDiceTotlaIndex();
		if (m_iEffectTextID >= 11)
		{
			return;
		}
		UI2DEffect uI2DEffect = UIManager.Instance().Create2DEffect(GetTextEffectName(m_iEffectTextID));
		if (uI2DEffect != null)
		{
			UIManager.Instance().SetUI2DEffectPos(uI2DEffect, new Vector3(m_pParent.transform.localPosition.x, m_pParent.transform.localPosition.y, m_pParent.transform.localPosition.z));
		}
		// CloseUI refuses to close while this timer is above zero.
		m_fActionFrame = 1.5f;
		Transform transform = null;
		Transform[] componentsInChildren = uI2DEffect.m_pEffect.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "text_dubble")
			{
				transform = componentsInChildren[i];
			}
		}
		// The text_dubble child of the number effect is shown only for doubles. Both branches play
		// the same result sound.
		if (GetDiceDubleState())
		{
			SoundManager.Instance().PlayEffect("BOARD_CASTRESULT2");
			if ((bool)transform)
			{
				SetActive(transform, true);
			}
		}
		else
		{
			SoundManager.Instance().PlayEffect("BOARD_CASTRESULT2");
			if ((bool)transform)
			{
				SetActive(transform, false);
			}
		}
	}

	/// <summary>
	/// Doubles split the move count evenly, so 4 gives (2, 2). Other rolls draw a random pair from
	/// the list at move count plus four. An index past the table falls back to (0, 0), and so does
	/// the empty list 0, where Random.Range(0, 0) returns 0.
	/// </summary>
	private Dice GetDiceCasesRandom()
	{
		int diceTotlaIndex = GetDiceTotlaIndex();
		DataManager.Log("m_DiceValue " + m_nowAction.m_DiceValue);
		DataManager.Log("m_ExtraChance " + m_nowAction.m_ExtraChance);
		DataManager.Log("m_iMoveCount " + m_iMoveCount);
		DataManager.Log("DiceIndex " + diceTotlaIndex);
		if (GetDiceDubleState())
		{
			return new Dice(m_iMoveCount / 2, m_iMoveCount / 2);
		}
		if (DiceNumberCases.Count <= diceTotlaIndex)
		{
			return new Dice(0, 0);
		}
		int num = Random.Range(0, DiceNumberCases[diceTotlaIndex].Count);
		DataManager.Log("RandomNum " + num);
		if (DiceNumberCases[diceTotlaIndex].Count <= num)
		{
			return new Dice(0, 0);
		}
		return DiceNumberCases[diceTotlaIndex][num];
	}

	private int DiceCaseSize(int DiceIndex)
	{
		if (DiceNumberCases.Count <= DiceIndex)
		{
			return 0;
		}
		return DiceNumberCases[DiceIndex].Count;
	}

	private bool GetDiceDubleState()
	{
		if (m_nowAction.m_ExtraChance == 1)
		{
			return true;
		}
		return false;
	}

	private int GetDiceDubleIndex()
	{
		return 3;
	}

	private int GetDiceBaseIndex()
	{
		return Random.Range(0, 3);
	}

	private int GetDiceTotlaIndex()
	{
		return m_iMoveCount + 4;
	}

	private int GetDiceIndex(int DiceValue)
	{
		return DiceValue + 2;
	}

	public override bool CloseUI()
	{
		// This returns true either way. The UI stays open while a roll is starting, queued actions
		// remain, a reward other than MAX is pending, the action timer is above zero, or the
		// portrait is shown.
		if (m_bStart || (m_pAction != null && m_iAction < m_pAction.Length) || m_RewardType != EventNewyearUI.eRewardType.MAX || !(m_fActionFrame <= 0f) || m_pPortrait.activeSelf)
		{
			return true;
		}
		base.CloseUI();
		UIManager.Instance().RemoveUI("EventNewYearDiceUI");
		return true;
	}

	protected override string GetSongpyeonAlertTextID()
	{
		return "Minigame_DiceLack_Popup";
	}

	protected override string GetCoinEffectName()
	{
		return "FxDiceCoinConsume";
	}
}
