/// <summary>
/// A gacha box tab: its box type, banners and web page.
/// </summary>
public class RandomboxMain
{
	int m_iBoxType;
	int m_iTabShow;
	string m_strUrl;
	string m_strSubImageFile;
	string[] m_strImageFile = new string[3];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_iBoxType);
		pFile.ReadNumber(out m_iTabShow);
		pFile.ReadString(out m_strUrl);
		pFile.ReadString(out m_strSubImageFile);
		for (int i = 0; i < m_strImageFile.Length; ++i)
			pFile.ReadString(out m_strImageFile[i]);
	}

	public int GetBoxType()
	{
		return m_iBoxType;
	}

	public int GetTabShow()
	{
		return m_iTabShow;
	}

	public string GetUrl()
	{
		return m_strUrl;
	}

	public string GetSubImageFile()
	{
		return m_strSubImageFile;
	}

	public int GetImageSize()
	{
		return m_strImageFile.Length;
	}

	/// <summary>
	/// A banner file name; an empty string for an unused slot.
	/// </summary>
	public string GetImageFile(int iIndex)
	{
		return m_strImageFile[iIndex];
	}
}
