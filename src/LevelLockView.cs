using UnityEngine;

/// <summary>
/// The "opens at level N" notice of a locked menu button: panel, label and lock sprite, shown
/// for m_fLevelLockOpenTime and faded out over m_fLevelLockfadeTime.
/// </summary>
public class LevelLockView
{
	public GameObject m_pLevelLockPanel = null;
	public UILabel m_pLevelLockLabel = null;
	public UISprite m_pLevelLockSprite = null;
	public float m_fLevelLockOpenTime = 0.0f;
	public float m_fLevelLockfadeTime = 0.5f;
}
