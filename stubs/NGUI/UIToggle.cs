// Stands in for NGUI's UIToggle (plain: keeps its value and runs onChange; draws nothing).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A check box. Changing value shows or hides activeSprite and runs onChange with current set to
/// this toggle; a click flips it.
/// </summary>
public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The toggle whose onChange is running.
	/// </summary>
	public static UIToggle current;

	public UIWidget activeSprite;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private bool _value = false;

	public bool value
	{
		get { return _value; }
		set
		{
			if (_value == value)
			{
				return;
			}

			_value = value;

			if (activeSprite != null)
			{
				activeSprite.alpha = _value ? 1f : 0f;
			}

			UIToggle _previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = _previous;
		}
	}

	void OnClick()
	{
		if (enabled)
		{
			value = !value;
		}
	}
}
