// Engine stand-in: a material: its shader, texture and named properties (held state).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		Dictionary<string, Color> m_ColorDic = new Dictionary<string, Color>();
		Dictionary<string, float> m_FloatDic = new Dictionary<string, float>();
		Dictionary<string, Vector2> m_OffsetDic = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "Default-Material";
		}

		public Color GetColor(string name) { Color c; return m_ColorDic.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color value) { m_ColorDic[name] = value; }
		public void SetFloat(string name, float value) { m_FloatDic[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { m_OffsetDic[name] = value; }
	}
}
