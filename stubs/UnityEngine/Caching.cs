// Part of the stand-in for Unity's engine API (UnityEngine.Caching): plain, no bundle cache. The cache
// is ready and empty: no version is cached, so none can be marked as used; the settings are kept as
// given.
namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static int expirationDelay { get; set; } = 12960000;
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;

		public static bool IsVersionCached(string _url, Hash128 _hash) { return false; }
		public static bool MarkAsUsed(string _url, Hash128 _hash) { return false; }
	}
}
