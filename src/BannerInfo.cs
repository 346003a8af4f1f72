/// <summary>
/// A rolling banner from the server: the image file, the screen or URL it links to, and the
/// language and device it is meant for. The texture is loaded on demand.
/// </summary>
public class BannerInfo
{
	public string m_FileName;
	public EUIName m_LinkType;
	public string m_LinkPath;
	public ELanguageType m_LanguageType;
	public EDeviceType m_DeviceType;
	public UITextureInfo m_TextureInfo;

	public BannerInfo(string strFileName, EUIName eLinkType, string strLinkPath, ELanguageType eLanguageType, EDeviceType eDeviceType)
	{
		m_FileName = strFileName;
		m_LinkType = eLinkType;
		m_LinkPath = strLinkPath;
		m_LanguageType = eLanguageType;
		m_DeviceType = eDeviceType;
	}
}
