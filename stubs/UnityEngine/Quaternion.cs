// Part of the stand-in for Unity's engine API (UnityEngine.Quaternion): real rotation maths, with
// Unity's Euler order (z, then x, then y) and degrees.
using System;

namespace UnityEngine
{
	public struct Quaternion : IEquatable<Quaternion>
	{
		public const float kEpsilon = 1E-06f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float _x, float _y, float _z, float _w)
		{
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get { return ToEuler(this); }
			set { this = Euler(value); }
		}

		public static Quaternion Euler(float _x, float _y, float _z)
		{
			Quaternion qx = AngleAxis(_x, Vector3.right);
			Quaternion qy = AngleAxis(_y, Vector3.up);
			Quaternion qz = AngleAxis(_z, Vector3.forward);
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 _euler) { return Euler(_euler.x, _euler.y, _euler.z); }

		public static Quaternion AngleAxis(float _angle, Vector3 _axis)
		{
			Vector3 n = _axis.normalized;
			float half = _angle * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static float Dot(Quaternion _a, Quaternion _b) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w; }

		public static Quaternion Inverse(Quaternion _rotation)
		{
			float sqr = Dot(_rotation, _rotation);
			if (sqr < kEpsilon)
			{
				return identity;
			}
			return new Quaternion(-_rotation.x / sqr, -_rotation.y / sqr, -_rotation.z / sqr, _rotation.w / sqr);
		}

		public static Quaternion Normalize(Quaternion _q)
		{
			float mag = (float)Math.Sqrt(Dot(_q, _q));
			if (mag < Mathf.Epsilon)
			{
				return identity;
			}
			return new Quaternion(_q.x / mag, _q.y / mag, _q.z / mag, _q.w / mag);
		}

		/// <summary>Euler angles (0..360) of a rotation made as Euler(x, y, z) = y * x * z.</summary>
		private static Vector3 ToEuler(Quaternion _q)
		{
			Quaternion q = Normalize(_q);
			float sinX = 2f * (q.w * q.x - q.y * q.z);
			float ex;
			float ey;
			float ez;
			if (Math.Abs(sinX) >= 0.99999f)
			{
				ex = (float)Math.PI * 0.5f * Math.Sign(sinX);
				ey = (float)Math.Atan2(-2f * (q.x * q.z - q.w * q.y), 1f - 2f * (q.y * q.y + q.z * q.z));
				ez = 0f;
			}
			else
			{
				ex = (float)Math.Asin(sinX);
				ey = (float)Math.Atan2(2f * (q.x * q.z + q.w * q.y), 1f - 2f * (q.x * q.x + q.y * q.y));
				ez = (float)Math.Atan2(2f * (q.x * q.y + q.w * q.z), 1f - 2f * (q.x * q.x + q.z * q.z));
			}
			return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
		}

		private static float Wrap(float _degrees)
		{
			_degrees %= 360f;
			if (_degrees < 0f)
			{
				_degrees += 360f;
			}
			return _degrees >= 359.9999f ? 0f : _degrees;
		}

		public static Quaternion operator *(Quaternion _lhs, Quaternion _rhs)
		{
			return new Quaternion(
				_lhs.w * _rhs.x + _lhs.x * _rhs.w + _lhs.y * _rhs.z - _lhs.z * _rhs.y,
				_lhs.w * _rhs.y + _lhs.y * _rhs.w + _lhs.z * _rhs.x - _lhs.x * _rhs.z,
				_lhs.w * _rhs.z + _lhs.z * _rhs.w + _lhs.x * _rhs.y - _lhs.y * _rhs.x,
				_lhs.w * _rhs.w - _lhs.x * _rhs.x - _lhs.y * _rhs.y - _lhs.z * _rhs.z);
		}

		public static Vector3 operator *(Quaternion _rotation, Vector3 _point)
		{
			float x2 = _rotation.x * 2f;
			float y2 = _rotation.y * 2f;
			float z2 = _rotation.z * 2f;
			float xx = _rotation.x * x2;
			float yy = _rotation.y * y2;
			float zz = _rotation.z * z2;
			float xy = _rotation.x * y2;
			float xz = _rotation.x * z2;
			float yz = _rotation.y * z2;
			float wx = _rotation.w * x2;
			float wy = _rotation.w * y2;
			float wz = _rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * _point.x + (xy - wz) * _point.y + (xz + wy) * _point.z,
				(xy + wz) * _point.x + (1f - (xx + zz)) * _point.y + (yz - wx) * _point.z,
				(xz - wy) * _point.x + (yz + wx) * _point.y + (1f - (xx + yy)) * _point.z);
		}

		public static bool operator ==(Quaternion _lhs, Quaternion _rhs) { return Dot(_lhs, _rhs) > 1f - kEpsilon; }
		public static bool operator !=(Quaternion _lhs, Quaternion _rhs) { return !(_lhs == _rhs); }

		public bool Equals(Quaternion _other) { return x.Equals(_other.x) && y.Equals(_other.y) && z.Equals(_other.z) && w.Equals(_other.w); }
		public override bool Equals(object _other) { return _other is Quaternion && Equals((Quaternion)_other); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
