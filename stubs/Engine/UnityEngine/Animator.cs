// Engine stand-in: the state-machine animation player: the state asked to play and the clip of that name in its controller.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		RuntimeAnimatorController m_pController;
		string m_strState;

		// a blank object's Animator has a controller with no clips
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get
			{
				if (m_pController == null && m_pGameObject != null && m_pGameObject.m_bBlank) m_pController = new RuntimeAnimatorController();
				return m_pController;
			}
			set { m_pController = value; }
		}

		public void Play(string stateName) { Play(stateName, -1); }

		public void Play(string stateName, int layer) { m_strState = stateName; }

		public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			RuntimeAnimatorController c = runtimeAnimatorController;
			if (c == null || layerIndex != 0) return new AnimatorClipInfo[0];
			foreach (AnimationClip a in c.animationClips)
				if (a != null && (m_strState == null || a.name == m_strState))
				{
					AnimatorClipInfo info = new AnimatorClipInfo();
					info.clip = a;
					info.weight = 1f;
					return new AnimatorClipInfo[] { info };
				}
			return new AnimatorClipInfo[0];
		}
	}
}
