// Part of the stand-in for Unity's engine API (UnityEngine.Ray): a ray by origin and direction.
namespace UnityEngine
{
	public struct Ray
	{
		public Ray(Vector3 _from, Vector3 _dir)
		{
			origin = _from;
			direction = _dir.normalized;
		}

		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
	}
}
