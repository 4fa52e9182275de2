// Part of the stand-in for Unity's engine API (UnityEngine.Texture2D): plain, no pixels are kept or
// drawn; the texture keeps its size.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int _width, int _height)
		{
			width = _width;
			height = _height;
		}
	}
}
