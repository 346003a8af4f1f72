// Engine stand-in: the listener of the scene (held state; no output).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
