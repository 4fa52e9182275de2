// Part of the stand-in for Unity's engine API: the space a Transform moves or turns in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}
}
