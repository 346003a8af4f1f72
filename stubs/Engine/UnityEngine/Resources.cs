// Engine stand-in: assets by path. A file under the resources folder gives a TextAsset (a sound or picture file
// gives a blank AudioClip or Texture2D, a ".prefab" view its object tree, see PrefabView); with no file, a typed request gives a blank placeholder named after the path's last
// part: a GameObject (marked blank: Find and GetComponent make what is asked under its copies), that object with
// a blank component for a component type, or a blank Texture2D, AudioClip, Material... An untyped request with no
// file gives null, as does a TextAsset request.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static string s_strFolder = DefaultFolder();
		static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] AUDIO_EXTS = { ".wav", ".ogg", ".mp3" };
		static readonly string[] IMAGE_EXTS = { ".png", ".jpg", ".jpeg", ".tga" };

		static string DefaultFolder()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.sln")) || Directory.Exists(Path.Combine(d.FullName, "data", "Resources")))
					return Path.Combine(d.FullName, "data", "Resources");
			return Path.Combine("data", "Resources");
		}

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(Object)) systemTypeInstance = null;
			string strKey = path.ToLowerInvariant() + "|" + systemTypeInstance;
			Object o;
			if (s_Cache.TryGetValue(strKey, out o) && o != null) return o;
			string strFile = FindFile(s_strFolder, path);
			o = strFile != null ? FromFile(strFile, systemTypeInstance) : null;
			if (o == null && systemTypeInstance != null && systemTypeInstance != typeof(TextAsset)) o = Blank(LastPart(path), systemTypeInstance);
			if (o != null) s_Cache[strKey] = o;
			return o;
		}

		internal static string LastPart(string path)
		{
			int i = path.LastIndexOf('/');
			return i < 0 ? path : path.Substring(i + 1);
		}

		// the file of that path with any extension, names compared without case
		internal static string FindFile(string strFolder, string path)
		{
			string[] parts = path.Split('/');
			string strDir = strFolder;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(strDir)) return null;
				string strNext = null;
				foreach (string d in Directory.GetDirectories(strDir))
					if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { strNext = d; break; }
				if (strNext == null) return null;
				strDir = strNext;
			}
			if (!Directory.Exists(strDir)) return null;
			foreach (string f in Directory.GetFiles(strDir))
				if (string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileName(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase))
					return f;
			return null;
		}

		// a sound or picture file gives its blank asset, any other file a TextAsset of its bytes
		internal static Object FromFile(string strFile, Type type)
		{
			string strName = Path.GetFileNameWithoutExtension(strFile);
			string strExt = Path.GetExtension(strFile).ToLowerInvariant();
			if (strExt == ".prefab" && (type == null || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
			{
				GameObject go = PrefabView.Build(strFile);
				return type == null || type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
			}
			if (type == null && Array.IndexOf(AUDIO_EXTS, strExt) >= 0) type = typeof(AudioClip);
			if (type == null && Array.IndexOf(IMAGE_EXTS, strExt) >= 0) type = typeof(Texture2D);
			if (type == null || type == typeof(TextAsset))
			{
				TextAsset t = new TextAsset(File.ReadAllBytes(strFile));
				t.name = strName;
				return t;
			}
			return Blank(strName, type);
		}

		// a blank asset of the type (a GameObject asset for GameObject and component types)
		internal static Object Blank(string strName, Type type)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(strName, true);
				go.m_bBlank = true;
				return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
			}
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = strName;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Finish();
			return op;
		}

		// every object of the type, active or not, with the loaded assets
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> lst = new List<Object>();
			foreach (GameObject go in GameObject.SceneObjects())
			{
				if (type.IsInstanceOfType(go)) lst.Add(go);
				foreach (Component c in go.m_lstComponents)
					if (type.IsInstanceOfType(c) && !c.m_bDestroyed) lst.Add(c);
			}
			foreach (Object o in s_Cache.Values)
				if (type.IsInstanceOfType(o) && o != null && !lst.Contains(o)) lst.Add(o);
			return Object.ToArray(lst, type);
		}
	}
}
