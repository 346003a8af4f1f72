
/// <summary>
/// One line of a tutorial story script: its game text and its voice, as an intro line.
/// </summary>
public class StoryData : IntroData
{
}
