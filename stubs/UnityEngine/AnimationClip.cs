// Part of the stand-in for Unity's engine API (UnityEngine.AnimationClip): plain, no curves. A clip is
// a name, a length in seconds and a wrap mode, kept as given.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}
}
