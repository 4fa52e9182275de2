/*
 * Spreads an item code list across a fixed set of child slots and passes the event target on to
 * every slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipEnchantGridItemParent : MonoBehaviour 
{
	private GameObject _objectEventTrigger;
	public GameObject[] _objectItemList;
	
	int _selectItemCode;
	
	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
		
		for(int i=0,imax=_objectItemList.Length; i < imax; ++i)
		{
			_objectItemList[i].SendMessage("SetEventTrigger", _objectEventTrigger);
		}
	}
	
	/// <summary>
	/// The stored code only takes effect on the next SetPieceItemList call.
	/// </summary>
	void SelectItemCode(int _code)
	{
		_selectItemCode = _code;
	}
	
	void SetPieceItemList(List<int> _itemList)
	{
		int _count = _itemList.Count;
		
		for(int i=0,imax=_objectItemList.Length; i<imax; ++i)
		{
			// Slots beyond the list length are cleared, and codes beyond the slot count are
			// dropped.
			if(i < _count)
			{
				_objectItemList[i].SendMessage("SetItemCode", _itemList[i]);
				_objectItemList[i].SendMessage("SelectItemCode", _selectItemCode);
			}			
			else
				_objectItemList[i].SendMessage("NoneItemCode");
			
		}
	}
}
