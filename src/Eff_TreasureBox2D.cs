using UnityEngine;

/// <summary>
/// The icon of an item taken from a treasure box: it rises for a moment, then the item is counted
/// into the battle's loot and the icon is removed.
/// </summary>
public class Eff_TreasureBox2D : MonoBehaviour
{
	public static float SHOWTIME = 1.0f;

	protected GameTreasureBox_Item m_pItem;
	protected float m_fTime;
	protected bool m_bPlay;

	public void SetActive(GameTreasureBox_Item pItem, int iItemID, int iItemCount)
	{
		m_pItem = pItem;
		m_pItem.bUse = true;
		m_fTime = 0.0f;
		m_bPlay = true;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (m_bPlay == false)
			return;

		m_fTime += Time.deltaTime;
		transform.localPosition = transform.localPosition + new Vector3(0.0f, Time.deltaTime * 30.0f, 0.0f);
		if (m_fTime < SHOWTIME)
			return;

		m_bPlay = false;
		DropItemUI pDropUI = UIManager.Instance().GetUI("DropItemUI") as DropItemUI;
		if (pDropUI != null)
			pDropUI.DelTresureBox_Item(m_pItem);
		m_pItem.bUse = false;
	}
}
