// Part of the stand-in for Unity's engine API: whether SendMessage needs a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}
}
