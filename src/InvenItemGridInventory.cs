/*
 * Builds and fills a recycled, scrolling grid of inventory cells. Awake creates the row prefabs
 * and collects their cells, each told to report clicks back here; UIWrapContent then calls
 * OnInitializeItem to bind rows to slices of the item list as they scroll. On enable the list is
 * rebuilt from the item inventory with several resource types left out, the view returns to the
 * start and the first item is selected. A selection travels from a cell's OnSelectItem back here,
 * out to every cell, and then to _ownerWindow's SelectIndex.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InvenItemGridInventory : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;
	public GameObject _objectEmpty;
	
	/// <summary>
	/// Awake wires onInitializeItem here, so a UIWrapContent must sit on the same object.
	/// </summary>
	UIWrapContent _uiWrapContent = null;
	/// <summary>
	/// Every cell of every row, in creation order; used only to broadcast selection.
	/// </summary>
	List<GameObject> _itemList = new List<GameObject>();
	List<ItemInvenBasic> _itemSortList = new List<ItemInvenBasic>();
	
	/// <summary>
	/// Number of row objects created. It is also the floor on the item count in SetMaxGridSize, and
	/// times 4 it gives the number of slots that show as empty rather than hidden.
	/// </summary>
	int _maxGridItem = 5;
	/// <summary>
	/// Cells per row; this must match the ItemInvenGridItem_x4 prefab.
	/// </summary>
	int _itemInMaxItem = 4;
	//---------------------------------------------------------------------------
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform _ownerTrans = transform;
		
		for(int i=0; i<_maxGridItem; ++i)
		{
			GameObject _object = Instantiate(Resources.Load("Prefabs/ManagerGUI/ItemInvenGridItem_x4", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform _trans = _object.transform;
			_trans.parent = _ownerTrans;
			_trans.localScale = Vector3.one;
			_trans.localPosition = Vector3.zero;
			
			GridItemListOut _gridListOut = GameUtil.GetSafeComponent<GridItemListOut>(_object);
			for(int j=0; j<_gridListOut.GetCount(); ++j)
			{
				GameObject _obj = _gridListOut.GetItem(j);
				if(_obj == null)
					continue;
				
				_obj.SendMessage( "SetEventTrigger", gameObject);
				_itemList.Add(_obj);
			}
		}
	}
	void OnDestroy()
	{
		StopAllCoroutines();
	}
	void OnEnable()
	{
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
		}
		
		// Sorting first lets the first entry be the default selection. An empty list selects index
		// 0, which the owner treats as nothing selected.
		SortList();
		uint _selectIndex = 0;
		if(_itemSortList.Count > 0)
		{
			ItemInvenBasic _basic = _itemSortList[0];
			_selectIndex = _basic.GetIndex();
		}
		StartPosition(0);
		OnSelectItem(_selectIndex);
	}

	
	void SortList()
	{
		int _startIndex = 0;
		_itemSortList.Clear();
		
		
		_startIndex = 0;
		for(; _startIndex < ItemInvenManager.GetCount((int)InvenType.IT_ITEM); _startIndex++)
		{
			ItemInvenBasic _itemBasic = ItemInvenManager.GetItemInvenByArray(_startIndex, (int)InvenType.IT_ITEM);
			if(_itemBasic == null)
				continue;
			
			ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode(_itemBasic.GetCode());
			if(_resourceBasic == null)
				continue;
			
			// These resource types are kept out of this grid.
			if(_resourceBasic._resourceType == (int)ResourcesType.RT_SPANKY_AWAKE)
			{
				continue;
			}
			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_SELECT_ITEM)
			{
				continue;
			}
			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_STAMINA_AWAKE)
			{
				continue;
			}

			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_GIFT_AWAKE_BOX)
			{
				continue;
			}

			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_RANDOM_AWAKE_BOX)
			{
				continue;
			}

			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_EXP_BOX)
			{
				continue;
			}

			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_INFINITY_STONE)
			{
				continue;
			}
			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_PIECE)
			{
				continue;
			}
			else if(_resourceBasic._resourceType == (int)ResourcesType.RT_LEADER_FRAME)
			{
				continue;
			}
			
			_itemSortList.Add(_itemBasic);
		}
		
		// The empty marker shows only when nothing passes the filter.
		_objectEmpty.SetActive(_itemSortList.Count == 0);
		SetMaxGridSize();
	}
	
	void SetMaxGridSize()
	{
		// Row count is ceil(max(5, items) / 4), and rows run from 0 down to -(rows - 1). Example:
		// 10 items give (10 + 3) / 4 = 3 rows and minIndex -2; 0 items still give 2 rows.
		int _maxCount = Mathf.Max(_maxGridItem, _itemSortList.Count);
		int _maxIndex = ((_maxCount + (_itemInMaxItem-1)) / _itemInMaxItem) - 1;
		
		_uiWrapContent.minIndex = -_maxIndex;
		_uiWrapContent.maxIndex = 0;
	}
	
	void StartPosition( int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// The offset is the row position times the row height taken from UIWrapContent.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	
	
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// Ignored while inactive, so hidden rows are not rebound.
		if(gameObject.activeInHierarchy == false)
		{
			return;
		}
		
		_objectGrid.SetActive(true);
		int _maxCount = _itemSortList.Count;
		// Real indices are 0 or negative, so row -2 starts at item 8 and covers items 8 to 11.
		int _startIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;
		
		GridItemListOut _gridListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		for(int i=0; i<_gridListOut.GetCount(); ++i)
		{
			GameObject _obj = _gridListOut.GetItem(i);
			if(_obj == null)
				continue;
			
			_obj.SetActive(true);
			if(_startIndex < _maxCount)
			{
				_obj.SendMessage("CreateInvenBasic", _itemSortList[_startIndex]);
			}
			else if(_startIndex < _maxGridItem * _itemInMaxItem )
			{
				// Cells past the list but within the first 20 slots show as empty; beyond that
				// they are hidden. With 10 items, row -2 binds items 8 and 9 and empties slots 10
				// and 11.
				_obj.SendMessage("NoneInvenBasic");
			}
			else
			{
				_obj.SetActive(false);
			}
			
			_startIndex++;
		}
	}
	
	
	void OnSelectItem(uint _selectIndex)
	{
		int _maxSize = _itemList.Count;
		for(int i=0; i<_maxSize; ++i)
		{
			if(_itemList[i].activeInHierarchy == true)
			{
				_itemList[i].SendMessage("OnSelectIndex", _selectIndex);
			}
			else 
			{
				// SendMessage does not reach inactive objects, so a hidden cell is switched on
				// just long enough to store the selection, then switched off. Without this, the
				// cell would show a stale highlight when rebound.
				_itemList[i].SetActive(true);
				_itemList[i].SendMessage("OnSelectIndex", _selectIndex);
				_itemList[i].SetActive(false);
			}
		}
		// The owner gets the same index, with 0 meaning no selection.
		_ownerWindow.SendMessage("SelectIndex", _selectIndex);
	}
}
