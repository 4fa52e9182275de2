using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One stage row of a chapter's talk book (StoryTalkBookGridListItem's rows): the stage's name and a button for each of
/// its talks, in the order they play (the story's start talk, the battle script, the win script, the story's end talk).
/// A talk opens once the player has seen it or cleared its stage; a tap marks it as the season's last opened talk (the
/// clip) and hands it to the list, which replays it.
/// </summary>
public class StoryTalkBookListGridItem : MonoBehaviour
{
	public UILabel _labelStageName = null;
	public GameObject[] _objectTalkButtons = null;		// StoryTalkBookItemButton


	GameObject _objectEventTrigger = null;
	CampaignModeBattleBasic _data = null;
	List<StoryTalkBook> _talkList = new List<StoryTalkBook>();


	//-----------------------------------------------------------------------------------------
	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}


	//-----------------------------------------------------------------------------------------
	void SetStoryTalkItem(CampaignModeBattleBasic _basic)
	{
		_data = _basic;
		_talkList.Clear();

		_labelStageName.text = _data.GetBattleStageName(StageLevelValue.SLV_LEVEL_MAX);

		bool _isClear = UserCampaignManager.IsStageClear(_data._seasonType, (int)StageLevelValue.SLV_NORMAL, _data._index);
		string _mapPath = BackgroundMapData.GetUiMapPath(_data._battleMapIndex);
		StoryDataBasic _storyDataBasic = StoryData.GetStoryDataBasicByCode(_data._storyDataListCode);

		if (_storyDataBasic != null && _storyDataBasic.GetStartTalkList().Count > 0)
		{
			bool _isOpen = _isClear || UserCampaignManager.IsLargeTalkClear(_data._seasonType, _storyDataBasic._startTalkStartCode);
			_talkList.Add(new StoryTalkBook(StoryTalkBookType.LARGE_TALK, _storyDataBasic.GetStartTalkList(), 0, 0, !_isOpen, _mapPath));
		}

		if (_data._scriptStartStep != 0)
		{
			bool _isOpen = _isClear || UserCampaignManager.IsSmallTalkClear(_data._seasonType, _data._scriptStartStep);
			_talkList.Add(new StoryTalkBook(StoryTalkBookType.SMALL_TALK, null, _data._scriptStartStep, _data._scriptEndStep, !_isOpen, _mapPath));
		}

		if (_data._winScriptStartStep != 0)
		{
			bool _isOpen = _isClear || UserCampaignManager.IsSmallTalkClear(_data._seasonType, _data._winScriptStartStep);
			_talkList.Add(new StoryTalkBook(StoryTalkBookType.SMALL_TALK, null, _data._winScriptStartStep, _data._winScriptEndStep, !_isOpen, _mapPath));
		}

		if (_storyDataBasic != null && _storyDataBasic.GetEndTalkList().Count > 0)
		{
			bool _isOpen = _isClear || UserCampaignManager.IsLargeTalkClear(_data._seasonType, _storyDataBasic._endTalkStartCode);
			_talkList.Add(new StoryTalkBook(StoryTalkBookType.LARGE_TALK, _storyDataBasic.GetEndTalkList(), 0, 0, !_isOpen, _mapPath));
		}

		string _clip = GetClip();
		for (int i = 0; i < _objectTalkButtons.Length; i++)
		{
			_objectTalkButtons[i].SetActive(i < _talkList.Count);
			if (i < _talkList.Count)
			{
				_objectTalkButtons[i].SendMessage("SetUniqueIndex", i);
				_objectTalkButtons[i].SendMessage("SetButtonEnable", !_talkList[i]._isDisable);
				_objectTalkButtons[i].SendMessage("SetClip", GetClipValue(i) == _clip);
			}
		}
	}


	//-----------------------------------------------------------------------------------------
	// A talk's clip value, "season*chapter*stage*talk": the chapter rows read its season and chapter.
	string GetClipValue(int _talkIndex)
	{
		return string.Format("{0}*{1}*{2}*{3}", _data._seasonType, _data._chapterIndex, _data._index, _talkIndex);
	}

	string GetClip()
	{
		if (_data._seasonType == (int)CampaignSeason.CS_1)
		{
			return UserDataManager.UserData.GetStoryTalkBookSeason1Clip();
		}
		return UserDataManager.UserData.GetStoryTalkBookSeason2Clip();
	}


	//-----------------------------------------------------------------------------------------
	#region +++++ click event ....

	void OnClickStoryTalkButton(int _talkIndex)
	{
		if (_data._seasonType == (int)CampaignSeason.CS_1)
		{
			UserDataManager.UserData.SetStoryTalkBookSeason1Clip(GetClipValue(_talkIndex));
		}
		else
		{
			UserDataManager.UserData.SetStoryTalkBookSeason2Clip(GetClipValue(_talkIndex));
		}

		// The list replays the talk, then its rows show the new clip.
		_objectEventTrigger.SendMessage("OnSelectItem", _talkList[_talkIndex]);
		_objectEventTrigger.SendMessage("StoryTalkBookListUpdateItem");
	}

	#endregion +++++
}
