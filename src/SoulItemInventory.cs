/*
 * Fills a wrapped scroll grid of soul items, three to a row, from the soul item manager's sorted
 * list. Awake builds five pooled rows once, and UIWrapContent then calls OnInitializeItem to
 * refill a row whenever it scrolls into view. The owner window drives the grid through
 * SendMessage: SetSoulItemInventory and SetSortType return the grid to the top, while
 * UpdateSoulItemInvenList sorts again and redraws in place. Each refill pushes the current
 * management type and selection list to its items.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Soul item inventory grid of the soul item window: pooled rows of items that send their taps to
/// the owner window.
/// </summary>
public class SoulItemInventory : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;

	UIWrapContent _uiWrapContent;
	List<GridItemListOut> _itemList = new List<GridItemListOut>();
	ViewerCardInfo _viewerCardInfo;
	List<uint> _selectIndexList;
	List<SoulItemInvenBasic> _itemSortList = new List<SoulItemInvenBasic>();
	SoulItemSortInfoData _sortInfoData;
	InvenManagementType _managementType;

	/// <summary>
	/// Only five rows exist; the wrap content reuses them for every row of the list. Three items
	/// fill a row, matching the x3 row prefab.
	/// </summary>
	int _maxGridItem = 5;
	int _itemInMaxItem = 3;

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform _trans = gameObject.transform;

		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject _object = Instantiate(Resources.Load("Prefabs/ManagerGUI/SoulItemInvenGridItem_x3", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _gridTransform = _object.transform;
			_gridTransform.parent = _trans;
			_gridTransform.localScale = Vector3.one;
			_gridTransform.localPosition = Vector3.zero;

			GridItemListOut _gridOut = GameUtil.GetSafeComponent<GridItemListOut>(_object);
			for (int j = 0; j < _gridOut.GetCount(); ++j)
			{
				GameObject _item = _gridOut.GetItem(j);
				if (_item == null)
					continue;

				// Each item gets the owner window as its event target once, here, so later refills
				// never need to set it again.
				_item.SendMessage("SetEventTrigger", _ownerWindow);
			}
			_itemList.Add(_gridOut);
		}
	}

	/// <summary>
	/// The character the window shows (null for none), whose soul items the rows mark usable.
	/// </summary>
	void SetSoulItemInventory(ViewerCardInfo _viewerInfoData)
	{
		_viewerCardInfo = _viewerInfoData;
		// Showing a character resets any sale mode set earlier to none.
		_managementType = InvenManagementType.IMT_NONE;
		StartPosition(0);
	}

	void SetSelectIndexList(List<uint> _indexList)
	{
		_selectIndexList = _indexList;

		for (int i = 0; i < _itemList.Count; ++i)
		{
			for (int j = 0; j < _itemList[i].GetCount(); ++j)
			{
				GameObject _item = _itemList[i].GetItem(j);
				if (_item != null && _item.activeInHierarchy)
					_item.SendMessage("SetSelectIndexList", _selectIndexList);
			}
		}
	}

	void SetSaleType(InvenManagementType _type)
	{
		_managementType = _type;
	}

	void SetSortType(SoulItemSortInfoData _data)
	{
		_sortInfoData = _data;
		SortList();
		StartPosition(0);
	}

	/// <summary>
	/// The inventory changed (sold, mounted, grown): the list is sorted again and redrawn.
	/// </summary>
	void UpdateSoulItemInvenList()
	{
		SortList();
		UpdateGridItem();
	}

	void UpdateGridItem()
	{
		_uiWrapContent.UpdateAllItem();
	}

	void UpdateMinMaxSlot()
	{
		SetMaxGridSize();
		UpdateGridItem();
	}

	/// <summary>
	/// The manager's sort list, as its default sort makes it (items in use left out), in the window's order.
	/// </summary>
	void SortList()
	{
		_itemSortList = SoulItemInvenManager.SoulItemListSortByType(true, _sortInfoData);
		SetMaxGridSize();
	}

	void SetMaxGridSize()
	{
		// The grid is as long as the inventory capacity, or longer when the list holds more items
		// than that.
		int _maxSlotSize = Mathf.Max(UserDataManager.UserData.GetMaxSoulItemInventory(), _itemSortList.Count);
		// This rounds up to whole rows and counts them downward from 0. For example, a size of 10
		// gives (10 + 2) / 3 = 4 rows, so minIndex is -3 and the rows run from -3 up to 0.
		_uiWrapContent.minIndex = -((_maxSlotSize + (_itemInMaxItem - 1)) / _itemInMaxItem - 1);
		_uiWrapContent.maxIndex = 0;
	}

	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)_position * _uiWrapContent.itemSize);
		}
	}

	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// A hidden grid skips refills.
		if (gameObject.activeInHierarchy == false)
			return;

		_objectGrid.SetActive(true);
		// Real indexes are 0 or negative, so their absolute value is the row number. Row 2 starts
		// at item 6.
		int _index = Mathf.Abs(_realIndex) * _itemInMaxItem;
		int _max = UserDataManager.UserData.GetMaxSoulItemInventory();

		GridItemListOut _gridOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		for (int i = 0; i < _gridOut.GetCount(); ++i)
		{
			GameObject _item = _gridOut.GetItem(i);
			if (_item == null)
				continue;

			_item.SetActive(true);
			_item.SendMessage("SetValueType", _managementType);
			if (_viewerCardInfo != null && _viewerCardInfo.GetBattleCharData() != null)
				_item.SendMessage("SetTargetCharBasic", _viewerCardInfo.GetBattleCharData().GetChar());

			// Slots past the list but within capacity show as empty, and slots past both are
			// hidden.
			if (_index < _itemSortList.Count)
				_item.SendMessage("SetSoulItemInvenBasic", _itemSortList[_index]);
			else if (_index < _max)
				_item.SendMessage("SetEmpty");
			else
				_item.SetActive(false);

			// The selection list stays null until SetSelectIndexList is first called.
			_item.SendMessage("SetSelectIndexList", _selectIndexList);
			++_index;
		}
	}
}
