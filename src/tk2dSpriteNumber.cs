/*
 * Draws an integer as a row of digit sprites, with optional objects before and after the row.
 * SetNumber turns the number into a string and sends each character, appended to _textureName, to
 * one entry of _numberList through ChangeSpriteByName. It positions the entries left to right and
 * hides the unused ones. SetColor replaces the color of every sprite, and SetAlpha multiplies it.
 */
using UnityEngine;

public class tk2dSpriteNumber : MonoBehaviour
{
	public Vector2		_size			= new Vector2(0f, 0f);			// each of number width
	public float		_offset			= 0f;							// default offset position
	public float		_numberGap		= 0f;							// gap between number
	public string		_textureName	= null;							// texture file name
	
	public float		_lastObjectWidth	= 0f;						// last data width
	public float		_firstObjectWidth	= 0f;						// first data width
	public GameObject	_lastObject		= null;							// last data
	public GameObject	_firstObject	= null;							// first data
	public GameObject[]	_numberList		= null;							// transform list

	
	private void SetColor(Color _color)
	{	
		foreach( GameObject _go in _numberList )
		{
			tk2dSprite _tk2dSprite = GameUtil.GetSafeComponent<tk2dSprite>(_go);
			if(null == _tk2dSprite)
			{
				continue;
			}

			_tk2dSprite.color = _color;
		}

		if(_firstObject)
		{
			tk2dSprite _tk2dSpriteFirst = GameUtil.GetSafeComponent<tk2dSprite>(_firstObject);
			_tk2dSpriteFirst.color = _color;
		}
		
		if(_lastObject)
		{
			tk2dSprite _tk2dSpriteLast = GameUtil.GetSafeComponent<tk2dSprite>(_lastObject);
			_tk2dSpriteLast.color = _color;
		}
	}
	
	private void SetAlpha(float _alpha)
	{
		// Multiplying by (1,1,1,a) scales only alpha, so repeated calls compound. For example,
		// alpha 0.8 set to 0.5 becomes 0.4, and another 0.5 makes it 0.2.
		Color _color = new Color(1, 1, 1, _alpha);

		foreach( GameObject _go in _numberList )
		{
			tk2dSprite _tk2dSprite = GameUtil.GetSafeComponent<tk2dSprite>(_go);
			if(null == _tk2dSprite)
			{
				continue;
			}

			_tk2dSprite.color = _tk2dSprite.color * _color;
		}

		if(_firstObject)
		{
			tk2dSprite _tk2dSpriteFirst = GameUtil.GetSafeComponent<tk2dSprite>(_firstObject);
			_tk2dSpriteFirst.color = _tk2dSpriteFirst.color * _color;
		}
		
		if(_lastObject)
		{
			tk2dSprite _tk2dSpriteLast = GameUtil.GetSafeComponent<tk2dSprite>(_lastObject);
			_tk2dSpriteLast.color = _tk2dSpriteLast.color * _color;
		}
	}
	
	// _number 를 string 형으로 만들어 0 에서 9까지의 숫자가 위치해 있는 이미지로 변경시킴
	private void SetNumber(int _number)
	{
		int _index = 0;
		string _numberString = _number.ToString();
		// Half the row width, (n×size − (n−1)×gap)/2, minus half a digit, gives the first digit's
		// distance from the center. For example, size 20, gap 2 and the number 123 give (60−4)×0.5
		// − 10 = 18, so the digits sit at x = −18, 0 and 18.
		float _position = _offset +
							(((_size.x * _numberString.Length) - (_numberGap * (_numberString.Length - 1))) * 0.5f) -
							(_size.x * 0.5f) + (_lastObjectWidth * 0.5f) + (_firstObjectWidth * 0.5f);
		

		if(_firstObject)
		{
			Transform _trans = _firstObject.transform;
			_trans.localPosition = new Vector3(-_position, _trans.localPosition.y, _trans.localPosition.z);
			// The first digit is placed a full _firstObjectWidth to the right of the first object.
			_position -= _firstObjectWidth;
		}
		

		foreach( GameObject _go in _numberList )
		{
			if(_index < _numberString.Length)
			{
				_go.SetActive(true);
				Transform _trans = _go.transform;
				// Every character becomes part of a sprite name, so a negative value requests
				// _textureName followed by '-'. Characters beyond the number of entries in
				// _numberList are not shown.
				_go.SendMessage("ChangeSpriteByName", _textureName + _numberString[_index++]);
				_trans.localPosition = new Vector3(-_position, _trans.localPosition.y, _trans.localPosition.z);
				// Each digit advances by its width minus the gap, so a positive gap makes
				// neighbors overlap.
				_position -= _size.x - _numberGap;
			}
			else
			{
				_go.SetActive(false);
			}
		}

		if(_lastObject)
		{
			Transform _trans = _lastObject.transform;
			_trans.localPosition = new Vector3(-_position, _trans.localPosition.y, _trans.localPosition.z);
		}
	}

}
