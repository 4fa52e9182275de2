// Stands in for NGUI's UIButton (plain: runs its onClick list when clicked; draws nothing).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button: on OnClick, while enabled and its collider (where it has one) on, it runs onClick with current set to itself;
/// a button whose collider is off (ButtonEnable's off state) takes no tap, as NGUI's touch finds no collider.
/// </summary>
public class UIButton : UIButtonColor
{
	/// <summary>
	/// The button whose onClick is running.
	/// </summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	private string _normalSprite;

	/// <summary>
	/// Sprite shown in the normal state; setting it also sets the tween target's sprite while the
	/// button is in that state.
	/// </summary>
	public string normalSprite
	{
		get { return _normalSprite; }
		set
		{
			_normalSprite = value;

			if (state == State.Normal && tweenTarget != null)
			{
				UISprite _sprite = tweenTarget.GetComponent<UISprite>();

				if (_sprite != null)
				{
					_sprite.spriteName = value;
				}
			}
		}
	}

	protected virtual void OnClick()
	{
		Collider _collider = GetComponent<Collider>();
		if (!enabled || (_collider != null && !_collider.enabled))
		{
			return;
		}

		UIButton _previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = _previous;
	}
}
