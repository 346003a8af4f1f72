// Engine stand-in: a prefab's view in its plainest form, a text file "<name>.prefab" under the resources folder.
// Each line is one child object: tabs for its depth under the root, its name, then the types of its components
// (a word "inactive" makes it start inactive); "//" lines are comments. Its copies behave as in Unity: what the
// file doesn't list isn't there.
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
				string[] arr = strLine.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				GameObject go = new GameObject(arr[0], true);
				go.transform.SetParent(lstDepth[Math.Min(iDepth, lstDepth.Count - 1)], false);
				for (int i = 1; i < arr.Length; i++)
				{
					if (arr[i] == "inactive") go.SetActive(false);
					else go.AddComponent(FindType(arr[i], strFile));
				}
				lstDepth.RemoveRange(Math.Min(iDepth + 1, lstDepth.Count), lstDepth.Count - Math.Min(iDepth + 1, lstDepth.Count));
				lstDepth.Add(go.transform);
			}
			return pRoot;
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
