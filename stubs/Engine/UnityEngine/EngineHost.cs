// Engine stand-in, the host's side: the start (stubs/Player) and the tests drive the engine only through this class.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		class InvokeTimer
		{
			public MonoBehaviour m_pOwner;
			public string m_strMethod;
			public float m_fTime;
		}

		static List<Behaviour> s_lstBehaviours = new List<Behaviour>();
		static List<Coroutine> s_lstCoroutines = new List<Coroutine>();
		static List<InvokeTimer> s_lstInvokes = new List<InvokeTimer>();
		static List<KeyValuePair<Object, float>> s_lstDestroys = new List<KeyValuePair<Object, float>>();
		static List<KeyValuePair<AsyncOperation, int>> s_lstLoads = new List<KeyValuePair<AsyncOperation, int>>();
		static List<System.Action> s_lstLater = new List<System.Action>();

		// errors and exceptions logged so far (Debug.LogError, LogException, exceptions thrown in scripts)
		public static int ErrorCount;

		// ---- settings

		// Application.persistentDataPath (PlayerPrefs keeps its file there)
		public static string PersistentDataPath
		{
			get { return Application.s_strPersistentDataPath; }
			set { Application.s_strPersistentDataPath = value; PlayerPrefs.s_Values = null; }
		}

		// the folder Resources.Load reads (default: data/Resources of the repo)
		public static string ResourcesPath
		{
			get { return Resources.s_strFolder; }
			set { Resources.s_strFolder = value; }
		}

		public static void SetScreenSize(int iWidth, int iHeight)
		{
			Screen.width = iWidth;
			Screen.height = iHeight;
		}

		// true once the program called Application.Quit
		public static bool QuitRequested { get { return Application.s_bQuit; } }

		// ---- input, read by the next frame

		public static void SetMouseButton(int iButton, bool bPressed) { SetKey(KeyCode.Mouse0 + iButton, bPressed); }

		public static void SetKey(KeyCode key, bool bPressed)
		{
			if (bPressed) Input.s_Keys.Add(key);
			else Input.s_Keys.Remove(key);
		}

		// the host has handed an input to its handler: in the engine that runs inside a frame whose end destroys
		// what the handler removed, so those destroys are done now, before the next frame rebuilds beside them
		public static void InputHandled() { RunDestroys(); }

		// ---- one frame

		// advances Time by fStep seconds (game time scaled by Time.timeScale), finishes the scene loads asked last
		// frame, gives the stand-in services' answers, then runs Start, Update, Invoke timers, coroutines, LateUpdate,
		// and the destroys that are due
		public static void RunFrame(float fStep)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = fStep;
			Time.realtimeSinceStartup += fStep;
			Time.deltaTime = fStep * Time.timeScale;
			Time.time += Time.deltaTime;

			FinishLoads();
			RunLater();

			Behaviour[] arr = s_lstBehaviours.ToArray();
			foreach (Behaviour b in arr)
				if (Runs(b) && !((MonoBehaviour)b).m_bStarted)
				{
					((MonoBehaviour)b).m_bStarted = true;
					Messages.Send(b, "Start");
				}
			foreach (Behaviour b in arr)
				if (Runs(b) && ((MonoBehaviour)b).m_bStarted) Messages.Send(b, "Update");

			RunInvokes();
			RunCoroutines();

			foreach (Behaviour b in arr)
				if (Runs(b) && ((MonoBehaviour)b).m_bStarted) Messages.Send(b, "LateUpdate");

			RunDestroys();
			Input.s_LastKeys = new HashSet<KeyCode>(Input.s_Keys);
		}

		static bool Runs(Behaviour b) { return b is MonoBehaviour && !b.m_bDestroyed && b.m_bOnEnabled; }

		internal static void Register(Behaviour b) { s_lstBehaviours.Add(b); }

		// ---- coroutines

		internal static void AddCoroutine(Coroutine c) { s_lstCoroutines.Add(c); }

		static void RunCoroutines()
		{
			// each steps at most once a frame; one waiting for another that ends this frame goes on in this frame
			Coroutine[] arr = s_lstCoroutines.ToArray();
			HashSet<Coroutine> stepped = new HashSet<Coroutine>();
			bool bMore = true;
			while (bMore)
			{
				bMore = false;
				foreach (Coroutine c in arr)
				{
					if (c.m_pOwner.m_bDestroyed || !c.m_pOwner.gameObject.activeInHierarchy) c.m_bDone = true;
					if (c.m_bDone || stepped.Contains(c) || !c.Ready()) continue;
					stepped.Add(c);
					c.Step();
					bMore = true;
				}
			}
			s_lstCoroutines.RemoveAll(c => c.m_bDone);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_lstCoroutines)
				if (c.m_pOwner == owner) c.m_bDone = true;
		}

		internal static void StopCoroutinesOf(GameObject go)
		{
			foreach (Coroutine c in s_lstCoroutines)
				if (c.m_pOwner.m_pGameObject == go) c.m_bDone = true;
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour owner, string strMethod, float fTime)
		{
			InvokeTimer t = new InvokeTimer();
			t.m_pOwner = owner;
			t.m_strMethod = strMethod;
			t.m_fTime = Time.time + fTime;
			s_lstInvokes.Add(t);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string strMethod)
		{
			s_lstInvokes.RemoveAll(t => t.m_pOwner == owner && (strMethod == null || t.m_strMethod == strMethod));
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer t in s_lstInvokes.ToArray())
			{
				if (t.m_pOwner.m_bDestroyed) { s_lstInvokes.Remove(t); continue; }
				if (Time.time < t.m_fTime || !s_lstInvokes.Remove(t)) continue;
				System.Reflection.MethodInfo m = Messages.Find(t.m_pOwner.GetType(), t.m_strMethod);
				if (m != null) Messages.Call(t.m_pOwner, m, null);
				else Debug.LogError("Trying to Invoke method: " + t.m_pOwner.GetType().Name + "." + t.m_strMethod + " couldn't be called.");
			}
		}

		// ---- destroy

		internal static void AddDestroy(Object o, float fTime) { s_lstDestroys.Add(new KeyValuePair<Object, float>(o, fTime)); }

		static void RunDestroys()
		{
			while (true)
			{
				KeyValuePair<Object, float>[] arr = s_lstDestroys.FindAll(kv => kv.Value <= Time.time).ToArray();
				if (arr.Length == 0) break;
				s_lstDestroys.RemoveAll(kv => kv.Value <= Time.time);
				foreach (KeyValuePair<Object, float> kv in arr) DestroyNow(kv.Key);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_bDestroyed) return;
			if (o is GameObject)
			{
				GameObject go = (GameObject)o;
				Transform p = go.m_pTransform.m_pParent;
				DestroyTree(go);
				if (p != null) p.m_lstChildren.Remove(go.m_pTransform);
				go.m_pTransform.m_pParent = null;
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component)
			{
				Component c = (Component)o;
				EndComponent(c);
				if (c.m_pGameObject != null) c.m_pGameObject.m_lstComponents.Remove(c);
			}
			else o.m_bDestroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_lstComponents.ToArray()) if (!(c is Transform)) EndComponent(c);
			foreach (Transform t in go.m_pTransform.m_lstChildren.ToArray()) DestroyTree(t.gameObject);
			go.m_pTransform.m_bDestroyed = true;
			go.m_bDestroyed = true;
			GameObject.Unregister(go);
		}

		static void EndComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && !b.m_bDestroyed)
			{
				if (b.m_bOnEnabled) { b.m_bOnEnabled = false; Messages.Send(b, "OnDisable"); }
				if (b.m_bAwoken) Messages.Send(b, "OnDestroy");
				s_lstBehaviours.Remove(b);
				if (b is MonoBehaviour)
				{
					StopCoroutines((MonoBehaviour)b);
					CancelInvoke((MonoBehaviour)b, null);
				}
			}
			c.m_bDestroyed = true;
		}

		// ---- answers of the stand-in services, given on the next frame

		internal static void Later(System.Action pAction) { s_lstLater.Add(pAction); }

		static void RunLater()
		{
			System.Action[] arr = s_lstLater.ToArray();
			s_lstLater.Clear();
			foreach (System.Action a in arr)
			{
				try { a(); }
				catch (System.Exception e) { Debug.LogException(e); }
			}
		}

		// ---- scene loads (a load ends the old scene's objects and puts in its level's view, if any)

		internal static void AddLoad(AsyncOperation op) { s_lstLoads.Add(new KeyValuePair<AsyncOperation, int>(op, Time.frameCount)); }

		static void FinishLoads()
		{
			KeyValuePair<AsyncOperation, int>[] arr = s_lstLoads.FindAll(kv => kv.Value < Time.frameCount).ToArray();
			if (arr.Length == 0) return;
			s_lstLoads.RemoveAll(kv => kv.Value < Time.frameCount);
			foreach (KeyValuePair<AsyncOperation, int> kv in arr)
			{
				foreach (GameObject go in GameObject.SceneObjects())
					if (go.m_pTransform.m_pParent == null && !go.m_bDontDestroy && !go.m_bDestroyed) DestroyNow(go);
				PrefabView.Level(kv.Key.m_strScene);
				kv.Key.Finish();
			}
		}
	}
}
