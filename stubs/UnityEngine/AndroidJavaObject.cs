// Part of the stand-in for Unity's engine API (UnityEngine.AndroidJavaObject): plain, no Android bridge.
// There is no Java VM: calls do nothing and answer the type's default (null for objects).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected AndroidJavaObject()
		{
		}

		public void Call(string _methodName, params object[] _args)
		{
		}

		public T Call<T>(string _methodName, params object[] _args) { return default(T); }
		public T CallStatic<T>(string _methodName, params object[] _args) { return default(T); }
		public T GetStatic<T>(string _fieldName) { return default(T); }

		public void Dispose()
		{
		}
	}
}
