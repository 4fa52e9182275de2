/*
 * Shows a remaining-time countdown and tells the event trigger when time ends, or with
 * _isBattleReadyCheck, when battle readiness is reached. SetTimer stops any running countdown and
 * starts ProcessRemainTime, which splits the seconds into day, hour, minute and second parts. Each
 * second it shows the text, then counts down with borrowing. SetTournamentEnd stops the countdown
 * and swaps the timer for the end title.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ArenaTournamentRemainTimerContain : MonoBehaviour
{
	public GameObject _objectRemainTime;
	public GameObject _objectTournamentEndTitle;
	public bool _isBattleReadyCheck = false;

	private GameObject _objectEventTrigger;
	private int _battleReadySecond;

	private void Awake()
	{
		_battleReadySecond = ArenaTournamentData.GetArenaTournamentBasicList()._battleReadySecond;
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void OnTimeEnd()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnTimeEnd");
		}
	}

	private void OnBattleReady()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnBattleReady");
		}
	}

	private void SetTournamentEnd()
	{
		StopAllCoroutines();
		_objectRemainTime.SetActive(false);
		if(_objectTournamentEndTitle != null)
			_objectTournamentEndTitle.SetActive(true);
	}

	private void SetTimer(int _seconds)
	{
		StopAllCoroutines();
		// Zero or negative input ends the timer at once without showing the countdown.
		if (_seconds > 0)
		{
			StartCoroutine("ProcessRemainTime", _seconds);
		}
		else
		{
			OnTimeEnd();	
		}
	}

	private IEnumerator ProcessRemainTime(int _seconds)
	{
		int _sec = 0;
		int _min = 0;
		int _hour = 0;
		int _day = 0;
		StringBuilder _sb = new StringBuilder();
		
		// Days come from plain division; the hour, minute and second parts come from GameUtil.
		_day = (int)(_seconds / 86400.0f);
		if (_day <= 0)
		{
			_day = 0;
		}

		_hour = GameUtil.GetRemainHour(_seconds);
		if (_hour <= 0)
		{
			_hour = 0;
		}

		_min = GameUtil.GetRemainMin(_seconds);
		if (_min <= 0)
		{
			_min = 0;
		}
		
		_sec = GameUtil.GetRemainSec(_seconds);
		if (_sec <= 0)
		{
			_sec = 0;
		}

		_objectRemainTime.SetActive(true);

		while (true)
		{
			_sb.Length = 0;

			if (_day < 0 && _hour < 0 && _min < 0 && _sec < 0)
			{
				break;
			}

			// Only the two largest nonzero units are shown: days alone, then hours and minutes,
			// then minutes and seconds, then seconds.
			if (_day > 0)
			{
				_sb.Append(_day.ToString()).Append(LocalTextData.GetLocalText(11));
			}
			else if (_hour > 0)
			{
				_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10)).Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
			}
			else if (_min > 0)
			{
				_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9)).Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
			}
			else
			{
				_sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
			}

			_objectRemainTime.SendMessage("SetText", _sb.ToString());

			yield return new WaitForSeconds(1f);

			if (_isBattleReadyCheck)
			{
				// _seconds counts down alongside the parts. With _battleReadySecond 30 and a start
				// of 40, after 11 ticks _seconds is 29, and OnBattleReady fires if a match is
				// possible. It then exits without OnTimeEnd.
				_seconds--;

				if (ArenaTournamentManager.IsPossibleMatchReady() && _battleReadySecond > _seconds)
				{
					OnBattleReady();

					yield break;
				}
			}

			// Borrows like a clock: _sec 0 with _min 5 becomes 59 and 4. The countdown ends only
			// when a borrow pushes _day below 0.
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
						if (_day < 0)
						{
							break;
						}
					}
				}
			}
		}

		OnTimeEnd();
	}
}
