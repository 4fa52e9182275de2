/*
 * Week tab that labels itself with the day total for its week and reports clicks to the check
 * window. It toggles its current and selected markers when a broadcast index equals its own
 * _tabIndex.
 */
using UnityEngine;

public class AttendanceWeekTab : MonoBehaviour
{
	public GameObject _attendanceCheckWindow;

	public UILabel _labelTitle;

	public int _tabIndex;

	public GameObject _objectCurrent;

	public GameObject _objectSelectLine;

	private readonly int _dayCount = 7;

	private void Awake()
	{
		// Tab index 1 shows 7*(1+1) = 14 in place of @.
		_labelTitle.text = LocalTextData.GetLocalText(2891).Replace("@", (_dayCount * (_tabIndex + 1)).ToString());
	}

	private void SetCurrentKey(int _index)
	{
		if (_tabIndex == _index)
		{
			_objectCurrent.SetActive(value: true);
		}
		else
		{
			_objectCurrent.SetActive(value: false);
		}
	}

	public void OnClickTab()
	{
		_attendanceCheckWindow.SendMessage("OnClickWeekItem", _tabIndex);
	}

	private void SelectTabIndex(int _index)
	{
		if (_tabIndex == _index)
		{
			_objectSelectLine.SetActive(value: true);
		}
		else
		{
			_objectSelectLine.SetActive(value: false);
		}
	}
}
