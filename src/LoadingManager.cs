/*
 * Tracks scene changes in static state. Both load paths clean up the current scene, record the
 * target level, the previous level and a background name, then load either the loading scene or
 * the target itself. _loadingComplete stays false from the start of a load until LoadingComplete
 * runs, and OnSceneLoaded calls it only for direct loads.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LoadingManager
{
	/// <summary>
	/// Decides whether OnSceneLoaded marks the load finished; async loads wait for a separate
	/// LoadingComplete call.
	/// </summary>
	static bool _loadingAsync = true;
	static bool _loadingComplete = true;
	
	static int _loadLevel;
	static int _beforeLoadLevel;
	static string _loadBackground;
	
	static long _sceneLoadingTicks;

	static void SetLoadLevel(int _level)
	{
		// Keeps the previous target so GetBeforeLoadLevel reports the level being left.
		_beforeLoadLevel = _loadLevel;
		_loadLevel = _level;
	}
	
	static void SetLoadBackground(string _name)
	{
		_loadBackground = _name;
	}
	
	public static void LoadingComplete()
	{
		_loadingComplete = true;
	}
	
	public static bool IsNotChangeLevel()
	{
		return !_loadingComplete;
	}
	
	public static int GetLoadLevel()
	{
		return _loadLevel;
	}
	
	public static int GetBeforeLoadLevel()
	{
		return _beforeLoadLevel;
	}
	
	public static string GetLoadBackground()
	{
		return _loadBackground;
	}
	
	// 씬 로드 끝난 후 체크
	public static void LogLoadingSeconds()
	{
		// Ticks are 100 ns, so dividing by 10,000,000 gives seconds: 25,000,000 ticks prints
		// 2.500.
		GameUtil.Log( ((LevelType)_loadLevel).ToString() + " Load Complete : " + ((DateTime.Now.Ticks - _sceneLoadingTicks) / 10000000f).ToString("N3"));
	}
	
	static void LoadingBeforeProcess (int _level)
	{
		// 오브젝트 정리마다 시간 체크
		_sceneLoadingTicks = DateTime.Now.Ticks;
		
		if( (bool)PrefabsManager.instance )
		{
			PrefabsManager.instance.AllPrefabsReturn();
		}
		
		if( (bool)FindObjectManager.instance )
		{
			GameObject objectGameManager = FindObjectManager.instance.GetObject ("_GameManager");
			if (objectGameManager != null)
				objectGameManager.SendMessage ("CloseBattleView");
		}
		
		if(_level == (int)LevelType.LOBBY)
		{
			ResourceManager.ResourceLoadedListClearCheck(false);
			ResourceManager.ProfileDicClearCheck(false);

			// 기본 세팅 로드 및 적용
			if (_loadLevel < (int)LevelType.LOBBY) {
				GameSettingManager.LoadNotificationUserDataPrefs ();
				if (NotificationManager.instance != null)
					NotificationManager.instance.ClearAllNoti ();
			}

			// 로비인 경우에만 뱃지 체크
			if(NotificationManager.instance != null)
				NotificationManager.instance.SetLobbyInGameAlarm();
		}
		else if(_level == (int)LevelType.INGAME) {
			GameUtil.PlayAudio(SoundType.ST_EFFECT , SoundExtendData.Data._battleViewLoading );
		}
	}
	
	public static void LoadLevelAsync(int _level , string _background)
	{
		_loadingAsync = true;
		_loadingComplete = false;

		LoadingBeforeProcess(_level);
		// Must come after LoadingBeforeProcess, because that step reads _loadLevel, which
		// SetLoadLevel overwrites.
		SetLoadLevel(_level);
		SetLoadBackground(_background);
		
		SceneManager.LoadScene((int)LevelType.LOADING);
	}
	
	/// <summary>
	/// Callers that name the scene by LevelType; the lobby needs no background.
	/// </summary>
	public static void LoadLevelAsync(LevelType _level, string _background = "")
	{
		LoadLevelAsync((int)_level, _background);
	}

	public static void LoadLevelDirect(int _level , string _background = "")
	{
		_loadingAsync = false;
		_loadingComplete = false;

		LoadingBeforeProcess(_level);
		SetLoadLevel(_level);
		SetLoadBackground(_background);

		// Loads the target itself, so OnSceneLoaded marks this load complete.
		SceneManager.LoadScene(_level);
	}

	public static void OnSceneLoaded()
	{
		if (_loadingAsync == false) {
			LoadingComplete();
		}
	}
}
