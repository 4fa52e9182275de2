// Part of the stand-in for Unity's engine API (UnityEngine.AsyncOperation): a background job a coroutine can wait on.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		volatile bool _isDone;
		float _progress;

		/// <summary>A scene load waits at progress 0.9 while this is false.</summary>
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get { return _isDone; } }
		public float progress { get { return _isDone ? 1f : _progress; } }

		internal void SetProgress(float _value)
		{
			_progress = _value;
		}

		internal void SetDone()
		{
			_isDone = true;
		}
	}
}
