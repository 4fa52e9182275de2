/*
 * Draws one theme swatch and reports taps on it. The grid sends SetIllustSelectWindowObject,
 * SetIllustCharItem and SetSelect in that order. SetSelect compares against the theme stored by
 * SetIllustCharItem. A tap sends that theme back to the grid as SetSelectTheme.
 */
using UnityEngine;

public class SavingThemeSelectItem : MonoBehaviour 
{
	public GameObject _objectSelect;
	public UISprite _spriteTheme;
	public UILabel _labelThme;
	public UILabel _labelThemeName;

	GameObject _objectIllustSelectWindow;
	IdleModeDataBasic _selectThemeBasic;

	// 실제 들어오는 값
	private void SetIllustSelectWindowObject(GameObject _object)
	{
		_objectIllustSelectWindow = _object;
	}

	private void SetIllustCharItem(IdleModeDataBasic _basic)
	{
		_selectThemeBasic = _basic;

		// A background of "none" shows the random-mark sprite with no sample time instead of the
		// theme colours.
		if(_selectThemeBasic._colorBackGround == "none")
		{
			_spriteTheme.gameObject.SendMessage("ChangeSpriteByPath", IdleModeBasic.GetIdleModeDataBasicList()._idleModeRandomMark);
			_labelThme.text = string.Empty;
		}
		else
		{
			_spriteTheme.color = _selectThemeBasic._backColor;
			_labelThme.color = _selectThemeBasic._fontColor;
			_labelThme.text = IdleModeBasic.GetIdleModeDataBasicList()._idleModeBgthemeTime; // "00:00";
		}

		_labelThemeName.text = _selectThemeBasic._themeName;
	}

    /// <summary>
    /// Taps are dropped unless the grid object is set and active.
    /// </summary>
    public void OnClickSelect()
	{
		// 데이터 저장할 곳 찾기
		if(_objectIllustSelectWindow != null && _objectIllustSelectWindow.activeInHierarchy)
		{
			// 선택 -> 선택 됐는지만 체크해주면됨
			_objectIllustSelectWindow.SendMessage("SetSelectTheme",_selectThemeBasic);
		}
	}



	private void SetSelect(IdleModeDataBasic _basic)
	{
		if(_selectThemeBasic._index == _basic._index)
		{
			_objectSelect.SetActive(true);
		}
		else
		{
			_objectSelect.SetActive(false);
		}
	}


}
