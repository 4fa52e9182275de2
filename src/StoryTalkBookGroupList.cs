/*
 * Builds the chapter group list for a season and tracks which chapter is selected. The container
 * sends SetOwnerWindow, then SetGroupListData to build one info per chapter, then
 * InitializeGroupList to store the selection and set the scroll range. OnInitializeItem fills each
 * visible row with its chapter and the current selection. A row click arrives as SelectGroupItem,
 * which updates the selection, refreshes the rows and tells the owner to load that chapter's
 * talks.
 */
using UnityEngine;
using System.Collections.Generic;



//=========================================================================================
// 스토리 이북 시즌 그룹의 리스트입니다.
//=========================================================================================
public class StoryTalkBookGroupList : MonoBehaviour
{
    public GameObject _objectPanel = null;
	public GameObject _ownerWindow = null;

	
	UIWrapContent _uiWrapContent = null;

	StroyTalkBookUIInfo _data = null;

	/// <summary>
	/// Number of pooled row objects, reused as the list scrolls.
	/// </summary>
	int _maxGridItem = 10;

	List<StroyTalkBookUIInfo> _createList = new List<StroyTalkBookUIInfo>();

	

	//-----------------------------------------------------------------------------------------
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform _transform = this.transform;
		for (int i = 0; i < _maxGridItem; i++)
		{
			GameObject _objectGrid = (GameObject)Instantiate(Resources.Load("Prefabs/StoryTalkBookGUI/StoryTalkBookGroupGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform trans = _objectGrid.transform;
			
			trans.parent = _transform;
			trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
			_objectGrid.SetActive(true);
			
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
		}
	}


	//-----------------------------------------------------------------------------------------
	void SetOwnerWindow(GameObject contain)
	{
		_ownerWindow = contain;
	}

	//-----------------------------------------------------------------------------------------
	void SetGroupListData(CampaignModeSeasonType campaignSeasonType)
	{
		_createList.Clear();

		List<CampaignModeChapterBasic> chapterBasicList = CampaignModeData.Data((int)campaignSeasonType).GetCampaignSeasonModeData()._itemList;

		int _cnt = chapterBasicList.Count;

		for (int i = 0; i < _cnt; i++)
		{
			// Each entry takes its season and index from the chapter data itself, and the
			// constructor looks the chapter up again to get its name.
			_createList.Add(new StroyTalkBookUIInfo(chapterBasicList[i]._seasonType, chapterBasicList[i]._index));
		}
	}

	//-----------------------------------------------------------------------------------------
	//윈도우로부터 초기화 값을 _stroyTalkBookInfo를 받아 data에 넣어줌
	void InitializeGroupList(StroyTalkBookUIInfo _stroyTalkBookInfo)
	{
		_data = _stroyTalkBookInfo;

		// For example, 8 chapters give minIndex -7, so the indexes run from 0 to -7.
		_uiWrapContent.minIndex = -(_createList.Count - 1);
		_uiWrapContent.maxIndex = 0;
		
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
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(false == gameObject.activeInHierarchy)
		{
			return;
		}

		
		int _next = Mathf.Abs(_realIndex);
		int _createItemCount = _createList.Count;

		if (_next < _createItemCount)
		{
		    _objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetGroupBasic", _createList[_next]);
			// Sent after SetGroupBasic, which resets the background sprite; this then reapplies
			// the selected or normal look.
			_objectGrid.SendMessage("OnSelectData", _data);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}


	//-----------------------------------------------------------------------------------------
	//그룹 아이템에서 입력받아 다시 전달해주는 형태 Invoke
	void SelectGroupItem(StroyTalkBookUIInfo _stroyTalkBookInfo)
	{
		//데이타 세팅 후 업데이트
		_data = _stroyTalkBookInfo;
		// Rows are refreshed so that the old selection loses its highlight and the new one gets
		// it.
		_uiWrapContent.UpdateAllItem();
		
		//컨트테이너 컨텐츠에 전달
		_ownerWindow.SetActive(true);
		// The owner is activated first and then receives SelectData with the chosen chapter.
		_ownerWindow.SendMessage("SelectData", _data);
	}
	
	
	//-----------------------------------------------------------------------------------------
	//동기화 업데이트 스토리이복 Order Layer 변경됨
	void StoryTalkBookGroupUpdateItem()
	{
		// Refreshes all rows; the container sends this after a talk entry is opened.
		_uiWrapContent.UpdateAllItem();
	}
}
