/*
 * One row of the arena phase schedule. SetData, sent by the phase list for each shown row, stops
 * any running countdown, resets highlight and focus, writes the time and index text, and styles
 * the row by phase state. Ended and waiting rows use the disabled colors. The waiting-next row is
 * highlighted. The in-progress row is highlighted and focused, and its state label becomes a live
 * countdown from ProcessRemainTime.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ArenaPhaseGridItem : MonoBehaviour 
{
	public GameObject _objectProgressFocus = null;
	public GameObject _objectHighlight = null;

	// Phase Index
	public GameObject _objectPhaseIndex = null;
	// Phase Time
	public GameObject _objectPhaseTime = null;
	// Phase State
	public GameObject _objectPhaseState = null;

	public Color _progressTimeTopColor;
	public Color _progressTimeBottomColor;

	public Color _enableTextTopColor;
	public Color _enableTextBottomColor;
	
	public Color _disableTextTopColor;
	public Color _disableTextBottomColor;

	private ArenaPhaseData _phaseData = null;

	private void SetData(ArenaPhaseData _data)
	{
		// A null input is ignored, so the row keeps its old text and any countdown that is
		// running.
		if ( _data == null )
		{
			return;
		}

		_phaseData = _data;
		// Rows are reused for different phases, so the previous phase's countdown must stop before
		// new data is shown.
		StopAllCoroutines();

		_objectHighlight.SetActive(false);
		_objectProgressFocus.SetActive(false);

		// Phase Time
		_objectPhaseTime.SendMessage("SetText", _data._phaseTimeText);

		// Phase Index
		_objectPhaseIndex.SendMessage("SetText", LocalTextData.GetLocalText(1842).Replace("@", _data.GetPhaseIndex().ToString()));

		switch ( _phaseData.GetPhaseState() )
		{
		case ArenaPhaseState.APS_END:
			{
				_objectPhaseState.SendMessage("SetText", LocalTextData.GetLocalText(1361));
				SetTextColor(_disableTextTopColor, _disableTextBottomColor);
			}
			break;

		case ArenaPhaseState.APS_WAIT:
			{
				_objectPhaseState.SendMessage("SetText", LocalTextData.GetLocalText(2363));
				SetTextColor(_disableTextTopColor, _disableTextBottomColor);
			}
			break;

		case ArenaPhaseState.APS_PROGRESS:
			{
				_objectHighlight.SetActive(true);
				_objectProgressFocus.SetActive(true);
				SetTextColor(_enableTextTopColor, _enableTextBottomColor);
				// No state text is set for this case; the coroutine writes it. If the computed
				// time is zero or less, the coroutine exits at once and the label keeps its
				// previous text.
				StartCoroutine("ProcessRemainTime");
			}
			break;

		case ArenaPhaseState.APS_WAIT_NEXT:
			{
				_objectHighlight.SetActive(true);
				_objectPhaseState.SendMessage("SetText", LocalTextData.GetLocalText(2363));
				SetTextColor(_enableTextTopColor, _enableTextBottomColor);
			}
			break;
		}
	}

	private void SetTextColor(Color _top, Color _bottom)
	{
		_objectPhaseIndex.SendMessage("SetTextTopGradation", _top);
		_objectPhaseIndex.SendMessage("SetTextBottomGradation", _bottom);

		_objectPhaseTime.SendMessage("SetTextTopGradation", _top);
		_objectPhaseTime.SendMessage("SetTextBottomGradation", _bottom);

		_objectPhaseState.SendMessage("SetTextTopGradation", _top);
		_objectPhaseState.SendMessage("SetTextBottomGradation", _bottom);
	}

	// 페이즈 진행 시간
	private IEnumerator ProcessRemainTime()
	{
		if ( _phaseData == null )
		{
			yield break;
		}

		// The time shown is the phase's progress seconds plus its start-remaining seconds.
		int _remainTime = _phaseData.GetProgressSeconds() + _phaseData.GetStartRemainSeconds();

		if ( _remainTime <= 0 )
		{
			yield break;
		}

		int _sec = 0;
		int _min = 0;
		int _hour = 0;

		StringBuilder _sb = new StringBuilder();

		_hour	= GameUtil.GetRemainHour(_remainTime);
		if ( _hour <= 0 )
		{
			_hour = 0;
		}

		_min	= GameUtil.GetRemainMin(_remainTime);
		if ( _min <= 0 )
		{
			_min = 0;
		}

		_sec	= GameUtil.GetRemainSec(_remainTime);
		if ( _sec <= 0 )
		{
			_sec = 0;
		}

		// The countdown colors override only the state label, after SetTextColor has styled all
		// three labels.
		_objectPhaseState.SendMessage("SetTextTopGradation", _progressTimeTopColor);
		_objectPhaseState.SendMessage("SetTextBottomGradation", _progressTimeBottomColor);

		// The total _remainTime alone ends the loop, while hours, minutes and seconds only drive
		// the text. From minute 1, second 0, one tick gives minute 0, second 59, and the text
		// switches to text 1418.
		while ( _remainTime > 0 )
		{
			_sb.Length = 0;

			// 남은 시
			if ( _hour > 0 )
			{
				_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));	// 시
			}

			// 남은 분
			if ( _min > 0 )
			{
				_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));		// 분
			}
			else if ( _hour <= 0 )
			{
				_sb.Append(LocalTextData.GetLocalText(1418));
			}

			// 후 개시
			_sb.Append(" ").Append(LocalTextData.GetLocalText(1116));

			_objectPhaseState.SendMessage("SetText", _sb.ToString());

			yield return new WaitForSeconds(1f);

			_remainTime--;
			// Unlike the matching button, the hour may go below zero without a break here; the
			// loop still stops when _remainTime reaches zero.
			_sec--;
			if ( _sec < 0 )
			{
				_sec += 60;
				_min--;
				if ( _min < 0 )
				{
					_min += 60;
					_hour--;
				}
			}
		}
	}
}
