/*
 * Fills one row of dictionary grid cells from a list of entries. Each cell that has an entry is
 * activated and given the event trigger and its entry, and the cells left over are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionaryCharGridItemListOut : MonoBehaviour {

	public List<GameObject> _objectGridItemIconList;

	public int _lineMaxChar = 6;

	List<CharDictionaryBasic> _charDictionaryBasicList;

	GameObject _objectEventTrigger;

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetCharDictionaryBasic(List<CharDictionaryBasic> _list)
	{
		_charDictionaryBasicList = _list;

		for (int i = 0; i < _objectGridItemIconList.Count; i++)
		{
			// With 6 cells and 4 entries, cells 4 and 5 are hidden.
			if (i >= _charDictionaryBasicList.Count)
			{
				_objectGridItemIconList[i].SetActive(false);
				
				continue;
			}
			
			_objectGridItemIconList[i].SetActive(true);
			// SetEventTrigger must come first; otherwise cells receive null and ignore clicks.
			_objectGridItemIconList[i].SendMessage("SetEventTrigger", _objectEventTrigger);
			_objectGridItemIconList[i].SendMessage("SetDictionaryBasic", _charDictionaryBasicList[i]);
		}
	}
}
