// Engine stand-in: a coroutine wait on unscaled time.
namespace UnityEngine
{
	public class WaitForSecondsRealtime : YieldInstruction
	{
		float m_fSeconds;
		float m_fUntil;

		public WaitForSecondsRealtime(float time) { m_fSeconds = time; }

		internal override void Begin() { m_fUntil = Time.realtimeSinceStartup + m_fSeconds; }
		internal override bool IsOver() { return Time.realtimeSinceStartup >= m_fUntil; }
	}
}
