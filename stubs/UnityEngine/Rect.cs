// Part of the stand-in for Unity's engine API (UnityEngine.Rect): a 2D rectangle by position and size.
using System;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float _left, float _top, float _w, float _h)
		{
			_x = _left;
			_y = _top;
			_width = _w;
			_height = _h;
		}

		public float x { get { return _x; } set { _x = value; } }
		public float y { get { return _y; } set { _y = value; } }
		public float width { get { return _width; } set { _width = value; } }
		public float height { get { return _height; } set { _height = value; } }

		public static bool operator ==(Rect _lhs, Rect _rhs) { return _lhs._x == _rhs._x && _lhs._y == _rhs._y && _lhs._width == _rhs._width && _lhs._height == _rhs._height; }
		public static bool operator !=(Rect _lhs, Rect _rhs) { return !(_lhs == _rhs); }

		public bool Equals(Rect _other) { return this == _other; }
		public override bool Equals(object _other) { return _other is Rect && Equals((Rect)_other); }
		public override int GetHashCode() { return _x.GetHashCode() ^ (_width.GetHashCode() << 2) ^ (_y.GetHashCode() >> 2) ^ (_height.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", _x, _y, _width, _height); }
	}
}
