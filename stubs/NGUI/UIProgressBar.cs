// Stands in for NGUI's UIProgressBar (plain: keeps its value and runs onChange; draws nothing).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bar filled from 0 to 1; changing value runs onChange with current set to this bar.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
	/// <summary>
	/// The bar whose onChange is running.
	/// </summary>
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private float _value = 1f;

	public float value
	{
		get { return _value; }
		set
		{
			float _next = Mathf.Clamp01(value);

			if (_next == _value)
			{
				return;
			}

			_value = _next;

			UIProgressBar _previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = _previous;
		}
	}
}
