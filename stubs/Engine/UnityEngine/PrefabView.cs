// Engine stand-in: a prefab's view in its plainest form, a text file "<name>.prefab" under the resources folder.
// Each line is one child object (".": the root itself): tabs for its depth under the root, its name, then the types of its components
// (a word "inactive" makes it start inactive, "tag=X" gives it tag X, "clip=S" gives its Animator a clip of S
// seconds, "pos=X,Y,Z" places it there under its parent, "clipRange=W,H" gives its UIPanel a clip area of that
// size whose top left corner is the panel's origin, where a list's first row sits, "checked" (after UICheckbox) starts its check box checked,
// "radio=NAME" (after UICheckbox) puts it in the radio group of its nearest parent named NAME ("." the root), "sprite=S" gives its
// UISprite the sprite S; a name with spaces is quoted); "//" lines are comments. Its copies behave as in Unity: what the file doesn't list isn't there.
// A level is viewed the same way: levels/<name>.prefab, see Level.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class PrefabView
	{
		internal static GameObject Build(string strFile)
		{
			GameObject pRoot = new GameObject(Path.GetFileNameWithoutExtension(strFile), true);
			List<Transform> lstDepth = new List<Transform> { pRoot.transform };
			foreach (string strRaw in File.ReadAllLines(strFile))
			{
				string strLine = strRaw.TrimEnd();
				if (strLine.Trim().Length == 0 || strLine.TrimStart().StartsWith("//")) continue;
				int iDepth = strLine.Length - strLine.TrimStart('\t').Length;
				// a name with spaces is written in quotes: "Panel(Clipped View)" UIDraggablePanel
				string strName = strLine.Trim();
				int iEnd = strName.StartsWith("\"") ? strName.IndexOf('"', 1) : -1;
				string[] arr = (iEnd > 0 ? "_" + strName.Substring(iEnd + 1) : strName).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				// a line named "." gives the root itself its components
				bool bRoot = iEnd < 0 && arr[0] == ".";
				GameObject go = bRoot ? pRoot : new GameObject(iEnd > 0 ? strName.Substring(1, iEnd - 1) : arr[0], true);
				if (!bRoot) go.transform.SetParent(lstDepth[Math.Min(iDepth, lstDepth.Count - 1)], false);
				for (int i = 1; i < arr.Length; i++)
				{
					if (arr[i] == "inactive") go.SetActive(false);
					else if (arr[i] == "checked") go.GetComponent<UICheckbox>().isChecked = true;
					else if (arr[i].StartsWith("radio=")) go.GetComponent<UICheckbox>().radioButtonRoot = Ancestor(go.transform.parent, arr[i].Substring(6));
					else if (arr[i].StartsWith("tag=")) go.tag = arr[i].Substring(4);
					else if (arr[i].StartsWith("sprite=")) go.GetComponent<UISprite>().spriteName = arr[i].Substring(7);
					else if (arr[i].StartsWith("clip=")) go.GetComponent<Animator>().runtimeAnimatorController = Clip(go.name, arr[i].Substring(5));
					else if (arr[i].StartsWith("pos="))
					{
						string[] v = arr[i].Substring(4).Split(',');
						go.transform.localPosition = new Vector3(Number(v[0]), Number(v[1]), Number(v[2]));
					}
					else if (arr[i].StartsWith("clipRange="))
					{
						string[] v = arr[i].Substring(10).Split(',');
						go.GetComponent<UIPanel>().clipRange = new Vector4(Number(v[0]) / 2f, -Number(v[1]) / 2f, Number(v[0]), Number(v[1]));
					}
					else go.AddComponent(FindType(arr[i], strFile));
				}
				if (bRoot) continue;
				lstDepth.RemoveRange(Math.Min(iDepth + 1, lstDepth.Count), lstDepth.Count - Math.Min(iDepth + 1, lstDepth.Count));
				lstDepth.Add(go.transform);
			}
			return pRoot;
		}

		static Transform Ancestor(Transform t, string strName)
		{
			while (t.parent != null && t.name != strName) t = t.parent;
			return t;
		}

		static float Number(string strValue)
		{
			return float.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
		}

		// a controller with one clip of that length, named after the object
		static RuntimeAnimatorController Clip(string strName, string strLength)
		{
			AnimationClip pClip = new AnimationClip();
			pClip.name = strName;
			pClip.length = float.Parse(strLength, System.Globalization.CultureInfo.InvariantCulture);
			RuntimeAnimatorController pController = new RuntimeAnimatorController();
			pController.animationClips = new AnimationClip[] { pClip };
			return pController;
		}

		// a level's objects (the children of levels/<name>.prefab) put into the scene as root objects; none without a file
		internal static void Level(string strName)
		{
			string strFile = strName == null ? null : Resources.FindFile(Resources.s_strFolder, "levels/" + strName);
			if (strFile == null) return;
			GameObject pCopy = (GameObject)Object.Instantiate(Build(strFile));
			foreach (Transform t in pCopy.transform.m_lstChildren.ToArray()) t.SetParent(null, false);
			EngineHost.DestroyNow(pCopy);
		}

		static Type FindType(string strName, string strFile)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if ((t.Name == strName || t.FullName == strName) && typeof(Component).IsAssignableFrom(t)) return t;
			throw new Exception(strFile + ": no component type " + strName);
		}
	}
}
