// Stands in for NGUI's UIButtonColor (plain: keeps the button state; tints nothing).
using UnityEngine;

/// <summary>
/// Tracks a button's state for its tween target; a press sets Pressed and a release Normal.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled
	}

	/// <summary>
	/// The object whose widget shows the state; this object when none is set.
	/// </summary>
	public GameObject tweenTarget;

	private State _state = State.Normal;

	public State state { get { return _state; } }

	protected virtual void Awake()
	{
		if (tweenTarget == null)
		{
			tweenTarget = gameObject;
		}
	}

	public virtual void SetState(State _newState, bool _instant)
	{
		_state = _newState;
	}

	protected virtual void OnPress(bool _isPressed)
	{
		if (enabled)
		{
			SetState(_isPressed ? State.Pressed : State.Normal, false);
		}
	}
}
