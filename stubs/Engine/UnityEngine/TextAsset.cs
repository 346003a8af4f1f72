// Engine stand-in: a text or binary file loaded as an asset.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_pBytes;

		public TextAsset() : this(new byte[0]) { }

		internal TextAsset(byte[] bytes) { m_pBytes = bytes; }

		public string text { get { return Encoding.UTF8.GetString(m_pBytes); } }

		public override string ToString() { return text; }
	}
}
