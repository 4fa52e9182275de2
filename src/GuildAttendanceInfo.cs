/*
 * Shows the guild attendance reward state and a countdown to the end of the day.
 * UpdateAttendanceInfo enables the reward button and marker only when the member attended today
 * but has not yet taken today's reward, then restarts the countdown coroutine. The countdown
 * refreshes once a minute. When no whole minute remains, it asks _objectMyGuildContaion to update
 * and stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildAttendanceInfo : MonoBehaviour {

    public GameObject _objectMyGuildContaion;
    public GameObject _objectReciveButton;
    public GameObject _objectIssue;
    public UISprite _spriteRemainProgress;
    public UILabel _labelRemainTime;
    public UILabel _labelAttendanceCount;

    bool _isAbleGetReward;

    void UpdateAttendanceInfo(GuildMemberBasic _myBasic)
    {
        _isAbleGetReward = false;

        // Attendance on an earlier day, or a reward already taken today, leaves the reward off.
        if (_myBasic.GetAttendance() == GlobalDateManager.GetTodayDate() && _myBasic.GetRewardDay() != GlobalDateManager.GetTodayDate())
        {
            _isAbleGetReward = true;
        }
        _objectIssue.SetActive(_isAbleGetReward);
        _objectReciveButton.SendMessage("SetButtonEnable", _isAbleGetReward);

        StopCoroutine("RemainingTimeAttendance");
        StartCoroutine("RemainingTimeAttendance");
    }

    IEnumerator RemainingTimeAttendance()
    {
        while (true)
        {
            int _remainSec = GlobalDateManager.GetTodayRemainSeconds();
            int _remainHour = GameUtil.GetRemainHour(_remainSec);
            int _remainMinute = GameUtil.GetRemainMin(_remainSec);

            // The hour form is used while any hour remains and the minute-only form below that;
            // both values come from GameUtil's helpers.
            if (_remainHour > 0)
            {
                _labelRemainTime.text = string.Format("{0}{1} {2}{3} {4}",
                    _remainHour, LocalTextData.GetLocalText(10), _remainMinute, LocalTextData.GetLocalText(9), LocalTextData.GetLocalText(1116));
            }
            else if (_remainMinute > 0)
            {
                _labelRemainTime.text = string.Format("{0}{1} {2}",
                    _remainMinute, LocalTextData.GetLocalText(9), LocalTextData.GetLocalText(1116));       
            }
            else
            {
                _objectMyGuildContaion.SendMessage("UpdateMyGuildInfo");
                yield break;
            }

            float _daySec = 60 * 60 * 24;
            // The fill is the elapsed fraction of an 86,400-second day; with 21,600 seconds left,
            // (86400 - 21600) / 86400 = 0.75.
            float _value = (_daySec - (float)(_remainSec)) / _daySec;
            _spriteRemainProgress.fillAmount = _value;
            // The wait is one minute of scaled time, so the label can trail the clock by up to
            // that long.
            yield return new WaitForSeconds(60.0f);
        }
    }
}
