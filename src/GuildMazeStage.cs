/// <summary>
/// The guild maze map: text keys of its name and story, and the map file.
/// </summary>
public class GuildMazeStage
{
	int m_iID;
	string m_strStageName;
	string m_strStageStory;
	string m_strStageMapName;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iID);
		pFile.ReadString(out m_strStageName);
		pFile.ReadString(out m_strStageStory);
		pFile.ReadString(out m_strStageMapName);
	}

	public string GetStageName()
	{
		return m_strStageName;
	}

	public string GetStageStory()
	{
		return m_strStageStory;
	}

	public string GetStageMapName()
	{
		return m_strStageMapName;
	}
}
