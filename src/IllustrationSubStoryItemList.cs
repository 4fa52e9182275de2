/*
 * Fills a wrapping scroll list with one character's sub-stories and opens a chosen one in the talk
 * window. SetCharBasic must come before Initialize. Initialize loads each story, marks it hidden
 * when any of its characters is uncollected, flags new ones, sorts the list and resets the wrap
 * range. The wrap content then calls OnInitializeItem to feed the grid items, which send
 * ShowSubStory and UpdateIssueIcon back here.
 */
using UnityEngine;
using System.Collections.Generic;

public class IllustrationSubStoryItemList : MonoBehaviour 
{
	public GameObject	_objectPanel;
	public GameObject	_objectLargeTalkWindow;
	public GameObject	_objectCardWindow;
	public GameObject	_objectIssueIcon;

	private UIPanel 	_uiPanel;
	private UIWrapContent _uiWrapContent;
	private int 		_maxItemCount;
	/// <summary>
	/// Number of grid item objects made in Awake; the wrap content recycles them for any number of
	/// stories.
	/// </summary>
	private int 		_maxGridItem = 5;
	private CharBasic	_charBasic;

	private List<SubStoryDataBasic>	_subStoryDataBasicList = new List<SubStoryDataBasic> ();

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = this.OnInitializeItem;

		Transform 	TF = transform;
		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject tempObject = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/IllustartionWindow/IllustrationSubStoryGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform tempTF = tempObject.transform;
			tempTF.parent = TF;
			tempTF.localScale = Vector3.one;
			tempTF.localPosition = Vector3.zero;
			// Each item is told to send its ShowSubStory and UpdateIssueIcon messages back to this
			// object.
			tempObject.SendMessage ("SetEventTrigger", gameObject);
		}
	}

	void SetCharBasic(CharBasic _charBasic)
	{
		this._charBasic = _charBasic;
	}

	void Initialize(List<int> _subStoryIndexlist)
	{
		// The list is cleared first so that repeated Initialize calls do not duplicate entries;
		// indexes with no story data are skipped.
		_subStoryDataBasicList.Clear ();

		int charUniCode = _charBasic.GetUniqueCode ();
		int listCount = _subStoryIndexlist.Count;
		for(int i = 0; i < listCount; ++i)
		{
			SubStoryDataBasic 	subStoryDataBasic = SubStoryData.GetSubStoryDataBasic (_subStoryIndexlist[i]);

			if (subStoryDataBasic == null)
				continue;

			List<int> 	storyCharList = subStoryDataBasic.GetStoryCharList ();
			int			storyList = storyCharList.Count;
			for (int j = 0; j < storyList; ++j)
			{
				int storyCharUniCode = storyCharList [j] / 10;

				// _isShow is only ever set to false here, so it stays false once any listed
				// character is uncollected.
				if( CharInvenManager.IsCollection( storyCharUniCode ) == false )
					subStoryDataBasic._isShow = false;
			}

			subStoryDataBasic._isNew = SubStoryData.IsNewSubStory (charUniCode, _subStoryIndexlist[i]);
			_subStoryDataBasicList.Add (subStoryDataBasic);
		}
		// New stories come first, then, among the rest, shown stories before hidden ones, with
		// each group in ascending _index order. For example, A (index 3, new), B (index 1, shown)
		// and C (index 2, hidden) sort to A, B, C.
		_subStoryDataBasicList.Sort (delegate(SubStoryDataBasic x, SubStoryDataBasic y)
			{
				if( x._isNew && y._isNew )
					return x._index.CompareTo (y._index);
				else if( !x._isNew && !y._isNew )
				{
					if( x._isShow && y._isShow )
						return x._index.CompareTo(y._index);
					else if( !x._isShow && !y._isShow )
						return x._index.CompareTo(y._index);
					else
					{
						if( x._isShow )
							return -1;
						else
							return 1;
					}
				}
				else
				{
					if( x._isNew )
						return -1;
					else
						return 1;
				}
			});
		
		_maxItemCount = _subStoryDataBasicList.Count;

		gameObject.SendMessage ("ResetChildPositions");
		if(_uiWrapContent != null)
		{
			// The wrap content counts real indexes downward from 0, so seven stories give minIndex
			// -6 and maxIndex 0; OnInitializeItem takes the absolute value to index the list.
			_uiWrapContent.minIndex = -(_maxItemCount-1);
			_uiWrapContent.maxIndex = 0;
			_objectPanel.SendMessage("Init");
		}
	}
		
	void UpdateGridItem()
	{
		if (_uiWrapContent != null)
			_uiWrapContent.UpdateAllItem ();
	}

	void UpdateIssueIcon()
	{
		// Shows the issue icon only while this character still has a new sub-story, which is
		// checked after a grid item has removed one.
		_objectIssueIcon.SetActive (SubStoryData.IsNewSubStory(_charBasic.GetUniqueCode ()));
	}

	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (gameObject.activeInHierarchy == false) {
			return;
		}

		int realIndex = Mathf.Abs( _realIndex );

		int 	maxItemCount = _maxItemCount; 
		if (realIndex < maxItemCount) 
		{
			_objectGrid.SetActive (true);
			// The new flag is sent before SetData because the item's SetData reads it when setting
			// its issue icon.
			_objectGrid.SendMessage ("SetNewStory", SubStoryData.IsNewSubStory(_charBasic.GetUniqueCode(), _subStoryDataBasicList [realIndex]._index));
			_objectGrid.SendMessage ("SetData", _subStoryDataBasicList[realIndex]);
		}
		else
		{
			// Slots past the last story are hidden.
			_objectGrid.SetActive(false);
		}
	}

	void ShowSubStory(int _storyCode)
	{
		StoryDataBasic 	storyDataBasic = StoryData.GetStoryDataBasicByCode (_storyCode);

		if (storyDataBasic == null) 
		{
			GameUtil.LogWarning ("ShowSubStory - Invalid Story Code : " + _storyCode);
			return;
		}

		_objectLargeTalkWindow.SetActive (true);
		// The talk window receives this object and "UpdateGridItem" as its end receiver and
		// function, with auto close on and side bar passing off.
		_objectLargeTalkWindow.SendMessage ("SetTalkValue", new LargeTalkValue( storyDataBasic.GetStartTalkList(), gameObject, "UpdateGridItem", true, false));
	}

	void ShowCharCard(CharBasic _charBasic)
	{
		// Builds the card data from the character's code at its maximum growth level.
		BattleCharData _elementData = new BattleCharData(GameUtil.ConvertSimpleByCharCode (_charBasic._code, (byte)_charBasic._growthInfo._maxLevel));

		_objectCardWindow.SetActive (true);
		_objectCardWindow.SendMessage ("SetCharAbilltyGridInfo", new CharCardModalViewerInfo (4, _elementData));
	}
}
