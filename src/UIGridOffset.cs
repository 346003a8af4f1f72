using UnityEngine;

/// <summary>
/// Put on a row of a grid: cellOffset is the extra height the row takes below its cell, and the
/// rows after it in the parent move down by it.
/// </summary>
public class UIGridOffset : MonoBehaviour
{
	public float cellOffset = 0.0f;
	float m_fApplied = 0.0f;

	void LateUpdate()
	{
		if (cellOffset == m_fApplied || transform.parent == null) return;

		float fDelta = cellOffset - m_fApplied;
		m_fApplied = cellOffset;

		bool bAfter = false;
		foreach (Transform t in transform.parent)
		{
			if (bAfter)
				t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y - fDelta, t.localPosition.z);
			else if (t == transform)
				bAfter = true;
		}
	}
}
