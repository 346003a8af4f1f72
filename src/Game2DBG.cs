using UnityEngine;

/// <summary>
/// A 2D background camera of the lobby that follows the main camera sideways at its own rate
/// (parallax). The lobby calls Update after it moves the camera.
/// </summary>
public class Game2DBG : MonoBehaviour
{
	public Transform m_pFollow;				// 따라갈 카메라
	public float m_fRate = 1.0f;

	protected bool m_bInit;
	protected Vector3 m_vStartPos;
	protected float m_fFollowStartX;

	public void Update()
	{
		if (m_pFollow == null)
			return;

		if (m_bInit == false)
		{
			m_bInit = true;
			m_vStartPos = transform.localPosition;
			m_fFollowStartX = m_pFollow.localPosition.x;
		}

		transform.localPosition = new Vector3(m_vStartPos.x + (m_pFollow.localPosition.x - m_fFollowStartX) * m_fRate, m_vStartPos.y, m_vStartPos.z);
	}
}
