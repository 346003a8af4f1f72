/// <summary>
/// A dungeon group as its tab shows it. The server sends each group's state as eSTATE.
/// </summary>
public class DungeonGroupInfo
{
	public enum eSTATE
	{
		CLOSE,
		OPEN,
	}

	public int m_Index;
	public string m_Name;
	public string m_Desc;
	public string m_EnemyDesc;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_Index);
		pFile.ReadString(out m_Name);
		pFile.ReadString(out m_Desc);
		pFile.ReadString(out m_EnemyDesc);
	}
}
