/*
 * Feeds the story book list into a wrapping scroll grid where each row object holds several books.
 * Awake creates a fixed pool of row objects and hooks OnInitializeItem. SetStoryBookList is called
 * by message from the container; it reloads the data, sets the scroll index range and resets the
 * scroll position. The wrap component then calls OnInitializeItem for each visible row, which maps
 * the row index to its first book and fills or blanks that row's cells.
 */
using UnityEngine;
using System.Collections.Generic;




public class StoryModeGridList : MonoBehaviour
{
	public GameObject _objectPanel = null;
	public GameObject _ownerWindow = null;
	
	private List<StoryBookBasic> _storyBookBasicsLIst = null;
	private UIWrapContent _uiWrapContent = null;

	/// <summary>
	/// Number of pooled row objects created in Awake; rows are reused as the list scrolls.
	/// </summary>
	private int _maxGridItem = 5;
	/// <summary>
	/// Books per row. It should match the cell count of the row prefab, because a row's start book
	/// steps by this value while its cells step by one each.
	/// </summary>
	private int _itemInMaxItem = 4;


	#region +++++ global function .... 
	//--------------------------------------------------------------------------
	//  Unity System 
    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _transform = this.transform;
        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject _objectGrid = (GameObject)Instantiate(Resources.Load("Prefabs/StoryMode/StoryModeItemx4", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform trans = _objectGrid.transform;

            _objectGrid.SetActive(false);
            trans.parent = _transform;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
        }
    }
	#endregion

#region +++++ Message Callback ....

	private void SetStoryBookList()
	{
		_storyBookBasicsLIst = StoryBookData.GetStoryBookBasicList();
		
		int _cnt = 0;
		if (_storyBookBasicsLIst != null)
		{
			_cnt = _storyBookBasicsLIst.Count;
		}
			
		// The last row index for _cnt books plus one extra slot, rounded up. With 4 per row, 7
		// books give (7+1+3)/4-1 = 1, so two rows, and 0 books give (0+1+3)/4-1 = 0.
		int _maxIndex = ((_cnt + 1 + (_itemInMaxItem - 1)) / _itemInMaxItem) - 1;

		int _min = 1;
		// Rows use negative indexes, so minIndex is the negated last row. The Max with 1 keeps at
		// least two rows (0 and -1) even when one row would do.
		_uiWrapContent.minIndex = -Mathf.Max(_min, _maxIndex);
		_uiWrapContent.maxIndex = 0;
		
		StartPosition(0);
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
    #endregion

#region +++++ Callback Function ....

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
		if(false == gameObject.activeInHierarchy)
		{
			return;
		}

		if(null == _storyBookBasicsLIst)
		{
			return;
		}

		if(0 == _storyBookBasicsLIst.Count)
		{
			return;
		}

		// The row starts hidden and is shown again only when at least one of its cells gets a
		// book, so rows past the end of the list stay hidden.
		_objectGrid.SetActive(false);

		//생성될 아이템 카운트
		int _itemCount = _storyBookBasicsLIst.Count;
		// Abs turns the negative wrap index into a row number; for example, row -2 starts at book
		// 8 with 4 books per row.
		int _nextInvenIndex = (Mathf.Abs(_realIndex) * _itemInMaxItem);

		GridItemListOut _itemOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		for (int i = 0; i < _itemOut.GetCount(); i++)
		{
			GameObject _objectItem = _itemOut.GetItem(i);
			if(null == _objectItem)
			{
				continue;
			}
			_objectItem.SetActive(true);

			if (_nextInvenIndex < _itemCount)
			{
                _objectGrid.SetActive(true);

                _objectItem.SendMessage("SetObjectTrigger", _ownerWindow);
                _objectItem.SendMessage("SetItemData", _storyBookBasicsLIst[_nextInvenIndex]);
			}
			else
			{
				// Cells past the end are cleared only when the row is visible, which means an
				// earlier cell in the same row received a book.
				if(_objectGrid.activeInHierarchy)
				{
					_objectItem.SendMessage("SetObjectDisable");
				}
			}

			_nextInvenIndex += 1;
		}
	}
	#endregion
}
