/*
 * Shows how long ago another player was last on. SetOtherUserInfo stores the player data, and
 * SetAccessTime turns its access seconds into a localized text sent to _objectAccessTime, hiding
 * that object when there is nothing to show.
 */
using UnityEngine;
using System;

public class PlayerUserInfoOtherUserInfo : MonoBehaviour
{

    public GameObject _objectAccessTime;
    GamePlayerInfoCardBasic _gamePlayerInfoBasic;
    readonly int ONE_DAYS_SECONDS = 24 * 60 * 60;
    readonly int ONE_HOUR_SECONDS = 60 * 60;
    readonly int ONE_MIN_SECONDS = 60;
    private void SetOtherUserInfo(GamePlayerInfoCardBasic _basic)
    {
        GameUtil.Log("PlayerUserInfoOtherUserInfo : SetOtherUserInfo");
        _gamePlayerInfoBasic = _basic;

        SetAccessTime();
    }

    private void SetAccessTime()
    {
        // Negative values are clamped to 0, and 0 hides the access-time object.
        int _accessSec = Mathf.Max(0, _gamePlayerInfoBasic.GetAccessSeconds());

        if (_accessSec != 0)
        {
            _objectAccessTime.SetActive(true);

            TimeSpan _timeSpan = new TimeSpan(0, 0, _accessSec);
            string _localText = LocalTextData.GetLocalText(1029);

            //하루 , 한시간, 한분 체크                        
            if (_accessSec > ONE_DAYS_SECONDS)
            {
                // The thresholds are strict: 200000 seconds is over a day and shows only whole
                // days, 2, with the hours dropped.
                _localText = _localText.Replace("[1]", string.Format("{0}{1}", _timeSpan.Days, LocalTextData.GetLocalText(2012)));
            }
            else if (_accessSec > ONE_HOUR_SECONDS)
            {
                _localText = _localText.Replace("[1]", string.Format("{0}{1} {2}{3}", _timeSpan.Hours, LocalTextData.GetLocalText(10), _timeSpan.Minutes, LocalTextData.GetLocalText(2010)));
            }
            else if (_accessSec > ONE_MIN_SECONDS)
            {
                _localText = _localText.Replace("[1]", string.Format("{0}{1}", _timeSpan.Minutes, LocalTextData.GetLocalText(2010)));
            }
            else 
            {
                // 60 seconds or less replaces the whole template instead of filling "[1]".
                _localText = LocalTextData.GetLocalText(2485);
            }

            _objectAccessTime.SendMessage("SetText", _localText);
        }
        else
        {
            _objectAccessTime.SetActive(false);
        }
    }

}
