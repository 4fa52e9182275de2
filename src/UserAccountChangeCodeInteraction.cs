/*
 * Drives the account-switch popup in one of two modes chosen by SetData: showing an issued code
 * with a per-second countdown, or taking a code the user types. In enter-code mode, Confirm opens
 * a yes/no box with this object as target. OnMsgOk then sends UserAccountChangeRequest and moves
 * to the request-change state, where a later OnMsgOk loads level 1; OnCompleteFailed returns to
 * enter-code mode. Closing or cancelling while a code is issued asks the server to cancel it, and
 * the popup hides when that completes. The countdown stops on disable and on pause, and restarts
 * from UserDataManager's stored seconds on resume.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 코드정보
/// </summary>
public struct UserAccountChangeCodeInfo
{
	/// <summary>
	/// Seconds left on an issued code. Zero or less makes SetData open the enter-code view instead.
	/// </summary>
	public int		_remainSeconds;
	public string	_strCode;
	public UserAccountChangeCodeInfo( int _remainSeconds, string _strCode )
	{
		this._remainSeconds = _remainSeconds;
		this._strCode		= _strCode;
	}
}

public class UserAccountChangeCodeInteraction : MonoBehaviour
{
	public GameObject		_objectCodeIssuance;
	public GameObject		_objectEnterCode;

	public GameObject		_objectCodeText;

	public UIInput			_uiInputCode;
	public int				_defaultFontSize 	= 18;
	public int				_enterCodeFontSize 	= 18;

	public GameObject		_objectTitle;
	public GameObject		_objectRemainTime;
	public Color			_inputDefaultTextColor;

	UserAccountChangeMode	_changeMode;

	void Awake()
	{
		// The input's length cap equals the required code length, and OnClickConfirm compares
		// against this cap to reject short input.
		_uiInputCode.characterLimit = GameDefaultData.Data._switchAccountCodeLength;
	}

	/// <summary>
	/// 확인
	/// </summary>
	public void OnClickConfirm()
	{
		if( _changeMode == UserAccountChangeMode.UACM_ENTER_CODE )
		{
			if( null != FindObjectManager.instance )
			{
				// Input shorter than the full length gets an OK-only message and no request is
				// sent. For example, 5 characters against a limit of 8 stop here.
				if( _uiInputCode.value.Length < _uiInputCode.characterLimit )
				{
					FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(2576),null, MsgBoxType.MSG_SHADOW_OK ) );
					return;
				}

				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(2572), gameObject, MsgBoxType.MSG_YESNO, 0f, 2179, 1693 ) );
			}
		}
		else
		{
			// Outside enter-code mode, confirm routes to OnClose, which in issuance mode first
			// asks the server to cancel the code.
			gameObject.SendMessage( "OnClose" );
		}
	}

	/// <summary>
	/// 취소
	/// </summary>
	public void OnClickCancel()
	{
		if( _changeMode == UserAccountChangeMode.UACM_CODE_ISSUANCE )
		{
			WebServerModule.instance.Request( new UserAccountChangeCodeCancelRequest( OnCompleteCancel ) );
		}
		else
		{
			OnClose();
		}
	}

	/// <summary>
	/// 코드변경 
	/// </summary>
	public void OnChangeCode()
	{
		GameUtil.Log( "OnChangeCode "+ _uiInputCode.value );

		if( string.IsNullOrEmpty( _uiInputCode.value ) )
		{
			_uiInputCode.defaultColor	= _inputDefaultTextColor;
			_uiInputCode.defaultText 	= LocalTextData.GetLocalText( 2570 );
			_uiInputCode.label.fontSize = _defaultFontSize;
		}
		else
		{
			_uiInputCode.label.fontSize = _enterCodeFontSize;
		}
	}

	void OnDisable()
	{
		// When LoadingManager reports no level change, the coroutine and the typed text are left
		// untouched.
		if (true == LoadingManager.IsNotChangeLevel())
			return;

		StopCoroutine( "ProcessRemainTime" );
		_uiInputCode.value = string.Empty;
	}

	private void SetData( UserAccountChangeCodeInfo _info )
	{
		if( _info._remainSeconds <= 0 )
		{
			_changeMode = UserAccountChangeMode.UACM_ENTER_CODE;

			_objectEnterCode.SetActive( true );
			_objectCodeIssuance.SetActive( false );
			_objectTitle.SendMessage( "SetText", LocalTextData.GetLocalText( 2567 ) );

			_uiInputCode.defaultColor	= _inputDefaultTextColor;
			_uiInputCode.defaultText 	= LocalTextData.GetLocalText( 2570 );
			_uiInputCode.label.fontSize = _defaultFontSize;

		}
		else
		{
			_changeMode = UserAccountChangeMode.UACM_CODE_ISSUANCE;

			_objectEnterCode.SetActive( false );
			_objectCodeIssuance.SetActive( true );
			_objectTitle.SendMessage( "SetText", LocalTextData.GetLocalText( 2568 ) );

			_objectCodeText.SendMessage( "SetText", _info._strCode );

			// Started by name so the string-based StopCoroutine calls in OnDisable and
			// OnApplicationPause can stop it.
			StartCoroutine( "ProcessRemainTime", _info._remainSeconds );
		}

	}

	/// <summary>
	/// OnClose
	/// </summary>
	void OnClose()
	{

		if( _changeMode == UserAccountChangeMode.UACM_CODE_ISSUANCE )
		{
			WebServerModule.instance.Request( new UserAccountChangeCodeCancelRequest( OnCompleteCancel ) );
		}
		else
		{
			gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// OnMsgOk
	/// </summary>
	void OnMsgOk()
	{
		if( _changeMode == UserAccountChangeMode.UACM_ENTER_CODE )
		{
			// The state changes before the request goes out. A later OK in this state therefore
			// loads level 1 instead of resending, and OnCompleteFailed restores enter-code mode.
			_changeMode = UserAccountChangeMode.UACM_REQUEST_CHANGE;

			WebServerModule.instance.Request( new UserAccountChangeRequest( gameObject, _uiInputCode.value, OnCompleteFailed ) );
		}
		else if( _changeMode == UserAccountChangeMode.UACM_REQUEST_CHANGE )
		{
			LoadingManager.LoadLevelDirect( 1, string.Empty );
		}
	}

	void OnMsgX()
	{

	}

	/// <summary>
	/// 코드발급 취소완료
	/// </summary>
	void OnCompleteCancel()
	{
		gameObject.SetActive( false );
	}

	void OnCompleteFailed()
	{
		_changeMode = UserAccountChangeMode.UACM_ENTER_CODE;
	}

	/// <summary>
	/// 코드 시간 진행
	/// </summary>
	IEnumerator ProcessRemainTime( int _remainTime )
	{
		while( true )
		{
			// Minutes and seconds are taken before the decrement, so the first tick shows the full
			// time.
			int		_remainMin	= GameUtil.GetRemainMin( _remainTime );
			int		_remainSec	= GameUtil.GetRemainSec( _remainTime );

			// The count is decremented only while positive, so it stays at zero once reached. The
			// display then shows zero every second until StopCoroutine is called.
			if( _remainTime > 0 )
				--_remainTime;

			_objectRemainTime.SendMessage( "SetText", string.Format( "{0} {1}{2}{3}{4}", LocalTextData.GetLocalText(118), _remainMin, LocalTextData.GetLocalText(9), _remainSec, LocalTextData.GetLocalText(8) ) );

			yield return new WaitForSeconds( 1f );

			if( _remainTime < 0 )
				yield break;
		}
	}

	void OnApplicationPause( bool pause )
	{
		if( _changeMode == UserAccountChangeMode.UACM_CODE_ISSUANCE )
		{
			if( pause )
			{
				StopCoroutine( "ProcessRemainTime" );
			}
			else
			{
				// Resuming restarts from UserDataManager.AccountChangeRemainSeconds, not from the
				// local count the stopped coroutine held.
				StartCoroutine( "ProcessRemainTime", UserDataManager.AccountChangeRemainSeconds );
			}
		}
	}

}
