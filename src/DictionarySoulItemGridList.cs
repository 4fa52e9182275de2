/*
 * Feeds a recycled scrolling grid of soul item dictionary entries, with _lineMaxChar entries per
 * row, two by default. SetSortType filters the global list by filter type, sizes the wrap range
 * and resets the scroll. OnInitializeItem then fills each row the wrap content shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class DictionarySoulItemGridList : MonoBehaviour 
{
	public GameObject _objectPanel = null;
	public GameObject _objectContain = null;
	public UIWrapContent _uiWrapContent = null;	
	
	SortInfoData _sortInfoData = null;
	public int _lineMaxChar = 2;
	
	private List<SoulItemDictionaryBasic> _itemSortList = new List<SoulItemDictionaryBasic>();
	private List<SoulItemDictionaryBasic> _itemSortCopyList = new List<SoulItemDictionaryBasic>();
	
	void Awake()
	{
		// The wrap content callback is set in Awake so rows built later are routed to
		// OnInitializeItem.
		_uiWrapContent.onInitializeItem = OnInitializeItem;
	}
	
	void SetSortType(SortInfoData _data)
	{
		_sortInfoData = _data;
		
		SortList();
		StartPosition(0);
	}
	
	void SortList()
	{
		_itemSortList.Clear();
		
		List<SoulItemDictionaryBasic> list = SoulItemDictionaryData.GetSoulItemDictionaryList();
		
		for(int i=0; i<list.Count; ++i)
		{
			if(list[i]._charBasic == null)
				continue;

			if(list[i]._filterType != _sortInfoData.GetSortType())
				continue;

			_itemSortList.Add(list[i]);
		}
		
		// The row count is rounded up and stored as a negative minimum: 5 entries at 2 per row
		// give (5 + 1) / 2 = 3, so minIndex is -3.
		_uiWrapContent.minIndex = -(((_itemSortList.Count + (_lineMaxChar - 1)) / _lineMaxChar));
		_uiWrapContent.maxIndex = 0;
	}
	
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// The panel offset is the starting row times the wrap item size; SetSortType always
			// passes row 0.
			_objectPanel.SendMessage("SetMovePanel",(float)(_position * _uiWrapContent.itemSize));
		}
	}
	
	void OnInitializeItem(GameObject _objectGrid,int _wrapIndex,int _realIndex)
	{
		if(!gameObject.activeInHierarchy)
			return;
		
		_itemSortCopyList.Clear();
		
		// Row -2 at 2 per row takes entries 4 and 5; with 5 entries only entry 4 exists, so that
		// row gets one item.
		int startIndx = Mathf.Abs(_realIndex) * _lineMaxChar;
		int endIndx = startIndx + _lineMaxChar;
		for(int i=startIndx; i<_itemSortList.Count; ++i)
		{
			if(i>=endIndx)
				break;
			
			_itemSortCopyList.Add(_itemSortList[i]);
		}
		
		_objectGrid.SetActive(true);
		_objectGrid.SendMessage("SetEventTrigger",_objectContain);
		_objectGrid.SendMessage("SetSoulItemDictionaryBasic",_itemSortCopyList);
	}
}
