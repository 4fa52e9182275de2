/*
 * Shows the week mission banner, title, icon and reward strip for a mission term, and counts down
 * the time left in the day. SetWindow is called by name with a term. It finds the week-boost row
 * from the happen day of that term's first mission. OnEnable and OnDisable swap whether the
 * background or the grid is visible. The countdown runs in a coroutine that restarts on SetWindow
 * and on resume, and stops on pause or disable.
 */
using System.Collections;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class WeekMissionWindow : MonoBehaviour 
{
	public GameObject		_objectBackGround;
	public GameObject		_objectformGrid;
	public GameObject		_objectGridItem;
	public GameObject		_objectGridIcon;
	public GameObject		_objectTitle;
	public GameObject		_objectLimitTime;
	public GameObject		_objectEventRewardList;

	private void OnDisable()
	{
		_objectBackGround.SetActive(true);
		_objectformGrid.SetActive(false);

		StopAllCoroutines();
	}

	private void OnEnable()
	{
		_objectBackGround.SetActive(false);
		_objectformGrid.SetActive(true);
	}

	//-------------------------------------------------------------
	private void SetWindow(int _term)
	{
		List<MissionInvenBasic>	_missionInvenBasicList = MissionManager.GetMissionInvenBasicListByTerm(_term);
		// An empty term leaves the whole window unchanged, including any countdown already
		// running.
		if(_missionInvenBasicList == null || _missionInvenBasicList.Count == 0)		{ return; }
		
		// The whole term is represented by the first entry's happen day.
		WeekBoostDataBasic _weekBoostDataBasic = WeekBoostData.GetWeekBoostDataBasicByHappenDay(_missionInvenBasicList[0].GetMissionDataBasic()._happenDay);
		if(_weekBoostDataBasic == null) { return; }

		_objectGridItem.SetActive(true);
		_objectGridItem.SendMessage("SetText", _weekBoostDataBasic._explainText);
		_objectGridItem.SendMessage("ChangeSpriteByPath", _weekBoostDataBasic._dailybannerImagePath);
		_objectGridIcon.SendMessage("ChangeSpriteByPath", _weekBoostDataBasic._dailyIconPath);
		_objectTitle.SendMessage("SetText", _weekBoostDataBasic._titleText);

		_objectEventRewardList.SetActive(true);
		// Sends the full week list, not only today's row, so the strip can mark each day.
		_objectEventRewardList.SendMessage("SetList", WeekBoostData.GetWeekBoostDataBasicList());

		SetRemainSeconds(GlobalDateManager.GetTodayRemainSeconds());
	}

	//---------------------------------------------------
	private void SetRemainSeconds(int _seconds)
	{
		_objectLimitTime.SetActive(true);
		StopCoroutine("ProcessCheckDateSeconds");
		// A negative remaining time is clamped to 0 before the countdown starts.
		StartCoroutine("ProcessCheckDateSeconds", Mathf.Max(0, _seconds));
	}

	//---------------------------------------------------
	private IEnumerator ProcessCheckDateSeconds(int _seconds)
	{
		string _t = LocalTextData.GetLocalText(118);
		StringBuilder _sb = new StringBuilder();

		while(true)
		{
			int _remainHour = GameUtil.GetRemainHour(_seconds);			
			int _remainMinute = GameUtil.GetRemainMin(_seconds);
			int _remainSeconds = GameUtil.GetRemainSec(_seconds);
			
			_sb.Length = 0;
			// Once a unit is shown, every smaller unit follows even when zero. Hour 1, minute 0,
			// second 5 shows all three units. Hour 0, minute 0 shows only seconds. All zero leaves
			// just the label.
			if(_remainHour > 0)										{ _sb.Append(_remainHour.ToString()).Append(LocalTextData.GetLocalText(10)); }
			if(_sb.Length != 0 || _remainMinute > 0)				{ _sb.Append(_remainMinute.ToString()).Append(LocalTextData.GetLocalText(9)); }
			if(_sb.Length != 0 || _remainSeconds > 0)				{ _sb.Append(_remainSeconds.ToString()).Append(LocalTextData.GetLocalText(8)); }
			
			_objectLimitTime.SendMessage("SetText", string.Format("{0} {1}", _t, _sb));
			
			yield return new WaitForSeconds (1.0f);

			// Counts down once per second of scaled game time and holds at 0. It is re-synced with
			// the clock only when SetRemainSeconds runs again.
			_seconds = Mathf.Max(0, _seconds - 1);
		}
	}

	//---------------------------------------------------
	private void OnApplicationPause(bool pause) {
		// Pausing stops the countdown. Resuming recomputes the remaining time from
		// GlobalDateManager, so time spent in the background is accounted for.
		if(pause) { StopCoroutine("ProcessCheckDateSeconds"); }
		else { SetRemainSeconds(GlobalDateManager.GetTodayRemainSeconds()); }
	}
}
