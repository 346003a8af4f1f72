// Engine stand-in: a bundle of assets, read as a zip archive (entries by name); a name it does not hold gives
// the blank placeholder Resources gives for that type.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			AssetBundle b = new AssetBundle();
			// Data that is not a zip archive gives an empty bundle here; Unity returns null for
			// it.
			try
			{
				using (ZipArchive z = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in z.Entries)
					{
						if (e.Name.Length == 0) continue;
						using (Stream s = e.Open())
						using (MemoryStream ms = new MemoryStream())
						{
							s.CopyTo(ms);
							b.m_Entries[Path.GetFileNameWithoutExtension(e.Name)] = ms.ToArray();
						}
					}
			}
			catch (InvalidDataException) { }
			return b;
		}

		public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null; }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

		public Object LoadAsset(string name, Type type)
		{
			string strName = Path.GetFileNameWithoutExtension(Resources.LastPart(name));
			byte[] data;
			if (m_Entries.TryGetValue(strName, out data) && (type == typeof(Object) || type == typeof(TextAsset)))
			{
				TextAsset t = new TextAsset(data);
				t.name = strName;
				return t;
			}
			// A name the bundle lacks gives a blank placeholder for types other than Object and
			// TextAsset, where Unity returns null.
			return type == typeof(Object) || type == typeof(TextAsset) ? null : Resources.Blank(strName, type);
		}

		public Object[] LoadAllAssets()
		{
			List<Object> lst = new List<Object>();
			foreach (string strName in m_Entries.Keys) lst.Add(LoadAsset(strName, typeof(TextAsset)));
			return lst.ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
