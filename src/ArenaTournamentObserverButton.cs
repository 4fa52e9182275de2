/*
 * Drives an observe button for one match from the tournament's current step. SetButton sets the
 * status text and either disables the button or starts a next action. That action is a server
 * request for the observer count when the match is live, or a countdown coroutine when the match
 * is one step away. When the countdown ends, OnTimeEnd runs SetButton again with the stored match
 * info. This lets the button move from waiting to observable without outside input.
 */
using System;
using System.Text;
using System.Collections;
using UnityEngine;

public class ArenaTournamentObserverButton : MonoBehaviour
{
	public GameObject _objectStateText;

	public GameObject _objectDetailInfoWindow;
	public GameObject _objectArenaTournamentWindow;

	/// <summary>
	/// The last match passed to SetButton. It is reused when the countdown ends and when entering
	/// as an observer.
	/// </summary>
	private ArenaTournamentMatchInfo _info;

	/// <summary>
	/// ArenaTournamentMatchInfoItem > ArenaTournamentMatchInfoDetailWindow
	/// </summary>
	public void OnClickObserverEnter()
	{
		if (_objectArenaTournamentWindow.activeInHierarchy)
		{
			_objectArenaTournamentWindow.SendMessage("OnObserverEnter", _info);
		}
	}

	void SetButton(ArenaTournamentMatchInfo _info)
	{
		// Stops any running countdown, so repeated calls never stack timers.
		StopAllCoroutines();

		this._info = _info;

		// A loss on either side is checked first. It decides the button's state before any step
		// comparison.
		if ((_info._player1 != null && _info._player1.LoseCount > 0) || (_info._player2 != null && _info._player2.LoseCount > 0))
		{
			// 패배 승부남
			_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(717));

			gameObject.SendMessage("SetButtonEnable", false);
		}
		else if (_info._player1 != null && _info._player2 != null)
		{
			ArenaTournamentStep currentStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
			// The match step is 2 + 2 × wins. For example, 1 win gives step value 4; current step
			// 3 starts the countdown and step 5 shows text 716.
			ArenaTournamentStep matchStep = (ArenaTournamentStep)(2 + _info._player1.WinCount * 2);

			if (currentStep == matchStep)
			{
				// The match is live, so the observer count is requested from the server for this
				// pair.
				WebServerModule.instance.Request(new ArenaTournamentMatchWaitRoomObserverCountRequest(_info._player1.WinCount, _info._groupIndex, _info._player1.OwnerIndex, _info._player2.OwnerIndex, gameObject, null));
			}
			else
			{
				// One step early counts down, one step late shows 716, further late shows 717, and
				// earlier steps show 718.
				if (currentStep == matchStep - 1)
				{
					SetRemainTime();
				}
				else if (currentStep == matchStep + 1)
				{
					// 관전 입장 불가.
					_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(716));

					gameObject.SendMessage("SetButtonEnable", false);
				}
				else if (currentStep > matchStep)
				{
					_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(717));

					gameObject.SendMessage("SetButtonEnable", false);
				}
				else
				{
					_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(718));

					gameObject.SendMessage("SetButtonEnable", false);
				}
			}
		}
		else
		{
			// 이 팀과 경쟁하는 상대가 없음
			_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(718));

			gameObject.SendMessage("SetButtonEnable", false);
		}
	}

	void SetRemainTime()
	{
		// The coroutine is started by name and given the remaining seconds for the current step.
		StartCoroutine("ProcessRemainTime", ArenaTournamentManager.ArenaTournamentInfo.EndRemainSeconds);
	}

	void SetObserverCount(int _observerCount)
	{
		int maxObserverCount = ArenaTournamentData.GetMaxObserverCount();

		// The button is blocked once the count reaches the maximum. For example, 10 of 10 is
		// blocked and 9 of 10 is allowed.
		bool issBlockObserver = (_observerCount >= maxObserverCount);

		gameObject.SendMessage("SetButtonEnable", !issBlockObserver);

		if (issBlockObserver == true)
		{
			_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(715));
		}
		else
		{
			// Text 712 replaces "#" with the current count and "@" with the maximum.
			_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(712).Replace("#", _observerCount.ToString()).Replace("@", ArenaTournamentData.GetMaxObserverCount().ToString()));
		}
	}

	void OnRequestFailed()
	{
		if (_objectDetailInfoWindow.activeInHierarchy)
		{
			_objectDetailInfoWindow.SendMessage("OnClickClose");
		}
	}

	void OnTimeEnd()
	{
		// Checks the match again after the countdown, which usually moves it to the live step.
		SetButton(_info);
	}

	IEnumerator ProcessRemainTime(int _seconds)
	{
		gameObject.SendMessage("SetButtonEnable", false);

		int _sec = 0;
		int _min = 0;
		int _hour = 0;
		int _day = 0;

		StringBuilder _sb = new StringBuilder();

		// Negative parts from the helpers are clamped to 0, so the display never starts below
		// zero.
		_day = (int)(_seconds / (float)GameUtil.SecDay);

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

		// The loop ends through the borrow chain below, when the day count drops under 0.
		while (true)
		{
			_sb.Length = 0;

			if (_day < 0 && _hour < 0 && _min < 0 && _sec < 0)
			{
				break;
			}

			// Only the two largest non-zero units are shown, for example "2h 5m" or "45s".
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

			_objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(711).Replace("@", _sb.ToString()));

			yield return new WaitForSeconds(1.0f);

			// Counts down one second with borrow. Starting from 5 seconds, it shows 5 through 0;
			// the next decrement borrows through every unit until day becomes -1, and the loop
			// ends.
			_sec--;

			if (_sec < 0)
			{
				_sec += GameUtil.SecMin;
				_min--;

				if (_min < 0)
				{
					_min += GameUtil.MinHour;
					_hour--;

					if (_hour < 0)
					{
						_hour += GameUtil.HourDay;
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
