// Part of the stand-in for Unity's engine API (UnityEngine.ParticleSystem): plain, no rendering. The
// project only looks for the component, so it holds nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
	}
}
