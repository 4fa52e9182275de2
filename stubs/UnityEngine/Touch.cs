// Part of the stand-in for Unity's engine API (UnityEngine.Touch): one touch's data, as given.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
}
