/*
 * Keeps a list of arena phases, each with a clock-time start and end, and works out which phase is
 * waiting, running or over. Callers fill the list with AddPhaseData. They then pass the server's
 * current phase index and its seconds-to-start through SetCurrentPhaseIndex and
 * SetCurrentPhaseStartRemainSeconds, and call CheckPhaseState. IsArenaOpen, GetOpenPhaseIndex and
 * GetCurrentRemainSeconds only read the states and seconds that CheckPhaseState stored. Each
 * phase's countdown is the server value, minus the local seconds elapsed since it arrived, plus
 * the gap between that phase's start and the current phase's start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaPhaseData
{
	private int _phaseIndex;
	/// <summary>
	/// Length of the phase in whole seconds, end minus start.
	/// </summary>
	private int _progressSeconds;
	/// <summary>
	/// Seconds until this phase starts, as set by CheckPhaseState; it goes negative once the phase
	/// has begun.
	/// </summary>
	private int _startRemainSeconds;
	private System.DateTime _startDateTime;
	private System.DateTime _endDateTime;
	private ArenaPhaseState _phaseState;

	public string _phaseTimeText;

	public ArenaPhaseData(int _index, string _startTimeText, string _endTimeText)
	{
		_phaseIndex = _index;

		_startDateTime = System.Convert.ToDateTime(_startTimeText);
		_endDateTime = System.Convert.ToDateTime(_endTimeText);

		// Ticks become milliseconds, then whole seconds, so 10:00 to 10:30 gives 1800.
		_progressSeconds = (int)((_endDateTime.Ticks - _startDateTime.Ticks) / System.TimeSpan.TicksPerMillisecond / 1000);

		_phaseTimeText = string.Format("{0:00}:{1:00} ~ {2:00}:{3:00}",new object[]{
			_startDateTime.Hour, _startDateTime.Minute, _endDateTime.Hour, _endDateTime.Minute});
	}

	public int GetPhaseIndex()
	{
		return _phaseIndex;
	}

	public int GetProgressSeconds()
	{
		return _progressSeconds;
	}

	public System.DateTime GetStartDateTime()
	{
		return _startDateTime;
	}

	public void SetPhaseState(ArenaPhaseState _phaseState)
	{
		this._phaseState = _phaseState;
	}

	public ArenaPhaseState GetPhaseState()
	{
		return _phaseState;
	}

	public int GetStartRemainSeconds()
	{
		return _startRemainSeconds;
	}

	public void SetStartRemainSeconds(int _startRemainSeconds)
	{
		this._startRemainSeconds = _startRemainSeconds;
	}
}

public class ArenaPhaseInfo
{
	/// <summary>
	/// A 1-based position in the sorted list; CheckPhaseState treats 0 as every phase over.
	/// </summary>
	private int _curPhaseIndex = 1;
	private int _curPhaseStartRemainSeconds = 0;
	/// <summary>
	/// Local clock tick at which the server's remaining seconds were stored, used to age that
	/// value.
	/// </summary>
	private long _requestTicks = 0;

	private List<ArenaPhaseData> _phaseDataList = new List<ArenaPhaseData>();

	public List<ArenaPhaseData> PhaseDataList
	{
		get { return _phaseDataList; }
	}

	public void ClearPhaseData()
	{
		_phaseDataList.Clear();
	}

	public void AddPhaseData(int _index, string _startTimeText, string _endTimeText)
	{
		_phaseDataList.Add(new ArenaPhaseData(_index, _startTimeText, _endTimeText));
	}

	public void CheckPhaseState()
	{
		// Sorting by index lines list positions up with the 1-based current index used below.
		_phaseDataList.Sort((ArenaPhaseData x, ArenaPhaseData y) =>
			{
				return x.GetPhaseIndex().CompareTo(y.GetPhaseIndex());
			});

		// An index past the end of the list leaves every stored state unchanged.
		if (_phaseDataList.Count == 0 || _curPhaseIndex > _phaseDataList.Count)
		{
			return;
		}

		ArenaPhaseData _curPhaseData = null;

		if (_curPhaseIndex > 0)
		{
			_curPhaseData = _phaseDataList[_curPhaseIndex - 1];

			if (_curPhaseData == null)
				return;
		}

		bool _isProgressPhase = false;

		for (int i = 0, max = _phaseDataList.Count; i < max; i++)
		{
			// Phases before the current one, or all of them when the index is 0, are over.
			if (_curPhaseIndex == 0 || _curPhaseIndex > i + 1)
			{
				_phaseDataList[i].SetPhaseState(ArenaPhaseState.APS_END);
			}
			else if (_curPhaseData != null)
			{
				// Example: the current phase started 600 s ago by the server (-600), 100 s have
				// passed locally, and phase i starts 3600 s after the current one, so 3600 +
				// (-700) = 2900 and it waits.
				int _startRemainSeconds = GetCurrentPhaseStartRemainSeconds() + 
					(int)((_phaseDataList[i].GetStartDateTime().Ticks -
					_curPhaseData.GetStartDateTime().Ticks) / System.TimeSpan.TicksPerMillisecond / 1000);
				
				_phaseDataList[i].SetStartRemainSeconds(_startRemainSeconds);

				if (_startRemainSeconds >= 0)
				{
					_phaseDataList[i].SetPhaseState(ArenaPhaseState.APS_WAIT);
				}
				else
				{
					// A phase that has begun is running while its length still exceeds the seconds
					// since its start; length 1800 against -700 gives progress.
					if (_phaseDataList[i].GetProgressSeconds() > Mathf.Abs(_startRemainSeconds))
					{
						_isProgressPhase = true;

						_phaseDataList[i].SetPhaseState(ArenaPhaseState.APS_PROGRESS);
					}
					else
					{
						_phaseDataList[i].SetPhaseState(ArenaPhaseState.APS_END);
					}
				}
			}
		}

		bool _isNextPhase = true;

		// With no running phase, the first waiting phase is marked as the next one.
		if (!_isProgressPhase)
		{
			for (int i = 0, max = _phaseDataList.Count; i < max; i++)
			{
				if (_phaseDataList[i].GetPhaseState() == ArenaPhaseState.APS_WAIT)
				{
					_isNextPhase = false;

					_phaseDataList[i].SetPhaseState(ArenaPhaseState.APS_WAIT_NEXT);

					break;
				}
			}

			// When no phase waits, the countdown targets phase 1 again, a day later.
			if (_isNextPhase)
			{
				int _startRemainSeconds = GetCurrentPhaseStartRemainSeconds();

				if (_curPhaseData != null)
				{
					// Countdown runs from the current phase start to the first phase start plus
					// one day, added to the server's remaining seconds.
					System.DateTime _nextDateTime = _phaseDataList[0].GetStartDateTime().AddDays(1);
					_startRemainSeconds += (int)((_nextDateTime.Ticks - _curPhaseData.GetStartDateTime().Ticks) /
						System.TimeSpan.TicksPerMillisecond / 1000);
				}

				_phaseDataList[0].SetStartRemainSeconds(_startRemainSeconds);
				_phaseDataList[0].SetPhaseState(ArenaPhaseState.APS_WAIT_NEXT);
			}
		}
	}

	public void SetCurrentPhaseIndex(int _index)
	{
		_curPhaseIndex = _index;
	}

	public void SetCurrentPhaseStartRemainSeconds(int _seconds)
	{
		_curPhaseStartRemainSeconds = _seconds;
		// Stamps local time so GetCurrentPhaseStartRemainSeconds can subtract the seconds elapsed
		// since.
		_requestTicks = System.DateTime.Now.Ticks;

		GameUtil.LogWarning("SetCurrentPhaseStartRemainSeconds : " + _curPhaseStartRemainSeconds);
	}

	public int GetPhaseDataCount()
	{
		return _phaseDataList.Count;
	}

	public bool IsArenaOpen()
	{
		if (_phaseDataList == null)
		{
			return false;
		}

		for (int i = 0, max = _phaseDataList.Count; i < max; i++)
		{
			if (_phaseDataList[i].GetPhaseState() == ArenaPhaseState.APS_PROGRESS)
			{
				return true;
			}
		}

		return false;
	}

	public int GetOpenPhaseIndex()
	{
		if (_phaseDataList == null)
		{
			return 1;
		}

		for (int i = 0, max = _phaseDataList.Count; i < max; i++)
		{
			ArenaPhaseState _state = _phaseDataList[i].GetPhaseState();

			// Returns the 1-based position of the first running or next-waiting phase, and falls
			// back to 1.
			if (_state == ArenaPhaseState.APS_PROGRESS || _state == ArenaPhaseState.APS_WAIT_NEXT)
			{
				return (i + 1);
			}
		}

		return 1;
	}

	public int GetCurrentRemainSeconds()
	{
		int openPhaseIndex = GetOpenPhaseIndex();

		if (_phaseDataList.Count == 0 || openPhaseIndex > _phaseDataList.Count ||
			openPhaseIndex <= 0)
		{
			return -1;
		}

		int _startRemainSeconds = _phaseDataList[openPhaseIndex - 1].GetStartRemainSeconds();

		// For a phase that has begun, the result is the seconds left until it ends, for example
		// 1800 + (-700) = 1100.
		if (_startRemainSeconds < 0)
		{
			return _phaseDataList[openPhaseIndex - 1].GetProgressSeconds() + _startRemainSeconds;
		}
		else
		{
			return _startRemainSeconds;
		}
	}

	private int GetCurrentPhaseStartRemainSeconds()
	{
		// The server value aged by local wall-clock time, in whole seconds.
		return _curPhaseStartRemainSeconds -
			(int)((System.DateTime.Now.Ticks - _requestTicks) / System.TimeSpan.TicksPerMillisecond / 1000);
	}
}
