
/// <summary>
/// One line of a tutorial story script: its game text and its voice.
/// </summary>
public class StoryData
{
	public string m_sTextID;
	public string m_sAudioID;
}
