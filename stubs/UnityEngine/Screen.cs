// Part of the stand-in for Unity's engine API (UnityEngine.Screen): plain, no display. A 1280x720
// screen that keeps the sleep setting it is given.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		/// <summary>A SleepTimeout value or seconds.</summary>
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
