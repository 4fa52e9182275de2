// Part of the stand-in for Unity's engine API (UnityEngine.AnimationState): plain, nothing is posed.
// A playing state's time runs with Time.time (scaled, as legacy animation is) times its speed; a clip
// that does not loop stops and rewinds when its time reaches its length.
using System;

namespace UnityEngine
{
	/// <summary>Serializable, so Instantiate copies an Animation's states with it.</summary>
	[Serializable]
	public class AnimationState
	{
		private AnimationClip _clip;
		private string _name;
		private bool _enabled;
		private float _time;
		private float _anchor;
		private float _speed = 1f;
		private WrapMode _wrapMode;

		internal AnimationState(AnimationClip _stateClip, string _stateName)
		{
			_clip = _stateClip;
			_name = _stateName;
			_wrapMode = _stateClip != null ? _stateClip.wrapMode : WrapMode.Default;
		}

		public AnimationClip clip { get { return _clip; } }
		public string name { get { return _name; } }
		public float length { get { return _clip != null ? _clip.length : 0f; } }
		public WrapMode wrapMode { get { return _wrapMode; } set { _wrapMode = value; } }

		public bool enabled
		{
			get
			{
				Advance();
				return _enabled;
			}
			set
			{
				Rebase();
				_enabled = value;
			}
		}

		public float speed
		{
			get { return _speed; }
			set
			{
				Rebase();
				_speed = value;
			}
		}

		public float time
		{
			get
			{
				Advance();
				return _enabled ? _time + (Time.time - _anchor) * _speed : _time;
			}
			set
			{
				_time = value;
				_anchor = Time.time;
			}
		}

		public float normalizedTime
		{
			get
			{
				float len = length;
				return len > 0f ? time / len : 0f;
			}
			set { time = value * length; }
		}

		/// <summary>Puts the time passed so far into _time, so a change of speed or state starts from now.</summary>
		private void Rebase()
		{
			_time = time;
			_anchor = Time.time;
		}

		/// <summary>Ends a playing clip that does not loop once its time has reached its length.</summary>
		private void Advance()
		{
			if (!_enabled)
			{
				return;
			}
			if (_wrapMode == WrapMode.Loop || _wrapMode == WrapMode.PingPong || _wrapMode == WrapMode.ClampForever)
			{
				return;
			}
			float current = _time + (Time.time - _anchor) * _speed;
			if ((_speed >= 0f && current >= length) || (_speed < 0f && current <= 0f))
			{
				_enabled = false;
				_time = 0f;
				_anchor = Time.time;
			}
		}

		/// <summary>Starts the state from its current time.</summary>
		internal void Start()
		{
			_anchor = Time.time;
			_enabled = true;
		}

		/// <summary>Stops the state and rewinds it.</summary>
		internal void Halt()
		{
			_enabled = false;
			_time = 0f;
			_anchor = Time.time;
		}
	}
}
