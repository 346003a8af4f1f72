
/// <summary>
/// Rolling banner for one random-box main entry: SetInfo looks the entry up by ID, then LoadTexture
/// loads its banner textures from a per-language path and passes their count to the drag grid.
/// </summary>
class GotchRollingBanner : RollingBanner
{
	RandomboxMain	m_RandomboxMain;

	public GotchRollingBanner()
	{
	}

	public void SetInfo(int ID)
	{
		m_RandomboxMain = DataManager.Instance().GetRandomboxMainItem(ID);

		LoadTexture();
	}

	public override void LoadTexture()
	{
		// 텍스쳐 정보 셋팅
		if(null == m_RandomboxMain)
			return;	// 아직 데이터 셋팅 전임

		// Counts image entries with a non-empty name; LoadTexture returns early until SetInfo has
		// supplied the entry.
		int		TexNum = 0;
		for(int i = 0; i < m_RandomboxMain.GetImageSize(); i++)
		{
			if(m_RandomboxMain.GetImageFile(i) != string.Empty)
				TexNum++;
		}

		m_TextureInfoList = new UITextureInfo[TexNum];

		for(int i = 0; i < TexNum; i++)
			m_TextureInfoList[i] = UIManager.Instance().GetUITex(string.Format("gotchashop_{0}/mainbanner/{1}",
							DataManager.Instance().m_Language.ToLower(),
							m_RandomboxMain.GetImageFile(i)));

		m_DragGrid.SetSetting(TexNum, m_Focus);
		SetTexture();
	}
}
