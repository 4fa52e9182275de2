/*
 * Fills a scrolling grid of character slots from a list, six slots per row. Awake creates five row
 * prefabs under this object and tells every slot in them to send its events back here.
 * SetPlayerCharInvenList stores the list, sets the wrap range so there are always at least five
 * rows, and scrolls to the top. Whenever the wrap content recycles a row, OnInitializeItem fills
 * its slots from the list or blanks them. A slot selection comes back through OnSelectItem and
 * goes on to the owner window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePLayerCharInventory : MonoBehaviour
{
	public GameObject _objectPanel;

	public GameObject _ownerWindow;

	private UIWrapContent _uiWrapContent;

	private List<CharInvenBasic> _itemSortList;

	private int _maxGridItem = 5;

	private int _itemInMaxItem = 6;

    private void Awake()
	{
		_uiWrapContent = base.gameObject.GetComponent<UIWrapContent>();
		// Rows get their content only through this callback, so it must be set before any row is
		// recycled.
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform gridTransform = base.transform;
		for (int i = 0; i < _maxGridItem; i++)
		{
			GameObject gridItemObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PlayerInfoCardWindowGUI/PlayerInfoInvenGridItem_x6", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			Transform gridItemTransform = gridItemObject.transform;
			gridItemTransform.parent = gridTransform;
			gridItemTransform.localScale = Vector3.one;
			gridItemTransform.localPosition = Vector3.zero;
			GridItemListOut gridList = GameUtil.GetSafeComponent<GridItemListOut>(gridItemObject);
			for (int j = 0; j < gridList.GetCount(); j++)
			{
				GameObject slotObject = gridList.GetItem(j);
				if (slotObject != null)
				{
					slotObject.SendMessage("SetEventTrigger", base.gameObject);
				}
			}
		}
	}

	private void OnEnable()
	{
		StartPosition(0);
	}

	private void SetPlayerCharInvenList(List<CharInvenBasic> _playerCharList)
	{
		_itemSortList = _playerCharList;
		// At least five rows of six (30 slots) are always kept, so a short list still fills the
		// grid with empty slots.
		int itemCount = Mathf.Max(_maxGridItem * _itemInMaxItem, _itemSortList.Count);
		// Rounds the row count up, and the index range runs from minus that value to 0. For 40
		// items, (40 + 5) / 6 - 1 = 6 gives rows 0 to -6. For 10 items, itemCount becomes 30, (30
		// + 5) / 6 - 1 = 4 gives five rows.
		int minIndex = (itemCount + (_itemInMaxItem - 1)) / _itemInMaxItem - 1;
		_uiWrapContent.minIndex = -minIndex;
		_uiWrapContent.maxIndex = 0;
		StartPosition(0);
	}

	private void StartPosition(int _position)
	{
		base.gameObject.SendMessage("ResetChildPositions");
		if ((bool)_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		_objectGrid.SetActive(true);
		int count = (_itemSortList != null) ? _itemSortList.Count : 0;
		// Real indices are zero or negative, so row -2 begins at list index 12.
		int listIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;
		GridItemListOut gridList = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		for (int i = 0; i < gridList.GetCount(); i++)
		{
			GameObject slotObject = gridList.GetItem(i);
			if (slotObject != null)
			{
				slotObject.SetActive(true);
				if (listIndex < count)
				{
					slotObject.SendMessage("CreateInvenBasic", _itemSortList[listIndex]);
				}
				else
				{
					slotObject.SendMessage("NoneInvenBasic");
				}
				// Only slots that exist move the list index forward, so a null slot does not use
				// up an entry.
				listIndex++;
			}
		}
	}

	private void OnSelectItem(uint _selectIndex)
	{
        _ownerWindow.SendMessage("SelectIndex", _selectIndex);
	}
}
