/*
 * Runs the intro screen's login flow and the prompts that can interrupt it. Start logs a tracking
 * event and starts ConnectProcess, which waits until the interface prefabs finish loading and then
 * sends a login request. When the request completes, saved preferences are loaded, the screen
 * fades, and OnLogin loads the next level. The other handlers show message boxes and store
 * _msgType, which OnMsgOk, OnMsgX and OnApplicationQuit read to decide whether to quit, cancel a
 * leave reservation, log out or open a link. A failed logout is retried after a delay, and the
 * retry count is shared across calls.
 */
using UnityEngine;
using System.Collections;

public class LogoInterface : MonoBehaviour
{
	/// <summary>
	/// If the app quits while a root-device block is showing, this opens a link text chosen by
	/// locale (global or not) and by whether the build is live. Every other message type opens
	/// nothing.
	/// </summary>
	void OnApplicationQuit()
	{
		switch ( _msgType )
		{
			case LogoMsgType.MT_BLOCK_ROOT_DEVICE:
				{
					if ( AppLocaleData.IsGlobal() )
					{
						if ( GameUtil.IsBuildLive() )
							Application.OpenURL( AppPatchTextData.GetLocalText( 84 ) );
						else
							Application.OpenURL( AppPatchTextData.GetLocalText( 83 ) );
					}
					else
					{
						if ( GameUtil.IsBuildLive() )
							Application.OpenURL( AppPatchTextData.GetLocalText( 59 ) );
						else
							Application.OpenURL( AppPatchTextData.GetLocalText( 58 ) );
					}
				}
				break;
		}
	}

	// Unity
	void Start()
	{
		AppsflyerTrackingManager.OnTrackEvent( "af_050_intropage" );

		// The coroutine is started by name, and StopAllCoroutines in OnDestroy ends it if the
		// object is destroyed before loading finishes.
		StartCoroutine( "ConnectProcess" );
	}
	void OnDestroy()
	{
		StopAllCoroutines();
	}
	IEnumerator ConnectProcess()
	{
		yield return new WaitForSeconds( 0.5f );

		// Polls every 0.5 seconds with no timeout, and exits the loop right after it sends one
		// login request.
		while ( true )
		{
			// The first test stops IsLoadingComplete from being called while InterfacePrefabs
			// returns nothing.
			if ( GameUtil.InterfacePrefabs() && GameUtil.InterfacePrefabs().IsLoadingComplete() )
			{
				OnLoginRequest();				
				break;
			}
			yield return new WaitForSeconds( 0.5f );
		}
	}

	void OnLoginRequest()
	{	
		// OnCompleteCancelLeave and OnCompleteFailed also call this, so login is requested again
		// after those outcomes.
		WebServerModule.instance.Request( new LoginRequest( gameObject, new WebRequestBasic.RequestCompleteDelegate( LoginRequestComplete ) ) );
	}
	void LoginRequestComplete()
	{
		// Saved preferences are read only after login completes, and before the fade that leads to
		// OnLogin.
		UserDataManager.LoadPlayerPrefs();
		FriendManager.LoadPlayerPrefs();
		ArenaManager.LoadModeStateData();
		BattleRepeatManager.LoadBattleRepeatPrefs();

		// OnLogin runs only when the fade-in completes.
		BlackScene.instance.SetFadeIn( new BlackScene.FadeCompleteDelegate( OnLogin ) );
	}

	/// <summary>
	/// The message box used by every prompt except the leave-reservation one. It is activated
	/// before each SetMessageBox call and is given this gameObject in its MessageBoxData.
	/// </summary>
	public GameObject _objectMsgBox;
	LogoMsgType _msgType;
	void OnLogin()
	{
		AppLocaleData.SetFontAfterAppPatchComplete();
		// A newbie state of exactly 5 loads one level, and any other value loads the other. Both
		// loads are asynchronous with an empty string.
		if ( UserDataManager.UserData.GetNewbieState() != 5 )
			LoadingManager.LoadLevelAsync( 5, string.Empty );
		else
			LoadingManager.LoadLevelAsync( 6, string.Empty );
	}

