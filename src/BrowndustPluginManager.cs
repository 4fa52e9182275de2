/*
 * Bridges the game to the Android activity and reacts to results reported back as strings. The
 * Instance property lazily finds or creates one persistent component, and Awake configures
 * AppsFlyer. Most outgoing calls first refresh the activity reference through
 * CreateAndroidJavaObject and skip the Java call when it is null. OnHackDetected and OnNotMatch
 * set _messageType to PMT_XIGNCODE and show a quit box; OnApplicationQuit later reads that flag to
 * open a localized page. A permission version is stored in PlayerPrefs and compared against a
 * fixed value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class BrowndustPluginManager : MonoBehaviour {
	private enum PluginManagerMessageType
    {
		NONE = 0,
		PMT_XIGNCODE
    };

	private static BrowndustPluginManager s_instance;
	/// <summary>
	/// Lazily resolves the singleton: it first searches the scene for an existing component, and
	/// only then creates a new GameObject to hold one. OnDestroy and OnApplicationQuit clear the
	/// cached reference, so the next access searches again.
	/// </summary>
	public static BrowndustPluginManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(BrowndustPluginManager)) as BrowndustPluginManager;
				if (s_instance == null)
				{
					GameObject go = new GameObject();
					go.name = "BrowndustPluginManager";
					s_instance = go.AddComponent<BrowndustPluginManager>();
				}
			}
			return s_instance;
		}
	}
	/// <summary>
	/// Stays NONE until OnHackDetected or OnNotMatch sets it to PMT_XIGNCODE. A failed activity
	/// lookup resets it to NONE. OnApplicationQuit is its only reader.
	/// </summary>
	private PluginManagerMessageType _messageType;

	/// <summary>
	/// IsAppPermission expects this version, and SaveAndroidAppPermissionVer writes it. Raising the
	/// value makes IsAppPermission return false until the version is saved again.
	/// </summary>
	private int _permissinonVer = 1;
	private int _loadPermissinoVer;

	private AndroidJavaObject _androidJavaObject;
	/// <summary>
	/// -1 means the SDK level has not been read yet. GetSDkVersion caches the value here after the
	/// first successful read.
	/// </summary>
	private int _sdkVersion = -1;

	private GameObject _objectPermissionRequest = null;

	private XignCodeCookieType _type;

	void Awake()
	{
		// The object survives scene loads, so the singleton and its Java callbacks persist across
		// scenes.
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);

		Debug.Log("SetAppsFlyer - start");
		SetAppsFlyer();
		Debug.Log("SetAppsFlyer - end");
	}
	void OnDestroy()
	{
		s_instance = null;
	}

	void OnApplicationQuit()
	{
		// Only PMT_XIGNCODE opens a page. The text id depends on the region and build type: global
		// live uses 84, global non-live 83, other live 59, and other non-live 58.
		switch (_messageType)
		{
			case PluginManagerMessageType.PMT_XIGNCODE:
				{
					if( AppLocaleData.IsGlobal() == true )
                    {
						if( GameUtil.IsBuildLive() == true )
						{
							Application.OpenURL(AppPatchTextData.GetLocalText(84));
						}
                        else
                        {
							Application.OpenURL(AppPatchTextData.GetLocalText(83));
						}
                    }
                    else
                    {
						if (GameUtil.IsBuildLive() == true)
						{
							Application.OpenURL(AppPatchTextData.GetLocalText(59));
						}
                        else
                        {
							Application.OpenURL(AppPatchTextData.GetLocalText(58));
						}
                    }
				}
				break;
		}
		s_instance = null;
	}
	
	private void CreateAndroidJavaObject()
	{
		
		// currentActivity is read again on every call, and the class handle is disposed right
		// after. When the activity is null, _messageType is reset to NONE before the quit box, so
		// quitting from that box opens no page.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (jc != null)
		{
			_androidJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jc.Dispose();
			if (_androidJavaObject == null)
			{
				Debug.Log("Unity: Init Fail androidJavaObject is null");
				if (FindObjectManager.instance)
				{
					_messageType = PluginManagerMessageType.NONE;
					FindObjectManager.instance.SetMessageBox(new MessageBoxData("AndroidJavaClass Or _androidJavaObject null", gameObject, MsgBoxType.MSG_QUIT, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
		}
	}

	public void ApplicationInit()
	{
		CreateAndroidJavaObject();
		if (_androidJavaObject != null)
		{
			_androidJavaObject.Call("ApplicationInit");
		}
	}

	private void OnSendMessage(string _msg)
	{
		GameUtil.Log(_msg);
	}

	public void OnReciveXigncodeSeed(string _seed)
	{
		CreateAndroidJavaObject();
		GameUtil.Log("OnCompleteXigncodeSeed");

		// Chooses which Java setter receives the seed. A value of _type other than COOKIE2 or
		// COOKIE3 leaves the seed unused.
		switch(_type)
        {
			case XignCodeCookieType.COOKIE2:
				{
					if (_androidJavaObject != null)
					{
						_androidJavaObject.Call("SetXignCodeCookie2", new object[] { _seed });
					}
				}
				break;
			case XignCodeCookieType.COOKIE3:
				{
					if (_androidJavaObject != null)
					{
						_androidJavaObject.Call("SetXignCodeCookie3", new object[] { _seed });
					}
				}
				break;

		}
	}

	// 쿠키 정보 응답결과
	private void ResultXignCodeCookie2(string _cookie)
	{	
		GameUtil.Log("ResultXignCodeCookie2");
		// Sends the cookie to the server for checking. OnNotMatch is passed as the callback that
		// shows the quit box.
		WebRequestBasic request = new CheckXigncodeRequest(_cookie, OnNotMatch);
		WebServerModule.instance.Request(request);
	}

	private void ResultXignCodeCookie3(string _cookie)
	{
		GameUtil.Log("ResultXignCodeCookie3");
		WebRequestBasic request = new CheckXigncodeRequest(_cookie, OnNotMatch);
		WebServerModule.instance.Request(request);
	}

	public void SetUserInfo(string _userInfo)
	{
	
		CreateAndroidJavaObject();
		// The same id goes to the Java side and to AppsFlyer. The AppsFlyer call still runs when
		// the activity is null.
		GameUtil.Log("BrowndustPluginManagerBy XignCode & AppsFlyer SetUserInfo [ ppMemberId: "+ _userInfo + " ]");
		// Xign
		if (_androidJavaObject != null)
			_androidJavaObject.Call("SetXigncodeUserInfo", new object[] { _userInfo });
		// Af
		AppsFlyer.setCustomerUserID(_userInfo);
	}

	// 루팅 여부 체크
	void OnHackDetected(string _info)
	{
		GameUtil.Log("OnHackDetected " + _info);
		if (FindObjectManager.instance)
		{
			string _msgText = string.Empty;
            // Rooting reports return silently, with no pause and no message. Any other report
            // builds text 35, a newline, text 64 and the part before the first colon; for example,
            // "X:detail" appends "X".
            if (_info.Contains("Rooting"))
            {
                return;
            }
            else
			{
				_msgText = AppPatchTextData.GetLocalText(35);

				string[] val = _info.Split(':');
				if (val.Length > 0)
					_msgText = _msgText + "\n" + AppPatchTextData.GetLocalText(64) + val[0];
				else
					_msgText = _msgText + "\n" + _info;
			}

			// Setting timeScale to 0 freezes scaled time while the quit box is shown.
			Time.timeScale = 0.0f;

			_messageType = PluginManagerMessageType.PMT_XIGNCODE;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msgText, gameObject, MsgBoxType.MSG_QUIT, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	public void OnNotMatch()
	{
		if (FindObjectManager.instance)
		{
			_messageType = PluginManagerMessageType.PMT_XIGNCODE;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(66), gameObject, MsgBoxType.MSG_QUIT, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	private void OnMsgOk()
	{
		Application.Quit();
	}
	
	public void OnCheckPermission()
	{
		CreateAndroidJavaObject();
		GameUtil.Log("OnCheckPermission");
		// permission 체크 후 결과값이 전달
		if (_androidJavaObject != null)
			_androidJavaObject.Call("OnCheckPermission");
	}
	
	public void OnRequestPermission()
	{
		CreateAndroidJavaObject();
		GameUtil.Log("OnRequestPermission");
		if (_androidJavaObject != null)
			_androidJavaObject.Call("OnRequestPermission");
	}

	public void OnGoPermissionSetting()
	{
		CreateAndroidJavaObject();
		GameUtil.Log("OnOpenAppSetting");
		if (_androidJavaObject != null)
			_androidJavaObject.Call("goPermissionSetting");
		
	}

	private void OnRequestResultCheckPermission(string _result)
	{
		GameUtil.Log("BrowndustPluginManagerBy OnRequestCheckPermission : " + _result);
		GameObject go = FindObjectManager.instance.GetObject("LoginInterface");
		// Each result string maps to a message sent to the LoginInterface object. Strings other
		// than success, fail and reject do nothing.
		if(_result == "success")
		{
			go.SendMessage("CheckGameVersion");
		}
		else if(_result == "fail")
		{
			go.SendMessage("OnRequestFailPermission");
		}
		else if(_result == "reject")
		{
			go.SendMessage("OnRequestRejectPermission");
    	}
	}

	public void OnRequestPermissionByTarget(string[] _permission)
	{
		CreateAndroidJavaObject();
		GameUtil.Log("OnRequestPermission");
		string  _requestString = string.Empty;

		// Builds a list in which every item is followed by '*'. For example, {"A","B"} becomes
		// "A*B*", and an empty array sends an empty string.
		for (int index = 0, count = _permission.Length; index < count; ++index)
		{
			_requestString = _requestString + _permission[index] + "*";
		}

		if (_androidJavaObject != null)
			_androidJavaObject.Call("CheckPermissionByTarget", _requestString);
	}

	private void PermissionCheckByTargetResult(string _result)
	{
		GameUtil.Log("BrowndustPluginManagerBy OnRequestCheckPermission : " + _result);
	}

	private void SetAppsFlyer()
	{
		AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
		// Debug logging is on for every non-live build. UpdateDebugState applies the same rule
		// again later.
		AppsFlyer.setIsDebug(!GameUtil.IsBuildLive());
		AppsFlyer.setAppID(Application.identifier);
		AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
	}

	public void UpdateDebugState()
	{
		AppsFlyer.setIsDebug(!GameUtil.IsBuildLive());
	}

	private void CheckRooting()
    {
		CreateAndroidJavaObject();
	}

	IEnumerator RandomRootingCheck(float _seconds)
	{
		GameUtil.Log("RandomRootingCheck"+ _seconds.ToString());
		yield return new WaitForSeconds(_seconds);

		CheckRooting();
		// The coroutine reschedules itself by name, with a delay taken from GetRandomRange(1200,
		// 2400). Starting it by string lets it be stopped with the same name.
		StartCoroutine("RandomRootingCheck",(float)GameUtil.GetRandomRange(1200,2400));
	}

	private void LoadAndroidAppPermissionVer()
	{
		// GetInt returns 0 when the key is absent. On a fresh install the stored value is
		// therefore 0, which differs from 1, so IsAppPermission returns false.
		_loadPermissinoVer = PlayerPrefs.GetInt("_androidAppPermission");
	}

	public void SaveAndroidAppPermissionVer()
	{
		PlayerPrefs.SetInt("_androidAppPermission", _permissinonVer);
		PlayerPrefs.Save();
	}

	public bool IsAppPermission()
    {
		LoadAndroidAppPermissionVer();

		if(_loadPermissinoVer == _permissinonVer)
        {
			return true;
		}

		return false;
    }

	public void BrownDustHome()
	{
		Application.OpenURL(AppURLData.GetBlogURL());
	}

	public int GetSDkVersion()
	{
		try
		{
			// If reading SDK_INT throws, the warning is logged and -1 is returned. The cache stays
			// at -1, so the next call tries again.
			if (_sdkVersion == -1)
			{
				using (AndroidJavaClass buildVersion = new AndroidJavaClass("android.os.Build$VERSION"))
				{
					_sdkVersion = buildVersion.GetStatic<int>("SDK_INT");
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning($"GetSDKVersion Exception : ({e.Message})");
		}
		return _sdkVersion;
	}
}
