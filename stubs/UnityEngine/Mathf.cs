// Part of the stand-in for Unity's engine API (UnityEngine.Mathf): float maths as Unity defines it.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		/// <summary>
		/// Always float.Epsilon in this stub; Unity gives the smallest normal float instead where
		/// denormals are flushed to zero, and float.Epsilon only elsewhere.
		/// </summary>
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float _f) { return (float)Math.Sin(_f); }
		public static float Cos(float _f) { return (float)Math.Cos(_f); }
		public static float Tan(float _f) { return (float)Math.Tan(_f); }
		public static float Atan2(float _y, float _x) { return (float)Math.Atan2(_y, _x); }
		public static float Abs(float _f) { return Math.Abs(_f); }
		public static int Abs(int _value) { return Math.Abs(_value); }
		public static float Min(float _a, float _b) { return _a < _b ? _a : _b; }
		public static int Min(int _a, int _b) { return _a < _b ? _a : _b; }
		public static float Max(float _a, float _b) { return _a > _b ? _a : _b; }
		public static int Max(int _a, int _b) { return _a > _b ? _a : _b; }
		public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
		public static float Exp(float _power) { return (float)Math.Exp(_power); }
		public static float Floor(float _f) { return (float)Math.Floor(_f); }
		/// <summary>Rounds half to even, as Unity does.</summary>
		public static float Round(float _f) { return (float)Math.Round(_f); }
		public static int CeilToInt(float _f) { return (int)Math.Ceiling(_f); }
		public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
		/// <summary>Rounds half to even, as Unity does.</summary>
		public static int RoundToInt(float _f) { return (int)Math.Round(_f); }

		public static float Clamp(float _value, float _min, float _max)
		{
			if (_value < _min)
			{
				return _min;
			}
			return _value > _max ? _max : _value;
		}

		public static int Clamp(int _value, int _min, int _max)
		{
			if (_value < _min)
			{
				return _min;
			}
			return _value > _max ? _max : _value;
		}

		public static float Clamp01(float _value) { return Clamp(_value, 0f, 1f); }
		public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }

		public static float MoveTowards(float _current, float _target, float _maxDelta)
		{
			if (Abs(_target - _current) <= _maxDelta)
			{
				return _target;
			}
			return _current + (_target >= _current ? _maxDelta : -_maxDelta);
		}

		public static float SmoothDamp(float _current, float _target, ref float _currentVelocity, float _smoothTime)
		{
			return SmoothDamp(_current, _target, ref _currentVelocity, _smoothTime, Infinity, Time.deltaTime);
		}

		/// <summary>Critically damped spring towards the target (Game Programming Gems 4, 1.10), as Unity's.</summary>
		public static float SmoothDamp(float _current, float _target, ref float _currentVelocity, float _smoothTime, float _maxSpeed, float _deltaTime)
		{
			_smoothTime = Max(0.0001f, _smoothTime);
			float omega = 2f / _smoothTime;
			float x = omega * _deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = _current - _target;
			float originalTo = _target;
			float maxChange = _maxSpeed * _smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			_target = _current - change;
			float temp = (_currentVelocity + omega * change) * _deltaTime;
			_currentVelocity = (_currentVelocity - omega * temp) * exp;
			float output = _target + (change + temp) * exp;
			if (originalTo - _current > 0f == output > originalTo)
			{
				output = originalTo;
				_currentVelocity = (output - originalTo) / _deltaTime;
			}
			return output;
		}
	}
}
