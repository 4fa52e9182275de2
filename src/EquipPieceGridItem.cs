/*
 * Shows one equip-piece slot. SetItemCode first clears the slot through NoneItemCode, then looks
 * up the resource by code, shows up to three icon layers and an owned/needed count, and colours
 * the slot by whether the owned count reaches the needed count. SelectItemCode is a separate step
 * that lights the highlight only when its code matches the loaded resource, so it must come after
 * SetItemCode. OnButtonClick forwards the loaded resource to the object given by SetEventTrigger.
 * Every entry point except the button handler is reached by name through SendMessage, so renaming
 * one breaks its callers without a compile error.
 */
using UnityEngine;

public class EquipPieceGridItem : MonoBehaviour 
{
	// Inspector ................................................................
	public GameObject _objectSelect;
	public GameObject _objectDisable;
	public GameObject _objectIconBig;
	public GameObject _objectIconUnder;
	public GameObject _objectIconUpper;
	public GameObject _objectLabelSort;
	public GameObject _objectBackground;
	public UILabel _labelMax;
	public UILabel _labelCurrent;
	public string _usePieceBackground;
	public string _unUsePieceBackground;
	public Color _usePieceColorTop;
	public Color _usePieceColorBottom;
	public Color _unUsePieceColorTop;
	public Color _unUsePieceColorBottom;
	//---------------------------------------------------------------------------
	GameObject _objectEventTrigger = null;
	/// <summary>
	/// Resource currently shown. Null means the slot is empty, and then SelectItemCode and
	/// OnButtonClick do nothing.
	/// </summary>
	ResourcesBasic _resourceBasic = null;
	string _slash = "/";

	//---------------------------------------------------------------------------
	void SetEventTrigger( GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	void SetItemCode( int _itemCode)
	{	
		// Resetting first hides the highlight, disabled overlay, icons and labels, so a failed
		// lookup below leaves a blank slot rather than the previous item.
		NoneItemCode();

		_resourceBasic = ResourcesData.GetResourcesBasicByCode(_itemCode);
		if(_resourceBasic == null)
		{
			return;
		}
		// A path of "none" hides that icon layer instead of loading a sprite.
		if(_resourceBasic._imageBigIcon != "none")
		{
			_objectIconBig.SetActive(true);
			_objectIconBig.SendMessage( "ChangeSpriteByPath", _resourceBasic._imageBigIcon);
		}
		else
		{
			_objectIconBig.SetActive(false);
		}
		if(_resourceBasic._imageBigIconUpper != "none")
		{
			_objectIconUpper.SetActive(true);
			_objectIconUpper.SendMessage( "ChangeSpriteByPath", _resourceBasic._imageBigIconUpper);
		}
		else
		{
			_objectIconUpper.SetActive(false);
		}
		if(_resourceBasic._imageBigIconUnder != "none")
		{
			_objectIconUnder.SetActive(true);
			_objectIconUnder.SendMessage( "ChangeSpriteByPath", _resourceBasic._imageBigIconUnder);
		}
		else
		{
			_objectIconUnder.SetActive(false);
		}
		int _userCount = 0;
		// The resource's _magicValue1 is used as the needed count, truncated to int.
		int _needCount = (int)_resourceBasic._magicValue1;

		// Items not in the inventory count as 0 owned.
		ItemInvenBasic _invenBasic = ItemInvenManager.GetItemInvenByCode(_resourceBasic._code);
		if(_invenBasic != null)
		{
			_userCount = _invenBasic.GetCount();
		}
		
		// The n0 format adds group separators and no decimals. For example, 1234 owned and 50
		// needed show "1,234" and "/50" in a culture that groups with commas.
		_labelCurrent.text	= string.Format("{0:n0}", _userCount);
		_labelMax.text		= _slash + string.Format("{0:n0}", _needCount);
		_objectLabelSort.SetActive(true);
		_objectLabelSort.SendMessage("Sort");

		// Example: 30 owned of 30 needed takes this branch; 29 of 30 takes the else branch and
		// shows the disabled overlay. The background keeps the unused sprite set by NoneItemCode
		// unless this branch swaps it.
		if(_userCount >= _needCount)
		{
			_labelCurrent.gradientTop 		= _usePieceColorTop;
			_labelCurrent.gradientBottom 	= _usePieceColorBottom;
			_objectBackground.SendMessage( "ChangeSpriteByName", _usePieceBackground);
		}
		else
		{
			_labelCurrent.gradientTop 		= _unUsePieceColorTop;
			_labelCurrent.gradientBottom 	= _unUsePieceColorBottom;
			_objectDisable.SetActive(true);
		}
	}
	void NoneItemCode()
	{
		_resourceBasic = null;
		_objectBackground.SendMessage( "ChangeSpriteByName", _unUsePieceBackground);
		_objectSelect.SetActive(false);
		_objectDisable.SetActive(false);
		_objectIconBig.SetActive(false);
		_objectIconUnder.SetActive(false);
		_objectIconUpper.SetActive(false);
		_objectLabelSort.SetActive(false);
	}
	void SelectItemCode(int _code)
	{
		if(_resourceBasic == null)
		{
			return;
		}
		if(_resourceBasic._code == _code)
		{
			_objectSelect.SetActive(true);
		}
	}
	//---------------------------------------------------------------------------
	// Button Event
	public void OnButtonClick()
	{
		if(_resourceBasic == null)
		{
			return;
		}
		if(_objectEventTrigger == null)
		{
			return;
		}
		_objectEventTrigger.SendMessage("OnGridItemSelect", _resourceBasic);
	}


}
