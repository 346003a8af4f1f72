// Engine stand-in: a real HTTP GET (System.Net.Http) run in the background; coroutines poll isDone.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IDisposable
	{
		static HttpClient s_pClient = new HttpClient();

		string m_strURL;
		volatile bool m_bDone;
		byte[] m_pBytes = new byte[0];
		string m_strError;
		long m_lRead;
		long m_lLength = -1;

		public WWW(string url)
		{
			m_strURL = url;
			Task.Run(Fetch);
		}

		async Task Fetch()
		{
			try
			{
				Uri uri = new Uri(m_strURL);
				if (uri.IsFile) { m_pBytes = File.ReadAllBytes(uri.LocalPath); return; }
				using (HttpResponseMessage res = await s_pClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead))
				{
					if (!res.IsSuccessStatusCode) { m_strError = (int)res.StatusCode + " " + res.ReasonPhrase; return; }
					m_lLength = res.Content.Headers.ContentLength ?? -1;
					using (Stream s = await res.Content.ReadAsStreamAsync())
					using (MemoryStream ms = new MemoryStream())
					{
						byte[] buf = new byte[81920];
						int n;
						while ((n = await s.ReadAsync(buf, 0, buf.Length)) > 0) { ms.Write(buf, 0, n); m_lRead += n; }
						m_pBytes = ms.ToArray();
					}
				}
			}
			catch (Exception e) { m_strError = e.InnerException != null ? e.InnerException.Message : e.Message; }
			finally { m_bDone = true; }
		}

		public bool isDone { get { return m_bDone; } }
		public string error { get { return m_bDone ? m_strError : null; } }
		public byte[] bytes { get { return m_bDone && m_strError == null ? m_pBytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public float progress { get { return m_bDone ? 1f : m_lLength > 0 ? (float)m_lRead / m_lLength : 0f; } }
		public AssetBundle assetBundle { get { return m_bDone && m_strError == null ? AssetBundle.LoadFromMemory(m_pBytes) : null; } }

		/// <summary>
		/// Empty in this stub, so the background fetch runs to its end; Unity's Dispose aborts the
		/// request instead.
		/// </summary>
		public void Dispose() { }

		internal override bool IsOver() { return m_bDone; }
	}
}
