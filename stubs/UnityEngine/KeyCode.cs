// Part of the stand-in for Unity's engine API (UnityEngine.KeyCode): key codes with Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}
}
