// Part of the stand-in for Unity's engine API (UnityEngine.Random): pseudo-random numbers with Unity's
// ranges (Range's max left out, value's 1 included).
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random _generator = new System.Random();

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value
		{
			get { return (float)(_generator.Next(0, 16777217) / 16777216.0); }
		}

		/// <summary>An int in [min, max); min when max is not above min.</summary>
		public static int Range(int _min, int _max)
		{
			if (_max <= _min)
			{
				return _min;
			}
			return _generator.Next(_min, _max);
		}
	}
}
