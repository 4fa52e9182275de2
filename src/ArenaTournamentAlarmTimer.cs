/*
 * Counts down a remaining time once a second and writes it as colored, localized text to a child
 * label, hiding itself when the count runs out. SetTimer is the entry point and restarts the
 * countdown; ProcessRemainTime splits the seconds once, then decrements the parts by hand.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class ArenaTournamentAlarmTimer : MonoBehaviour
{
    public GameObject _objectRemainTime = null;

    public bool _isPrefix = false;

    public string _prefixBBColor = string.Empty;
    public string _remainTimeBBColor = string.Empty;

    //---------------------------------------------------	
    void SetTimer(int _seconds)
    {
        // Any earlier countdown is stopped, so a second SetTimer call restarts from the new value.
        StopAllCoroutines();

        if (_seconds > 0)
        {
            StartCoroutine("ProcessRemainTime", _seconds);
        }
        else
        {
            // Zero or negative time hides the timer at once.
            gameObject.SetActive(false);
        }
    }

    //---------------------------------------------------	
    private IEnumerator ProcessRemainTime(int _seconds)
    {
        int _sec = 0;
        int _min = 0;
        int _hour = 0;
        int _day = 0;

        StringBuilder _sb = new StringBuilder();
        
        // Whole days, e.g. 90000 seconds gives 1; the other parts come from GameUtil and are
        // floored at 0.
        _day = (int)((float)_seconds / 86400.0f);

        if (_day <= 0)
            _day = 0;
        
        _hour = GameUtil.GetRemainHour(_seconds);

        if (_hour <= 0)
            _hour = 0;

        _min = GameUtil.GetRemainMin(_seconds);

        if (_min <= 0)
            _min = 0;

        _sec = GameUtil.GetRemainSec(_seconds);

        if (_sec <= 0)
            _sec = 0;

        _objectRemainTime.SetActive(true);

        while (true)
        {
            _sb.Length = 0;

            if (_day < 0 && _hour < 0 && _min < 0 && _sec < 0)
            {
                break;
            }

            // 남은시간.
            if (_isPrefix == true)
            {
                // With the prefix on, the localized label gets its own color, closed by [-] before
                // the time's color starts.
                _sb.Append(_prefixBBColor).Append(LocalTextData.GetLocalText(1883)).Append("[-] ");
            }

            _sb.Append(_remainTimeBBColor);

            // Day 
            if (_day > 0)
            {
                // Only the largest units are shown: days alone, else hours and minutes, else
                // minutes and seconds, else seconds.
                _sb.Append(_day.ToString()).Append(LocalTextData.GetLocalText(11));
            }
            else
            {
                // Hour
                if (_hour > 0)
                {
                    _sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10)).Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
                }
                else
                {
                    // Min
                    if (_min > 0)
                    {
                        _sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9)).Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
                    }
                    else
                    {
                        // Sec
                        _sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
                    }
                }
            }

            _sb.Append(LocalTextData.GetLocalText(1116)).Append("[-]");

            _objectRemainTime.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1.0f);

            // Borrowing cascades: from 1h 0m 0s one tick gives 0h 59m 59s; hours borrow 24 from
            // days.
            _sec--;

            if (_sec < 0)
            {
                _sec += 60;
                _min--;

                if (_min < 0)
                {
                    _min += 60;
                    _hour--;

                    if (_hour < 0)
                    {
                        _hour += 24;
                        _day--;

                        // From 0d 0h 0m 0s the borrow reaches day -1, so 0 seconds shows for one
                        // second before the timer hides.
                        if (_day < 0)
                        {
                            break;
                        }
                    }
                }
            }
        }

        gameObject.SetActive(false);
	}
}
