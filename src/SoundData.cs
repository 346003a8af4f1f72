using UnityEngine;

/// <summary>
/// One entry of the sound list; the clip is loaded on first use.
/// </summary>
public class SoundData
{
	public string strID;
	public string strFile;
	public eSoundType eType;
	public AudioClip pClip;
	public bool m_bLoad;
}
