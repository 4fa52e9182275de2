// Part of the stand-in for Unity's engine API (UnityEngine.SceneManagement.SceneManager): scenes are built by code
// the host registers with EngineHost.RegisterScene; a load runs at the start of the next frame, as in Unity.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Raised after a scene's objects are created (their Awake and OnEnable done), before their Start.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return EngineHost.s_activeScene;
		}

		public static void LoadScene(int _sceneBuildIndex) { LoadScene(_sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(string _sceneName) { LoadScene(_sceneName, LoadSceneMode.Single); }

		public static void LoadScene(int _sceneBuildIndex, LoadSceneMode _mode)
		{
			EngineHost.QueueSceneLoad(_sceneBuildIndex, null, _mode, null);
		}

		public static void LoadScene(string _sceneName, LoadSceneMode _mode)
		{
			EngineHost.QueueSceneLoad(-1, _sceneName, _mode, null);
		}

		public static AsyncOperation LoadSceneAsync(int _sceneBuildIndex) { return LoadSceneAsync(_sceneBuildIndex, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string _sceneName) { return LoadSceneAsync(_sceneName, LoadSceneMode.Single); }

		/// <summary>The operation is done once the scene is loaded at the start of a later frame; null if no such scene.</summary>
		public static AsyncOperation LoadSceneAsync(int _sceneBuildIndex, LoadSceneMode _mode)
		{
			AsyncOperation _operation = new AsyncOperation();
			return EngineHost.QueueSceneLoad(_sceneBuildIndex, null, _mode, _operation) ? _operation : null;
		}

		public static AsyncOperation LoadSceneAsync(string _sceneName, LoadSceneMode _mode)
		{
			AsyncOperation _operation = new AsyncOperation();
			return EngineHost.QueueSceneLoad(-1, _sceneName, _mode, _operation) ? _operation : null;
		}

		internal static void RaiseSceneLoaded(Scene _scene, LoadSceneMode _mode)
		{
			Action<Scene, LoadSceneMode> _handler = sceneLoaded;
			if (_handler == null)
			{
				return;
			}
			// Each handler on its own, as Unity logs a handler's exception and goes on with the next.
			foreach (Action<Scene, LoadSceneMode> _each in _handler.GetInvocationList())
			{
				try
				{
					_each(_scene, _mode);
				}
				catch (Exception _exception)
				{
					EngineHost.ReportException(_exception);
				}
			}
		}

		internal static void ClearHandlers()
		{
			sceneLoaded = null;
		}
	}
}
