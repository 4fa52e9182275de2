/*
 * Coordinates the story talk book tab for one campaign season: a chapter group list on one side,
 * and the talk entries of the selected chapter on the other. SelectWindow builds a chapter info
 * for index 1 and pushes it, with this object as owner, to both lists. Picking a chapter makes the
 * group list call SelectData. Picking an entry makes the item list forward OnSelectItem here,
 * which opens either the large talk window after a fade or the battle script window. The season's
 * clip data is saved on disable unless LoadingManager.IsNotChangeLevel reports true.
 */
using UnityEngine;
using System.Collections.Generic;


//=========================================================================================
// 스토리이북 시즌의 정보입니다.
//=========================================================================================
public class StroyTalkBookUIInfo
{
	public int _season;				//시즌번호
	public int _index;				//시즌 인덱스
	public string _chapterName;		//챕터이름 : CampaignModeChapterBasic의 _chapterName;

	//-----------------------------------------------------------------------------------------
	// 생성자
	public StroyTalkBookUIInfo(int _season, int _index)
	{
		this._season = _season;
		this._index = _index;

		// The season must have a chapter at this index, because the chapter name is read straight
		// from the lookup result.
		CampaignModeChapterBasic _findChapterBasic = CampaignModeData.Data(_season).GetChapterBasicbyIndex(_index);
		_chapterName = _findChapterBasic._chapterName;
	}
}


//=========================================================================================
// 스토리이북 컨테이너입니다.
//=========================================================================================
public class StoryTalkBookContain : MonoBehaviour
{
	public GameObject _objectGroupGridPanel = null;				//그룹 Panel
	public GameObject _objectGroupGridList = null;				//그룹 리스트
	public GameObject _objectStoryTalkItemGridPanel = null;		//컨텐츠 Panel
	public GameObject _objectStoryTalkItemGridList = null;		//컨텐츠 리스트

	public CampaignModeSeasonType campaignSeasonType;			//시즌 타입입니다.

	public GameObject _objectLargeTalkWindow = null;
	public GameObject _objectBattleScriptWindow = null;


	/// <summary>
	/// Holds the large talk list between OnSelectItem and the fade callback, which opens the window
	/// with it.
	/// </summary>
	List<StoryTalkDataBasic> _talkDataList = null;
	

	//-----------------------------------------------------------------------------------------
	void Awake()
	{
		if (FindObjectManager.instance != null)
		{
			_objectLargeTalkWindow = FindObjectManager.instance.GetObject("LargeTalkWindow - Modal");
			_objectBattleScriptWindow = FindObjectManager.instance.GetObject("BattleScriptWindow - Modal");
		}
	}

	
	//-----------------------------------------------------------------------------------------
	void OnDisable()
	{
		// When this check is true the method returns early, skipping both the clip save and the
		// panel hiding.
		if(LoadingManager.IsNotChangeLevel())
		{
			return;
		}
		
		//클립정보 데이타 저장
		UserDataManager.UserData.SaveStoryTalkBookClip((int)campaignSeasonType);
		
		//패널들 비활성화
		_objectGroupGridPanel.SetActive(false);
		_objectStoryTalkItemGridPanel.SetActive(false);
	}
	
	
	//-----------------------------------------------------------------------------------------
	//부모 윈도우로부터 메시지를 받아 선택된 윈도우 둘 다 활성화
	void SelectWindow()
	{
		// Chapter index 1 is the first selection for both the group list and the item list.
		StroyTalkBookUIInfo _stroyTalkInfo = new StroyTalkBookUIInfo((int)campaignSeasonType, 1);

		/** 패널 활성화 */
		_objectGroupGridPanel.SetActive(true);
		_objectGroupGridList.SetActive(true);
		_objectGroupGridList.SendMessage("SetOwnerWindow", gameObject);
		// SetGroupListData has to run before InitializeGroupList, because InitializeGroupList
		// sizes the scroll range from the list this call builds.
		_objectGroupGridList.SendMessage("SetGroupListData", campaignSeasonType);
		_objectGroupGridList.SendMessage("InitializeGroupList", _stroyTalkInfo);

		_objectStoryTalkItemGridPanel.SetActive(true);
		_objectStoryTalkItemGridList.SendMessage("InitializeInventory", _stroyTalkInfo);
		_objectStoryTalkItemGridList.SendMessage("SetOwnerWindow", gameObject);
	}


	void UnSelectWindow()
	{
		/** 패널 비활성화 */
		_objectGroupGridPanel.SetActive(false);
		_objectStoryTalkItemGridPanel.SetActive(false);
	}


	//-----------------------------------------------------------------------------------------
	//부모 윈도우로부터 메시지를 받아 선택의 _stroyTalkBookInfo 값을 컨텐츠쪽 윈도우에 인벤토리 생성하도록 명령
	//컨테이너 윈도우 활성화 체크 
	void SelectData(StroyTalkBookUIInfo _stroyTalkBookInfo)
	{
		_objectStoryTalkItemGridPanel.SetActive(true);
		_objectStoryTalkItemGridList.SendMessage("InitializeInventory", _stroyTalkBookInfo);
	}
	
	
	//-----------------------------------------------------------------------------------------
	void OnSelectItem(StoryTalkBook _talkBookData)
	{
		// Large talk entries open only after the screen fade-in finishes. Any other type opens the
		// battle script window at once, with the script steps between the start and end codes and
		// the entry's background map.
		if (_talkBookData._talkType == StoryTalkBookType.LARGE_TALK)
		{
			_talkDataList = _talkBookData._largeTalkList;

			BlackScene.instance.SetFadeIn(OnCompleteFadeIn);
		}
		else
		{
			_objectBattleScriptWindow.SetActive(true);
			_objectBattleScriptWindow.SendMessage("SetUpBattleScript", BattleScriptData.GetBattleScriptBasicListByStep(_talkBookData._startTalkCode, _talkBookData._endTalkcCode));

			//배경화면 넘겨주기
			_objectBattleScriptWindow.SendMessage("SetBackGroundMapPath", _talkBookData._smallTalkBackgroundMap);
		}

		//열기, 하면서 클립활성화
		_objectGroupGridList.SendMessage("StoryTalkBookGroupUpdateItem");
	}

	/// <summary>
	/// Runs as the fade-in callback and uses the list stored by OnSelectItem.
	/// </summary>
	void OnCompleteFadeIn()
	{
        _objectLargeTalkWindow.SetActive(true);
        _objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue(_talkDataList, null, string.Empty, true, false));
    }
}
