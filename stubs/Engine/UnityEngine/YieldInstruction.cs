// Engine stand-in: what a coroutine yields to wait; the host asks whether the wait is over.
namespace UnityEngine
{
	public class YieldInstruction
	{
		internal virtual void Begin() { }
		internal virtual bool IsOver() { return true; }
	}
}
