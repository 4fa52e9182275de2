// Part of the stand-in for Unity's engine API: the one entry a host program calls to set the engine up and run frames
// (Unity's own player loop is not there). Holds the scene's objects, scripts, coroutines and pending destroys.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		class DestroyEntry
		{
			public Object _target;
			public float _dueTime;
		}

		class SceneEntry
		{
			public int _buildIndex;
			public string _name;
			public Action _builder;
		}

		class SceneLoad
		{
			public SceneEntry _scene;
			public LoadSceneMode _mode;
			public AsyncOperation _operation;
		}

		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<DestroyEntry> s_destroys = new List<DestroyEntry>();
		static readonly List<SceneEntry> s_scenes = new List<SceneEntry>();
		static readonly List<SceneLoad> s_sceneLoads = new List<SceneLoad>();
		internal static readonly Dictionary<string, Object> s_prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, Object> s_bundlePrefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static bool s_inFrame;
		internal static bool s_inEndOfFrame;
		internal static Scene s_activeScene;

		/// <summary>Game time a frame adds (before Time.timeScale); 1/30 s unless the host sets another.</summary>
		public static float frameStep = 1f / 30f;

		/// <summary>Exceptions thrown by scripts' messages and coroutines, which Unity logs and goes on; cleared by Setup.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>True once Application.Quit was called.</summary>
		public static bool isQuitRequested { get; internal set; }

		/// <summary>Empties the scene and every registration, resets the clock and its step, and points Resources and PlayerPrefs at the folders.</summary>
		public static void Setup(string _resourcesFolder, string _persistentDataPath)
		{
			foreach (GameObject _root in s_roots.ToArray())
			{
				foreach (Transform _t in _root.transform.SelfAndDescendants())
				{
					_t.gameObject._destroyed = true;
				}
			}
			foreach (MonoBehaviour _behaviour in s_behaviours)
			{
				_behaviour._destroyed = true;
			}
			s_roots.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			s_scenes.Clear();
			s_sceneLoads.Clear();
			s_prefabs.Clear();
			s_bundlePrefabs.Clear();
			exceptions.Clear();
			s_inFrame = false;
			s_inEndOfFrame = false;
			s_activeScene = new Scene();
			isQuitRequested = false;
			SceneManager.ClearHandlers();
			Time.Reset();
			frameStep = 1f / 30f;
			Application.Setup(_resourcesFolder, _persistentDataPath);
			Resources.Setup(_resourcesFolder);
			PlayerPrefs.Load();
		}

		/// <summary>Sets what Application.version, Application.identifier and Application.platform answer.</summary>
		public static void SetApplicationInfo(string _version, string _identifier, RuntimePlatform _platform)
		{
			Application.version = _version;
			Application.identifier = _identifier;
			Application.platform = _platform;
		}

		/// <summary>Registers the code that creates a scene's objects, found by SceneManager.LoadScene by build index or by name.</summary>
		public static void RegisterScene(int _buildIndex, string _name, Action _builder)
		{
			s_scenes.RemoveAll(_s => _s._buildIndex == _buildIndex || _s._name == _name);
			s_scenes.Add(new SceneEntry { _buildIndex = _buildIndex, _name = _name, _builder = _builder });
		}

		/// <summary>
		/// Makes Resources.Load(_path) return _asset. A GameObject becomes a prefab: it leaves the scene and its scripts
		/// get no messages (build it inactive, or with CreatePrefab, so none ran before); Instantiate copies it.
		/// </summary>
		public static void RegisterPrefab(string _path, Object _asset)
		{
			GameObject _gameObject = _asset as GameObject;
			if (_gameObject != null)
			{
				_gameObject.transform.SetParent(null, false);
				RemoveRoot(_gameObject);
				_gameObject._isAsset = true;
			}
			s_prefabs[_path] = _asset;
		}

		/// <summary>Creates an empty prefab root registered under _path; objects parented under it and their components get no messages.</summary>
		public static GameObject CreatePrefab(string _path, string _name)
		{
			GameObject _gameObject = new GameObject(_name, false);
			_gameObject._isAsset = true;
			s_prefabs[_path] = _gameObject;
			return _gameObject;
		}

		/// <summary>
		/// Creates an empty prefab root that a bundle's "_name.prefab" entry stands for: AssetBundle.LoadAsset(_name)
		/// of a bundle holding that entry returns it (the bundle itself is built by the host, as Unity's editor would).
		/// </summary>
		public static GameObject CreateBundlePrefab(string _name)
		{
			GameObject _gameObject = new GameObject(_name, false);
			_gameObject._isAsset = true;
			s_bundlePrefabs[_name] = _gameObject;
			return _gameObject;
		}

		public static void RunFrames(int _count)
		{
			for (int i = 0; i < _count; ++i)
			{
				RunFrame();
			}
		}

		/// <summary>Runs frames until _condition holds (true) or _timeoutSeconds of real time pass (false); for waits on the network.</summary>
		public static bool RunUntil(Func<bool> _condition, float _timeoutSeconds)
		{
			Stopwatch _watch = Stopwatch.StartNew();
			while (!_condition())
			{
				if (_watch.Elapsed.TotalSeconds > _timeoutSeconds)
				{
					return false;
				}
				RunFrame();
				Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>
		/// One frame: the clock moves by frameStep, pending scene loads run, then Start of new scripts, Update, coroutines,
		/// LateUpdate, end-of-frame coroutines, and the destroys that are due.
		/// </summary>
		public static void RunFrame()
		{
			s_inFrame = true;
			try
			{
				Time.Advance(frameStep);
				ProcessSceneLoads();
				foreach (MonoBehaviour _behaviour in s_behaviours.ToArray())
				{
					if (!_behaviour._started && _behaviour._awoken && _behaviour._enableSent && !_behaviour._destroyed)
					{
						_behaviour._started = true;
						object _result = Messages.Call(_behaviour, "Start");
						if (_result is System.Collections.IEnumerator && !_behaviour._destroyed)
						{
							_behaviour.StartCoroutine((System.Collections.IEnumerator)_result, null);
						}
					}
				}
				CallOnStarted("Update");
				RunCoroutines(false);
				CallOnStarted("LateUpdate");
				s_inEndOfFrame = true;
				RunCoroutines(true);
				ProcessDestroys();
			}
			finally
			{
				s_inFrame = false;
				s_inEndOfFrame = false;
			}
		}

		/// <summary>Sends OnApplicationPause(_paused) to every active script.</summary>
		public static void Pause(bool _paused)
		{
			SendToAll("OnApplicationPause", _paused);
		}

		/// <summary>Sends OnApplicationQuit to every active script and saves PlayerPrefs, as Unity does when the player quits.</summary>
		public static void Quit()
		{
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void SendToAll(string _message, object _value)
		{
			foreach (MonoBehaviour _behaviour in s_behaviours.ToArray())
			{
				if (_behaviour._enableSent && !_behaviour._destroyed)
				{
					Messages.Call(_behaviour, _message, _value);
				}
			}
		}

		static void CallOnStarted(string _message)
		{
			foreach (MonoBehaviour _behaviour in s_behaviours.ToArray())
			{
				if (_behaviour._started && _behaviour._enableSent && !_behaviour._destroyed)
				{
					Messages.Call(_behaviour, _message);
				}
			}
		}

		static void RunCoroutines(bool _endOfFrame)
		{
			foreach (Coroutine _coroutine in s_coroutines.ToArray())
			{
				if (_coroutine.IsReady(_endOfFrame))
				{
					_coroutine.Step();
				}
			}
		}

		static void ProcessDestroys()
		{
			foreach (DestroyEntry _entry in s_destroys.ToArray())
			{
				if (Time.Reached(Time.time, _entry._dueTime))
				{
					s_destroys.Remove(_entry);
					if (Object.IsAlive(_entry._target))
					{
						_entry._target.DestroyNow();
					}
				}
			}
		}

		static void ProcessSceneLoads()
		{
			foreach (SceneLoad _load in s_sceneLoads.ToArray())
			{
				if (_load._operation != null && !_load._operation.allowSceneActivation)
				{
					_load._operation.SetProgress(0.9f);
					continue;
				}
				s_sceneLoads.Remove(_load);
				LoadNow(_load._scene, _load._mode);
				if (_load._operation != null)
				{
					_load._operation.SetDone();
				}
			}
		}

		/// <summary>Destroys the roots not kept by DontDestroyOnLoad (Single mode), builds the scene, raises sceneLoaded.</summary>
		static void LoadNow(SceneEntry _entry, LoadSceneMode _mode)
		{
			if (_mode == LoadSceneMode.Single)
			{
				foreach (GameObject _root in s_roots.ToArray())
				{
					if (!_root._dontDestroyOnLoad && Object.IsAlive(_root))
					{
						_root.DestroyNow();
					}
				}
			}
			Scene _scene = new Scene(_entry._name, _entry._buildIndex);
			if (_mode == LoadSceneMode.Single)
			{
				s_activeScene = _scene;
			}
			try
			{
				_entry._builder();
			}
			catch (Exception _exception)
			{
				ReportException(_exception);
			}
			SceneManager.RaiseSceneLoaded(_scene, _mode);
		}

		/// <summary>Queues a scene load for the start of the next frame; false (and an error logged) if no builder has that index or name.</summary>
		internal static bool QueueSceneLoad(int _buildIndex, string _name, LoadSceneMode _mode, AsyncOperation _operation)
		{
			SceneEntry _entry = s_scenes.Find(_s => _name != null ? _s._name == _name : _s._buildIndex == _buildIndex);
			if (_entry == null)
			{
				Debug.LogError("Scene '" + (_name ?? _buildIndex.ToString()) + "' couldn't be loaded because it has not been registered with EngineHost.RegisterScene.");
				return false;
			}
			s_sceneLoads.Add(new SceneLoad { _scene = _entry, _mode = _mode, _operation = _operation });
			return true;
		}

		internal static void ReportException(Exception _exception)
		{
			exceptions.Add(_exception);
			Debug.LogException(_exception);
		}

		internal static void AddRoot(GameObject _gameObject)
		{
			if (!_gameObject._isAsset && !s_roots.Contains(_gameObject))
			{
				s_roots.Add(_gameObject);
			}
		}

		internal static void RemoveRoot(GameObject _gameObject)
		{
			s_roots.Remove(_gameObject);
		}

		internal static void MoveRoot(GameObject _gameObject, int _index)
		{
			if (s_roots.Remove(_gameObject))
			{
				s_roots.Insert(Math.Max(0, Math.Min(_index, s_roots.Count)), _gameObject);
			}
		}

		internal static GameObject[] Roots()
		{
			return s_roots.ToArray();
		}

		internal static List<Transform> RootTransforms()
		{
			return s_roots.ConvertAll(_g => _g.transform);
		}

		/// <summary>Active scene objects (GameObjects or components) of a type, depth first from the roots.</summary>
		internal static IEnumerable<Object> EnumerateActive(Type _type)
		{
			foreach (GameObject _root in Roots())
			{
				foreach (Transform _t in _root.transform.SelfAndDescendants())
				{
					GameObject _gameObject = _t.gameObject;
					if (!_gameObject.activeInHierarchy)
					{
						continue;
					}
					if (_type.IsInstanceOfType(_gameObject))
					{
						yield return _gameObject;
					}
					foreach (Component _component in _gameObject._components.ToArray())
					{
						if (!_component._destroyed && _type.IsInstanceOfType(_component))
						{
							yield return _component;
						}
					}
				}
			}
		}

		internal static void AddBehaviour(MonoBehaviour _behaviour)
		{
			s_behaviours.Add(_behaviour);
		}

		internal static void RemoveBehaviour(MonoBehaviour _behaviour)
		{
			s_behaviours.Remove(_behaviour);
		}

		internal static void AddCoroutine(Coroutine _coroutine)
		{
			s_coroutines.Add(_coroutine);
		}

		internal static void RemoveCoroutine(Coroutine _coroutine)
		{
			s_coroutines.Remove(_coroutine);
		}

		internal static void QueueDestroy(Object _target, float _delay)
		{
			s_destroys.Add(new DestroyEntry { _target = _target, _dueTime = Time.time + _delay });
		}
	}
}
