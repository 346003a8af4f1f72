using UnityEngine;

/// <summary>
/// Power saving: while it is on (the continue screen's battery mode), the frame rate can be
/// lowered; the title stops it while the patch runs.
/// </summary>
public class GameProcessSetting
{
	private static GameProcessSetting m_Instance = null;

	const int POWERSAVING_FRAME = 15;

	protected bool m_bPowersaving = false;
	protected bool m_bStop = false;

	public static GameProcessSetting getInstance()
	{
		if (m_Instance == null)
			m_Instance = new GameProcessSetting();
		return m_Instance;
	}

	/// <summary>
	/// Turns power saving on or off; off puts the player's frame rate back.
	/// </summary>
	public void SettingPowersavingTime(bool bPowersaving)
	{
		m_bPowersaving = bPowersaving;
		if (bPowersaving == false)
			DataManager.Instance().DefaultFrame(-1);
	}

	public void PowersavingLow()
	{
		if (m_bPowersaving && m_bStop == false)
			Application.targetFrameRate = POWERSAVING_FRAME;
	}

	/// <summary>
	/// The continue screen's battery button: lowers at once.
	/// </summary>
	public void ContinueUIPowersavingLow()
	{
		PowersavingLow();
	}

	public void PowersavingStop()
	{
		m_bStop = true;
	}

	public void PowersavingStart()
	{
		m_bStop = false;
	}
}
