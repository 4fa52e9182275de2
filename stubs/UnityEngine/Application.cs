// Part of the stand-in for Unity's engine API (UnityEngine.Application): paths and facts about the running player.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		/// <summary>Set by the host (EngineHost.SetApplicationInfo).</summary>
		public static string version { get; internal set; } = "1.0";
		public static string identifier { get; internal set; } = "com.example.game";
		/// <summary>The host's persistentDataPath given to EngineHost.Setup.</summary>
		public static string persistentDataPath { get; private set; }
		/// <summary>The folder that holds the Resources folder given to EngineHost.Setup.</summary>
		public static string dataPath { get; private set; }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

		internal static void Setup(string _resourcesFolder, string _persistentDataPath)
		{
			persistentDataPath = _persistentDataPath;
			Directory.CreateDirectory(_persistentDataPath);
			dataPath = Path.GetDirectoryName(Path.GetFullPath(_resourcesFolder).TrimEnd('/', '\\'));
		}

		/// <summary>Asks the host to stop: EngineHost.isQuitRequested becomes true.</summary>
		public static void Quit()
		{
			EngineHost.isQuitRequested = true;
		}

		/// <summary>No browser here: the URL is only logged.</summary>
		public static void OpenURL(string _url)
		{
			Debug.Log("Application.OpenURL: " + _url);
		}
	}
}
