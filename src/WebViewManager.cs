/*
 * Shows web pages with UniWebView inside a prefab container placed under the Modals object, and
 * can chain event popup pages one after another. A singleton that persists across scenes holds the
 * current UniWebView child, the container and a queue of popup events. OpenWebView builds a fresh
 * web view for each page. OnLoadComplete shows the page, or closes it if loading failed.
 * OnCloseWebView either opens the next queued event or hides the container and notifies the
 * registered trigger object. Margins for each WebViewType are authored in GameUtil layout units
 * and converted to screen pixels once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One margin per side. Entries of _webViewMarginArray are indexed by the int value of WebViewType,
/// so the array needs an entry for every type that is opened.
/// </summary>
[System.Serializable]
public class WebViewMargin
{
	public int	_left;
	public int	_right;
	public int	_top;
	public int	_bottom;
}

public class WebViewManager : MonoBehaviour
{
	private static WebViewManager					s_instance					= null;

	/// <summary>
	/// Lazy lookup: after s_instance is cleared, the next access searches the scene again, and logs
	/// a message if nothing is found.
	/// </summary>
	public static WebViewManager					instance					{ get { if(null == s_instance) { s_instance = FindObjectOfType(typeof(WebViewManager)) as WebViewManager; if(null == s_instance) {GameUtil.Log("WebViewManager Fail to Get");} } return s_instance; } }

	private bool									_isAutoEventPopup			= false;

	private UniWebView								_scriptWebView				= null;
	private GameObject								_objectWebView				= null;
	private GameObject								_objectEventTrigger			= null;
	private Transform								_transformWebView			= null;
	/// <summary>
	/// Zero means no event popup is open. SetDayRePopupCheck does nothing while the index is zero.
	/// </summary>
	private uint									_currentOpenEventIndex		= 0;
	/// <summary>
	/// Queue of popup events. It is fetched only while null and consumed from the front, so once it
	/// has been emptied it stays empty and is not fetched again.
	/// </summary>
	private List<EventDateData>						_listWebviewEvent			= null;
	/// <summary>
	/// SetMarginResolution overwrites these authored values in place during Awake.
	/// </summary>
	[SerializeField]
	public WebViewMargin[]							_webViewMarginArray;

	private bool									_isFirstOpen				= true;
	public bool IsFirstOpen
	{		
		get
		{
			return _isFirstOpen;
		}

		set
		{
			_isFirstOpen = value;
		}
	}
		

	private void Awake()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;

		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject( gameObject );

		// This must run only once, because it rescales the margin array in place. A second call
		// would scale values that are already converted.
		SetMarginResolution();
	}

	public void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	public bool IsWebView()
	{
		return _scriptWebView != null;
	}

	private void OnSceneLoaded(UnityEngine.SceneManagement.Scene _scene, UnityEngine.SceneManagement.LoadSceneMode _loadSceneMode)
	{
		// This object outlives scene loads, so the references are dropped here. InitWebViewObject
		// then builds a new container under the newly loaded Modals object.
		_objectWebView = null;
		_scriptWebView = null;
		_transformWebView = null;
	}

	private void OnDestroy()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
		s_instance = null;
	}
	
	void OnApplicationQuit() 
	{
		s_instance = null;
	}

	void OnApplicationPause(bool _pause)
	{
		// The native view is hidden on pause and shown again on resume, but only while a web view
		// exists.
		if(_pause)
		{
			if(IsWebView())
			{
				_scriptWebView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
			}
		}
		else
		{
			if(IsWebView())
			{
				_scriptWebView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
			}
		}
	}

	private void OpenWebView(string _webUrl, WebViewType _webViewType)
	{
		if(null == FindObjectManager.instance)
			return;

		// Any previous page is hidden and scheduled for destruction first, so each open leaves a
		// single current UniWebView child.
		ClearScriptWebView();

		if(false == InitWebViewObject())
		{
			GameUtil.Log("Init Failed WebViewObject");
			return;
		}
 
		// The loading circle stays visible until OnLoadComplete or a close turns it off.
		GameUtil.ActiveLoadingCircle(true);
		
		if(null != SavingModeControll.instance)
		{
			SavingModeControll.instance.SetDisableSavingMode();
		}
		
		_objectWebView.SetActive(true);
		// These messages reach the private SetBackground and SetDayRePopupButton on WebViewObject.
		// The day re-popup button is shown only for chained event popups.
		_objectWebView.SendMessage("SetBackground", (int)_webViewType);
		_objectWebView.SendMessage("SetDayRePopupButton", _isAutoEventPopup);
		CreateWebObject(_webUrl, _webViewType);

		GameUtil.Log("Open Web View : " + _webUrl);
		if(_isAutoEventPopup)
		{
			GameUtil.Log("Open EventWebView : " + _currentOpenEventIndex);
		}
	}

	private bool InitWebViewObject()
	{
		if(null == _objectWebView)
		{
			// The container is built once and reused for every open until a scene load clears it.
			GameObject _objectModals = FindObjectManager.instance.GetObject("Modals");
			if(null == _objectModals)
			{
				return false; 
			}
		
			_objectWebView = Object.Instantiate(Resources.Load("Prefabs/GlobalGUI/WebViewObject", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_transformWebView = _objectWebView.transform;
			_transformWebView.parent = _objectModals.transform;
			_transformWebView.localScale = Vector3.one;
			_transformWebView.localPosition = Vector3.zero;
		}

		if(null == _objectWebView)
		{
			GameUtil.Log("_objectWebView is null");
			return false;
		}

		return true;
	}

	private void CreateWebObject(string _webUrl, WebViewType _webViewType)
	{
		GameObject _object = new GameObject("WebObject");
		Transform _transform = _object.transform;
		_transform.parent = _transformWebView;
		_transform.localScale = Vector3.one;
		_transform.localPosition = Vector3.zero;

		_scriptWebView = _object.AddComponent<UniWebView>();
		_scriptWebView.OnLoadComplete += OnLoadComplete;
		// Arguments are passed in top, left, bottom, right order, taken from the margin entry at
		// the type's int value.
		_scriptWebView.insets = new UniWebViewEdgeInsets(
											_webViewMarginArray[(int)_webViewType]._top,
											_webViewMarginArray[(int)_webViewType]._left,
											_webViewMarginArray[(int)_webViewType]._bottom,
											_webViewMarginArray[(int)_webViewType]._right);

		_scriptWebView.url = _webUrl;
		_scriptWebView.backButtonEnable = false;
		_scriptWebView.SetShowSpinnerWhenLoading(false);
		_scriptWebView.Load();

	}

	public void OnLoadComplete(UniWebView webView, bool success, string errorMessage) 
	{
		GameUtil.ActiveLoadingCircle(false);

		// A load that finishes after its page was closed finds _scriptWebView null and is ignored;
		// only the loading circle has already been turned off.
		if(_scriptWebView == null)
		{
			return;
		}

		if (success) 
		{
			webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
		} 
		else 
		{
			// On failure the page is closed the same way a user close would close it, so an event
			// chain moves on to its next entry.
			OnCloseWebView();

			Debug.LogError("Something wrong in web view loading: " + errorMessage);
		}
	}

	public void OnOpenEvent(string _url,  WebViewType _webViewType)
	{
		OpenWebView(_url, _webViewType);
	}

	public void OnProcessEventWebView()
	{
		if(null == _listWebviewEvent)
		{
			GameUtil.Log("OnProcessEventWebView Get EventList");
			_listWebviewEvent = EventDateManager.GetEventListByType(EventType.ET_EVENT_POPUP_WEB);
		}

		string _url = string.Empty;
		if(null != _listWebviewEvent && 0 < _listWebviewEvent.Count)
		{
			// Each entry is removed from the front before it is checked, so it is tried only once.
			// An entry is skipped if its URL is empty, if it was dismissed today, or if CheckEvent
			// is false. The first entry that passes becomes the current event.
			while(true)
			{
				// Running out of entries ends the chain through CloseEventWebView.
				if(0 >= _listWebviewEvent.Count)
				{
					CloseEventWebView();
					return;
				}

				_url = _listWebviewEvent[0].GetWebEventUrl();
				uint _eventIndex = _listWebviewEvent[0].GetIndex();
				bool _eventCheck = _listWebviewEvent[0].CheckEvent();
				_listWebviewEvent.RemoveAt(0);

				if(string.IsNullOrEmpty(_url))
					continue;
				
				if(true == GetDayRePopupCheck(_eventIndex))
					continue;
				
				if(true == _eventCheck)
				{
					_currentOpenEventIndex = _eventIndex;
					break;
				}
			}
		}
		else
		{
			GameUtil.Log("_listWebviewEvent null : " + _listWebviewEvent + " Count : " + (null != _listWebviewEvent ? _listWebviewEvent.Count : 0));
			CloseEventWebView();
			return;
		}
		// With this flag set, OnCloseWebView comes back here for the next entry instead of hiding
		// the container.
		_isAutoEventPopup = true;
		OpenWebView(_url, WebViewType.WVT_EVENT_POPUP);
	}

	public void WebViewOpenProcessEvent()
	{
		// Stopping by name first ensures repeated calls leave a single waiting coroutine.
		StopCoroutine("WaitLodingComplet");
		StartCoroutine("WaitLodingComplet");
	}

	private IEnumerator WaitLodingComplet()
	{
		// 로비 로드가 끝날 때 까지 대기
		while(LoadingManager.IsNotChangeLevel())
		{
			yield return null;
		}

		// IsFirstOpen is cleared only after the level change has finished, right before the chain
		// starts.
		IsFirstOpen = false;
		OnProcessEventWebView();
	}

	public void SetDayRePopupCheck()
	{
		if(null == UserDataManager.UserData)
			return;

		if(0 == _currentOpenEventIndex)
			return;


		// The key combines the event index and the user index. Storing today's date hides that
		// event for that user until GlobalDateManager reports a different date.
		PlayerPrefs.SetString("WebViewRePopup" + "_" + _currentOpenEventIndex.ToString() + "_" + UserDataManager.UserData.GetUserIndex(), GlobalDateManager.GetTodayDate());
		PlayerPrefs.Save();

	}

	private bool GetDayRePopupCheck(uint _eventIndex)
	{

		if(null == UserDataManager.UserData)
		{
			GameUtil.Log("WebViewManager - GetDayRePopupCheck() UserData is null");
			return false;
		}
		// Equality with today's string is the only test, so any other stored date lets the event
		// appear again.
		if(PlayerPrefs.GetString("WebViewRePopup" + "_" + _eventIndex.ToString() + "_" + UserDataManager.UserData.GetUserIndex()) == GlobalDateManager.GetTodayDate())
			return true;
		
		return false;
	}
	
	public void OnGoBack()
	{
		OnCloseWebView();
	}

	public void OnCloseWebView()
	{
		GameUtil.ActiveLoadingCircle(false);
		ClearScriptWebView();

		// In an event chain the container stays active and the next event opens inside it.
		// Otherwise the container is hidden and the trigger object is notified.
		if(_isAutoEventPopup)
		{
			OnProcessEventWebView();
		}
		else
		{
			_objectWebView.SetActive(false);

			ExcuteEventTrigger();
		}

		// Every close, chained or not, asks for a new issue check and restarts auto saving mode,
		// which OpenWebView had disabled.
		GameUtil.WebEventIssueCheck();
		
		if(null != SavingModeControll.instance)
		{
			SavingModeControll.instance.StartCoroutineAutoSavingMode();
		}
	}

	private void ClearScriptWebView()
	{
		if(_scriptWebView != null)
		{
			_scriptWebView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
			// Destruction is delayed by one second. The reference is cleared at once, so IsWebView
			// turns false and late load callbacks are ignored.
			GameObject.DestroyObject(_scriptWebView.gameObject, 1f);
		}
		
		_scriptWebView = null;
	}

	private void ExcuteEventTrigger()
	{
		if(_objectEventTrigger != null)
		{
			if(_objectEventTrigger.activeInHierarchy)
				_objectEventTrigger.SendMessage("OnCloseWebView");
		}

		// The trigger is notified at most once per registration. SetEventTrigger has to be called
		// again before the next close.
		_objectEventTrigger	= null;
	}

	private void CloseEventWebView()
	{
		ClearScriptWebView();

		if(null != _objectWebView)
		{
			_objectWebView.SetActive(false);
		}

		ExcuteEventTrigger();

		// Resetting the flag and the index ends the chain, so later closes take the non-event
		// path.
		_isAutoEventPopup = false;
		_currentOpenEventIndex = 0;

		// After the chain ends, a mail request and an issue check are sent, and the festival popup
		// is shown if a FestivalManager exists.
		WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex())); 
		GameUtil.WebEventIssueCheck();
		
		if(null != FestivalManager.Instance)
		{
			FestivalManager.Instance.ShowPopup();
		}
	}

	private void SetMarginResolution()
	{
		int initialIphonWidth = 0;
		int initialIphonHeight = 0;
		int resultScreenWidth = UniWebViewHelper.screenWidth;
		int resultScreenHeight = UniWebViewHelper.screenHeight;

		if(false == GameUtil.IsFullScreen())
		{
			// When not full screen, a 5:3 box is fitted to the screen and centered. Example: on a
			// 2000×900 screen, 2000/5×3 = 1200 > 900, so the box is 1500×900 and the horizontal
			// offset is (2000−1500)×0.5 = 250.
			bool isWiderThanBox = (UniWebViewHelper.screenWidth / 5 * 3) > UniWebViewHelper.screenHeight;
			resultScreenWidth = isWiderThanBox ? UniWebViewHelper.screenHeight / 3 * 5 : UniWebViewHelper.screenWidth;
			resultScreenHeight = isWiderThanBox ? UniWebViewHelper.screenHeight : UniWebViewHelper.screenWidth / 5 * 3;
			initialIphonWidth = isWiderThanBox ? (int)((UniWebViewHelper.screenWidth - (UniWebViewHelper.screenHeight / 3 * 5)) * 0.5f) : 0;
			initialIphonHeight = isWiderThanBox ? 0 : (int)((UniWebViewHelper.screenHeight - (UniWebViewHelper.screenWidth / 5 * 3)) * 0.5f);
		}
		// Each margin becomes a fraction of half the layout size, which is then scaled to half the
		// box size plus the centering offset. For example, if GetWidth is 1280, a left margin of
		// 64 gives 64/640 = 0.1, and 750×0.1 + 250 = 325 pixels.
		for(int index = 0; index < _webViewMarginArray.Length; ++index)
		{
			float webViewCommonLeft = (float)_webViewMarginArray[index]._left / ((float)GameUtil.GetWidth() * 0.5f);
			float webViewCommonRight = (float)_webViewMarginArray[index]._right / ((float)GameUtil.GetWidth() * 0.5f);
			float webViewCommonTop = (float)_webViewMarginArray[index]._top / ((float)GameUtil.GetHeight() * 0.5f);
			float webViewCommonBottom = (float)_webViewMarginArray[index]._bottom / ((float)GameUtil.GetHeight() * 0.5f);

			_webViewMarginArray[index]._left = (int)((resultScreenWidth * 0.5f) * webViewCommonLeft) + initialIphonWidth;
			_webViewMarginArray[index]._right = (int)((resultScreenWidth * 0.5f) * webViewCommonRight) + initialIphonWidth;
			_webViewMarginArray[index]._top = (int)((resultScreenHeight * 0.5f) * webViewCommonTop) + initialIphonHeight;
			_webViewMarginArray[index]._bottom = (int)((resultScreenHeight * 0.5f) * webViewCommonBottom) + initialIphonHeight;
		}
	}
}
