// Part of the stand-in for Unity's engine API (UnityEngine.Vector3): real 3D vector maths.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds three floats with Unity's vector arithmetic: normalized gives zero at a length of 1e-5
	/// or less, Lerp clamps t to 0..1, and SmoothDamp without a speed or step takes no speed limit
	/// and Time.deltaTime, the host's fixed step times timeScale. == holds within 1e-5 of distance,
	/// while Equals and GetHashCode use the exact components.
	/// </summary>
	public struct Vector3 : IEquatable<Vector3>
	{
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public Vector3(float _x, float _y)
		{
			x = _x;
			y = _y;
			z = 0f;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized
		{
			get
			{
				float mag = magnitude;
				return mag > kEpsilon ? this / mag : zero;
			}
		}

		public void Set(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static float Distance(Vector3 _a, Vector3 _b) { return (_a - _b).magnitude; }
		public static float Dot(Vector3 _lhs, Vector3 _rhs) { return _lhs.x * _rhs.x + _lhs.y * _rhs.y + _lhs.z * _rhs.z; }
		public static Vector3 Scale(Vector3 _a, Vector3 _b) { return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }
		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) { return _a + (_b - _a) * Mathf.Clamp01(_t); }

		public static Vector3 ClampMagnitude(Vector3 _vector, float _maxLength)
		{
			return _vector.sqrMagnitude > _maxLength * _maxLength ? _vector.normalized * _maxLength : _vector;
		}

		public static Vector3 SmoothDamp(Vector3 _current, Vector3 _target, ref Vector3 _currentVelocity, float _smoothTime)
		{
			return SmoothDamp(_current, _target, ref _currentVelocity, _smoothTime, Mathf.Infinity, Time.deltaTime);
		}

		/// <summary>Mathf.SmoothDamp on each axis, with the speed limit on the whole change, as Unity's.</summary>
		public static Vector3 SmoothDamp(Vector3 _current, Vector3 _target, ref Vector3 _currentVelocity, float _smoothTime, float _maxSpeed, float _deltaTime)
		{
			_smoothTime = Mathf.Max(0.0001f, _smoothTime);
			float omega = 2f / _smoothTime;
			float x = omega * _deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = ClampMagnitude(_current - _target, _maxSpeed * _smoothTime);
			Vector3 originalTo = _target;
			_target = _current - change;
			Vector3 temp = (_currentVelocity + omega * change) * _deltaTime;
			_currentVelocity = (_currentVelocity - omega * temp) * exp;
			Vector3 output = _target + (change + temp) * exp;
			if (Dot(originalTo - _current, output - originalTo) > 0f)
			{
				output = originalTo;
				_currentVelocity = (output - originalTo) / _deltaTime;
			}
			return output;
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator *(float _d, Vector3 _a) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator /(Vector3 _a, float _d) { return new Vector3(_a.x / _d, _a.y / _d, _a.z / _d); }
		/// <summary>Equal within Unity's tolerance (1e-5 on the distance).</summary>
		public static bool operator ==(Vector3 _lhs, Vector3 _rhs) { return (_lhs - _rhs).sqrMagnitude < kEpsilon * kEpsilon; }
		public static bool operator !=(Vector3 _lhs, Vector3 _rhs) { return !(_lhs == _rhs); }

		public bool Equals(Vector3 _other) { return x.Equals(_other.x) && y.Equals(_other.y) && z.Equals(_other.z); }
		public override bool Equals(object _other) { return _other is Vector3 && Equals((Vector3)_other); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}
}
