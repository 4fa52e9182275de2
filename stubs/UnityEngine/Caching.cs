// Part of the stand-in for Unity's engine API (UnityEngine.Caching): the bundle cache, a folder under
// persistentDataPath holding each downloaded version (WWW.LoadFromCacheOrDownload) by the URL's file
// name and hash. The settings are kept as given; nothing is evicted.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static int expirationDelay { get; set; } = 12960000;
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;

		public static bool IsVersionCached(string _url, Hash128 _hash) { return File.Exists(PathOf(_url, _hash)); }

		/// <summary>Marks a cached version as just used; false when that version is not cached.</summary>
		public static bool MarkAsUsed(string _url, Hash128 _hash)
		{
			string _path = PathOf(_url, _hash);
			if (!File.Exists(_path))
			{
				return false;
			}
			File.SetLastWriteTimeUtc(_path, DateTime.UtcNow);
			return true;
		}

		internal static byte[] Read(string _url, Hash128 _hash)
		{
			return File.ReadAllBytes(PathOf(_url, _hash));
		}

		internal static void Store(string _url, Hash128 _hash, byte[] _bytes)
		{
			string _path = PathOf(_url, _hash);
			Directory.CreateDirectory(Path.GetDirectoryName(_path));
			File.WriteAllBytes(_path, _bytes);
		}

		static string PathOf(string _url, Hash128 _hash)
		{
			string _name = new Uri(new Uri("file:///"), _url).Segments[^1];
			return Path.Combine(Application.persistentDataPath ?? Path.GetTempPath(), "UnityCache", Uri.UnescapeDataString(_name), _hash.ToString());
		}
	}
}
