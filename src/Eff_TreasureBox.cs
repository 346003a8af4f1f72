using UnityEngine;

/// <summary>
/// A treasure box dropped by a dead enemy. It flies from the enemy to its landing point, and opens
/// there after a while (or at once through BoxOpen), showing its items in DropItemUI.
/// </summary>
public class Eff_TreasureBox : MonoBehaviour
{
	public int[] m_iItemIDs;
	public int[] m_iItemCounts;
	public int m_iItemCount;
	public bool m_bOpen;

	protected Vector3 m_vStartPos;
	protected Vector3 m_vTargetPos;
	protected float m_fTime;

	public static float FLYTIME = 0.5f;			// 떨어지는 시간
	public static float OPENTIME = 1.5f;		// 열리는 시간

	public void SetBox(Vector3 vStartPos, Vector3 vTargetPos, int[] iItemIDs, int[] iItemCounts, int iItemCount)
	{
		m_vStartPos = vStartPos;
		m_vTargetPos = vTargetPos;
		m_iItemIDs = iItemIDs;
		m_iItemCounts = iItemCounts;
		m_iItemCount = iItemCount;
		m_fTime = 0.0f;
		transform.position = vStartPos;
	}

	// 열리면 true
	public bool UpdateBox(float fDelta)
	{
		if (m_bOpen)
			return true;

		m_fTime += fDelta;
		float fRate = Mathf.Min(1.0f, m_fTime / FLYTIME);
		Vector3 vPos = Vector3.Lerp(m_vStartPos, m_vTargetPos, fRate);
		vPos.y += Mathf.Sin(fRate * Mathf.PI) * 1.5f;
		transform.position = vPos;

		if (m_fTime >= OPENTIME)
			BoxOpen();
		return m_bOpen;
	}

	public void BoxOpen()
	{
		if (m_bOpen)
			return;

		m_bOpen = true;
		DropItemUI pDropUI = UIManager.Instance().GetUI("DropItemUI") as DropItemUI;
		for (int i = 0; pDropUI != null && i < m_iItemCount; i++)
			pDropUI.SetTresureBox_Item(gameObject, m_iItemIDs[i], m_iItemCounts[i]);

		Destroy(gameObject);
	}
}
