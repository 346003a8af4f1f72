// Engine stand-in: a scene object with its components, active state and message sending.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		static List<GameObject> s_lstScene = new List<GameObject>();

		internal List<Component> m_lstComponents = new List<Component>();
		internal Transform m_pTransform;
		internal bool m_bActiveSelf = true;
		internal bool m_bAsset;			// a loaded asset (prefab): not in the scene, no lifecycle
		internal bool m_bBlank;			// from a missing asset: Find and GetComponent make what is asked
		internal bool m_bDontDestroy;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool bAsset)
		{
			this.name = name;
			m_bAsset = bAsset;
			m_pTransform = new Transform();
			m_pTransform.m_pGameObject = this;
			m_lstComponents.Add(m_pTransform);
			if (!bAsset) s_lstScene.Add(this);
		}

		internal static List<GameObject> SceneObjects() { return new List<GameObject>(s_lstScene); }

		internal static void Unregister(GameObject go) { s_lstScene.Remove(go); }

		public Transform transform { get { return m_pTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_bActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_pTransform; t != null; t = t.m_pParent)
					if (!t.gameObject.m_bActiveSelf) return false;
				return true;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value) return;
			m_bActiveSelf = value;
			RefreshTree();
		}

		// Awake / OnEnable / OnDisable of every behaviour under this object after a change of active state
		internal void RefreshTree()
		{
			foreach (Component c in m_lstComponents.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null) b.Refresh();
			}
			if (!activeInHierarchy) EngineHost.StopCoroutinesOf(this);
			foreach (Transform t in m_pTransform.m_lstChildren.ToArray())
				t.gameObject.RefreshTree();
		}

		// --- components

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_pTransform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_pGameObject = this;
			m_lstComponents.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null) b.Refresh();
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_lstComponents)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed) return c;
			return null;
		}

		// on a blank object a missing component is made, so the code that fills it can run
		internal Component GetOrMake(Type type)
		{
			Component c = FindComponent(type);
			if (c == null && m_bBlank && !m_bDestroyed && type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				c = AddComponent(type);
			return c;
		}

		public Component GetComponent(Type type) { return GetOrMake(type); }

		public T GetComponent<T>() { return (T)(object)GetOrMake(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in m_lstComponents)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.m_bDestroyed) return c;
			return GetOrMake(TypeByName(type));
		}

		internal static Type TypeByName(string strName)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == strName && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Object> lst = new List<Object>();
			foreach (Component c in m_lstComponents)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed) lst.Add(c);
			return (Component[])ToArray(lst, typeof(Component).IsAssignableFrom(type) ? type : typeof(Component));
		}

		public T[] GetComponents<T>() { return Typed<T>(GetComponents(typeof(T))); }

		// none under a blank object: one is made on the object itself
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component c = FindInChildren(type, includeInactive);
			if (c == null) c = GetOrMake(type);
			return c;
		}

		Component FindInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return null;
			Component c = FindComponent(type);
			if (c != null) return c;
			foreach (Transform t in m_pTransform.m_lstChildren)
			{
				c = t.gameObject.FindInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Object> lst = new List<Object>();
			CollectInChildren(type, includeInactive, lst);
			return (Component[])ToArray(lst, typeof(Component).IsAssignableFrom(type) ? type : typeof(Component));
		}

		void CollectInChildren(Type type, bool includeInactive, List<Object> lst)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_lstComponents)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed) lst.Add(c);
			foreach (Transform t in m_pTransform.m_lstChildren)
				t.gameObject.CollectInChildren(type, includeInactive, lst);
		}

		public T[] GetComponentsInChildren<T>() { return Typed<T>(GetComponentsInChildren(typeof(T), false)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Typed<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		static T[] Typed<T>(Component[] arr)
		{
			T[] res = new T[arr.Length];
			for (int i = 0; i < arr.Length; i++) res[i] = (T)(object)arr[i];
			return res;
		}

		/// <summary>
		/// Parents are searched whether or not they are active in this stub, unlike Unity, whose
		/// GetComponentInParent(Type) returns only components on active objects unless inactive
		/// ones are asked for.
		/// </summary>
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_pTransform; t != null; t = t.m_pParent)
			{
				Component c = t.gameObject.FindComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		// --- finding

		// an active scene object by name, or by path "a/b/c" ("/a/b" from a root)
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			bool bRoot = name.StartsWith("/");
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy && !go.m_bDestroyed && go.MatchesPath(parts, parts.Length - 1, bRoot)) return go;
			// under a blank object a missing child is made
			for (int k = parts.Length - 2; k >= 0; k--)
			{
				GameObject pTop = Find((bRoot ? "/" : "") + string.Join("/", parts, 0, k + 1));
				if (pTop != null)
				{
					Transform t = pTop.transform.Find(string.Join("/", parts, k + 1, parts.Length - k - 1));
					return t != null ? t.gameObject : null;
				}
			}
			return null;
		}

		bool MatchesPath(string[] parts, int i, bool bRoot)
		{
			if (name != parts[i]) return false;
			Transform p = m_pTransform.m_pParent;
			if (i == 0) return !bRoot || p == null;
			return p != null && p.gameObject.MatchesPath(parts, i - 1, bRoot);
		}

		// --- messages (by reflection, private or public, to every component that has the method)

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal bool Deliver(string methodName, object value)
		{
			bool bFound = false;
			foreach (Component c in m_lstComponents.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_bDestroyed) continue;
				MethodInfo m = Messages.FindWithArg(c.GetType(), methodName, value);
				if (m == null) continue;
				bFound = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				Messages.Call(c, m, args);
			}
			return bFound;
		}
	}
}
