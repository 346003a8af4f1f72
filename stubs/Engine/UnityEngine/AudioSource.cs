// Engine stand-in: a sound player; holds its state and plays for the clip's length in game time, with no output.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool m_bPlaying;
		float m_fStart;

		public bool isPlaying
		{
			get { return m_bPlaying && clip != null && (loop || Time.time - m_fStart < clip.length); }
		}

		public void Play()
		{
			m_bPlaying = true;
			m_fStart = Time.time;
		}

		public void Stop() { m_bPlaying = false; }
	}
}
