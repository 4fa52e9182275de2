/*
 * Switches a button between its enabled and disabled looks. SetButtonEnable applies the matching
 * background, icon and label gradient colors and may swap the background sprite. It also turns the
 * collider on or off, so NGUI stops delivering touches while the button is disabled. Every
 * referenced widget is optional and is skipped when unassigned.
 */
using UnityEngine;

public class ButtonEnable : MonoBehaviour
{
	public BoxCollider _collider;
	public UISprite _background;
	public UISprite _icon;
	public UILabel _labelButton;
	public UILabel _labelButton2;
	/// <summary>
	/// All colors default to white, so unset disabled colors give the disabled state the same tint
	/// as the enabled one.
	/// </summary>
	public Color buttonBackColor = Color.white;
	public Color buttonIconColor = Color.white;
	public Color buttonLabelColorTop = Color.white;
	public Color buttonLabelColorBot = Color.white;
	public Color buttonBackDisableColor = Color.white;
	public Color buttonIconDisableColor = Color.white;
	public Color buttonLabelDisableColorTop = Color.white;
	public Color buttonLabelDisableColorBot = Color.white;
	/// <summary>
	/// These names are used only when not empty, and an empty one keeps whatever sprite the
	/// background currently has.
	/// </summary>
	public string _normalbuttonName;
	public string _disableButtonName;
	private void SetButtonEnable(bool _is)
	{
		this.SetWidgetColor(_is);
		this.SetColliderEnable(_is);
	}
	private void SetWidgetColor(bool _is)
	{
		if (_is)
		{
			if (this._background != null)
			{
				this._background.color = this.buttonBackColor;
				if (!string.IsNullOrEmpty(this._normalbuttonName))
				{
					this._background.spriteName = this._normalbuttonName;
				}
			}
			if (this._labelButton != null)
			{
				// Both labels share the same top and bottom gradient colors.
				this._labelButton.gradientTop = this.buttonLabelColorTop;
				this._labelButton.gradientBottom = this.buttonLabelColorBot;
			}
			if (this._labelButton2 != null)
			{
				this._labelButton2.gradientTop = this.buttonLabelColorTop;
				this._labelButton2.gradientBottom = this.buttonLabelColorBot;
			}
			if (this._icon != null)
			{
				this._icon.color = this.buttonIconColor;
			}
		}
		else
		{
			if (this._background != null)
			{
				this._background.color = this.buttonBackDisableColor;
				if (!string.IsNullOrEmpty(this._disableButtonName))
				{
					this._background.spriteName = this._disableButtonName;
				}
			}
			if (this._labelButton != null)
			{
				this._labelButton.gradientTop = this.buttonLabelDisableColorTop;
				this._labelButton.gradientBottom = this.buttonLabelDisableColorBot;
			}
			if (this._labelButton2 != null)
			{
				this._labelButton2.gradientTop = this.buttonLabelDisableColorTop;
				this._labelButton2.gradientBottom = this.buttonLabelDisableColorBot;
			}
			if (this._icon != null)
			{
				this._icon.color = this.buttonIconDisableColor;
			}
		}
	}
	private void SetColliderEnable(bool _is)
	{
		if (this._collider != null)
		{
			// Without a collider only the colors change and the button keeps its current
			// clickability.
			this._collider.enabled = _is;
		}
	}
}
