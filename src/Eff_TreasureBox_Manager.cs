/*
 * Spawns treasure boxes at drop points and moves them each frame until they open. Create registers
 * this object as Instance() and empties the box list. MakeTreasureBox adds a box with its landing
 * point, and Update ticks every box, dropping it from the list once it opens or is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drops the treasure boxes of dead enemies inside the visible field and opens them in turn.
/// Made by the game scene; Instance() is the last one created.
/// </summary>
public class Eff_TreasureBox_Manager
{
	public static string REWARDEFFECT = "TREASURE_BOX";

	static Eff_TreasureBox_Manager m_Instance;

	protected List<Eff_TreasureBox> m_Boxes = new List<Eff_TreasureBox>();

	public static Eff_TreasureBox_Manager Instance()
	{
		return m_Instance;
	}

	public void Create()
	{
		m_Instance = this;
		m_Boxes.Clear();
	}

	public void LoadRewardEff()
	{
		if (EffectManager.Instance() != null)
			EffectManager.Instance().GetEffectData(REWARDEFFECT);
	}

	public void MakeTreasureBox(Vector3 vPos, int[] iItemIDs, int[] iItemCounts, int iItemCount)
	{
		if (iItemCount <= 0)
			return;

		GameObject pBoxObj = null;
		EffectElement pElement = (EffectManager.Instance() != null) ? EffectManager.Instance().PlayEffect(REWARDEFFECT, vPos, 0.0f) : null;
		if (pElement != null)
			pBoxObj = pElement.m_pEffectLink;
		// Without an effect instance a bare object is made, so the box still flies and opens.
		if (pBoxObj == null)
			pBoxObj = new GameObject("TreasureBox");

		// 떨어질 자리는 화면 안쪽
		Vector3 vTarget = vPos;
		DropItemUI pDropUI = UIManager.Instance().GetUI("DropItemUI") as DropItemUI;
		// The landing x moves up to one unit either way, clamped to DropItemUI's x range: 4.8 +
		// 0.7 = 5.5 with a max of 5 lands at 5.
		if (pDropUI != null && pDropUI.m_vMaxPostion.x > pDropUI.m_vMinPostion.x)
			vTarget.x = Mathf.Clamp(vPos.x + Random.Range(-1.0f, 1.0f), pDropUI.m_vMinPostion.x, pDropUI.m_vMaxPostion.x);
		vTarget.y = 0.0f;

		Eff_TreasureBox pBox = pBoxObj.GetComponent<Eff_TreasureBox>();
		if (pBox == null)
			pBox = pBoxObj.AddComponent<Eff_TreasureBox>();
		pBox.SetBox(vPos, vTarget, iItemIDs, iItemCounts, iItemCount);
		m_Boxes.Add(pBox);
	}

	public void Update()
	{
		for (int i = 0; i < m_Boxes.Count; i++)
		{
			// Destroyed boxes compare equal to null; i-- keeps RemoveAt from skipping the next
			// box.
			if (m_Boxes[i] == null || m_Boxes[i].UpdateBox(Time.deltaTime))
			{
				m_Boxes.RemoveAt(i);
				i--;
			}
		}
	}
}
