// Part of the stand-in for Unity's engine API: the things a coroutine can wait on.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Resumes the coroutine once this much game time (Time.time) has passed.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float _seconds)
		{
			this._seconds = _seconds;
		}
	}

	/// <summary>Resumes the coroutine once this much unscaled time (Time.realtimeSinceStartup) has passed.</summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSecondsRealtime(float _time)
		{
			_seconds = _time;
		}
	}

	/// <summary>Resumes the coroutine after LateUpdate of the frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>A wait that lasts while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}
}
