// Stands in for NGUI's UIBasicSprite (plain: keeps fill, flip and invert; draws nothing).
using UnityEngine;

/// <summary>
/// Common part of sprite and texture widgets.
/// </summary>
public class UIBasicSprite : UIWidget
{
	public enum Flip
	{
		Nothing,
		Horizontally,
		Vertically,
		Both
	}

	private float _fillAmount = 1f;
	private bool _invert = false;
	private Flip _flip = Flip.Nothing;

	/// <summary>
	/// Filled part, from 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return _fillAmount; }
		set { _fillAmount = Mathf.Clamp01(value); }
	}

	public bool invert { get { return _invert; } set { _invert = value; } }

	public Flip flip { get { return _flip; } set { _flip = value; } }
}
