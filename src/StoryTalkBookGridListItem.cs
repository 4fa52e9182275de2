/*
 * Fills the talk entry list for one chapter; StoryTalkBook is the value passed up to the owner
 * when a talk is chosen. InitializeInventory is sent by the container and looks up the chapter's
 * battles. SortList keeps only battles with some story or script to show and sets the scroll
 * range, and StartPosition resets the scroll. The wrap component then calls OnInitializeItem for
 * each visible row, and selections travel back from the rows through OnSelectItem to the owner
 * window.
 */
using UnityEngine;
using System.Collections.Generic;


public class StoryTalkBook
{
	//-----------------------------------------------------------------------------------------
	public StoryTalkBookType _talkType;						//스토리이북 형태
	public List<StoryTalkDataBasic> _largeTalkList;			//단톡 리스트
	public int _startTalkCode;								//소톡 시작 코드
	public int _endTalkcCode;								//소톡 끝 코드
	public string _smallTalkBackgroundMap;					//소톡 배경화면 경로
	public bool _isDisable;									//비활성 활성


	//-----------------------------------------------------------------------------------------
	public StoryTalkBook(StoryTalkBookType _type, List<StoryTalkDataBasic> _list, int _sCode, int _eCode, bool _is, string _mapPath)
	{
		_talkType			= _type;
		_largeTalkList		= _list;
		_startTalkCode		= _sCode;
		_endTalkcCode		= _eCode;
		_isDisable			= _is;
		_smallTalkBackgroundMap = _mapPath;
	}
}


public class StoryTalkBookGridListItem : MonoBehaviour
{
	public GameObject _objectPanel = null;

	public GameObject _ownerWindow = null;
	
	
	UIWrapContent _uiWrapContent = null;
	
	List<CampaignModeBattleBasic> _campaignList = null;

	/// <summary>
	/// Number of pooled row objects; rows are reused as the list scrolls, so this need not match
	/// the entry count.
	/// </summary>
	int _maxGridItem = 6;


	List<CampaignModeBattleBasic> _itemSortList = new List<CampaignModeBattleBasic>();
	

	//-----------------------------------------------------------------------------------------
    void Awake()
    {
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform _transform = this.transform;
		for (int i = 0; i < _maxGridItem; i++)
		{
			GameObject _objectGrid = (GameObject)Instantiate(Resources.Load("Prefabs/StoryTalkBookGUI/StoryTalkBookListGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform _itemTransform = _objectGrid.transform;

			_itemTransform.parent = _transform;
			_itemTransform.localScale = Vector3.one;
			_itemTransform.localPosition = Vector3.zero;
			
			// Each row is told to report its selections to this list, which forwards them to
			// _ownerWindow.
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
		}
	}
	

	//-----------------------------------------------------------------------------------------
	//윈도우 시즌, 인덱스 정보를 전달 받으면
	void InitializeInventory(StroyTalkBookUIInfo _stroyTalkBookUIInfo)
	{
		CampaignModeChapterBasic _findChapterBasic = CampaignModeData.Data(_stroyTalkBookUIInfo._season).GetChapterBasicbyIndex(_stroyTalkBookUIInfo._index);

		// When no chapter is found, the previous list and scroll range are left as they were.
		if (_findChapterBasic == null)
		{
			GameUtil.Log("StoryTalkBookGridListItem  :  InitializeInventory ChapterBasic is null : season = " + _stroyTalkBookUIInfo._season + " _index = " + _stroyTalkBookUIInfo._index);
			return;
		}

		_campaignList = _findChapterBasic._campaignModeBattleList;

        SortList();
        StartPosition(0);
	}
	
	
	//-----------------------------------------------------------------------------------------
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}


	//-----------------------------------------------------------------------------------------
	void SortList()
    {
		_itemSortList.Clear();
		// Reads _campaignList, so InitializeInventory must have set it first.
		int _cnt = _campaignList.Count;
		for (int i = 0; i < _cnt; i++) 
		{
			// _checker counts the talk sources a battle has: the start and end talks of its story
			// data, a script start step, and a win script start step. A battle with only a win
			// script step scores 1 and is kept; one with none scores 0 and is dropped.
			int _checker = 0;
			if (_campaignList[i]._storyDataListCode != 0)
			{
				StoryDataBasic _storyDataBasic = StoryData.GetStoryDataBasicByCode(_campaignList[i]._storyDataListCode);
				if(_storyDataBasic != null)
				{
					if(_storyDataBasic.GetStartTalkList().Count > 0)
					{
						_checker += 1;
					}

					if(_storyDataBasic.GetEndTalkList().Count > 0)
					{
						_checker += 1;
					}
				}
			}

			if(_campaignList[i]._scriptStartStep != 0)
			{
				_checker += 1;
			}

			if(_campaignList[i]._winScriptStartStep != 0)
			{
				_checker += 1;
			}
			
			if(_checker > 0)
			{
				_itemSortList.Add(_campaignList[i]);
			}
		}
		
		// Six kept battles give minIndex -5, so the indexes run from 0 to -5. An empty list gives
		// minIndex 1.
		_uiWrapContent.minIndex = -(_itemSortList.Count - 1);
		_uiWrapContent.maxIndex = 0;
    }
	
    
	//-----------------------------------------------------------------------------------------
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(false == gameObject.activeInHierarchy)
		{
			return;
		}
		
		// Row index -3 shows the fourth kept battle, and indexes past the end hide the row.
		int _next = Mathf.Abs(_realIndex);
		int _createItemCount = _itemSortList.Count;

		if (_next < _createItemCount)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetStoryTalkItem", _itemSortList[_next]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}

	//-----------------------------------------------------------------------------------------
	//베이스 버튼으로 입력값을 받은 후, 다시 전달해주는 구조
	void OnSelectItem(StoryTalkBook _basic)
	{
		// _ownerWindow has to be set by SetOwnerWindow before the first selection arrives.
		_ownerWindow.SendMessage("OnSelectItem", _basic);
	}


	//윈도우 주체지정
	void SetOwnerWindow(GameObject contain)
	{
		_ownerWindow = contain;
	}

	//동기화 업데이트
	void StoryTalkBookListUpdateItem()
	{
		// Asks the wrap component to refresh every row.
		_uiWrapContent.UpdateAllItem();
	}
}
