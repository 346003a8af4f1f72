// Engine stand-in: the immediate-mode GUI; nothing is drawn here.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}
}
