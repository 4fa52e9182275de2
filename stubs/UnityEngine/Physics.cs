// Part of the stand-in for Unity's engine API (UnityEngine.Physics): plain, no physics. Nothing is ever
// hit: Raycast answers false and RaycastAll an empty array.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Vector3 _origin, Vector3 _direction, out RaycastHit _hitInfo)
		{
			_hitInfo = new RaycastHit();
			return false;
		}

		public static RaycastHit[] RaycastAll(Ray _ray) { return new RaycastHit[0]; }
	}
}
