// Stands in for NGUI's UIInput (plain: keeps the typed value and shows it on its label; no keyboard).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text field. Setting value cuts it to characterLimit, shows it (or defaultText when empty)
/// on the label and runs onChange when it changed.
/// </summary>
public class UIInput : MonoBehaviour
{
	/// <summary>
	/// The input whose onChange is running.
	/// </summary>
	public static UIInput current;

	public UILabel label;

	/// <summary>
	/// Most characters kept; zero means no limit.
	/// </summary>
	public int characterLimit = 0;

	public Color defaultColor = new Color(0.7f, 0.7f, 0.7f, 1f);

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private string _value = string.Empty;
	private string _defaultText = string.Empty;
	private bool _isSelected = false;

	public string value
	{
		get { return _value; }
		set
		{
			string _next = value ?? string.Empty;

			if (characterLimit > 0 && _next.Length > characterLimit)
			{
				_next = _next.Substring(0, characterLimit);
			}

			if (_next == _value)
			{
				return;
			}

			_value = _next;
			UpdateLabel();

			UIInput _previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = _previous;
		}
	}

	/// <summary>
	/// Text shown while the value is empty.
	/// </summary>
	public string defaultText
	{
		get { return _defaultText; }
		set
		{
			_defaultText = value ?? string.Empty;
			UpdateLabel();
		}
	}

	/// <summary>
	/// Whether the field has the keyboard focus; no keyboard is opened.
	/// </summary>
	public bool isSelected { get { return _isSelected; } set { _isSelected = value; } }

	private void UpdateLabel()
	{
		if (label != null)
		{
			label.text = string.IsNullOrEmpty(_value) ? _defaultText : _value;
		}
	}
}
