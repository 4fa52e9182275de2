/*
 * Persistent app-level monitor that survives scene loads and keeps the screen awake. On each scene
 * load it resets time scale and managers according to the scene's build index. It saves user data
 * on pause or quit, and sends a regame check on resume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppMonitor : MonoBehaviour 
{
	private static AppMonitor		s_instance = null;
	
	private int						_currentLevel = 0;
	
	private SoftKeyDisable			_softKeyDisable = new SoftKeyDisable();

	/// <summary>
	/// Finds the AppMonitor in the scene on first access and caches it. If none exists, it logs and
	/// returns null; OnDisable clears the cache.
	/// </summary>
	public static AppMonitor instance
	{
		get
		{
			if (null == s_instance) {
				s_instance = FindObjectOfType(typeof (AppMonitor)) as AppMonitor;
				if (null == s_instance)
				{
					GameUtil.Log ("AppMonitor Fail to Get");
				}
			}
			
			return s_instance;
		}
	}

	private void Awake()
	{
		// The handler is removed again in OnDestroy, so a destroyed monitor is not called on later
		// scene loads.
		SceneManager.sceneLoaded += OnSceneLoaded;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
		
	}

	private void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void Start()
	{
		_softKeyDisable.DisableNavUI();
	}

	private void OnDisable()
	{
		StopAllCoroutines();
		s_instance = null;
	}
	
	private void SetFrameRate(int _rate)
	{
		GameUtil.Log ("SetFrameRate 1 : " + Application.targetFrameRate);
		
		// vSyncCount must be 0, because Unity ignores targetFrameRate while vSync is on.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = _rate;

		GameUtil.Log ("SetFrameRate 2 : " + Application.targetFrameRate);
	}
	
	public int GetCurrentLevel()
	{
		return _currentLevel;
	}

	private void OnSceneLoaded(Scene _scene, LoadSceneMode _loadSceneMode)
	{
		LoadingManager.OnSceneLoaded();
		_currentLevel = _scene.buildIndex;
		
		BackButtonManager.LoadScene();
		
		// The build index is cast directly to LevelType, so the enum values must follow the order
		// of scenes in the build.
		switch ((LevelType)_currentLevel)
		{
		case LevelType.LT_REGAME:
			Time.timeScale = 1.0f;
			
			LoadingManager.LoadingComplete();
			break;
		case LevelType.LT_LOGO:
			Time.timeScale = 1.0f;
			
			BattleSummaryManager.Initialize();
			SetFrameRate(GameDefaultData.Data._targetFrameRate);
			
			break;
		case LevelType.LT_LOBBY:
			Time.timeScale = 1.0f;

			BattlePlayManager.Initialize();
			BattleRepeatManager.Initialize();
			
			DuelModeManager.SetMatchSyncDelay(false);
			NewStarDuelManager.SetMatchSyncDelay(false);

			break;
		case LevelType.LT_BATTLE_VIEW:
			BattleSummaryManager.Initialize();
			
			DuelModeManager.SetMatchSyncDelay(false);
			NewStarDuelManager.SetMatchSyncDelay(false);
			
			GameUtil.PlayAudio(SoundType.ST_BGM, BackgroundMapData.GetBGMSound(BattlePlayManager.GetBackgroundMapIndex()));
			break;
		}
	}

	private void OnApplicationPause(bool _pause)
	{
		if (_pause)
		{		
			// User data is saved only for scenes with build index 3 or above.
			if (_currentLevel >= 3)
			{				
				UserDataManager.SaveUserDataPrefs();
			}
			
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
		else
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			// On resume, a regame check is sent for build indices 6 and above, except index 8.
			if (_currentLevel >= 6 && _currentLevel != 8)
				WebServerModule.instance.Request(new CheckRegameRequest(null));
		}
	}

	private void OnApplicationQuit()
	{
		if (_currentLevel >= 3)
		{
			UserDataManager.SaveUserDataPrefs();
		}

		s_instance = null;
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus == true)
		{
			_softKeyDisable.DisableNavUI();
		}
	}
}
