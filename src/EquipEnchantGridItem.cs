/*
 * One slot in the enchant material grid. It shows a resource's icon and its owned count over the
 * required count, and marks the slot as usable or disabled. Clicking a filled slot sends the
 * resource to the event target. NoneItemCode resets the slot and is also the first step of
 * SetItemCode, so an unknown code leaves a blank slot.
 */
using UnityEngine;

public class EquipEnchantGridItem : MonoBehaviour 
{
	public GameObject _objectSelect;
	public GameObject _objectDisable;
	public GameObject _objectIconUnder;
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
	
	private GameObject _objectEventTrigger;
	private ResourcesBasic _resourceBasic;
	private string _slash = "/";
	
	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	
	void SetItemCode(int _itemCode)
	{
		NoneItemCode();
		
		_resourceBasic = ResourcesData.GetResourcesBasicByCode(_itemCode);
		
		if(_resourceBasic == null)
			return;
		
		_objectIconUnder.SetActive(true);
		_objectIconUnder.SendMessage("ChangeSpriteByPath", _resourceBasic._imageBigIcon);
		
		int _count = 0;
		// The required amount comes from _magicValue1, truncated to an int.
		int _max = (int)_resourceBasic._magicValue1;
		
		// The owned count stays 0 when the inventory has no entry for this resource.
		ItemInvenBasic _invenBasic = ItemInvenManager.GetItemInvenByCode(_resourceBasic._code, (int)ItemType.IT_RESOURCES);
		if(_invenBasic != null)
		{
			_count = _invenBasic.GetCount();
		}
		
		_labelCurrent.text = string.Format("{0:n0}", _count);
		_labelMax.text = _slash +  string.Format("{0:n0}", _max);
		_objectLabelSort.SetActive(true);
		_objectLabelSort.SendMessage("Sort");
		
		// Having the required amount gives the usable colours and background; otherwise the
		// disable overlay is shown. For example, 3 owned of 5 needed shows the slot disabled.
		if(_count >= _max)
		{
				_labelCurrent.gradientTop = _usePieceColorTop;
				_labelCurrent.gradientBottom = _usePieceColorBottom;
                _objectBackground.SendMessage("ChangeSpriteByName", _usePieceBackground);
		}
		else
		{
		    _labelCurrent.gradientTop = _unUsePieceColorTop;
		    _labelCurrent.gradientBottom = _unUsePieceColorBottom;
			_objectDisable.SetActive(true);
		}
	}
	
	void NoneItemCode()
	{
		_resourceBasic = null;
        _objectBackground.SendMessage("ChangeSpriteByName", _unUsePieceBackground);
		_objectSelect.SetActive(false);
		_objectDisable.SetActive(false);
		_objectIconUnder.SetActive(false);
		_objectLabelSort.SetActive(false);
	}
	
	/// <summary>
	/// This only ever sets the selection mark; NoneItemCode is what clears it.
	/// </summary>
	void SelectItemCode(int _code)
	{
		if(_resourceBasic == null)
			return;
		
		if(_resourceBasic._code == _code)
			_objectSelect.SetActive(true);
	}
	//=========================================================
	// Button Function
	//=========================================================
	public void OnButtonClick()
	{
		// Clicks on empty slots, or on slots with no event target yet, are ignored.
		if(_resourceBasic == null)
			return;
		
		if(_objectEventTrigger == null)
			return;
		
		_objectEventTrigger.SendMessage("OnGridItemSelect", _resourceBasic);
	}	
}
