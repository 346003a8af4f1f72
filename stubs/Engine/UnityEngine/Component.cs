// Engine stand-in: a part attached to a GameObject; forwards the lookups to its object.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_pGameObject;

		public GameObject gameObject { get { return m_pGameObject; } }

		public Transform transform { get { return m_pGameObject != null ? m_pGameObject.m_pTransform : null; } }

		public override string name
		{
			get { return m_pGameObject != null ? m_pGameObject.name : base.name; }
			set { if (m_pGameObject != null) m_pGameObject.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return m_pGameObject.tag; }
			set { m_pGameObject.tag = value; }
		}

		/// <summary>
		/// A tag that is not defined just compares false here; Unity logs an error for it.
		/// </summary>
		public bool CompareTag(string strTag) { return m_pGameObject.tag == strTag; }

		public T GetComponent<T>() { return m_pGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_pGameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_pGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_pGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_pGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_pGameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_pGameObject.GetComponentInParent<T>(); }

	}
}
