// Part of the stand-in for Unity's engine API (UnityEngine.Coroutine): a running coroutine and its waits.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal readonly string _methodName;
		internal bool _finished;
		/// <summary>What the routine yielded last.</summary>
		internal object _wait;
		/// <summary>The first frame in which the routine may go on.</summary>
		internal int _readyFrame;
		internal float _resumeTime;
		/// <summary>The nested coroutine this one waits for.</summary>
		internal Coroutine _waitingOn;
		readonly List<Coroutine> _waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine, string _methodName)
		{
			this._owner = _owner;
			this._routine = _routine;
			this._methodName = _methodName;
		}

		/// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
		internal void Step()
		{
			while (!_finished)
			{
				_wait = null;
				try
				{
					if (!_routine.MoveNext())
					{
						Finish();
						return;
					}
				}
				catch (Exception _exception)
				{
					EngineHost.ReportException(_exception);
					Finish();
					return;
				}
				object _current = _routine.Current;
				if (_current is IEnumerator && !(_current is CustomYieldInstruction))
				{
					_current = _owner.StartCoroutine((IEnumerator)_current, null);
				}
				Coroutine _nested = _current as Coroutine;
				if (_nested != null)
				{
					if (_nested._finished)
					{
						continue;
					}
					_waitingOn = _nested;
					_nested._waiters.Add(this);
					return;
				}
				_wait = _current;
				_readyFrame = Time.frameCount + 1;
				if (_current is WaitForEndOfFrame && EngineHost.s_inFrame && !EngineHost.s_inEndOfFrame)
				{
					_readyFrame = Time.frameCount;
				}
				else if (_current is WaitForSeconds)
				{
					_resumeTime = Time.time + ((WaitForSeconds)_current)._seconds;
				}
				else if (_current is WaitForSecondsRealtime)
				{
					_resumeTime = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)_current)._seconds;
				}
				return;
			}
		}

		/// <summary>True when the routine may go on in this phase of the frame.</summary>
		internal bool IsReady(bool _endOfFrame)
		{
			if (_finished || _waitingOn != null || Time.frameCount < _readyFrame || (_wait is WaitForEndOfFrame) != _endOfFrame)
			{
				return false;
			}
			if (_wait is WaitForSeconds)
			{
				return Time.Reached(Time.time, _resumeTime);
			}
			if (_wait is WaitForSecondsRealtime)
			{
				return Time.Reached(Time.realtimeSinceStartup, _resumeTime);
			}
			if (_wait is AsyncOperation)
			{
				return ((AsyncOperation)_wait).isDone;
			}
			if (_wait is CustomYieldInstruction)
			{
				return !((CustomYieldInstruction)_wait).keepWaiting;
			}
			return true;
		}

		void Finish()
		{
			Stop();
			foreach (Coroutine _waiter in _waiters.ToArray())
			{
				_waiter._waitingOn = null;
				_waiter.Step();
			}
			_waiters.Clear();
		}

		internal void Stop()
		{
			_finished = true;
			_owner._coroutines.Remove(this);
			EngineHost.RemoveCoroutine(this);
		}
	}
}
