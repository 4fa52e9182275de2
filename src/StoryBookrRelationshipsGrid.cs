/*
 * Shows relationship entries in a UIWrapContent list. Each row object holds up to _itemInMaxItem
 * entries. Awake creates _maxGridItem row objects. SetStoryBookList sets the scroll range from the
 * data count and resets the position. OnInitializeItem fills each row as it wraps into view.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryBookrRelationshipsGrid : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;

	private List<StoryBookRelationshipsBasic> _storyBookRelationshipsBasicLIst;
	private UIWrapContent _uiWrapContent;

	private int _maxGridItem = 4;

	private int _itemInMaxItem = 4;

	private void Awake()
	{	
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// Rows are filled through this callback whenever the wrap content repositions them.
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform _parentTransform = transform;

		for (int i = 0; i < _maxGridItem; i++)
		{
			GameObject _newItemObject = Instantiate(Resources.Load<GameObject>("Prefabs/StoryMode/StoryModeRelationShipsItemx4"), Vector3.zero, Quaternion.identity);
			Transform _newItemTransform = _newItemObject.transform;

			_newItemObject.SetActive(false);

			_newItemTransform.parent = _parentTransform;
			_newItemTransform.localScale = Vector3.one;
			_newItemTransform.localPosition = Vector3.zero;
		}
	}

	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");

		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}


	private void SetStoryBookList()
	{
		_storyBookRelationshipsBasicLIst = StoryBookrRelationshipsData.GetStoryBookRelationshipList();

		int _listCount = 0;

		if (_storyBookRelationshipsBasicLIst != null)
		{
			_listCount = _storyBookRelationshipsBasicLIst.Count;
		}


		// The row count comes from the list count. With 9 entries, (10 + 3) / 4 - 1 = 2, so rows
		// 0, -1 and -2 cover entries 0 to 11. With 0 entries the result is 0.
		int _dataCount = (((_listCount + 1) + (this._itemInMaxItem - 1)) / this._itemInMaxItem) - 1;

		int _indexMargin = 1;

		// Rows run from 0 down to a negative index. A margin of 1 keeps at least two row indices.
		_uiWrapContent.minIndex = -Mathf.Max(_indexMargin, _dataCount);
		_uiWrapContent.maxIndex = 0;

		StartPosition(0);
	}



	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{	
		if (gameObject.activeInHierarchy == false)
		{
			return;
		}

		if (_storyBookRelationshipsBasicLIst == null)
		{
			return;
		}
		else
		{
			if (_storyBookRelationshipsBasicLIst.Count == 0)
			{
				return;
			}
		}

		_objectGrid.SetActive(true);

		int _totalData = _storyBookRelationshipsBasicLIst.Count;
		// A row index of -2 starts at entry 8, and its children take entries 8, 9, 10 and 11 in
		// order.
		int _listIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;
		GridItemListOut _itemListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		int _childCount = _itemListOut.GetCount();

		for (int i = 0; i < _childCount; ++i)
		{
			GameObject _groupChild = _itemListOut.GetItem(i);
			if (_groupChild == null)
			{
				continue;
			}

			_groupChild.SetActive(true);

			if (_listIndex < _totalData)
			{
				_groupChild.SendMessage("SetObjectTrigger", _ownerWindow);
				_groupChild.SendMessage("SetItemData", _storyBookRelationshipsBasicLIst[_listIndex]);
			}
			else
			{
				_groupChild.SendMessage("SetObjectDisable");
			}

			++_listIndex;
		}
	}
}
