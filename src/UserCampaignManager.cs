/*
 * Holds the current user's campaign progress per season in static state: the stage number reached
 * at each difficulty level, per-stage star records, the selected chapter and level, the new
 * chapter, hard and season markers, the last played stage and the cleared story talks. Arrays are
 * indexed by season from 0 to SEASON_MAX - 1. PlayerPrefs keys carry the user index, plus "_" and
 * the season number for every season but 0. Progress must be filled through SetStageNumber before
 * the loaders and checks that read _stageLevelNumberDic. ReGameInit resets the in-memory state
 * without touching PlayerPrefs.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public static class UserCampaignManager 
{
	const int SEASON_ENUM_START = 0;
	const int SEASON_MAX = 2;
	/// <summary>
	/// SEASON_DEFAULT equals SEASON_MAX, so it lies outside the valid season indexes.
	/// </summary>
	const int SEASON_DEFAULT = 2;

	static int _lastSelectModeSeason = SEASON_ENUM_START;

	/// <summary>
	/// Per season, a three-slot array indexed by difficulty level that holds the stage number
	/// reached at that level; stages numbered below it count as cleared.
	/// </summary>
	static Dictionary<int, int[]> _stageLevelNumberDic = new Dictionary<int, int[]>();
	/// <summary>
	/// Holds only star records that were set explicitly; GetStageClearStar falls back to 3 for a
	/// cleared stage that has no record.
	/// </summary>
	static Dictionary<int, List<StageClearData>> _stageClearDic = new Dictionary<int, List<StageClearData>>();

	static int[] _selectChapterNumber = new int[(int)SEASON_MAX];
	static StageLevelValue[] _selectLevelValue = new StageLevelValue[(int)SEASON_MAX];
	
	public static int GetLastPlayStageLevel(int _season)				{ return _targetPlayStageLevel[_season]; }
	/// <summary>
	/// A stored 0, meaning nothing has been played yet, is reported as stage 1.
	/// </summary>
	public static int GetLastPlayStageNumber(int _season)				{ return Mathf.Max(1, _targetPlayStageNumber[_season]); }
	
	static int[] _campaignStoryStage = new int[(int)SEASON_MAX];
	static int[] _campaignNewOpen = new int[(int)SEASON_MAX];
	static int[] _campaignNewOpenHard = new int[(int)SEASON_MAX];
	static int[] _campaignNewSeason = new int[(int)SEASON_MAX];

	static Dictionary<int, List<int>> _clearStoryLargeTalkDic = new Dictionary<int, List<int>>();
	static Dictionary<int, List<int>> _clearStorySmallTalkDic = new Dictionary<int, List<int>>();

	public static void ReGameInit()
	{
		for (int _i = 0;  _i < (int)SEASON_MAX; ++_i)
		{
			_campaignStoryStage[_i] = 0;
			_campaignNewOpen[_i] = 0;
			_campaignNewOpenHard[_i] = 0;
			_campaignNewSeason[_i] = 0;
			_targetPlayStageLevel[_i] = 0;
			_targetPlayStageNumber[_i] = 0;
			_battleAbleHardChapterIndex[_i] = 0;

			_selectChapterNumber[_i] = 0;
			_selectLevelValue[_i] = StageLevelValue.SLV_LEVEL1;
			_stageLevelNumberDic.Clear();
		}
			
		_clearStoryLargeTalkDic.Clear();
		_clearStorySmallTalkDic.Clear();
		_stageClearDic.Clear();
		_campaignModeState = CampaignModeState.CMS_DEFAULT;
	}

	/// <summary>
	/// Creates and stores an empty list on first access, so callers always get a list they can add
	/// to.
	/// </summary>
	static List<StageClearData> GetStageClearList(int _season)
	{
		if(_stageClearDic.ContainsKey(_season) == false)
			_stageClearDic.Add(_season, new List<StageClearData>());

		return _stageClearDic[_season];
	}

	static List<int> GetClearStoryLargeTalk(int _season)
	{
		if(_clearStoryLargeTalkDic.ContainsKey(_season) == false)
			_clearStoryLargeTalkDic.Add(_season, new List<int>());
		
		return _clearStoryLargeTalkDic[_season];
	}
	
	static List<int> GetClearStorySmallTalk(int _season)
	{
		if (_clearStorySmallTalkDic.ContainsKey(_season) == false)
			_clearStorySmallTalkDic.Add(_season, new List<int>());

		return _clearStorySmallTalkDic[_season];
	}
		
	static int[] _targetPlayStageLevel = new int[(int)SEASON_MAX];
	static int[] _targetPlayStageNumber = new int[(int)SEASON_MAX];
	
	public static void RemoveStageClearData(int _season, int _level, int _number)
	{
		List<StageClearData> _clearDataList = GetStageClearList(_season);
		
		for (int i = 0; i < _clearDataList.Count; ++i)
		{
			StageClearData _clearData = _clearDataList[i];
			
			if (_clearData._stageLevel != _level)
				continue;
			
			if (_clearDataList[i]._stageNumber != _number)
				continue;
			
			// Removes only the first match and then leaves the loop, so the index is not used
			// after the list changes.
			_clearDataList.Remove(_clearDataList[i]);
			
			break;
		}
	}
	
	public static void SetlastSelectModeSeason(int _season)
	{
		// Writes only on a change, and leaves the value as it is while the stored season equals
		// SEASON_DEFAULT.
		if (_lastSelectModeSeason != (int)SEASON_DEFAULT && _lastSelectModeSeason != _season)
		{
			_lastSelectModeSeason = _season;
			string _key = "_lastPlayCampaignSeasonType" + UserDataManager.UserData.GetUserIndex();
			PlayerPrefs.SetInt(_key, _lastSelectModeSeason);
			PlayerPrefs.Save();	
		}
	}

	public static void LoadLastSelectModeSeason()
	{
		string _key = "_lastPlayCampaignSeasonType" + UserDataManager.UserData.GetUserIndex();		
		_lastSelectModeSeason = PlayerPrefs.GetInt(_key);
	}

	public static int GetLastSelectModeSeason()
	{
		return _lastSelectModeSeason;
	}

	public static void SetLastPlayStageInfo(int _season, int _level, int _number)
	{
		SetlastSelectModeSeason(_season);

		// PlayerPrefs are rewritten only when the level or number changes; SaveLastPlayStagePrefs
		// then writes every season at once.
		if (_targetPlayStageLevel[_season] != _level || _targetPlayStageNumber[_season] != _number)
		{
			_targetPlayStageLevel[_season] = _level;
			_targetPlayStageNumber[_season] = _number;
			SaveLastPlayStagePrefs();
		}
	}		

	public static void SetStageNumber(int _season, int _level, int _number)
	{
		if (_stageLevelNumberDic.ContainsKey(_season))
			_stageLevelNumberDic[_season][_level] = _number;
		else
		{
			// The level must be 0 to 2; the other levels of a newly added season start at 0.
			int[] _levelArray = new int[3];
			_levelArray[_level] = _number;

			_stageLevelNumberDic.Add(_season, _levelArray);
		}
	}

	/// <summary>
	/// Dropping any old record first keeps at most one entry per level and stage number.
	/// </summary>
	public static void SetStageClearData(int _season, StageClearData _stageClearData)
	{
		RemoveStageClearData(_season, _stageClearData._stageLevel, _stageClearData._stageNumber);
		
		List<StageClearData> _clearDataList = GetStageClearList(_season);
		_clearDataList.Add(_stageClearData);
	}
	
	public static int GetStageNumber(int _season = 0, int _level = 0)
	{
		if (_level >= 3)
			return 0;
		
		// An out-of-range level or season reads as 0 progress instead of throwing.
		if ((int)SEASON_ENUM_START > _season || (int)SEASON_MAX <= _season)
			return 0;
		
		if (_stageLevelNumberDic.ContainsKey(_season) && _level <= _stageLevelNumberDic[_season].Length)
			return _stageLevelNumberDic[_season][_level];
        
		return 0;
	}
	
	public static int GetStageClearStar(int _season, int _level, int _number)
	{
		if (false == _stageLevelNumberDic.ContainsKey(_season))
			return 0;
		
		// A stage at or past the reached number is not cleared yet and has no stars. For example,
		// with 5 reached, only stages below 5 can return stars.
		if(_number >= _stageLevelNumberDic[_season][_level])
			return 0;
		
		List<StageClearData> _clearDataList = GetStageClearList(_season);

		for (int i = 0; i < _clearDataList.Count; ++i)
		{
			StageClearData _clearData = _clearDataList[i];
			
			if (_clearData._stageLevel != _level)
				continue;
			
			if (_clearDataList[i]._stageNumber != _number)
				continue;
			
			return _clearDataList[i]._stageClearStar;
		}
		
		// A cleared stage with no stored record counts as three stars.
		return 3;
	}
	
	public static bool IsStageClear(int _season, int _level, int _number)
	{
		if (false == _stageLevelNumberDic.ContainsKey(_season))
			return false;
		
		if(_number >= _stageLevelNumberDic[_season][_level])
			return false;
		
		return true;
	}
	
	public static void SetSelectChapterNumber(int _season, int _chapterIndex)
	{
		SetlastSelectModeSeason(_season);
		_selectChapterNumber[_season] = _chapterIndex;
	}
	
	public static int GetSelectChapterNumber(int _season)
	{
		// An unset selection of 0 is reported as chapter 1.
		return Mathf.Max(1, _selectChapterNumber[_season]);
	}
	
	public static void SetSelectChapterLevel(int _season, StageLevelValue _level)
	{
		_selectLevelValue[_season] = _level;
	}
	
	public static StageLevelValue GetSelectChapterLevel(int _season)
	{
		return _selectLevelValue[_season];
	}
	
	static CampaignModeState _campaignModeState = CampaignModeState.CMS_DEFAULT;
	
	public static void SetCampaignModeState(CampaignModeState _state)
	{
		_campaignModeState = _state;
	}
	
	public static CampaignModeState GetCampaignModeState()
	{
		return _campaignModeState;
	}
	
	public static int GetCampaignStoryStage(int _season)
	{
		return _campaignStoryStage[_season];
	}
	
	public static void SetCampaignStoryStage(int _season)
	{
		if (false == _stageLevelNumberDic.ContainsKey(_season))
			return;
		
		// Level 0 progress becomes the story stage, which is part of most story PlayerPrefs keys,
		// so it must be set before those keys are built.
		_campaignStoryStage[_season] = _stageLevelNumberDic[_season][0];
	}
	
	public static void SetCampaignNewChapter(int _season, int _index)
	{
		_campaignNewOpen[_season] = _index;
		SaveChapterStatePrefs();
	}
	
	public static void SetCampaignNewChapterHard(int _season, int _index)
	{
		_campaignNewOpenHard[_season] = _index;
	}

	static int[] _battleAbleHardChapterIndex = new int[(int)SEASON_MAX];
	public static void CheckNewHardOpen(int _season, bool _checkNew)
	{
		// The level 1 progress is used as a battle index, and that battle gives the chapter
		// reached so far at level 1.
		CampaignModeBattleBasic _battleBasic = CampaignModeData.Data(_season).GetCampaignBattleBasicByIndex((int)GetStageNumber(_season, 1));
		if (_battleBasic == null)
			return;

		// Acts only when that chapter differs from the one last recorded, so each chapter is
		// announced once.
		if (_battleBasic._chapterIndex != _battleAbleHardChapterIndex[_season])
        {
			CampaignModeChapterBasic _chapterBasic = CampaignModeData.Data(_season).GetChapterBasicbyIndex(_battleBasic._chapterIndex);
            // The player's level must reach the chapter's level 2 limit before the lock level is
            // checked.
            int limit = _chapterBasic.GetLevelLimit(StageLevelValue.SLV_LEVEL2);
            if (UserDataManager.UserData.GetLevel() < limit)
                return;

            if (LockLevel(_chapterBasic) >= 1)
			{
				_battleAbleHardChapterIndex[_season] = _battleBasic._chapterIndex;

				if (_checkNew)
					SetCampaignNewChapterHard(_season , _battleAbleHardChapterIndex[_season]);
			}
		}
	}
	
	public static void SetCampaignNewSeason(int _season, int _index)
	{
		_campaignNewSeason[_season] = _index;
		SaveChapterStatePrefs();
	}
	
	public static void CheckNewSeasonOpen(int _season)
	{
		// Only later seasons are checked. A season is marked new when its check season's level 0
		// progress equals its stage limit exactly. The array is set here without saving.
		for (int i = _season + 1; i < (int)SEASON_MAX; ++i)
		{
			if(CampaignModeData.Data(i).GetOpenSeason() == 0)
				continue;
			
			if (GetStageNumber(CampaignModeData.Data(i).GetCheckSeasonType(), 0) == CampaignModeData.Data(i).GetStageLimit())
				_campaignNewSeason[i] = 1;
		}
	}
	
	public static void AddLargeTalkClear(int _season, int _code, bool _isStart, bool _seasonPrologue = false)
	{
		if (true == IsLargeTalkClear(_season, _code))
			return;

		List<int> _largeTalkList = GetClearStoryLargeTalk(_season);
		_largeTalkList.Add(_code);

		// Each key holds one code, so a new talk overwrites the earlier code under the same key.
		// The prologue path is keyed by story stage; the other start path uses one key per user.
		if (_isStart)
		{
			if (_seasonPrologue)
				SaveCampaignStoryPrefs("story_largeStart_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _code, _season);
			else
				SaveCampaignStoryPrefs("season_story_largeStart_" + UserDataManager.UserData.GetUserIndex(), _code, _season);
		}
		else
			SaveCampaignStoryPrefs("story_largeEnd_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _code, _season);
	}
	
	public static bool IsLargeTalkClear(int _season, int _code)
	{
		List<int> _largeTalkList = GetClearStoryLargeTalk(_season);
		if (true == _largeTalkList.Contains(_code))
			return true;
		
		return false;
	}
	
	public static void AddSmallTalkClear(int _season, int _code, bool _isStart)
	{
		if (true == IsSmallTalkClear(_season, _code))
			return;

		List<int> _smallTalkList = GetClearStorySmallTalk(_season);
		_smallTalkList.Add(_code);

		if (_isStart)
			SaveCampaignStoryPrefs("story_smallStart_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _code, _season);
		else
			SaveCampaignStoryPrefs("story_smallEnd_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _code, _season);
	}
	
	public static bool IsSmallTalkClear(int _season, int _code)
	{
		List<int> _smallTalkList = GetClearStorySmallTalk(_season);
		if (true == _smallTalkList.Contains(_code))
			return true;
		
		return false;
	}
	
	public static int GetCampaignNewSeason(int _season)
	{
		return _campaignNewSeason[_season];
	}
	
	public static int GetCampaignNewChapter(int _season)
	{
		return _campaignNewOpen[_season];
	}

	public static int GetCampaignNewChapterHard(int _season)
	{
		return _campaignNewOpenHard[_season];
	}	

	/// <summary>
	/// Season 0 keys get no suffix and other seasons get "_" plus the season number, which matches
	/// LoadCampaignStoryPrefsValue.
	/// </summary>
	static void SaveCampaignStoryPrefs(string _key, int _code, int _season)
	{
		if (_season != (int)SEASON_ENUM_START)
			_key += "_" + _season;
		PlayerPrefs.SetInt(_key, _code);
		PlayerPrefs.Save();
	}
	
	public static void LoadCampaignStoryPrefs(int _season)
	{
		int _code = 0;
		// Refreshing the story stage first makes the keys below match the ones written for the
		// current stage.
		SetCampaignStoryStage(_season);
		List<int> _largeTalkList = GetClearStoryLargeTalk(_season);
		List<int> _smallTalkList = GetClearStorySmallTalk(_season);
		
		// A missing key reads as 0 and is skipped, so at most five codes are restored.
		_code = LoadCampaignStoryPrefsValue("season_story_largeStart_" + UserDataManager.UserData.GetUserIndex(), _season);
		if (_code != 0)
			_largeTalkList.Add(_code);

		_code = LoadCampaignStoryPrefsValue("story_largeStart_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _season);
		if (_code != 0)
			_largeTalkList.Add(_code);
		
		_code = LoadCampaignStoryPrefsValue("story_largeEnd_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _season);
		if (_code != 0)
			_largeTalkList.Add(_code);
		
		_code = LoadCampaignStoryPrefsValue("story_smallStart_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _season);
		if (_code != 0)
			_smallTalkList.Add( _code);
		
		_code = LoadCampaignStoryPrefsValue("story_smallEnd_" + UserDataManager.UserData.GetUserIndex() + "_" + GetCampaignStoryStage(_season), _season);
		if (_code != 0)
			_smallTalkList.Add( _code);
	}
	
	static int LoadCampaignStoryPrefsValue(string _key, int _season)
	{
		if (_season != (int)SEASON_ENUM_START)
			_key += "_" + _season;

		return PlayerPrefs.GetInt(_key);
	}
	
	public static void SaveChapterStatePrefs()
	{
		// Writes the new-chapter index of every season, not only the season that changed.
		for (int _i = 0; _i < (int)SEASON_MAX; ++_i)
		{
			string _key = "_chapter" + UserDataManager.UserData.GetUserIndex();

			if (_i != (int)SEASON_ENUM_START)
				_key += "_" + _i;
			
			PlayerPrefs.SetString(_key, _campaignNewOpen[_i].ToString());
		}
		
		PlayerPrefs.Save();
	}
	
	public static void LoadChapterStatePrefs(int _season)
	{
		string _chapterOpens = string.Empty;		
		string _key = "_chapter" + UserDataManager.UserData.GetUserIndex();

		if (_season != (int)SEASON_ENUM_START)
			_key += "_" + _season;

		_chapterOpens = PlayerPrefs.GetString(_key);
		
		GameUtil.Log("LoadChapterStatePrefs Season : " + ((int)_season + 1) + "_" + _chapterOpens);
		
		if (false == string.IsNullOrEmpty(_chapterOpens))
		{
			// int.Parse throws if the stored text is not a whole number.
			_campaignNewOpen[_season] = int.Parse(_chapterOpens);
		}
		else
		{
			_campaignNewOpen[_season] = 0;
		}
	}
	
	public static void SaveLastPlayStagePrefs()
	{
		string _regex = ",";
		
		string _data = string.Empty;

		for (int _i = 0; _i < (int)SEASON_MAX; ++_i)
		{
			_data = string.Empty;
			
			// Each season is stored as "level,number,"; for example, level 1 stage 7 becomes
			// "1,7,".
			_data += _targetPlayStageLevel[_i].ToString() + _regex;
			_data += _targetPlayStageNumber[_i].ToString() + _regex;
			
			string _key = "_lastPlayStage" + UserDataManager.UserData.GetUserIndex();
			if (_i != (int)SEASON_ENUM_START)
				_key += "_" + _i;
			
			PlayerPrefs.SetString(_key, _data);
		}
		
		PlayerPrefs.Save();
	}
	
	public static void LoadLastPlayStagePrefs(int _season)
	{
		string _targetLevelAndNumber = string.Empty;		
		string _key = "_lastPlayStage" + UserDataManager.UserData.GetUserIndex();

		if (_season != (int)SEASON_ENUM_START)
			_key += "_" + _season;
		
		_targetLevelAndNumber = PlayerPrefs.GetString(_key);
		
		GameUtil.Log("LoadChapterStatePrefs Season : " + ((int)_season + 1) + "_" + _targetLevelAndNumber);
		
		if (false == string.IsNullOrEmpty(_targetLevelAndNumber))
		{
			string[] _lastStageArray = _targetLevelAndNumber.Split(new char[1]{','});
			
			int _extractIndex = 0;
			
			_targetPlayStageLevel[_season]  = int.Parse(_lastStageArray[_extractIndex++]);
			_targetPlayStageNumber[_season] = int.Parse(_lastStageArray[_extractIndex++]);
			
			// If the saved stage is past the reached progress for its level, the last play info
			// resets to level 0, stage 0. When no progress is loaded for the season, no check is
			// done.
			if (_stageLevelNumberDic.ContainsKey(_season))
			{
				int[] _level = _stageLevelNumberDic[_season];

				if (_targetPlayStageNumber[_season] > _level[_targetPlayStageLevel[_season]])
				{
					_targetPlayStageLevel[_season] = 0;
					_targetPlayStageNumber[_season] = 0;
				}
			}
		}
	}	

	/// <summary>
	/// Returns the difficulty level (0 to 2) at which the chapter is currently reached. For each
	/// level it looks at that level's reached stage. If the chapter starts at or after that stage,
	/// it stops. If the stage falls inside the chapter, it records the level and stops. If the
	/// chapter is already passed, it records the level and goes on only when every battle has three
	/// stars and the level is 0. Example: for a chapter of stages 11 to 20 with level 0 at 25 and
	/// all stars, level 1 at 15 gives 1, and level 1 at 5 gives 0.
	/// </summary>
	public static int LockLevel(CampaignModeChapterBasic _chapterBasic)
	{
		int _season = _chapterBasic._seasonType;
		int _lockLevel = 0;
		int _clearStageLastNumber = CampaignModeData.Data(_season).GetLastIndexByChapter(_chapterBasic._index);
		int _chapterStartNumber = CampaignModeData.Data(_season).GetStartIndexByChapter(_chapterBasic._index);
		
		int _level1StageNumber = 0;

		for (int _i = 0; _i < 3; ++_i)
		{
			_level1StageNumber = GetStageNumber(_season, _i);
			if (_chapterStartNumber >= _level1StageNumber)
				break;
			else if (_clearStageLastNumber < _level1StageNumber)
				_lockLevel = _i;
			else
			{
				_lockLevel = _i;
				break;
			}

			int _stageStarSum = 0;
			for (int _j = 0; _j < _chapterBasic._campaignModeBattleList.Count; ++_j)
			{
				int _star = GetStageClearStar(_season, _i, _chapterBasic._campaignModeBattleList[_j]._index);
				// A zero means the stage is not cleared; it ends the sum early so the full-star
				// test below fails.
				if (_star == 0)
				{
					break;
				}
				_stageStarSum += _star;
			}
			
			if (_stageStarSum != _chapterBasic._campaignModeBattleList.Count * 3)
				break;
			else if (_i == 1)
				break;
		}
		
		return _lockLevel;
	}

	public static bool IsShowCheckSeasonPrologueStroy(int _season)
	{
        // The prologue is shown only for an open season that has a prologue code, once its check
        // season's level 0 progress has passed the stage limit and its own level 0 progress is at
        // most 1.
        if (CampaignModeData.Data(_season).GetOpenSeason() == 0)
			return false;

        if (CampaignModeData.Data(_season).GetSeasonPrologueStroyCode() == 0)
			return false;			
        
		if (GetStageNumber(CampaignModeData.Data(_season).GetCheckSeasonType(), 0) <= CampaignModeData.Data(_season).GetStageLimit())
			return false;
		
		if (GetStageNumber(_season, 0) > 1)
			return false;
		
		return true;
	}
}
