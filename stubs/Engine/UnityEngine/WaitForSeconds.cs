// Engine stand-in: a coroutine wait on scaled game time.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		float m_fSeconds;
		float m_fUntil;

		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }

		internal override void Begin() { m_fUntil = Time.time + m_fSeconds; }
		internal override bool IsOver() { return Time.time >= m_fUntil; }
	}
}
