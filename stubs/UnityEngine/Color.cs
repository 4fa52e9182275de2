// Part of the stand-in for Unity's engine API (UnityEngine.Color): RGBA colour in floats 0..1.
using System;

namespace UnityEngine
{
	public struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float _r, float _g, float _b, float _a)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public Color(float _r, float _g, float _b)
		{
			r = _r;
			g = _g;
			b = _b;
			a = 1f;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }

		public static Color operator *(Color _a, Color _b) { return new Color(_a.r * _b.r, _a.g * _b.g, _a.b * _b.b, _a.a * _b.a); }

		/// <summary>Equal within Unity's tolerance (1e-5 on the distance of the four channels).</summary>
		public static bool operator ==(Color _lhs, Color _rhs)
		{
			float dr = _lhs.r - _rhs.r;
			float dg = _lhs.g - _rhs.g;
			float db = _lhs.b - _rhs.b;
			float da = _lhs.a - _rhs.a;
			return dr * dr + dg * dg + db * db + da * da < 1E-10f;
		}

		public static bool operator !=(Color _lhs, Color _rhs) { return !(_lhs == _rhs); }

		public bool Equals(Color _other) { return r.Equals(_other.r) && g.Equals(_other.g) && b.Equals(_other.b) && a.Equals(_other.a); }
		public override bool Equals(object _other) { return _other is Color && Equals((Color)_other); }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}
}
