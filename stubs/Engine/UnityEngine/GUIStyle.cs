// Engine stand-in: an immediate-mode GUI style (held only; nothing is drawn).
namespace UnityEngine
{
	public class GUIStyle
	{
	}
}
