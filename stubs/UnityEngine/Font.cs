// Part of the stand-in for Unity's engine API (UnityEngine.Font): plain, no glyphs; a font is its name.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
