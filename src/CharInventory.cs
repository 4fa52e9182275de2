/*
 * Drives a recycled, scrolling grid of character-inventory cells built on a UIWrapContent. Awake
 * creates a fixed number of row prefabs once and hands the owner window to every cell in them.
 * Sorting fills _itemSortList and sets the scroll range from it. Whenever the wrap content places
 * a row, OnInitializeItem maps the row's index onto list positions and sends each cell its entry,
 * an empty slot or a hide. Mode changes, selection lists and refresh requests are pushed to every
 * cell by SendMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharInventory : MonoBehaviour
{
	/// <summary>
	/// Optional; StartPosition only repositions this panel when it is assigned.
	/// </summary>
	public GameObject 		_objectPanel;
	public GameObject 		_ownerWindow;
	public string 			_gridItemPrefabName;
	/// <summary>
	/// Row prefabs are created only in Awake, so changing this afterwards has no effect; the wrap
	/// content recycles these rows while scrolling.
	/// </summary>
	public int 				_maxGridItem = 4;

	private UIWrapContent						_uiWrapContent;
	/// <summary>
	/// Shared with the cells; null means nothing is selected.
	/// </summary>
	private List<uint>							_selectIndexList;
	
	private List<GridItemListOut>				_itemList = new List<GridItemListOut>();
	private List<CharInvenBasic>				_itemSortList = new List<CharInvenBasic>();
	private InvenManagementType					_managementType;

	/// <summary>
	/// Cells per row; used both for the row count in SetMaxGridSize and for the row-to-list mapping
	/// in OnInitializeItem.
	/// </summary>
	private int									_itemInMaxItem = 6;
	
	private SortInfoData						_sortInfoData;

	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// The callback is registered before any rows exist, so every row the wrap content places
		// goes through OnInitializeItem.
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform parent = gameObject.transform;
		for(int i = 0; i < _maxGridItem; i++)
		{
			GameObject gridPrefab = Instantiate(Resources.Load("Prefabs/ManagerGUI/" + _gridItemPrefabName, typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform gridPrefabTransform = gridPrefab.transform;
			gridPrefabTransform.parent = parent;
			gridPrefabTransform.localScale = Vector3.one;
			gridPrefabTransform.localPosition = Vector3.zero;

			GridItemListOut	gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>(gridPrefab);
			for(int j = 0; j < gridItemListOut.GetCount(); j++)
			{
				GameObject item = gridItemListOut.GetItem(j);
				if(item == null)
					continue;
				// Each cell keeps the owner window as its click target and forwards icon clicks to
				// it.
				item.SendMessage("SetEventTrigger", _ownerWindow);
			}

			_itemList.Add(gridItemListOut);
		}
	}

	private void OnEnable()
	{
		// Re-enabling clears the selection and scrolls back to the first row.
		_selectIndexList = null;
		StartPosition(0);
	}

	private void SetMaxGridSize()
	{
		int inventoryMaxItem = Mathf.Max(UserDataManager.UserData.GetMaxCharInventory(), _itemSortList.Count);
		// Rounds up to whole rows, minus one: with a capacity of 40 and 35 entries, (40 + 5) / 6 -
		// 1 = 6.
		int indexMove = ((inventoryMaxItem + (_itemInMaxItem - 1)) / _itemInMaxItem) - 1;
		// Row indices run from -6 up to 0 in that example, which is why OnInitializeItem takes the
		// absolute value.
		_uiWrapContent.minIndex = -indexMove;
		_uiWrapContent.maxIndex = 0;
	}

	private void SetSelectIndexList(List<uint> _indexList)
	{
		_selectIndexList = _indexList;

		// The list is stored in every mode, but cells are only told about it in sell mode.
		if(_managementType != InvenManagementType.IMT_SELL)
			return;

		for(int i = 0; i < _itemList.Count; i++)
		{
			GridItemListOut gridItemListOut = _itemList[i];
			GameObject item = null;
			
			// Hidden rows and cells are switched on just long enough to take the message, then
			// restored, so they hold the current state when they are shown again.
			bool gridActive = gridItemListOut.gameObject.activeInHierarchy;
			if(!gridActive)
				gridItemListOut.gameObject.SetActive(true);
			for(int j = 0; j < gridItemListOut.GetCount(); j++)
			{
				item = gridItemListOut.GetItem(j);
				if(item == null)
					continue;
				
				if(item.activeInHierarchy)
				{
					item.SendMessage("SetSelectIndexList", _selectIndexList);
				}
				else
				{
					item.SetActive(true);
					item.SendMessage("SetSelectIndexList", _selectIndexList);
					item.SetActive(false);
				}
			}
			if(!gridActive)
				gridItemListOut.gameObject.SetActive(false);
		}

	}

	private void InvenItemChangeByUpdate(bool _isSort)
	{
		if(_isSort)
			SortList();
		else
		{
			// i only advances when nothing was removed, because a removal shifts the next entry
			// into position i.
			for(int i = 0; i < _itemSortList.Count;)
			{
				if(CharInvenManager.GetCharInvenByIndex(_itemSortList[i].GetIndex()) == null)
				{
					_itemSortList.Remove(_itemSortList[i]);
				}
				else
				{
					i++;
				}
			}
		}

		// Pushes the new list contents into the rows that are currently placed.
		UpdateGridItem();
	}

	private void UpdateMinMaxSlot()
	{
		SetMaxGridSize();
		UpdateGridItem();
	}

	private void SetInvenManagementType(InvenManagementType _type)
	{
		_managementType = _type;
		SetType("SetValueType");
	}

	private void SetViewChange(InvenManagementType _type)
	{
		_managementType = _type;
		SetType("SetViewChange");
	}

	private void SetSortType(SortInfoData _data)
	{
		_sortInfoData = _data;
		SortList();
		StartPosition(0);
	}

	private void SortList()
	{
		// Replaces the list with a freshly sorted one, then recomputes the scroll range for its
		// new length.
		_itemSortList = CharInvenManager.CharItemListSortByType(_sortInfoData, null);
		SetMaxGridSize();
	}

	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		if(_objectPanel)	// Filter Panel Position
		{
			_objectPanel.SendMessage("Init");
			// With position 0 the panel offset is 0, i.e. the top of the list.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{		
		// Rows initialized while this object is inactive keep their previous contents.
		if(!gameObject.activeInHierarchy)
			return;

		_objectGrid.SetActive(true);

		int baseIndex = _itemSortList.Count;
		// Row -2 starts at list position 12 and covers positions 12 to 17.
		int index = Mathf.Abs(_realIndex) * _itemInMaxItem;	// Grid Init Count * 6
		int maxCount = UserDataManager.UserData.GetMaxCharInventory();


		GridItemListOut	gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		for(int i = 0; i < gridItemListOut.GetCount(); i++)
		{
			GameObject item = gridItemListOut.GetItem(i);
			if(item == null)
				continue;

			item.SetActive(true);
			// Positions with an entry show it, positions below the capacity show an empty slot,
			// and any further positions are hidden.
			if(index < baseIndex)
				item.SendMessage("SetCharInvenBasic", _itemSortList[index]);
			else if(index < maxCount)
				item.SendMessage("SetEmpty");
			else
				item.SetActive(false);

			index++;
		}
	}

	private void SetType(string _callFunc)
	{
		// Uses the same temporary-activation pass as SetSelectIndexList, sending the named message
		// with the current management type to every cell.
		for(int i = 0; i < _itemList.Count; i++)
		{
			GridItemListOut gridItemListOut = _itemList[i];
			GameObject item = null;

			bool gridActive = gridItemListOut.gameObject.activeInHierarchy;
			if(!gridActive)
				gridItemListOut.gameObject.SetActive(true);
			for(int j = 0; j < gridItemListOut.GetCount(); j++)
			{
				item = gridItemListOut.GetItem(j);
				if(item == null)
					continue;
				
				if(item.activeInHierarchy)
				{
					item.SendMessage(_callFunc, _managementType);
				}
				else
				{
					item.SetActive(true);					
					item.SendMessage(_callFunc, _managementType);					
					item.SetActive(false);
				}
			}
			if(!gridActive)
				gridItemListOut.gameObject.SetActive(false);
			
		}
		
	}

	// Update
	private void UpdateGridItem()
	{
		_uiWrapContent.UpdateAllItem();
	}

}
