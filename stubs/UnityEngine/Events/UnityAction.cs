// Part of the stand-in for Unity's engine API (UnityEngine.Events.UnityAction): a callback with no
// arguments.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
