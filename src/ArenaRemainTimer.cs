/*
 * Shows a countdown label. SetRemainSeconds takes a RemainTimer carrying the title, the remaining
 * seconds, and the object and method to notify. With at least a day left it shows a fixed day
 * count. Otherwise a coroutine redraws the remaining hours, minutes and seconds every second and
 * sends the end message to the stored object at zero.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class RemainTimer
{
	public string _title;
	public int _remainTime;
	public GameObject _eventTirgger;
	public string _endFunction;
	
	public RemainTimer(string _t, int _time, GameObject _object, string _endFunc) { _title=_t; _remainTime=_time; _eventTirgger=_object; _endFunction=_endFunc; }
}

public class ArenaRemainTimer : MonoBehaviour
{
	public UILabel _labelText;
	public UILabel _labelRemainTime;
	public GameObject _objectSort;
	
	private GameObject _objectEventTrigger;
	private string _endFunction = string.Empty;
	
	/// <summary>
	/// Disabling stops the countdown, and enabling does not restart it.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private void SetRemainSeconds(RemainTimer _rTimer)
	{
		_objectEventTrigger = _rTimer._eventTirgger;
		_endFunction = _rTimer._endFunction;
		
		_labelText.text = _rTimer._title;
		int days = GameUtil.GetRemainDay(_rTimer._remainTime);
		
		// Day mode does not tick, so the label keeps the day count until SetRemainSeconds is
		// called again.
		if(days > 0)
		{
			_labelRemainTime.text = string.Format("{0}{1}", days.ToString(), LocalTextData.GetLocalText(1383));
			TimerSort();
		}
		else
		{
			StopCoroutine("ProcessSeconds");
			StartCoroutine("ProcessSeconds", Mathf.Max(0, _rTimer._remainTime));
		}
	}
	
	private IEnumerator ProcessSeconds(int _seconds)
	{
		StringBuilder _sb = new StringBuilder();
		
		while(true)
		{
			int _remainHour = GameUtil.GetRemainHour(_seconds);
			int	_remainMinute = GameUtil.GetRemainMin(_seconds);
			int	_remainSeconds = GameUtil.GetRemainSec(_seconds);
			
			_sb.Length = 0;
			// Once a larger unit is printed, the smaller ones follow even when zero: an hour part
			// of 1 with zero minutes and seconds prints all three, and when every part is zero the
			// label is empty.
			if(_remainHour > 0)
			{
				_sb.Append(_remainHour.ToString()).Append(LocalTextData.GetLocalText(10));
			}
			
			if(_sb.Length != 0 || _remainMinute > 0)
			{
				_sb.Append(_remainMinute.ToString()).Append(LocalTextData.GetLocalText(9));
			}
			
			if(_sb.Length != 0 || _remainSeconds > 0)
			{
				_sb.Append(_remainSeconds.ToString()).Append(LocalTextData.GetLocalText(8));
			}
			
			_labelRemainTime.text = _sb.ToString();
			
			TimerSort();
			
			// At zero the end message is sent after one more second, and then again every two
			// seconds while the loop runs, because _seconds stays clamped at 0.
			if(_seconds == 0)
			{
				yield return new WaitForSeconds(1.0f);
				SendEndTimer();
			}

			yield return new WaitForSeconds(1.0f);
			
			_seconds = Mathf.Max(0, _seconds - 1);
		}
	}
	
	private void SendEndTimer()
	{
		if(_objectEventTrigger != null && false == string.IsNullOrEmpty(_endFunction))
		{
			_objectEventTrigger.SendMessage(_endFunction);
		}
	}
	
	private void TimerSort()
	{
		if(_objectSort != null)
		{
			_objectSort.SendMessage("Sort");
		}
	}
}
