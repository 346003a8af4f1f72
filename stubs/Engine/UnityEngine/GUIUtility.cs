// Engine stand-in: the system clipboard, held in the process.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static string systemCopyBuffer = "";
	}
}
