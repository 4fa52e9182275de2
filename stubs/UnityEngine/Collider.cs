// Part of the stand-in for Unity's engine API (UnityEngine.Collider): plain, no physics. It keeps
// the state it is given.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
