// Stands in for NGUI's UIScrollView (plain: keeps its settings; no dragging, as there is no input).
using UnityEngine;

/// <summary>
/// Scrolls the panel on the same object along one axis.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;

	/// <summary>
	/// Whether a drag starts smoothly instead of jumping by the drag threshold.
	/// </summary>
	public bool smoothDragStart = true;

	/// <summary>
	/// Called when a drag starts; no input reaches this stand-in, so only a caller fires it.
	/// </summary>
	public OnDragNotification onDragStarted;

	/// <summary>
	/// Stops a spring that is moving the panel.
	/// </summary>
	public void DisableSpring()
	{
		SpringPanel _spring = GetComponent<SpringPanel>();

		if (_spring != null)
		{
			_spring.enabled = false;
		}
	}

	/// <summary>
	/// NGUI pulls content back inside the clip; no content bounds are measured here, so nothing
	/// moves and false is returned.
	/// </summary>
	public bool RestrictWithinBounds(bool _instant)
	{
		return false;
	}
}
