// Part of the stand-in for Unity's engine API (UnityEngine.Shader): plain, no rendering. A shader is
// its name; Find gives one shader object per name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

		public static Shader Find(string _name)
		{
			lock (_shaders)
			{
				Shader shader;
				if (!_shaders.TryGetValue(_name, out shader))
				{
					shader = new Shader();
					shader.name = _name;
					_shaders[_name] = shader;
				}
				return shader;
			}
		}
	}
}
