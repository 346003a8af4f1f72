// Engine stand-in: a script component; coroutines, Invoke timers and print.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (m_pGameObject == null || !m_pGameObject.activeInHierarchy || m_bDestroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			EngineHost.AddCoroutine(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
			return StartCoroutine((IEnumerator)Messages.Call(this, m, null));
		}

		public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
