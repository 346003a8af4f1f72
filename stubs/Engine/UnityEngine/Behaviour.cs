// Engine stand-in: a component that can be enabled; runs Awake / OnEnable / OnDisable as its state changes.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		internal bool m_bAwoken;
		internal bool m_bOnEnabled;	// OnEnable called, OnDisable not yet

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				Refresh();
			}
		}

		// calls what the engine calls on a change of state (scene objects only)
		internal void Refresh()
		{
			if (m_bDestroyed || m_pGameObject == null || m_pGameObject.m_bAsset) return;
			bool bActive = m_pGameObject.activeInHierarchy;
			if (bActive && !m_bAwoken)
			{
				m_bAwoken = true;
				EngineHost.Register(this);
				Messages.Send(this, "Awake");
				if (m_bDestroyed) return;
			}
			bool bOn = m_pGameObject.activeInHierarchy && m_bEnabled;
			if (bOn && !m_bOnEnabled) { m_bOnEnabled = true; Messages.Send(this, "OnEnable"); }
			else if (!bOn && m_bOnEnabled) { m_bOnEnabled = false; Messages.Send(this, "OnDisable"); }
		}
	}
}
