// Part of the stand-in for Unity's engine API (UnityEngine.Vector4): real 4D vector maths.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds four floats with subtraction and comparison only; == holds within 1e-5 of distance,
	/// while Equals needs exactly equal components.
	/// </summary>
	public struct Vector4 : IEquatable<Vector4>
	{
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float _x, float _y, float _z, float _w)
		{
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z + w * w; } }

		public static Vector4 operator -(Vector4 _a, Vector4 _b) { return new Vector4(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z, _a.w - _b.w); }
		/// <summary>Equal within Unity's tolerance (1e-5 on the distance).</summary>
		public static bool operator ==(Vector4 _lhs, Vector4 _rhs) { return (_lhs - _rhs).sqrMagnitude < kEpsilon * kEpsilon; }
		public static bool operator !=(Vector4 _lhs, Vector4 _rhs) { return !(_lhs == _rhs); }

		public bool Equals(Vector4 _other) { return x.Equals(_other.x) && y.Equals(_other.y) && z.Equals(_other.z) && w.Equals(_other.w); }
		public override bool Equals(object _other) { return _other is Vector4 && Equals((Vector4)_other); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
