// Engine stand-in: scene loading. No scene is written here: a load ends the objects of the old scene
// (all roots not marked DontDestroyOnLoad) on the next frame and then reports done.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.AddLoad(op);
			return op;
		}
	}
}
