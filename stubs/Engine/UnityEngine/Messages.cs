// Engine stand-in: finds and calls a script's message methods (Awake, Update, SendMessage targets) by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// the most derived method of that name taking no argument
		internal static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> dic;
			if (!s_Cache.TryGetValue(type, out dic)) s_Cache[type] = dic = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!dic.TryGetValue(name, out m)) dic[name] = m = FindWith(type, name, 0, null);
			return m;
		}

		// a method of that name taking the value (or, failing that, no argument, or one argument left default)
		internal static MethodInfo FindWithArg(Type type, string name, object value)
		{
			MethodInfo m = null;
			if (value != null) m = FindWith(type, name, 1, value.GetType());
			if (m == null) m = Find(type, name);
			if (m == null && value == null) m = FindWith(type, name, 1, null);
			return m;
		}

		static MethodInfo FindWith(Type type, string name, int iArgs, Type argType)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(FLAGS))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != iArgs) continue;
					if (argType != null && !ps[0].ParameterType.IsAssignableFrom(argType)) continue;
					return m;
				}
			return null;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		// calls the message if the script has it; a message returning IEnumerator runs as a coroutine
		internal static void Send(Behaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return;
			object r = Call(b, m, null);
			if (r is IEnumerator && b is MonoBehaviour) ((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
		}
	}
}
