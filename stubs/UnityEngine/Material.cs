// Part of the stand-in for Unity's engine API (UnityEngine.Material): plain, no rendering. It keeps
// its shader.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material(Shader _shader)
		{
			shader = _shader;
			name = string.Empty;
		}

		public Shader shader { get; set; }
	}
}
