/*
 * Counts down a remaining time, growing a gauge sprite's x scale from empty toward full and
 * printing the time in days, hours, minutes and seconds. SetMaxSecond should be called before
 * SetCurSecond, which restarts the Process coroutine on each call; the coroutine is stopped on
 * disable or destroy, so it resumes only after a new SetCurSecond.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 시간을 표시하는 UI
/// </summary>
public class SecondGauge : MonoBehaviour
{
	public UISprite _spriteGauge = null;
	public UILabel _labelRemainSec = null;

	private float _maxSeconds = 0;
	private float _curSeconds = 0;
	private int _currentSec = 0;
	
	private void OnDestroy()
	{
		StopAllCoroutines();
	}

	//비활성화 함수
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	//프로세스
	private IEnumerator Process()
	{
		Transform _transform = _spriteGauge.gameObject.transform;

		while (true)
		{
			if (_curSeconds <= 0)
			{
				break;
			}

			// Time drains by frame time and is clamped at 0; the gauge x scale is 1 minus
			// remaining over max, so 25 s left of 100 gives 0.75.
			_curSeconds -= Time.deltaTime;

			if (_curSeconds <= 0)
			{
				_curSeconds = 0;
			}

			//gauge update
			_transform.localScale = new Vector3(1 - (_curSeconds / _maxSeconds), 1, 1);
						
			//시간 표시 변경
			if (_currentSec != (int)_curSeconds)
			{
				// The label is rewritten only when the whole second changes; the cast truncates,
				// so 59.9 s shows as 59.
				SetLabelText((int)_curSeconds);
			}

			yield return null;
		}
	}

	//최대 시간 (총 시간)
	private void SetMaxSecond(int _seconds)
	{
		_maxSeconds = _seconds;
	}
	
	//현재 시간 (남은 시간)
	private void SetCurSecond(int _seconds)
	{
		SetLabelText(_seconds);

		_curSeconds = _seconds;

		StopAllCoroutines();
		StartCoroutine("Process");
	}
			
	//남은 시간 출력
	private void SetLabelText(int _seconds)
	{
		if (_seconds < 0)
		{
			_seconds = 0;
		}
		
		_currentSec = _seconds;

		// Units are picked by size: 45 prints seconds only, 3725 gives 1 hour 2 minutes 5 seconds,
		// and 90061 gives 1 day 1 hour 1 minute 1 second.
		if (_seconds < 60)
		{
			_labelRemainSec.text = _seconds.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_SECOND);
		}
		else if (_seconds < 3600)
		{
			int minutes = _seconds / 60;
			int seconds = _seconds % 60;
			
			_labelRemainSec.text = minutes.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_MINUTES) + " " + 
								   seconds.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_SECOND);
		}
		else if (_seconds < 86400)
		{
			int hour = (_seconds / 3600);
			int minutes = (_seconds % 3600) / 60;
			int seconds = _seconds % 60;

			_labelRemainSec.text = hour.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_HOUR) + " " + 
								   minutes.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_MINUTES) + " " + 
								   seconds.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_SECOND);
		}
		else
		{
			int day = (_seconds / 86400);
			int hour = (_seconds % 86400) / 3600;
			int minutes = (_seconds % 3600) / 60;
			int seconds = _seconds % 60;

			_labelRemainSec.text = day.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_DAY) + " " + 
								   hour.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_HOUR) + " " + 
								   minutes.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_MINUTES) + " " + 
								   seconds.ToString() + LocalTextData.GetLocalText((int)TextType.TT_COMMON_SECOND);
		}
	}
}
