// Part of the stand-in for Unity's engine API (UnityEngine.Texture): plain, no rendering. A texture is
// a size.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
}
