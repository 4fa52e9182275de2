/*
 * Shows the character's help text and an icon named "type" plus its type number: type 2 gives
 * "type2".
 */
using UnityEngine;

public class CharAbilltyTitleItem : MonoBehaviour {

	public UISprite			_spriteIcon;
	public UILabel			_labelText;

	private string			_spriteFirstName		= "type";

	void SetCharBasic(CharBasic _charBasic)
	{
		_spriteIcon.spriteName		= _spriteFirstName + _charBasic._type.ToString();
		_labelText.text				= _charBasic._help;
	}
}
