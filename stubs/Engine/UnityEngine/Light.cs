// Engine stand-in: a light (held state).
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
