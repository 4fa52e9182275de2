// Part of the stand-in for Unity's engine API (UnityEngine.QualitySettings): plain, no rendering; it
// keeps the settings it is given.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
