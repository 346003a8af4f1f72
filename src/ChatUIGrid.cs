using UnityEngine;

/// <summary>
/// Grid of chat lines: lays its active children out top-down, each as tall as its label's text
/// (a line of font size, at least one cell), so long messages take several lines.
/// </summary>
public class ChatUIGrid : MonoBehaviour
{
	public float cellHeight = 30.0f;
	public int m_iFontSize = 0;

	/// <summary>
	/// Returns true while all lines fit in the clip area of the panel above, false once the
	/// lines are taller than it (the view then scrolls to the newest line).
	/// </summary>
	public bool Reposition()
	{
		float fY = 0.0f;
		foreach (Transform t in transform)
		{
			if (t.gameObject.activeSelf == false) continue;

			t.localPosition = new Vector3(t.localPosition.x, -fY, t.localPosition.z);

			float fHeight = cellHeight;
			UILabel[] pLabels = t.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < pLabels.Length; i++)
			{
				if (m_iFontSize > 0) pLabels[i].transform.localScale = new Vector3(m_iFontSize, m_iFontSize, 1.0f);
				float fLabel = pLabels[i].relativeSize.y * pLabels[i].transform.localScale.y;
				if (fLabel > fHeight) fHeight = fLabel;
			}
			fY += fHeight;
		}

		UIPanel pPanel = GetComponentInParent<UIPanel>();
		if (pPanel == null || pPanel.clipRange.w <= 0.0f) return true;
		return fY <= pPanel.clipRange.w;
	}

	public void SetFontSize(int iSize)
	{
		m_iFontSize = iSize;
		Reposition();
	}
}
