// Part of the stand-in for Unity's engine API (UnityEngine.Vector2): real 2D vector maths.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds two floats with Unity's arithmetic and implicit casts to and from Vector3, dropping z
	/// or setting it to 0; == holds within 1e-5 of distance, while Equals needs exactly equal
	/// components.
	/// </summary>
	public struct Vector2 : IEquatable<Vector2>
	{
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }

		public static float Distance(Vector2 _a, Vector2 _b) { return (_a - _b).magnitude; }

		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator -(Vector2 _a) { return new Vector2(-_a.x, -_a.y); }
		public static Vector2 operator *(Vector2 _a, float _d) { return new Vector2(_a.x * _d, _a.y * _d); }
		public static Vector2 operator *(float _d, Vector2 _a) { return new Vector2(_a.x * _d, _a.y * _d); }
		public static Vector2 operator /(Vector2 _a, float _d) { return new Vector2(_a.x / _d, _a.y / _d); }
		/// <summary>Equal within Unity's tolerance (1e-5 on the distance).</summary>
		public static bool operator ==(Vector2 _lhs, Vector2 _rhs) { return (_lhs - _rhs).sqrMagnitude < kEpsilon * kEpsilon; }
		public static bool operator !=(Vector2 _lhs, Vector2 _rhs) { return !(_lhs == _rhs); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0f); }

		public bool Equals(Vector2 _other) { return x.Equals(_other.x) && y.Equals(_other.y); }
		public override bool Equals(object _other) { return _other is Vector2 && Equals((Vector2)_other); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}
}
