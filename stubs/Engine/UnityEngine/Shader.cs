// Engine stand-in: a shader, known only by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> s_ShaderDic = new Dictionary<string, Shader>();

		// no shader files here: each name gives one blank shader of that name
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_ShaderDic.TryGetValue(name, out s) || s == null)
			{
				s = new Shader();
				s.name = name;
				s_ShaderDic[name] = s;
			}
			return s;
		}
	}
}
