// Part of the stand-in for Unity's engine API (UnityEngine.RaycastHit): plain, no physics. The stand-in's
// Physics never hits, so a hit only holds what it is given.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}
}
