/*
 * Styles a button for a ButtonEnableStateType value. The enum's integer value indexes the icon
 * array and each color array, which hold one entry per state.
 */
using UnityEngine;

public class ButtonEnableByType : MonoBehaviour
{
	public BoxCollider _collider;
	public UISprite _background;
	public UISprite _background2;
	public UILabel _labelButton;
	public GameObject[] _objectIcons = new GameObject[4];
	public Color[] _buttonBackColors = new Color[4];
	public Color[] _buttonLabelTopColors = new Color[4];
	public Color[] _buttonLabelBotColors = new Color[4];
	private void SetButtonByType(ButtonEnableStateType _type)
	{
		if (this._collider != null)
		{
			// BEST_LOCK disables the collider, BEST_UNSELECT and BEST_SELECT enable it, and any
			// other state leaves it as it was.
			switch (_type)
			{
			case ButtonEnableStateType.BEST_LOCK:
				this._collider.enabled = false;
				break;
			case ButtonEnableStateType.BEST_UNSELECT:
			case ButtonEnableStateType.BEST_SELECT:
				this._collider.enabled = true;
				break;
			}
		}
		int stateIndex = (int)_type;
		int i = 0;
		int iconCount = this._objectIcons.Length;
		// All icons are hidden first so only the one for this state is shown. A state with no icon
		// slot leaves none visible.
		while (i < iconCount)
		{
			if (this._objectIcons[i] != null)
			{
				this._objectIcons[i].SetActive(false);
			}
			i++;
		}
		if (stateIndex < this._objectIcons.Length && this._objectIcons[stateIndex] != null)
		{
			this._objectIcons[stateIndex].SetActive(true);
		}
		if (this._background != null)
		{
			this._background.color = this._buttonBackColors[stateIndex];
		}
		if (this._background2 != null)
		{
			this._background2.color = this._buttonBackColors[stateIndex];
		}
		if (this._labelButton != null)
		{
			this._labelButton.gradientTop = this._buttonLabelTopColors[stateIndex];
			this._labelButton.gradientBottom = this._buttonLabelBotColors[stateIndex];
		}
	}
}
