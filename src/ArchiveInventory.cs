/*
 * Keeps a sorted, filtered copy of the inventory and shows it in a wrap-content scroll list built
 * from six pooled rows. Each time a row scrolls into view it is filled from the list by its
 * absolute real index. The current selection is held as an inventory index: every change redraws
 * all rows and is passed to the owner window. After an item is used, the refresh drops items whose
 * count reached zero and moves the selection to a neighbouring item.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArchiveInventory : MonoBehaviour
{	
	public GameObject	_objectPanel;
	
	List<ItemInvenBasic>	_itemSortList = new List<ItemInvenBasic>();	
	UIWrapContent			_uiWrapContent;
	int						_maxGridItem = 6;
	/// <summary>
	/// Inventory index of the selected item. 0 means no selection.
	/// </summary>
	uint					_selectItemIndex;
	
	public GameObject		_ownerWindow;
	public GameObject		_objectEmpty;


	/// <summary>
	/// Creates the fixed pool of rows under the wrap content. Each row reports back to this object.
	/// </summary>
	void Awake()
	{		
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform 	parentTransform = gameObject.transform;
		for(int i = 0; i < _maxGridItem; i++)
		{
			GameObject	tempObject = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/ArchiveGUI/ArchiveGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform	tempTransform = tempObject.transform;
			tempTransform.parent = parentTransform;
			tempTransform.localScale = Vector3.one;
			tempTransform.localPosition = Vector3.zero;
			tempObject.SendMessage("SetEventTrigger", gameObject);
		}
	}

	/// <summary>
	/// Rebuilds the list and returns to the top. With the selection cleared, the refresh selects
	/// the first item.
	/// </summary>
	void OnEnable()
	{
		SortList();
		
		_selectItemIndex = 0;		
		StartPosition(0);
		
		InvenItemDeleteUpdateGridItem();
	}	
	void OnDisable()
	{		
		_selectItemIndex = 0;
	}


	/// <summary>
	/// Scrolls the panel to a row offset. Position 0 gives a move of 0.
	/// </summary>
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	
	/// <summary>
	/// Real indices run from minIndex up to 0, so the absolute value is the list position. With 3
	/// items, for example, real indices -3 to -5 become empty slots.
	/// </summary>
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{		
		if(gameObject.activeInHierarchy == false)
			return;
		_objectGrid.SetActive(true);
		
		int			count = _itemSortList.Count;
		int			tempIndex = Mathf.Abs(_realIndex);

		if(tempIndex < count)
		{
			_objectGrid.SendMessage("OnSelectIndex", _selectItemIndex);
			_objectGrid.SendMessage("CreateInvenBasic", _itemSortList[tempIndex]);
		}
		else
		{
			_objectGrid.SendMessage("NoneInvenBasic");
		}
	}
	
	/// <summary>
	/// Finds the selected item's position. If its count is 0 or less, it is removed, so the same
	/// position now holds the next item. When the item is not found, or was the last one, the
	/// position is clamped to the last item. For example, removing the last of 3 items gives 3,
	/// which is clamped to 1.
	/// </summary>
	void InvenItemDeleteUpdateGridItem()
	{
		int		selectIndex = 0;
		
		if(_selectItemIndex != 0)
		{
			for(int i = 0, max = _itemSortList.Count; i < max; i++)
			{
				if(_itemSortList[i].GetIndex() == _selectItemIndex)
				{
					if(_itemSortList[i].GetCount() <= 0)
					{
						_itemSortList.Remove(_itemSortList[i]);
					}
					break;
				}
				selectIndex++;
			}
		}

		// Bounds cover at least the six pooled rows. For example, 10 items gives -9 and 3 items
		// gives -5.
		_uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _itemSortList.Count) - 1);
		_uiWrapContent.maxIndex = 0;
		
		_objectEmpty.SetActive((_itemSortList.Count == 0));

		if(_itemSortList.Count == 0)
		{
			OnSelectItem(0);
		}
		else
		{
			if(selectIndex >= _itemSortList.Count)
				selectIndex = _itemSortList.Count - 1;

			if(_itemSortList[selectIndex] != null)
			{
				OnSelectItem((uint)_itemSortList[selectIndex].GetIndex());
			}
			else
			{
				_uiWrapContent.UpdateAllItem();
			}
		}
	}	
	
	/// <summary>
	/// Keeps every random box. Other items are kept only when their resource data exists and the
	/// manager accepts their resource type. The result is sorted by ascending inventory index.
	/// </summary>
	void SortList()
	{
		_itemSortList.Clear();
		List<ItemInvenBasic>	tempList = ItemInvenManager.GetItemInvenBasicList();
		for(int i = 0, count = tempList.Count; i < count; i++)
		{			
			ItemInvenBasic		temp = tempList[i];
			if(temp == null)
				continue;
			
			if(temp.GetCategory() != (byte)ItemInvenCategoryType.IIC_RANDOMBOX)
			{
				ResourcesBasic		tempResources = ResourcesData.GetResourcesBasicByCode(temp.GetCode());
				if(tempResources == null)
					continue;

				if(ItemInvenManager.CheckUseResourcesType((ResourcesType)tempResources._resourceType) == false)
					continue;
			}
			
			_itemSortList.Add(temp);
		}

		_itemSortList.Sort(delegate(ItemInvenBasic x, ItemInvenBasic y)
		{
			return x.GetIndex().CompareTo(y.GetIndex());
		});
		
		_uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _itemSortList.Count) - 1);
		_uiWrapContent.maxIndex = 0;	

		_objectEmpty.SetActive((_itemSortList.Count == 0));
		_ownerWindow.SendMessage("UpdateArchiveTitle", _itemSortList.Count);
	}
	
	
	/// <summary>
	/// Redraws every row so that the highlights follow the new index, then tells the owner window.
	/// </summary>
	void OnSelectItem(uint _index)
	{
		_selectItemIndex = _index;

		_uiWrapContent.UpdateAllItem();
		
		_ownerWindow.SendMessage("SelectIndex", _selectItemIndex);
	}

	void ReceiveButton()
	{
		_ownerWindow.SendMessage("OnItemUse");
	}
}
