/*
 * Feeds a recycled scrolling grid of character dictionary entries, with _lineMaxChar entries per
 * row. SetSortType keeps the global dictionary entries whose filter type matches the sort type,
 * sizes the wrap range and resets the scroll position. UIWrapContent then calls OnInitializeItem
 * for each row it shows, and that method slices out the entries for that row.
 */
using UnityEngine;
using System.Collections.Generic;

public class DictionaryCharGridList : MonoBehaviour 
{
	public GameObject _objectPanel = null;
	public GameObject _objectContain = null;
	public UIWrapContent _uiWrapContent = null;	

	SortInfoData _sortInfoData = null;
	public int _lineMaxChar = 6;
	
	private List<CharDictionaryBasic> _itemSortList = new List<CharDictionaryBasic>();
	private List<CharDictionaryBasic> _itemSortCopyList = new List<CharDictionaryBasic>();
	
	void Awake()
	{
		// The callback is hooked in Awake so the wrap content can reach this list before any row
		// is built.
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
	
		List<CharDictionaryBasic> list = CharDictionaryData.GetCharDictionaryList();
		
		for(int i=0; i<list.Count; ++i)
		{
			if(list[i]._charBasic == null)
				continue;

			if(list[i]._filterType != _sortInfoData.GetSortType())
				continue;

			_itemSortList.Add(list[i]);
		}
		
		// Rows are counted by rounding up and run into negative indices: 13 entries at 6 per row
		// give (13 + 5) / 6 = 3, so minIndex is -3 and maxIndex is 0.
		_uiWrapContent.minIndex = -(((_itemSortList.Count + (_lineMaxChar - 1)) / _lineMaxChar));
		_uiWrapContent.maxIndex = 0;
	}
	
	void StartPosition(int _position)
	{
		// The message goes to this GameObject itself, so the component that handles
		// ResetChildPositions must sit on the same object.
		gameObject.SendMessage("ResetChildPositions");
		
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel",(float)(_position * _uiWrapContent.itemSize));
		}
	}

	void UpdateGridItem()
	{
		if(_uiWrapContent != null)
		{
			_uiWrapContent.UpdateAllItem();	
		}
	}
	
	void OnInitializeItem(GameObject _objectGrid,int _wrapIndex,int _realIndex)
	{
		if(!gameObject.activeInHierarchy)
			return;
		
		// One list instance is cleared and refilled for every row, and the same object is then
		// passed to that row's grid.
		_itemSortCopyList.Clear();
		
		// Row indices arrive as 0, -1, -2 and so on, and Abs turns them into 0, 1, 2; row -2 at 6
		// per row covers entries 12 to 17, cut off at the end of the list, so the last row can be
		// shorter.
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
		_objectGrid.SendMessage("SetCharDictionaryBasic",_itemSortCopyList);
	}
}
