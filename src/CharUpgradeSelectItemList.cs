/*
 * Lists the characters that can be evolved, four per grid row, and keeps a working selection of up
 * to ten of them. Initialize copies the caller's index list into _uiSelectedItemList and builds
 * the list; SetStuffList must run before it, because the filter reads the growth data.
 * UIWrapContent calls OnInitializeItem for each visible row, and each slot sends its clicks back
 * as OnSelectTrigger, which toggles the working selection. UpdateTargetList then writes the
 * selection back into the caller's list and notifies the upgrade container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharUpgradeSelectItemList : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _objectUpgradeContain;
	public GameObject _objectSelectCount;

	private UIWrapContent _uiWrapContent;

	/// <summary>
	/// _maxGridItem row objects are created once and recycled by UIWrapContent. _itemInMaxItem is
	/// the number of entries per row used in the index math, and it must match the slot count of
	/// the row prefab, or rows would skip or repeat entries.
	/// </summary>
	private int _maxGridItem = 4;
	private int _itemInMaxItem = 4;
	
	/// <summary>
	/// Working copy of the selection. Changes made here reach the caller's list only when
	/// UpdateTargetList runs.
	/// </summary>
	private List<uint> _uiSelectedItemList = new List<uint>();
	private const int MAX_SELECT_COUNT = 10;
	private int _maxSortItem;

	//--- For Sort List	
	private List<CharInvenBasic> _charInvenList = new List<CharInvenBasic>();
	private List<CharInvenBasic> _itemSortList = new List<CharInvenBasic>();
	private SortInfoData _sortInfoData;

	/// <summary>
	/// Holds the caller's own list object, so UpdateTargetList can refill it in place.
	/// </summary>
	private List<uint> _selectedItemList;
	private List<CharGrowthUpRequestData> _growthUpDataList;

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform parent = gameObject.transform;
		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject gridItem = Instantiate(Resources.Load("Prefabs/CharUpgrade/CharUpgradeGridItem_x4", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform gridItemTransform = gridItem.transform;
			gridItemTransform.parent = parent;
			gridItemTransform.localScale = Vector3.one;
			gridItemTransform.localPosition = Vector3.zero;
			gridItem.SetActive(false);
		}
	}

	//==========================================================================================
	void SetSortType(SortInfoData _data)
	{
		_sortInfoData = _data;
	}

	//==========================================================================================
	void Initialize(List<uint> _targetList)
	{
		_maxSortItem = 0;
		_selectedItemList = _targetList;
		_uiSelectedItemList.Clear();
		for (int i = 0, cnt = _selectedItemList.Count; i < cnt; ++i )
		{
			_uiSelectedItemList.Add(_selectedItemList[i]);
		}
		_itemSortList.Clear();
		// Before Awake has run there is no wrap content, so the state is only reset and no rows
		// are drawn.
		if ( _uiWrapContent != null )
					SetList();
	}
	
	//==========================================================================================
	void SetStuffList(List<CharGrowthUpRequestData> _growthUpDataList)
	{
		this._growthUpDataList = _growthUpDataList;
	}

	//==========================================================================================
	void SetList()
	{
		gameObject.SendMessage("ResetChildPositions");
		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
		}

		UpdateGridItem();
		SetSelectCountText();
	}

	//==========================================================================================
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(!gameObject.activeInHierarchy) return;

		_objectGrid.SetActive(true);

		int totalItemList = _itemSortList.Count;
		// Rows are numbered 0, -1, -2 and so on, because minIndex is negative. The absolute row
		// number times four gives the row's first entry; for example, row -2 starts at entry 8.
		int index = Mathf.Abs(_realIndex) * _itemInMaxItem;

		GridItemListOut gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);

		// A row that lies wholly past the list is hidden. A row that lies partly past it empties
		// its leftover slots: with 9 entries, row -2 shows entry 8 in slot 0 and sends SetEmpty to
		// the other three.
		if(index >= totalItemList)
		{
			_objectGrid.SetActive(false);
			return;
		}

		for(int i = 0; i < gridItemListOut.GetCount(); ++i)
		{
			GameObject gridItem = gridItemListOut.GetItem(i);
			if(gridItem == null) continue;

			uint charInvenIndex = 0;
			gridItem.SetActive(true);

			if(index < totalItemList)
			{
				charInvenIndex = _itemSortList[index].GetIndex();
				// SetSelect and SetEventTrigger go out before SetInvenIndex, so the slot already
				// holds its trigger when it builds its icon.
				gridItem.SendMessage("SetSelect", IsSelectIndex(_itemSortList[index].GetIndex()));
				gridItem.SendMessage("SetEventTrigger", gameObject);
				gridItem.SendMessage("SetInvenIndex", charInvenIndex);
			}
			else
			{
				gridItem.SendMessage("SetEmpty");		//empty invenslot button
			}
			index++;
		}
	}

	//==========================================================================================
	void SetSortList()
	{
		_itemSortList.Clear();
		_charInvenList = CharInvenManager.CharItemListSortByType(_sortInfoData);

		for (int i = 0, cnt = _charInvenList.Count; i < cnt; ++i)
		{
			CharInvenBasic charInvenBasic = _charInvenList[i];
			if (charInvenBasic == null)
				continue;
			
			// Only characters at max level that have a next form, can evolve, and are not already
			// material for a growth target are listed.
			if (!charInvenBasic.IsMaxLevel())
				continue;

			CharBasic charBasic = charInvenBasic.GetCharBasic();
			if (charBasic == null)
				continue;
	
			if (charBasic._nextCharCode == 0)
				continue;

			if (!charBasic.IsEvolutionPossible())
				continue;

			if (IsStuffIndex(charInvenBasic.GetIndex()))
				continue;
			
			_itemSortList.Add(_charInvenList[i]);
		}

		// Only Initialize resets _maxSortItem to 0, so the value is fixed at the first sort after
		// Initialize.
		if (_maxSortItem == 0)
		{
			_maxSortItem = Mathf.Min(Mathf.Max(UserDataManager.UserData.GetMaxCharInventory(), _itemSortList.Count), _itemSortList.Count);
		}
	}
	
	//==========================================================================================
	bool IsContainItem(CharInvenBasic _invenBasic)
	{
		if (IsSelectIndex(_invenBasic.GetIndex()))
		{
			return false;
		}
		
		return true;
	}

	//==========================================================================================
	bool IsSelectIndex(uint _uniqueIndex)
	{
		for(int i = 0; i < _uiSelectedItemList.Count; ++i)
		{
			if (_uiSelectedItemList[i] == _uniqueIndex)
			{
				return true;
			}
		}

		return false;
	}

	//==========================================================================================
	bool IsStuffIndex(uint _uniqueIndex)
	{
		// Reads the list given by SetStuffList, so that call must come first. Growth entries with
		// TargetIndex 0 are ignored.
		for(int i = 0, cnt = _growthUpDataList.Count; i < cnt; ++i)
		{
			if (_growthUpDataList[i].TargetIndex == 0)
				continue;

			if(_growthUpDataList[i]._stuffList.Contains(_uniqueIndex))
			{
				return true;
			}
		}

		return false;
	}

	//==========================================================================================
	void UpdateGridItem()
	{
		SetSortList();
		// Ceiling division gives the row count, and subtracting one gives the last row's index: 9
		// entries give (9+3)/4-1 = 2, so rows 0 to -2 are shown.
		int maxCount = (_maxSortItem + (_itemInMaxItem - 1)) / _itemInMaxItem - 1;

		_uiWrapContent.minIndex = -maxCount;
		_uiWrapContent.maxIndex = 0;
		_uiWrapContent.UpdateAllItem();
	}

	//==========================================================================================
	void OnSelectTrigger(uint _uniqueIndex)
	{
		// Toggles the index. The last remaining entry cannot be removed, and an eleventh cannot be
		// added; both cases show a message box and leave the list unchanged.
		if (_uiSelectedItemList.Contains(_uniqueIndex))
		{
			if ( _uiSelectedItemList.Count > 1 )
                _uiSelectedItemList.Remove(_uniqueIndex);
			else
			{
				if ( FindObjectManager.instance ) 
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2686), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}
		}
		else
		{
            if (_uiSelectedItemList.Count >= MAX_SELECT_COUNT)
			{
				if ( FindObjectManager.instance ) 
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2687), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}
			_uiSelectedItemList.Add(_uniqueIndex);
		}
        
        // Only redraws the rows; the sort list is not rebuilt, so the selection marks update in
        // place.
        _uiWrapContent.UpdateAllItem();
        SetSelectCountText();
	}

	//==========================================================================================
	void SetSelectCountText()
	{
		// Produces text such as "label (3/10)", using the working selection count against the
		// fixed maximum.
		_objectSelectCount.SendMessage("SetText", string.Format("{0} ({1}/{2})", LocalTextData.GetLocalText( 2685 ), _uiSelectedItemList.Count, MAX_SELECT_COUNT));
	}

	//==========================================================================================
	void UpdateTargetList()
	{
		// Clears and refills the caller's list rather than replacing it, so every holder of that
		// list sees the new selection.
		if ( _selectedItemList != null ) {
			_selectedItemList.Clear();
			for (int i = 0, cnt = _uiSelectedItemList.Count; i < cnt; ++i) {
				_selectedItemList.Add(_uiSelectedItemList[i]);
			}
		}

		_objectUpgradeContain.SendMessage("UpdateTargetList");
	}
}
