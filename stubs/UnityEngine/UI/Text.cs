// Part of the stand-in for Unity's engine API (UnityEngine.UI, Unity's own UI package): plain, no
// rendering. The project's files import UnityEngine.UI but call none of its widgets; this one type
// keeps the namespace they import.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
	}
}
