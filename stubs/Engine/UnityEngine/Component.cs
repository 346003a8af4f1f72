// Engine stand-in: a part attached to a GameObject; forwards the lookups to its object.
using System;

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

		public bool CompareTag(string strTag) { return m_pGameObject.tag == strTag; }

		public Component GetComponent(Type type) { return m_pGameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_pGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_pGameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return m_pGameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return m_pGameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return m_pGameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return m_pGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_pGameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return m_pGameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_pGameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_pGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_pGameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return m_pGameObject.GetComponentInParent(type); }
		public T GetComponentInParent<T>() { return m_pGameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { m_pGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_pGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_pGameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_pGameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_pGameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_pGameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_pGameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_pGameObject.BroadcastMessage(methodName, parameter, options); }
	}
}
