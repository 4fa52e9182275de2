// Stands in for NGUI's UICamera (plain: keeps the current-touch fields; reads no input).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The event camera of a UI. No input reaches this stand-in: the touch fields keep what callers
/// set and nothing is hit.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Every enabled UI camera.
	/// </summary>
	public static List<UICamera> list = new List<UICamera>();

	/// <summary>
	/// The object that last received a press or selection.
	/// </summary>
	public static GameObject selectedObject;

	/// <summary>
	/// Screen position of the last touch or click.
	/// </summary>
	public static Vector2 lastEventPosition = Vector2.zero;

	void OnEnable()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
		}
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>
	/// Whether a UI collider lies under the screen point; nothing is hit, as there is no physics.
	/// </summary>
	public static bool Raycast(Vector3 _inPos)
	{
		return false;
	}
}
