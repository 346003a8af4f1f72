// Engine stand-in: the priority of a background load (held only).
namespace UnityEngine
{
	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4,
	}
}