	void OnBlockUser()
	{
		// The remaining seconds are divided by 60 twice and then by 24, so _hour, _day and _month
		// hold minutes, hours and days, shown with the minute, hour and day texts (9, 10, 11). For
		// example, 7200 seconds gives _hour 120, _day 2 and _month 0, which shows 2 hours.
		int _seconds = UserDataManager.UserData.GetUserDataTypeRemainSeconds();
		int _hour = _seconds / 60;
		int _day = _hour / 60;
		int _month = _day / 24;

		_msgType = LogoMsgType.MT_BLOCK_USER;
		if ( _month > 0 )
		{
			_objectMsgBox.SetActive( true );
			_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( _month.ToString() + LocalTextData.GetLocalText( 11 ) + " " + LocalTextData.GetLocalText( 447 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
		}
		else if ( _day > 0 )
		{
			_objectMsgBox.SetActive( true );
			_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( _day.ToString() + LocalTextData.GetLocalText( 10 ) + " " + LocalTextData.GetLocalText( 447 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
		}
		else
		{
			_objectMsgBox.SetActive( true );
			// Mathf.Max keeps the count at least 1. For example, 30 seconds gives _hour 0, which
			// is shown as 1 with text 9.
			_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( Mathf.Max( 1, _hour ).ToString() + LocalTextData.GetLocalText( 9 ) + " " + LocalTextData.GetLocalText( 447 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
		}
	}

	void SetVersionFailed()
	{
		// With NONE, OnMsgOk quits the app and OnApplicationQuit opens no link.
		_msgType = LogoMsgType.NONE;
		_objectMsgBox.SetActive( true );
		_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( LocalTextData.GetLocalText( 35 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
	}

	void SetBlockMent( LogoMsgType _type )
	{
		_msgType = _type;
		// Any type other than area or root-device block is stored, but no box is shown for it.
		switch ( _msgType )
		{
			case LogoMsgType.MT_BLOCK_AREA:
				_objectMsgBox.SetActive( true );
				_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( AppPatchTextData.GetLocalText( 130 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
				break;
			case LogoMsgType.MT_BLOCK_ROOT_DEVICE:
				_objectMsgBox.SetActive( true );
				_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( AppPatchTextData.GetLocalText( 65 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
				break;
		}
	}

	void OnMsgOk()
	{
		// OK cancels the leave reservation when that prompt is showing. For every other prompt, OK
		// quits the application.
		if ( _msgType == LogoMsgType.MT_LEAVE_RESERVATION )
			PlatformManager.UpdateLeaveStatusCancel();
		else
			Application.Quit();
	}
	void OnMsgX()
	{
		// X does something only for a leave reservation. It logs out by game play id for the
		// global locale, and otherwise uses the plain logout.
		if ( _msgType == LogoMsgType.MT_LEAVE_RESERVATION )
		{
			if ( AppLocaleData.IsGlobal() )
				PlatformManager.OnLogOutByGamePlayId( true, gameObject );
			else
				PlatformManager.OnLogOut( true, gameObject );
		}
	}

	void OnCompleteCancelLeave()
	{
		OnLoginRequest();
	}

	void OnCompletLogOut()
	{
		// A successful logout loads level 1 directly.
		LoadingManager.LoadLevelDirect( 1, string.Empty );
	}

	void OnMaintenance( string _announce )
	{
		MaintenanceManager.SetAnnounceList( _announce );

		_objectMsgBox.SetActive( true );
		// The announcement shown is picked by the language type cast to int.
		_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( MaintenanceManager.GetAnnounce( (int)GameSettingManager.GameSettingData.GetLanguegeType() ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
	}

	void OnLeaveReservationUser()
	{
		// If there is no FindObjectManager, no prompt is shown and _msgType stays unchanged.
		if ( FindObjectManager.instance )
		{
			_msgType = LogoMsgType.MT_LEAVE_RESERVATION;
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( AppPatchTextData.GetLocalText( 28 ), gameObject, MsgBoxType.MSG_YESNO, 0, MsgCommandType.MCT_X, AppPatchTextData.GetLocalText( 30 ), AppPatchTextData.GetLocalText( 27 ), "GUI1*textbar_char1" ) );
		}
	}

	void OnCompleteFailed()
	{
		OnLoginRequest();
	}

	/// <summary>
	/// Counts failed logouts across calls. With _retryCount 5, failures 1 to 4 each retry the
	/// logout and the fifth failure loads level 1.
	/// </summary>
	int _currentRetryCount;
	readonly int _retryCount = 5;
	void OnCompletFailLogOut( string _text )
	{
		// Each failure waits one second before it retries or gives up.
		StartCoroutine( "RetryLogOut" );
	}
	IEnumerator RetryLogOut()
	{
		yield return new WaitForSeconds( 1f );

		_currentRetryCount++;
		if ( _currentRetryCount < _retryCount )
		{
			if ( AppLocaleData.IsGlobal() )
				PlatformManager.OnLogOutByGamePlayId( true, gameObject );
			else
				PlatformManager.OnLogOut( true, gameObject );
		}
		else
		{
			LoadingManager.LoadLevelDirect( 1, string.Empty );
		}
	}
}
