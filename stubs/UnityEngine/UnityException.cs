// Part of the stand-in for Unity's engine API (UnityEngine.UnityException): an error raised by the engine.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string _message) : base(_message)
		{
		}
	}
}
