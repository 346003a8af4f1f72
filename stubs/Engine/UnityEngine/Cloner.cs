// Engine stand-in: Instantiate's deep copy of an object tree; references inside the tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Transform TransformOf(Object o)
		{
			if (o is GameObject) return ((GameObject)o).transform;
			if (o is Component) return ((Component)o).transform;
			return null;
		}

		internal static void MarkBlank(GameObject go)
		{
			go.m_bBlank = true;
			foreach (Transform t in go.m_pTransform.m_lstChildren) MarkBlank(t.gameObject);
		}

		internal static Object Clone(Object original, bool bPlace, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Transform src = TransformOf(original);
			if (src == null)
			{
				Object o = original.CloneShallow();
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> lstPairs = new List<KeyValuePair<Component, Component>>();
			GameObject pRoot = CopyTree(src.gameObject, null, map, lstPairs);
			pRoot.name = src.gameObject.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> kv in lstPairs) CopyFields(kv.Key, kv.Value, map);
			if (bPlace) { pRoot.m_pTransform.position = position; pRoot.m_pTransform.rotation = rotation; }
			pRoot.RefreshTree();
			return (Object)map[original];
		}

		// the objects and components, without any engine call yet
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> lstPairs)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.m_bActiveSelf = src.m_bActiveSelf;
			dst.m_bBlank = src.m_bBlank;
			dst.tag = src.tag;
			dst.layer = src.layer;
			Transform t = dst.m_pTransform;
			t.localPosition = src.m_pTransform.localPosition;
			t.localRotation = src.m_pTransform.localRotation;
			t.localScale = src.m_pTransform.localScale;
			map[src] = dst;
			map[src.m_pTransform] = t;
			if (parent != null) { t.m_pParent = parent; parent.m_lstChildren.Add(t); }
			foreach (Component c in src.m_lstComponents)
			{
				if (c is Transform || c.m_bDestroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_pGameObject = dst;
				if (c is Behaviour) ((Behaviour)n).m_bEnabled = ((Behaviour)c).m_bEnabled;
				dst.m_lstComponents.Add(n);
				map[c] = n;
				lstPairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform c in src.m_pTransform.m_lstChildren)
				if (!c.m_bDestroyed) CopyTree(c.gameObject, t, map, lstPairs);
			return dst;
		}

		// the serialized state: public and [SerializeField] fields of the project's scripts, every field of the
		// stand-ins' own widgets; fields the engine would not keep stay as the new object's constructor made them
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool bAll = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(FLAGS))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
					if (!bAll && !f.IsPublic && f.GetCustomAttribute<SerializeFieldAttribute>() == null) continue;
					object v;
					if (MapValue(f.FieldType, f.GetValue(src), map, out v)) f.SetValue(dst, v);
				}
			}
		}

		// the kinds of value the engine keeps in a copy
		static bool Kept(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool MapValue(Type type, object v, Dictionary<object, object> map, out object res)
		{
			res = v;
			if (v == null || v is string || type.IsPrimitive || type.IsEnum) return true;
			object m;
			if (v is Object) { if (map.TryGetValue(v, out m)) res = m; return true; }
			// A struct is copied whole, so Object references inside it still point at the
			// originals; Unity remaps them when the struct is serializable.
			if (type.IsValueType) return true;
			if (v is Delegate) return false;
			// A plain object met twice maps to a single copy here; Unity's serializer, without
			// [SerializeReference], gives each field its own copy.
			if (map.TryGetValue(v, out m)) { res = m; return true; }
			Type vt = v.GetType();
			if (vt.IsArray)
			{
				Array a = (Array)v;
				Type et = vt.GetElementType();
				if (!Kept(et)) return false;
				Array n = Array.CreateInstance(et, a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) { object e; if (MapValue(et, a.GetValue(i), map, out e)) n.SetValue(e, i); }
				res = n;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = vt.GetGenericArguments()[0];
				if (!Kept(et)) return false;
				IList n = (IList)Activator.CreateInstance(vt);
				map[v] = n;
				foreach (object o in (IList)v) { object e; n.Add(MapValue(et, o, map, out e) ? e : null); }
				res = n;
				return true;
			}
			if (Kept(vt) && !(v is IEnumerable))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				map[v] = n;
				// Every field of a plain serializable object is copied here, private and readonly
				// ones too; Unity keeps only its public and [SerializeField] fields.
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(FLAGS))
					{
						object e;
						if (!f.IsLiteral && MapValue(f.FieldType, f.GetValue(v), map, out e)) f.SetValue(n, e);
					}
				res = n;
				return true;
			}
			return false;
		}
	}
}
