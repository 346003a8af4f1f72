// Stand-in for the file server: HTTP on 127.0.0.1 serving data/, the version lists and the packed DS tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Server
{
	/// <summary>
	/// The client asks for m_ServerAppPath + "jpn/" + file (FilePatchManager.GetFileServerPath), so
	/// a leading "jpn/" is dropped. Lists are generated from data/ unless a file of that name is
	/// there; "patch/ds/Name.bytes" is data/ds/Name.txt packed, other "patch/" files come from
	/// data/patch/.
	/// </summary>
	public class FileServer
	{
		public const string VERSION_LINE = "{\"P\":\"version\",\"V\":\"1\",\"S\":\"0\"}";

		string m_strDataDir;
		HttpListener m_pListener;
		Thread m_pThread;

		public FileServer(string strDataDir, int iPort)
		{
			m_strDataDir = Path.GetFullPath(strDataDir);
			m_pListener = new HttpListener();
			m_pListener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
			m_pListener.Start();
			m_pThread = new Thread(Run);
			m_pThread.IsBackground = true;
			m_pThread.Start();
		}

		public void Stop()
		{
			try { m_pListener.Close(); } catch { }
		}

		void Run()
		{
			while (m_pListener.IsListening)
			{
				HttpListenerContext pContext = null;
				try { pContext = m_pListener.GetContext(); }
				catch { return; }
				try
				{
					Answer(pContext);
				}
				catch (Exception e)
				{
					StandIn.Log("http " + pContext.Request.Url.AbsolutePath + ": " + e.Message);
					try { pContext.Response.StatusCode = 500; pContext.Response.Close(); } catch { }
				}
			}
		}

		void Answer(HttpListenerContext pContext)
		{
			string strPath = Uri.UnescapeDataString(pContext.Request.Url.AbsolutePath).TrimStart('/');
			if (strPath.StartsWith("jpn/"))
				strPath = strPath.Substring(4);

			byte[] pBody = null;
			int iStatus = 200;
			if (strPath == "generate_204")
				iStatus = 204;
			else
				pBody = GetFile(strPath);

			if (pBody == null && iStatus == 200)
				iStatus = 404;
			StandIn.Log("http " + strPath + " " + iStatus);

			pContext.Response.StatusCode = iStatus;
			if (pBody != null)
			{
				pContext.Response.ContentLength64 = pBody.Length;
				pContext.Response.OutputStream.Write(pBody, 0, pBody.Length);
			}
			pContext.Response.Close();
		}

		public byte[] GetFile(string strPath)
		{
			string strFile = DataPath(strPath);
			if (strFile != null && File.Exists(strFile))
				return File.ReadAllBytes(strFile);

			if (strPath.StartsWith("patch/"))
			{
				string strName = strPath.Substring(6);
				if (strName.StartsWith("ds/") && strName.EndsWith(".bytes"))
				{
					string strText = DataPath("ds/" + strName.Substring(3, strName.Length - 9) + ".txt");
					if (strText != null && File.Exists(strText))
					{
						long lVersion;
						return DSPacker.Pack(File.ReadAllText(strText), out lVersion);
					}
				}
				strFile = DataPath("patch/" + strName);
				return (strFile != null && File.Exists(strFile)) ? File.ReadAllBytes(strFile) : null;
			}

			switch (strPath)
			{
				case "version_cv.json":
				case "mainzip/version.json":
				case "mainzip/oriversion.json":
				case "cvzip/version.json":
				case "cvzip/oriversion_cv.json":
					return Encoding.UTF8.GetBytes(VERSION_LINE + "\n");
			}
			return null;
		}

		/// <summary>
		/// The main file list sent in the PatchAck: the version line, every DS table as
		/// "ds/Name.bytes" (V is its #version, S its packed size) and every file under data/patch/.
		/// </summary>
		public string BuildPatchList()
		{
			StringBuilder pText = new StringBuilder();
			pText.Append(VERSION_LINE).Append('\n');

			SortedDictionary<string, long[]> pEntries = new SortedDictionary<string, long[]>(StringComparer.Ordinal);
			string strDS = Path.Combine(m_strDataDir, "ds");
			if (Directory.Exists(strDS))
			{
				foreach (string strFile in Directory.GetFiles(strDS, "*.txt"))
				{
					try
					{
						long lVersion;
						byte[] pData = DSPacker.Pack(File.ReadAllText(strFile), out lVersion);
						pEntries["ds/" + Path.GetFileNameWithoutExtension(strFile) + ".bytes"] = new long[] { lVersion, pData.Length };
					}
					catch (Exception e)
					{
						StandIn.Log("ds " + Path.GetFileName(strFile) + ": " + e.Message);
					}
				}
			}

			string strPatch = Path.Combine(m_strDataDir, "patch");
			if (Directory.Exists(strPatch))
			{
				foreach (string strFile in Directory.GetFiles(strPatch, "*", SearchOption.AllDirectories))
				{
					byte[] pData = File.ReadAllBytes(strFile);
					string strName = Path.GetRelativePath(strPatch, strFile).Replace('\\', '/');
					pEntries[strName] = new long[] { Checksum(pData), pData.Length };
				}
			}

			foreach (KeyValuePair<string, long[]> pEntry in pEntries)
				pText.AppendFormat("{{\"P\":\"{0}\",\"V\":\"{1}\",\"S\":\"{2}\"}}\n", pEntry.Key, pEntry.Value[0], pEntry.Value[1]);
			return pText.ToString();
		}

		string DataPath(string strPath)
		{
			string strFull = Path.GetFullPath(Path.Combine(m_strDataDir, strPath));
			return strFull.StartsWith(m_strDataDir + Path.DirectorySeparatorChar, StringComparison.Ordinal) ? strFull : null;
		}

		static long Checksum(byte[] pData)
		{
			uint uHash = 2166136261;
			for (int i = 0; i < pData.Length; ++i)
				uHash = (uHash ^ pData[i]) * 16777619;
			return uHash;
		}
	}
}
