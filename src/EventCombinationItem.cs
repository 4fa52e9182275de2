/*
 * Shows an event marker and a countdown on a combination entry when its combination is of the
 * event type, and hides both otherwise. The countdown runs in the ProcessSeconds coroutine, which
 * is started and stopped by name so that at most one runs per component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class EventCombinationItem : MonoBehaviour 
{
	public GameObject _objectEventLine;
	public UILabel _remainTime;

	void SetDisable()
	{
		_objectEventLine.SetActive(false);
		_remainTime.gameObject.SetActive(false);
	}
	void SetCharBasicByCombinationBasic(CombinationBasic _combinationBasic)
	{
		if(_combinationBasic == null)
		{
			_objectEventLine.SetActive(false);
			_remainTime.gameObject.SetActive(false);
			return;
		}
		if(_combinationBasic.GetEventType() == CombinationType.CT_EVENT)
		{
			_objectEventLine.SetActive(true);
			_remainTime.gameObject.SetActive(true);

			int _remainSeconds = EventDateManager.GetEventRemainSecByTypeAndCode( 
				(int)EventDateType.EDT_CHAR_SWAP, _combinationBasic._index);

			// Stopping by name before starting keeps a repeated call from running two countdowns
			// against the same label.
			StopCoroutine("ProcessSeconds");
			StartCoroutine("ProcessSeconds", _remainSeconds);
		}
		else
		{
			_objectEventLine.SetActive(false);
			_remainTime.gameObject.SetActive(false);
		}
	}
	void SetEmpty()
	{
		StopCoroutine("ProcessSeconds");
		_remainTime.text = string.Empty;
		_objectEventLine.SetActive(false);
		_remainTime.gameObject.SetActive(false);
	}
	IEnumerator ProcessSeconds( int _seconds)
	{
		StringBuilder _sb = new StringBuilder();
		
		while(true)
		{
			_sb.Length = 0;
			// Example: 90000 seconds shows "1" followed by local text 11. 3700 seconds reaches the
			// hour branch as 1 hour and 1 minute. 60 seconds or less shows local text 1418.
			if(_seconds > 24*60*60)
			{
				int _days = _seconds / (24*60*60);
				_sb.Append(_days.ToString()).Append(LocalTextData.GetLocalText(11));
			}
			else if(_seconds > 60)
			{
				int _hour = (_seconds % (24*60*60))/3600;
				int _minit = (_seconds % 3600/60);
				_sb.Append(_hour.ToString(" 00")).Append(":");
				_sb.Append(_minit.ToString(" 00"));
			}
			else
			{
				_sb.Append(LocalTextData.GetLocalText(1418));
			}
			_remainTime.text = _sb.ToString();
			
			// The zero case is displayed once before the loop ends.
			if(_seconds == 0)
			{
				break;
			}
			// Counts down in 10-second steps and clamps at 0, so the label refreshes only every 10
			// seconds.
			yield return new WaitForSeconds(10.0f);
			_seconds = Mathf.Max(0,_seconds - 10);
		}
	}
}
