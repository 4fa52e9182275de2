/*
 * Spreads one list of piece codes across a fixed array of slot objects, and passes the event
 * trigger and the remembered selection to each slot by SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipPieceGridItemParent : MonoBehaviour 
{
	// Inspector ................................................................
	public GameObject[] _objectItemList;
	//---------------------------------------------------------------------------
	GameObject _objectEventTrigger = null;
	int _selectItemCode = 0;
	//---------------------------------------------------------------------------
	void SetEventTrigger( GameObject _object)
	{
		_objectEventTrigger = _object;

		int _count = _objectItemList.Length;
		for(int i=0; i<_count; ++i)
		{
			_objectItemList[i].SendMessage("SetEventTrigger", _objectEventTrigger);
		}
	}
	/// <summary>
	/// Only stores the code, which takes effect at the next SetPieceItemList, so call this first.
	/// </summary>
	void SelectItemCode(int _code)
	{
		_selectItemCode = _code;
	}

	void SetPieceItemList(List<int> _itemList)
	{
		int _itemCount = _itemList.Count;
		int _maxCount = _objectItemList.Length;
		// Example: 3 codes and 5 slots fill slots 0 to 2 and clear slots 3 and 4. Codes beyond the
		// slot count are not shown.
		for(int i=0; i<_maxCount; ++i)
		{
			if(i < _itemCount)
			{
				_objectItemList[i].SendMessage("SetItemCode", _itemList[i]);
				_objectItemList[i].SendMessage("SelectItemCode", _selectItemCode);
			}
			else
			{
				_objectItemList[i].SendMessage("NoneItemCode");
			}
		}
	}
}
