// Engine stand-in: a background operation that a coroutine can wait for.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		bool m_bDone;
		internal string m_strScene;	// the level a scene load puts in

		public bool isDone { get { return m_bDone; } }
		public float progress { get { return m_bDone ? 1f : 0f; } }

		internal void Finish() { m_bDone = true; }

		internal override bool IsOver() { return m_bDone; }
	}
}
