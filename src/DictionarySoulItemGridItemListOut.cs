/*
 * Fills a fixed list of soul item grid items from a list of dictionary entries, matched by
 * position. Items past the end of the list are hidden, and entries past the last item are not
 * shown. SetEventTrigger must come first, because the trigger is passed to each item while it is
 * filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionarySoulItemGridItemListOut : MonoBehaviour
{
	public	List<GameObject>	_objectGridItemIconList;
	public int					_lineMaxChar	= 6;

	private List<SoulItemDictionaryBasic>	_soulItemDictionaryBasicList;
	private GameObject	_objectEventTrigger;

	private void	SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	private	void	SetSoulItemDictionaryBasic(List<SoulItemDictionaryBasic> _list)
	{
		_soulItemDictionaryBasicList = _list;

		for (int i = 0; i < _objectGridItemIconList.Count; ++i)
		{
			if (i >= _soulItemDictionaryBasicList.Count)
			{
				_objectGridItemIconList[i].SetActive(false);
				continue;
			}

			_objectGridItemIconList[i].SetActive(true);
			_objectGridItemIconList[i].SendMessage("SetEventTrigger", _objectEventTrigger);
			// The trigger is sent before the entry data so the item holds it before any click can
			// occur.
			_objectGridItemIconList[i].SendMessage("SetDictionaryBasic", _soulItemDictionaryBasicList[i]);
		}
	}
}
