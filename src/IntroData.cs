
/// <summary>
/// One line of an intro script: its game text and its voice.
/// </summary>
public class IntroData
{
	public string m_sTextID;
	public string m_sAudioID;
}
