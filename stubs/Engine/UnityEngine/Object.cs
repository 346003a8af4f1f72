// Engine stand-in: the base of every engine object (name, destroyed-is-null, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_iNextID = 0;
		internal int m_iInstanceID = ++s_iNextID;
		internal bool m_bDestroyed;
		string m_strName = "";

		public HideFlags hideFlags;

		public virtual string name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public int GetInstanceID() { return m_iInstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// a destroyed object compares equal to null, as in the engine
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool bA = IsNull(a), bB = IsNull(b);
			if (bA || bB) return bA && bB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return (o is Object) ? this == (Object)o : (o == null && IsNull(this)); }

		public override int GetHashCode() { return m_iInstanceID; }

		// a copy of the object (for a GameObject or Component: of its whole tree)
		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		// a field-for-field copy with a new id (assets that are not objects of the scene)
		internal Object CloneShallow()
		{
			Object o = (Object)MemberwiseClone();
			o.m_iInstanceID = ++s_iNextID;
			return o;
		}

		// removed at the end of the frame (or after t seconds)
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.AddDestroy(obj, Time.time + t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		// a root object so marked stays when SceneManager loads a scene
		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = Cloner.TransformOf(target);
			if (t != null) t.gameObject.m_bDontDestroy = true;
		}

		// active scene objects of the type (array of that element type)
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> lst = new List<Object>();
			foreach (GameObject go in GameObject.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) lst.Add(go);
				foreach (Component c in go.m_lstComponents)
					if (type.IsInstanceOfType(c) && !c.m_bDestroyed) lst.Add(c);
			}
			return ToArray(lst, type);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}

		internal static Object[] ToArray(List<Object> lst, Type type)
		{
			Array arr = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), lst.Count);
			for (int i = 0; i < lst.Count; i++) arr.SetValue(lst[i], i);
			return (Object[])arr;
		}
	}
}
