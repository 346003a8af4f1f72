// Engine stand-in: scene loading. A load ends the objects of the old scene (all roots not marked DontDestroyOnLoad)
// on the next frame, puts in the level's objects if its view data/Resources/levels/<name>.prefab exists (levels are
// not written here otherwise), and then reports done.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			op.m_strScene = sceneName;
			EngineHost.AddLoad(op);
			return op;
		}
	}
}
