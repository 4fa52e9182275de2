// Part of the stand-in for Unity's engine API (UnityEngine.SleepTimeout): values for Screen.sleepTimeout.
namespace UnityEngine
{
	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
