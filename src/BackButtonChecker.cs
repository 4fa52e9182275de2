/*
 * Routes the device back key (Escape) and the shared modal backdrop click into one OnBackClick
 * handler. That handler steps back inside an open web view, closes the topmost window tracked by
 * BackButtonManager, pauses or leaves a battle, or asks to quit from the lobby or intro. A
 * persistent instance runs a per-frame coroutine that polls the key and times how long ago a
 * window opened. A list of open modal windows decides when the backdrop is shown. Scene objects it
 * needs are looked up lazily by name and cached until the next scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BackButtonChecker : MonoBehaviour
{
	/// <summary>
	/// Cached by the instance getter; cleared on destroy and on quit so a later lookup searches the
	/// scene again.
	/// </summary>
	private static BackButtonChecker	s_instance	=	null;
	
	private int							_currentLevel		=	0;
	/// <summary>
	/// Real seconds since the last window opened; back presses count only once this passes 0.2.
	/// </summary>
	private float						_currentEscapeTime	=	0.0f;
	
	#region ModalVariable
	private GameObject					_objectModalBack	=	null;
	private GameObject					_objectLoadingCircle=	null;
	
	private GameObject					_objectBattleWidgetPause	=	null;
	
	private List<GameObject>			_objectModalList	=	new List<GameObject>();
	#endregion
	#region GetInstance
	public static BackButtonChecker instance
	{
		get
		{
			// Searches the scene only while no instance is cached; logs and returns null when none
			// exists.
			if ( s_instance == null )
			{
				s_instance = FindObjectOfType(typeof(BackButtonChecker)) as BackButtonChecker;
				if ( s_instance == null )
					GameUtil.Log("BackButtonChecker Fail to Get");
			}
			
			return s_instance;
		}
	}
	#endregion
	
	#region Init_Destroy
	void Awake()
	{
		SceneManager.sceneLoaded	+= OnSceneLoaded;
		
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
		
		// Started by name, so the coroutine method must keep the name Process.
		StartCoroutine("Process");
	}
	#region OnSceneLoaded
	private void OnSceneLoaded(Scene _scene, LoadSceneMode _loadSceneMode)
	{
		_currentLevel		=	_scene.buildIndex;
		
		// Cached objects belong to the scene just unloaded, so they are dropped here and looked up
		// again on demand.
		_objectModalList.Clear();
		
		_objectModalBack	=	null;
		_objectLoadingCircle=	null;
		
		_objectBattleWidgetPause	=	null;
	}
	#endregion
	
	#region OnDestroy
	void OnDestroy()
	{
		// sceneLoaded is a static event, so the handler is removed here to keep it from firing on
		// a destroyed object.
		SceneManager.sceneLoaded	-= OnSceneLoaded;
		
		s_instance			=	null;
		
		StopAllCoroutines();
	}
	#endregion
	
	#region OnApplicationQuit
	void OnApplicationQuit()
	{
		s_instance	=	null;
	}
	#endregion
	#endregion
	
	#region GetComponent
	private GameObject GetModalBack()
	{
		if ( _objectModalBack == null && FindObjectManager.instance != null )
		{
			_objectModalBack = FindObjectManager.instance.GetObject("Sprite - ModalBack");
			if ( _objectModalBack != null )
			{
				UIButton buttonModalBack = _objectModalBack.GetComponent<UIButton>();
				if ( buttonModalBack != null )
				{
					// The click handler is added only when the backdrop is first found and cached,
					// so a click runs the same checks as the Escape key.
					buttonModalBack.onClick.Add(new EventDelegate(gameObject.GetComponent<BackButtonChecker>(), "OnBackClick"));
				}
			}
		}
		
		return _objectModalBack;
	}
	
	private GameObject GetLoadingCircle()
	{
		if ( _objectLoadingCircle == null && FindObjectManager.instance != null )
		{
			_objectLoadingCircle = FindObjectManager.instance.GetObject("LoadingCircle");
		}
		
		return _objectLoadingCircle;
	}
	
	private GameObject GetBattleWidgetPause()
	{
		if ( _objectBattleWidgetPause == null && FindObjectManager.instance != null )
		{
			_objectBattleWidgetPause = FindObjectManager.instance.GetObject("GameWidgetPause");
		}
		
		return _objectBattleWidgetPause;
	}
	#endregion
	
	private IEnumerator Process()
	{
		// Uses unscaled real time so the timer keeps running while Time.timeScale is 0, as during
		// a battle pause.
		float	_realTime = Time.realtimeSinceStartup;
		
		while ( true )
		{
			_currentEscapeTime	+=	(Time.realtimeSinceStartup - _realTime);
			_realTime			=	Time.realtimeSinceStartup;
			
			// Example: a window opens and InitEscapeTime sets 0; Escape pressed 0.1 s later is
			// ignored, while one pressed at 0.25 s reaches OnBackClick.
			if ( _currentEscapeTime > 0.2f )
			{
				if ( Input.GetKeyDown(KeyCode.Escape) )
				{
					OnBackClick();
				}
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Returns true when a back press must be ignored: a manual block, a window opened under 0.2 s
	/// ago, a level change in progress, or a visible loading circle. It also blocks during a screen
	/// fade in any state but NONE, and on a locked battle repeat screen while time runs. The time
	/// check is repeated here because a backdrop click calls OnBackClick without going through
	/// Process.
	/// </summary>
	private bool IsBackButtonBlock()
	{
		if ( BackButtonManager.IsBackButtonBlock() == true )
			return true;
		
		if ( _currentEscapeTime <= 0.2f )
			return true;
		
		if ( LoadingManager.IsNotChangeLevel() == true )
			return true;
		
		GameObject	objectLoadingCircle	=	GetLoadingCircle();
		if ( objectLoadingCircle != null && objectLoadingCircle.activeSelf == true )
			return true;
		
		if ( BlackScene.instance != null && BlackScene.instance.GetCurrentState() != BlackSceneState.NONE )
			return true;
		
		// 배틀 도중 RepeatInput 되는중에 들어왔다면
		if ( Time.timeScale != 0.0f && BattleRepeatManager.IsScreenLock() == true )
			return true;
		
		return false;
	}
	
	public void InitEscapeTime()
	{
		_currentEscapeTime	=	0.0f;
	}
	
	/// <summary>
	/// Each call adds one entry, so a window opened twice stays counted until it is closed twice;
	/// the backdrop shows while any entry remains.
	/// </summary>
	public void OnOpenModalWindowEvent(GameObject _gameObject)
	{
		_objectModalList.Add(_gameObject);
		
		GameObject modalBack = GetModalBack();
		if ( modalBack != null )
		{
			modalBack.SetActive(true);
		}
	}
	
	public void OnCloseModalWindowEvent(GameObject _gameObject)
	{
		_objectModalList.Remove(_gameObject);
		
		if ( _objectModalList.Count == 0 )
		{
			GameObject modalBack = GetModalBack();
			if ( modalBack != null )
			{
				modalBack.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Checks run in this order: the blocks, then an open web view takes the press, then the
	/// topmost tracked window. Only when no window is open does the current level decide.
	/// </summary>
	public void OnBackClick()
	{
		if ( IsBackButtonBlock() == true )
			return;
		
		if ( WebViewManager.instance != null && WebViewManager.instance.IsWebView() == true )
		{
			WebViewManager.instance.OnGoBack();
			return;
		}
		
		GameObject lastOpenWindow = BackButtonManager.GetLastOpenWindow();
		if ( lastOpenWindow == null )
		{
			// In battle, after the result end the screen fades and the lobby loads. During setup
			// or play the pause widget opens, except for duel modes still in setup and any arena
			// play. Other battle states ignore the press.
			if ( _currentLevel == (int)eLevelState.BATTLEPLAY )
			{
				if ( BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_RESULT_END )
				{
					if ( BlackScene.instance != null )
						BlackScene.instance.SetFadeIn(LoadLobbyScene);
				}
				else if ( BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_NONE || BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY )
				{
					if ( (BattlePlayManager.IsDuelBattlePlayMode() == true || BattlePlayManager.IsDuelBattleHistoryMode() == true || BattlePlayManager.IsNewStarDuelPlayMode() == true || BattlePlayManager.IsNewStarDuelHistoryMode() == true ) && BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_NONE )
					{
						// 아직 아무런 처리도 하지 않았는데 뒤로 가기 키를 눌렀고 듀얼전이라면 아무것도 하지 않는다.
						return;
					}
					
					// 아레나 플레이였다면 아무것도 하지 않는다
					if ( BattlePlayManager.IsArena() == true )
					{
						return;
					}
					
					GameObject pauseWidgetObject = GetBattleWidgetPause();
					if ( pauseWidgetObject != null )
					{
						pauseWidgetObject.SetActive(true);
					}
				}
			}
			else if ( _currentLevel == (int)eLevelState.LOBBY || _currentLevel == (int)eLevelState.INTRO )
			{
				// Shows a yes/no box whose target is this object; OnMsgOk below quits the
				// application and OnMsgX does nothing.
				if ( FindObjectManager.instance != null )
				{
					FindObjectManager.instance.SetMessageBox
						(
							new MessageBoxData
							(
								LocalTextData.GetLocalText(1715), 
								gameObject, 
								MsgBoxType.MSG_YESNO,
								0.0f,
								2179,
								1693
							)
						);
				}
			}
		}
		else
		{
			// An inactive window's stale entry is only dropped, so the next press reaches the
			// window below it.
			if ( lastOpenWindow.activeInHierarchy == false )
			{
				GameUtil.Log("BackButtonChecker - OnBackClick InActive Object Name : " + lastOpenWindow.name);
				
				BackButtonManager.CloseWindow(lastOpenWindow);
			}
			else
			{
				// Closing is left to the window's own OnClose method; this method does not remove
				// its entry from BackButtonManager.
				lastOpenWindow.SendMessage("OnClose");
			}
		}
	}
	
	/// <summary>
	/// Closes every other tracked window, keeps the pause widget as the only tracked entry, shows
	/// it and sends it AutoClosePauseWindow. Does nothing when the scene has no pause widget or
	/// during arena setup.
	/// </summary>
	public void OnApplicationPauseEvent()
	{
		GameObject	pauseWidgetObject	=	GetBattleWidgetPause();
		if ( pauseWidgetObject == null )
		{
			return;
		}
		
		if ( IsDisablePause() == true )
		{
			return;
		}
		
		BackButtonManager.AllCloseWindow(pauseWidgetObject);
		
		pauseWidgetObject.SetActive(true);
		
		pauseWidgetObject.SendMessage("AutoClosePauseWindow");
	}
	
	/// <summary>
	/// True only for arena play still in the NONE state, its setup screen.
	/// </summary>
	private bool IsDisablePause()
	{
		if ( BattlePlayManager.IsArena() == true && BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_NONE )
		{
			// 아렌전이면서 아직 준비 화면이라면
			return true;
		}
		
		return false;
	}
	
	#region Event
	private void LoadLobbyScene()
	{
		LoadingManager.LoadLevelAsync((int)eLevelState.LOBBY, string.Empty);
	}
	#endregion
	
	private void OnMsgOk()
	{
		Application.Quit();
	}

	private void OnMsgX()
	{

	}
}
