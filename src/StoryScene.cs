
/// <summary>
/// Scene that only logs on start and end. When CreateSceneUI is called, it stops the background
/// music, loads the scene named "empty" asynchronously and adds the story selection popup, which
/// its callback shows.
/// </summary>
public class StoryScene : SceneBase
{
    public StoryScene()
	{
	}

	public override void Create()
	{
		m_eNowScene = SceneType.EScene_Story;
	}

	public override void Update()
    {
		UIManager pUIManager = UIManager.Instance();
		if (pUIManager == null)
		{
			return;
		}

    }


    public override void SceneStart()
    {
        DataManager.Log("Story Scene Start");
    }


    public override void SceneEnd(SceneType eChangeScene)
    {
        DataManager.Log("Story Scene End");
    }

    public override void CreateSceneUI()
    {
        SoundManager.Instance().StopBGM();
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("empty");
        
        UIManager.Instance().AddUI("StorySelPopupUI", OnStoryUI, 0);
    }

    public void OnStoryUI(UIBase pUI, int iSel)
    {
        // The popup is kept and shown only when the added UI is a StorySelPopupUI.
        m_pStoryUI = pUI as StorySelPopupUI;
		if (m_pStoryUI == null)
		{
			return;
		}

        m_pStoryUI.SetActive(true);
    }
    
    protected StorySelPopupUI m_pStoryUI;
}
