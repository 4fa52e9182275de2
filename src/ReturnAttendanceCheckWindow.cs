/*
 * Runs a returning-user attendance window on top of PackageWindowBase and passes the shared
 * attendance data to its slot list child. OnAttendanceWindow marks a reward as in progress for any
 * event other than AE_ALREADY and blocks the back button. It then waits while
 * LoadingManager.IsNotChangeLevel is true, plays a scale-in and sends the data. The slot list
 * replies with OnCompletAttendanceRewardEvent, which lifts the block so the close button works
 * again. Closing after a reward hands off to the newbie attendance window or to NextProcess.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReturnAttendanceCheckWindow : PackageWindowBase
{
	public GameObject		_objectAttendanceItemList;

	private AttendanceSetData	_attendanceData;

	private bool				_isRewardEvent;

	private bool				_isOpenNewbieAttendance;

	private void OnDisable()
	{
		if( LoadingManager.IsNotChangeLevel() == true )
		{
			return;
		}
		_objectAttendanceItemList.SetActive(false);
	}

	private void NextProcess()
	{
		// Clearing IsFirstOpen before opening means only the first call runs the event web view.
		if( WebViewManager.instance                   != null &&
			WebViewManager.instance.IsFirstOpen == true )
		{
			WebViewManager.instance.IsFirstOpen = false;
			WebViewManager.instance.OnProcessEventWebView();
		}
	}

	public override void OnClose()
	{
		// This branch skips base.OnClose. The flag is cleared first, so a later close takes the
		// normal path.
		if( _isOpenNewbieAttendance == true )
		{
			_isOpenNewbieAttendance = false;

			if( PackageManager.IsComplete(FestivalPackageType.FPT_NEWBIE_ATTENDANCE) == true )
			{
				NextProcess();
			}
			else
			{
				FestivalDataBasic festivalData = FestivalData.GetFestivalDataBasicByPackageType ( (int)FestivalPackageType.FPT_NEWBIE_ATTENDANCE );
				if( festivalData == null )
				{
					return;
				}
				FestivalManager.Instance.OpenWindowModal( festivalData._index, true );
			}
		}
		else
		{
			NextProcess();
			base.OnClose();
		}
	}

	public override void OpenWindow( FestivalDataBasic _basic )
	{
		base.OpenWindow( _basic );

		// The close button stays usable here, because only OnAttendanceWindow sets the reward
		// flag.
		_isRewardEvent	= false;
		_attendanceData	= UserDataManager._attendanceSetData;
		_objectAttendanceItemList.SetActive(true);
		_attendanceData.SetAttenDanceEvent( (int)AttendanceEvent.AE_YES );
		_objectAttendanceItemList.SendMessage( "SetAttendance", _attendanceData );
	}

	private void OnAttendanceWindow( AttendanceEvent _openEvent )
	{
		if( _openEvent != AttendanceEvent.AE_ALREADY )
		{
			_isRewardEvent				= true;
			_isOpenNewbieAttendance		= true;
			BackButtonManager.BackButtonBlock(true);
		}
		else
		{
			_isRewardEvent = false;
		}

		StartCoroutine( "CheckLoadingComplete", _openEvent );
	}

	private void CreateViewer( ViewerCardInfo _viewerInfo )
	{
		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetViewer( _viewerInfo );
		}
	}

	private IEnumerator CheckLoadingComplete( AttendanceEvent _openEvent )
	{
		while( LoadingManager.IsNotChangeLevel() == true )
		{
			yield return null;
		}

		_attendanceData		= UserDataManager._attendanceSetData;
		_objectAttendanceItemList.SetActive(true);

		// The scale-in starts before the data is sent, so the list fills while the window grows.
		StartCoroutine("ShowWindowEvent");

		_attendanceData.SetAttenDanceEvent( (int)_openEvent );
		_objectAttendanceItemList.SendMessage( "SetAttendance", _attendanceData );
	}

	private IEnumerator ShowWindowEvent()
	{
		float	seconds       = 0.4f;
		float	currentTime   = 0f;
		Transform transForm   = gameObject.transform;
		transForm.localPosition = Vector3.zero;
		Vector3	_startScale   = new Vector3( 0.9f, 0.9f, 0.9f );
		while( true )
		{
			currentTime += Time.deltaTime;
			if( currentTime >= seconds )
			{
				transForm.localScale = Vector3.one;
				break;
			}
			else
			{
				// Eases out along a quarter sine. At 0.2 s the scale is 0.9 + 0.1 × sin(π/4) ≈
				// 0.971, and from 0.4 s it snaps to 1.
				float scale = Mathf.Sin( currentTime / seconds * Mathf.PI * 0.5f );
				transForm.localScale = _startScale + ((Vector3.one - _startScale) * scale);
			}
			yield return null;
		}
	}

	public void OnClickCloseWindow()
	{
		// Ignored while a reward is in progress, until OnCompletAttendanceRewardEvent clears the
		// flag.
		if( _isRewardEvent == true )
		{
			return;
		}
		gameObject.SendMessage( "OnClose" );
	}
	
	private void OnCompletAttendanceRewardEvent()
	{
		_isRewardEvent = false;
		BackButtonManager.BackButtonBlock(false);
	}
}
