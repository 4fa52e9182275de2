// Part of the stand-in for Unity's engine API (UnityEngine.Rendering): plain, no rendering. The
// project's files import UnityEngine.Rendering but name none of its types; this one type keeps the
// namespace they import.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3,
	}
}
