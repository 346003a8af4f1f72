// Engine stand-in: a particle system's play state and settings (no particles).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant;

			public MinMaxCurve(float constant) { this.constant = constant; }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		// the main settings, read and written through to the system
		public struct MainModule
		{
			ParticleSystem m_pSystem;

			internal MainModule(ParticleSystem system) { m_pSystem = system; }

			public MinMaxCurve startSize
			{
				get { return new MinMaxCurve(m_pSystem.startSize); }
				set { m_pSystem.startSize = value.constant; }
			}

			public MinMaxCurve startSpeed
			{
				get { return new MinMaxCurve(m_pSystem.startSpeed); }
				set { m_pSystem.startSpeed = value.constant; }
			}
		}

		public float startSize = 1f;
		public float startSpeed = 1f;
		public float playbackSpeed = 1f;
		bool m_bPlaying = true;

		public MainModule main { get { return new MainModule(this); } }

		public bool isPlaying { get { return m_bPlaying; } }

		/// <summary>
		/// Play and Pause only flip the flag that isPlaying reports. Unlike Unity, no particles are
		/// ever emitted.
		/// </summary>
		public void Play() { m_bPlaying = true; }
		public void Pause() { m_bPlaying = false; }
	}
}
