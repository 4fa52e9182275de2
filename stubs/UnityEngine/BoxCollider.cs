// Part of the stand-in for Unity's engine API (UnityEngine.BoxCollider): plain, no physics. It keeps
// the box it is given.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}
}
