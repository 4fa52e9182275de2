/*
 * Sets the label text, sizes the label to fit, then sets the background sprite width to the label
 * width plus a fixed margin.
 */
using UnityEngine;

public class RouletteTextBox : MonoBehaviour 
{
	public UISprite _spriteBackground = null;
	public UILabel _labelText = null;
	public int _spriteDistance;

	private void SetText(string _text)
	{
		_labelText.text = _text;
		_labelText.AssumeNaturalSize();
		_spriteBackground.width = _spriteDistance + _labelText.width;
	}
}
