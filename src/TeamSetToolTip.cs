/*
 * Shows the tooltip background only while the stored set's code matches the selected set code.
 * ShowTooltip records the selection, SetCharDeckSetBasic re-applies it when the set changes, and
 * disabling resets the selection.
 */
using UnityEngine;

public class TeamSetToolTip : MonoBehaviour
{
	public GameObject	_toolTipObject;

	public UISprite		_backGroundSprite;

	public UILabel		_titleLabel;
	public UILabel		_descriptionLabel;

	public UILabel		_descriptionLabel2;
	public UILabel		_descriptionLabel3;

	int					_selectCode					= 0;
	CharDeckSetBasic	_charDeckSetBasic			= null;

	void OnDisable()
	{
		// Reset on disable so a re-enabled tooltip does not keep matching against a selection made
		// earlier.
		_selectCode		= 0;
	}

	void SetCharDeckSetBasic(CharDeckSetBasic _basic)
	{
		_charDeckSetBasic	= _basic;
		ShowTooltip(_selectCode);
	}

	void ShowTooltip(int _setCode)
	{
		_selectCode		= _setCode;

		if(_charDeckSetBasic == null)
		{
			_backGroundSprite.gameObject.SetActive(false);
			return;
		}

		// With no set stored, or with a code that differs from the selection, the background stays
		// hidden.
		if(_charDeckSetBasic._code != _selectCode)
		{
			_backGroundSprite.gameObject.SetActive(false);
		}
		else
		{
			_backGroundSprite.gameObject.SetActive(true);
		}
	}
}
