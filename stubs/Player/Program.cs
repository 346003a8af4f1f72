// Player: the host's part of the engine stand-in (not the game). It builds the first scene, starts the server
// stand-ins, runs frames at a fixed step and takes typed commands: frames N, tap PATH, type PATH TEXT, screen, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		static float s_fStep = 1f / 30f;
		static bool s_bFast = false;

		// Player [--persistent DIR] [--data DIR] [--fast] [--ports LOGIN GAME HTTP]
		public static int Main(string[] args)
		{
			string strPersistent = null;
			string strData = null;
			int[] iPorts = { Server.StandIn.DEFAULT_LOGIN_PORT, Server.StandIn.DEFAULT_GAME_PORT, Server.StandIn.DEFAULT_HTTP_PORT };
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--persistent") strPersistent = args[++i];
				else if (args[i] == "--data") strData = args[++i];
				else if (args[i] == "--fast") s_bFast = true;
				else if (args[i] == "--ports") for (int k = 0; k < 3; k++) iPorts[k] = int.Parse(args[++i]);
			}
			if (strData == null) strData = Path.Combine(Path.GetDirectoryName(EngineHost.ResourcesPath.TrimEnd('/', '\\')), "");
			if (strPersistent == null) strPersistent = EngineHost.PersistentDataPath;
			Directory.CreateDirectory(strPersistent);

			EngineHost.PersistentDataPath = strPersistent;
			EngineHost.ResourcesPath = Path.Combine(strData, "Resources");
			EngineHost.SetScreenSize(2340, 1080);

			Server.StandIn pServer = Server.StandIn.Start(strData, iPorts[0], iPorts[1], iPorts[2]);
			pServer.PointClient(strPersistent);

			BuildFirstScene();
			Console.WriteLine("#ready");

			string strLine;
			while ((strLine = Console.ReadLine()) != null)
			{
				strLine = strLine.Trim();
				if (strLine.Length == 0 || strLine.StartsWith("#")) continue;
				if (strLine == "quit") break;
				try { Command(strLine); }
				catch (Exception e) { Console.WriteLine("#error " + e.Message); }
				Console.WriteLine("#done " + strLine);
				if (EngineHost.QuitRequested) break;
			}
			pServer.Stop();
			return 0;
		}

		// the first scene: "Loop" with the loop and the scene-placed managers, and the logo splash (its view carries CIUI)
		static void BuildFirstScene()
		{
			GameObject pLoop = new GameObject("Loop");
			pLoop.AddComponent<DataManager>();
			pLoop.AddComponent<UIManager>();
			pLoop.AddComponent<GameLoop>();
			pLoop.AddComponent<SoundManager>();
			pLoop.AddComponent<EffectManager>();
			pLoop.AddComponent<ModelManager>();
			pLoop.AddComponent<MobileAccessManager>();
			pLoop.AddComponent<PlugInNegative>();

			UnityEngine.Object.Instantiate(Resources.Load("ui/common/ciui", typeof(GameObject)));
		}

		static void Command(string strLine)
		{
			string[] arr = strLine.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			switch (arr[0])
			{
				case "frames":
					RunFrames(int.Parse(arr[1]));
					break;
				case "tap":
					Tap(Resolve(strLine.Substring(4).Trim()));
					break;
				case "type":
					GameObject pInput = Resolve(arr[1]);
					pInput.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
					pInput.SendMessage("OnInput", arr.Length > 2 ? arr[2].Replace("\\n", "\n") : string.Empty, SendMessageOptions.DontRequireReceiver);
					EngineHost.InputHandled();
					break;
				case "screen":
					Console.Write(Screen());
					break;
				default:
					throw new Exception("unknown command " + arr[0]);
			}
		}

		public static void RunFrames(int iCount)
		{
			for (int i = 0; i < iCount && !EngineHost.QuitRequested; i++)
			{
				DateTime start = DateTime.Now;
				EngineHost.RunFrame(s_fStep);
				int iWait = s_bFast ? 2 : (int)(s_fStep * 1000 - (DateTime.Now - start).TotalMilliseconds);
				if (iWait > 0) Thread.Sleep(iWait);
			}
		}

		// the component if the object has one (GetComponent would add a blank one under a placeholder)
		static T Has<T>(GameObject pObj) where T : class
		{
			T[] arr = pObj.GetComponents<T>();
			return arr.Length > 0 ? arr[0] : null;
		}

		// an active object by path from a root ("Root/Child/..."); where names repeat, the active one (a list's rows
		// share their hidden template's name); a missing child under a blank placeholder appears, as the engine's Find does
		static GameObject Resolve(string strPath)
		{
			string[] arr = strPath.Split('/');
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t.parent != null || t.name != arr[0]) continue;
				Transform pFound = t;
				for (int i = 1; i < arr.Length && pFound != null; i++)
				{
					Transform pNext = null;
					for (int k = 0; k < pFound.childCount; k++)
						if (pFound.GetChild(k).name == arr[i] && (pNext == null || pFound.GetChild(k).gameObject.activeInHierarchy)) pNext = pFound.GetChild(k);
					pFound = pNext != null ? pNext : pFound.Find(arr[i]);
				}
				if (pFound != null && pFound.gameObject.activeInHierarchy) return pFound.gameObject;
			}
			throw new Exception("no active object " + strPath);
		}

		// what NGUI's camera does on a touch; an object with no button message goes where UIManager points every button
		static void Tap(GameObject pObj)
		{
			UIButton pButton = Has<UIButton>(pObj);
			Collider pCollider = Has<Collider>(pObj);
			if ((pButton != null && !pButton.isEnabled) || (pCollider != null && !pCollider.enabled))
			{
				Console.WriteLine("#disabled");
				return;
			}
			// the finger goes down for one frame, then lifts (the mouse button follows it, for code that reads Input)
			bool bMessage = Has<UIButtonMessage>(pObj) != null || Has<UICheckbox>(pObj) != null;
			GameObject pLoop = GameObject.Find("Loop");
			UICamera.hoveredObject = pObj;
			UICamera.touchCount = 1;
			EngineHost.SetMouseButton(0, true);
			if (bMessage) pObj.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			else pLoop.SendMessage("OnPress", pObj, SendMessageOptions.DontRequireReceiver);
			RunFrames(1);
			EngineHost.SetMouseButton(0, false);
			if (bMessage)
			{
				pObj.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				pObj.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				pLoop.SendMessage("OnRelease", pObj, SendMessageOptions.DontRequireReceiver);
				pLoop.SendMessage("OnClick", pObj, SendMessageOptions.DontRequireReceiver);
			}
			EngineHost.InputHandled();
			UICamera.touchCount = 0;
			UICamera.hoveredObject = null;
			RunFrames(1);
		}

		// the active UI tree: paths of objects that carry widgets, with label texts and sprite names
		public static string Screen()
		{
			StringBuilder sb = new StringBuilder("#screen\n");
			List<Transform> lstRoots = new List<Transform>();
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				if (t.parent == null && t.name != "Loop") lstRoots.Add(t);
			lstRoots.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			foreach (Transform t in lstRoots) Print(sb, t, t.name);
			sb.Append("#end\n");
			return sb.ToString();
		}

		static void Print(StringBuilder sb, Transform t, string strPath)
		{
			if (!t.gameObject.activeSelf) return;
			StringBuilder sbLine = new StringBuilder();
			UILabel pLabel = Has<UILabel>(t.gameObject);
			UISprite pSprite = Has<UISprite>(t.gameObject);
			UIInput pInput = Has<UIInput>(t.gameObject);
			UICheckbox pCheck = Has<UICheckbox>(t.gameObject);
			if (pLabel != null && !string.IsNullOrEmpty(pLabel.text)) sbLine.Append(" \"" + pLabel.text.Replace("\n", "\\n") + "\"");
			if (pSprite != null && !string.IsNullOrEmpty(pSprite.spriteName)) sbLine.Append(" [" + pSprite.spriteName + "]");
			if (pInput != null) sbLine.Append(" <input \"" + pInput.text + "\">");
			if (pCheck != null) sbLine.Append(pCheck.isChecked ? " (x)" : " ( )");
			if (Has<UIButton>(t.gameObject) != null) sbLine.Append(" <button>");
			if (sbLine.Length > 0 || t.parent == null) sb.Append(strPath).Append(sbLine).Append('\n');
			for (int i = 0; i < t.childCount; i++)
				Print(sb, t.GetChild(i), strPath + "/" + t.GetChild(i).name);
		}
	}
}
