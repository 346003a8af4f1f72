// Engine stand-in: the legacy animation player: its clips by name and which one plays, timed on game time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		List<AnimationState> m_lstStates = new List<AnimationState>();
		AnimationState m_pPlaying;
		float m_fStart;

		public AnimationState this[string name]
		{
			get
			{
				AddDefault();
				return m_lstStates.Find(x => x.name == name);
			}
		}

		// the default clip has a state of its name
		void AddDefault()
		{
			if (clip != null && !m_lstStates.Exists(x => x.name == clip.name)) AddState(clip, clip.name);
		}

		AnimationState AddState(AnimationClip c, string name)
		{
			AnimationState s = new AnimationState();
			s.name = name;
			s.clip = c;
			s.wrapMode = c.wrapMode;
			m_lstStates.Add(s);
			return s;
		}

		public void AddClip(AnimationClip c, string newName)
		{
			m_lstStates.RemoveAll(x => x.name == newName);
			AddState(c, newName);
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			if (m_pPlaying != null) m_pPlaying.enabled = false;
			m_pPlaying = s;
			s.enabled = true;
			m_fStart = Time.time;
			return true;
		}

		// a looping clip plays until stopped; another until its length has passed at its speed
		public bool isPlaying
		{
			get
			{
				if (m_pPlaying == null) return false;
				WrapMode w = m_pPlaying.wrapMode != WrapMode.Default ? m_pPlaying.wrapMode : wrapMode;
				return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever
					|| (Time.time - m_fStart) * m_pPlaying.speed < m_pPlaying.length;
			}
		}

		public IEnumerator GetEnumerator()
		{
			AddDefault();
			return m_lstStates.ToArray().GetEnumerator();
		}
	}
}
