// Part of the stand-in for Unity's engine API (UnityEngine.Input): plain, no device. There is no
// input: no touch, no key down, every axis at zero.
using System;

namespace UnityEngine
{
	public static class Input
	{
		public static int touchCount { get { return 0; } }

		/// <summary>There are no touches, so every index is out of range, as in Unity.</summary>
		public static Touch GetTouch(int _index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		public static float GetAxis(string _axisName) { return 0f; }
		public static bool GetKeyDown(KeyCode _key) { return false; }
	}
}
