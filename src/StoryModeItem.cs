/*
 * Displays one story book cell and reacts to its click. The row list sends SetObjectTrigger and
 * then SetItemData. SetItemData clears the cell, fills the thumbnail, name and optional title
 * badge, and then CheckCampaignMode decides whether to show a lock with an unlock message. On
 * click, a script-type book opens the large talk window directly, while a novel-type book loads
 * its page list and messages the stored trigger object to open it.
 */
using UnityEngine;
using System.Collections.Generic;


//=========================================================================================
// 스토리모드 리스트 아이템 입니다.
//=========================================================================================
public class StoryModeItem : MonoBehaviour
{
	public GameObject _objectLock = null;						//락 내용을 표시하는 오브젝트 입니다.
	public GameObject _objectThumb = null;						//썸네일 이미지 입니다.
	public GameObject _objectNewTitle = null;					//새 칭호를 표기해 주는 오브젝트 입니다.
    public UILabel _labelName = null;                           //스토리이름을 표기해 주는 라벨입니다.


	StoryBookBasic _storyBookBasic = null;
	GameObject _objectTrigger = null;

	
	//-----------------------------------------------------------------------------------------
	// 컨테이너에서 생성 시 전달하는 버튼클릭에 대한 주체.
	void SetObjectTrigger(GameObject _ownerWindow)
	{
		_objectTrigger = _ownerWindow;
	}


	//-----------------------------------------------------------------------------------------
	void SetObjectDisable()
	{
		_objectNewTitle.SetActive(false);
		_objectLock.SetActive(false);
		_objectThumb.SetActive(false);
        _labelName.text = string.Empty;
		// With the data cleared, OnClickStoryModeItem does nothing for this cell.
		_storyBookBasic = null;
	}


	//-----------------------------------------------------------------------------------------
	//데이타 입력 : StoryModeGridList
	private void SetItemData(StoryBookBasic basic)
	{
		// Resetting first makes sure a reused cell shows no leftover badge, lock or name from the
		// book it held before.
		SetObjectDisable();

		_storyBookBasic = basic;
		if(null == _storyBookBasic)
		{
			GameUtil.Log("StoryModeItem SetItemData _storyBookBasic null");
			return;
		}
		
		_objectThumb.SetActive(true);
		_objectThumb.SendMessage("ChangeSpriteByPath", _storyBookBasic._thumb);

        _labelName.text = _storyBookBasic._itemNameText;

		// A title code of 0 means no badge, and the badge stays hidden from the earlier reset.
		if(0 != _storyBookBasic._titleCode)
		{
			_objectNewTitle.SetActive(true);
			_objectNewTitle.SendMessage("SetTitleCodeObject", StoryBookData.GetNewTitleByTitleCode(_storyBookBasic._titleCode));
		}

		CheckCampaignMode();
	}
	
	
	//-----------------------------------------------------------------------------------------
	void CheckCampaignMode()
	{
		int _openStageNumber = _storyBookBasic._openCampaignStage;

		//현재 오픈 스테이지와 비교후 락 표기
		_objectLock.SetActive(false);
		
		// The lock is shown when the stage number reported for the book's season (second argument
		// 0) is at or below the book's opening stage; otherwise the lock stays hidden.
		if (UserCampaignManager.GetStageNumber(_storyBookBasic._checkSeason, 0) <= _openStageNumber)
		{
			CampaignModeBattleBasic _findBasic = CampaignModeData.Data(_storyBookBasic._checkSeason).GetCampaignBattleBasicByNumber(_openStageNumber, false);
			// When no battle matches the opening stage, the lock is still shown, but with empty
			// text.
			if(null == _findBasic)
			{
				_objectLock.SetActive(true);
				_objectLock.SendMessage("SetText", string.Empty);
				return;						
			}

			int _chapterIndex = _findBasic._chapterIndex;
			int _chapterStageNumber = CampaignModeData.Data(_storyBookBasic._checkSeason).GetChapterStageNumberByNumber(_openStageNumber);
			string _campaignSeasonLocalString = LocalTextData.GetLocalText(6894);			//@은(는) #부터 개방됩니다.
			string _campaignChapterStageString = string.Format("{0}-{1}", _chapterIndex, _chapterStageNumber);

			// The loaded text has '@' replaced with the season name and '#' replaced with
			// chapter-stage. For example, chapter 3, stage 5 gives "3-5".
			_campaignSeasonLocalString = _campaignSeasonLocalString.Replace("@", CampaignModeData.Data(_storyBookBasic._checkSeason).GetSeasonLocalText());
			_campaignSeasonLocalString = _campaignSeasonLocalString.Replace("#", _campaignChapterStageString);

			_objectLock.SetActive(true);
			_objectLock.SendMessage("SetText", _campaignSeasonLocalString);
		}
	}
	
	





	#region +++++ Click Event .....
	//-----------------------------------------------------------------------------------------
	public void OnClickStoryModeItem()
	{
		// Cells that were emptied by SetObjectDisable or never filled hold no data, so the click
		// is ignored.
		if(null == _storyBookBasic)
		{
			return;
		}

		switch (_storyBookBasic._type)
		{
		case (int)StoryBookType.SCRIPT:    //스크립트 타입
		{
			StoryDataBasic _storyDataBasic = StoryData.GetStoryDataBasicByCode(_storyBookBasic._sceneCode);

			if (FindObjectManager.instance != null && _storyDataBasic != null)
			{
				FindObjectManager.instance.OpenLargeTalkWindowByLargeTalkValue(new LargeTalkValue(_storyDataBasic.GetStartTalkList(), null, string.Empty, true, false));
			}

			break;
		}
        case (int)StoryBookType.NOVEL:      //웹툰 타입
        {
			List<StoryBookNovelBasic> _novelBasisLIst = StoryBookNovelData.GetStoryBookNovelBasicLIst(_storyBookBasic._sceneCode);

			// Novel books open only if a trigger window was handed in through SetObjectTrigger.
			// The owner is activated first and then receives OpenWebNovel.
			if (_novelBasisLIst != null && _objectTrigger != null)
			{
				_objectTrigger.SetActive(true);
				_objectTrigger.SendMessage("OpenWebNovel", _novelBasisLIst);
			}
            break;
        }       
        }
	}
	#endregion
}
