/*
 * Attendance popup that drives a slot list and a row of week tabs entirely through SendMessage.
 * OpenWindow shows the stored attendance data at once. OnAttendanceWindow waits for level loading
 * to finish, plays a scale-in, and then passes the data on with the incoming event type. During a
 * reward, _isRewardEvent blocks closing and tab clicks until the slot list sends
 * OnCompletAttendanceRewardEvent. Closing either reopens a festival window or starts the first web
 * view.
 */
using System.Collections;
using UnityEngine;

public class AttendanceChekWindow : PackageWindowBase
{
	public GameObject[] _objectWeekTab;
	public GameObject _objectAttendanceItemList;

	private AttendanceSetData _attendanceData;

	private bool _isRewardEvent;

	private bool _isOpenNewbieAttendance;

	private void Awake()
	{
		for (int i = 0; i < _objectWeekTab.Length; i++)
		{
			// Tab i gets the big icon and last reward name for reward week i, so the tab order
			// must match the week index of the reward data.
			_objectWeekTab[i].SendMessage("ChangeSpriteByPath", AttendanceRewardData.GetAttendanceRewardBigIcon(i));
			_objectWeekTab[i].SendMessage("SetText", AttendanceRewardData.GetWeekLastRewardName(i));
		}
	}

	private void OnDisable()
	{
		if (!LoadingManager.IsNotChangeLevel())
		{
			_objectAttendanceItemList.SetActive(false);
		}
	}

	private void NextProcess()
	{
		if ((bool)WebViewManager.instance && WebViewManager.instance.IsFirstOpen)
		{
			WebViewManager.instance.IsFirstOpen = false;
			WebViewManager.instance.OnProcessEventWebView();
		}
	}

	public override void OnClose()
	{
		FestivalManager.Instance.CheckPopup(AutoPopupLocation.APL_LOBBY, _isCheckTime: false);
		if (_isOpenNewbieAttendance)
		{
			_isOpenNewbieAttendance = false;
			if (PackageManager.IsComplete(FestivalPackageType.FPT_NEWBIE_ATTENDANCE))
			{
				NextProcess();
				return;
			}
			// If the newbie package is not complete, the festival window found for package type 1
			// is opened modally. If none is found, nothing further happens on this close.
			FestivalDataBasic festivalDataBasicByPackageType = FestivalData.GetFestivalDataBasicByPackageType(1);
			if (festivalDataBasicByPackageType != null)
			{
				FestivalManager.Instance.OpenWindowModal(festivalDataBasicByPackageType._index, true);
			}
		}
		else
		{
			NextProcess();
			base.OnClose();
		}
	}

	public override void OpenWindow(FestivalDataBasic _basic)
	{
		base.OpenWindow(_basic);
		_isRewardEvent = false;
		_attendanceData = UserDataManager._attendanceSetData;
		_objectAttendanceItemList.SetActive(true);
		_attendanceData.SetAttenDanceEvent(1);
		_objectAttendanceItemList.SendMessage("SetAttendance", _attendanceData);
	}

	private void OnAttendanceWindow(AttendanceEvent _openEvent)
	{
		// Any event other than AE_ALREADY means a reward is being granted. The back button stays
		// blocked until CreateViewer, and the next close takes the newbie branch of OnClose.
		if (_openEvent != AttendanceEvent.AE_ALREADY)
		{
			_isRewardEvent = true;
			_isOpenNewbieAttendance = true;
			BackButtonManager.BackButtonBlock(true);
		}
		else
		{
			_isRewardEvent = false;
		}
		StartCoroutine("CheckLoadingComplete", _openEvent);
	}

	private void CreateViewer(ViewerCardInfo _viewerInfo)
	{
		if (FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetViewer(_viewerInfo);
		}
		BackButtonManager.BackButtonBlock(false);
	}

	private IEnumerator CheckLoadingComplete(AttendanceEvent _openEvent)
	{
		while (LoadingManager.IsNotChangeLevel())
		{
			yield return null;
		}
		_attendanceData = UserDataManager._attendanceSetData;
		_objectAttendanceItemList.SetActive(true);
		StartCoroutine("ShowWindowEvent");
		// The event type is stored before SetAttendance because the slot list reads it to decide
		// which days are checked and whether to show the reward.
		_attendanceData.SetAttenDanceEvent((int)_openEvent);
		_objectAttendanceItemList.SendMessage("SetAttendance", _attendanceData);
	}

	private IEnumerator ShowWindowEvent()
	{
		float _seconds = 0.4f;
		float _currentTime = 0f;
		Transform _transform = base.gameObject.transform;
		_transform.localPosition = Vector3.zero;
		Vector3 _startScale = new Vector3(0.9f, 0.9f, 0.9f);
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _seconds)
			{
				break;
			}
			// Sine ease-out from 0.9 to 1. At 0.2 s of 0.4 s the progress is sin(pi/4), about
			// 0.707, which gives a scale of about 0.971.
			float easedProgress = Mathf.Sin(_currentTime / _seconds * (Mathf.PI / 2f));
			_transform.localScale = _startScale + (Vector3.one - _startScale) * easedProgress;
			yield return null;
		}
		_transform.localScale = Vector3.one;
	}

	public void OnClickCloseWindow()
	{
		if (!_isRewardEvent)
		{
			base.gameObject.SendMessage("OnClose");
		}
	}

	private void OnCompletAttendanceRewardEvent()
	{
		_isRewardEvent = false;
	}

	public void OnClickWeekItem(int _key)
	{
		// Switches the list to week _key and rechecks days up to the stored count. The focus
		// appears only if _key is the current week.
		if (!_isRewardEvent)
		{
			SelectTabIndex(_key);
			_objectAttendanceItemList.SendMessage("SetListItem", _key);
			_objectAttendanceItemList.SendMessage("SetCheckIcon", UserDataManager._attendanceSetData.GetAttendanceCount());
			_objectAttendanceItemList.SendMessage("TabClickFocusItem", _key);
		}
	}

	private void SetCurrentKey(int _key)
	{
		for (int i = 0; i < _objectWeekTab.Length; i++)
		{
			_objectWeekTab[i].SendMessage("SetCurrentKey", _key);
		}
	}

	private void SelectTabIndex(int _key)
	{
		for (int i = 0; i < _objectWeekTab.Length; i++)
		{
			_objectWeekTab[i].SendMessage("SelectTabIndex", _key);
		}
	}
}
