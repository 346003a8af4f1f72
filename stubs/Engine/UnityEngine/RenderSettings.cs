// Engine stand-in: scene render settings (held only).
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
}
