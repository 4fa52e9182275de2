/*
 * Keeps process-wide state for the special modes (rune, event and growth): a per-mode "new stage"
 * flag, a per-mode list of played item indices, and per-tab rune stage progress. The flags and
 * index lists are saved to PlayerPrefs under keys suffixed with the current user index, so loading
 * and saving need UserDataManager to already hold that user. LoadSpecialModePlayerPrefs restores
 * the flags and lists. Setters and AddPlayIndexListByType write through to PlayerPrefs
 * immediately. Rune progress lives only in memory.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SpecialModeManager
{
	/// <summary>
	/// Mode and tab currently selected in the special-mode UI. They are only stored and returned
	/// here.
	/// </summary>
	private static SpecialModeType _selectModeType;

	private static int _selectModeTabIndex = 0;

	/// <summary>
	/// New-stage flags, one per mode. A value of 1 marks a new stage, as read by
	/// IsSpecialModeNewStageByType.
	/// </summary>
	private static int _newStageRuneState = 0;

	private static int _newStageEventState = 0;

	private static int _newStageGrowthState = 0;

	private static List<int> _runeModeItemPlayIndexList = new List<int>();

	private static List<int> _eventModeItemPlayIndexList = new List<int>();

	private static List<int> _growthModeItemPlayIndexList = new List<int>();

	/// <summary>
	/// Maps a rune tab index to the highest stage index the player may enter in that tab.
	/// UpdateRuneStageClearData advances it.
	/// </summary>
	private static Dictionary<int, int> _runeModeStageClearList = new Dictionary<int, int>();

	/// <summary>
	/// Date string of the last check, compared against GlobalDateManager.GetTodayDate.
	/// </summary>
	private static string _saveWeekData = string.Empty;

	/// <summary>
	/// Number of play indices stored per PlayerPrefs key when the lists are saved in chunks.
	/// </summary>
	private static readonly int _collectionSplitSize = 30;

	public static SpecialModeType GetCurrentModeType()
	{
		return _selectModeType;
	}

	public static int GetCurrentTabIndex()
	{
		return _selectModeTabIndex;
	}

	public static void SetCurrentModeType(SpecialModeType _type)
	{
		_selectModeType = _type;
	}

	public static void SetCurrentTabIndex(int _index)
	{
		_selectModeTabIndex = _index;
	}

	/// <summary>
	/// Empties the play lists and rune progress. The new-stage flags and the saved date are kept.
	/// </summary>
	public static void ReGameInit()
	{
		_runeModeItemPlayIndexList.Clear();
		_eventModeItemPlayIndexList.Clear();
		_growthModeItemPlayIndexList.Clear();
		_runeModeStageClearList.Clear();
	}

	public static void SaveCheckSpecialModeWeek()
	{
		PlayerPrefs.SetString("_userSpecialModeWeek" + UserDataManager.UserData.GetUserIndex(), _saveWeekData);
		PlayerPrefs.Save();
	}

	public static void CheckSpecialModeWeek()
	{
		// The saved value is read from PlayerPrefs only while the in-memory copy is empty, so
		// later calls compare against memory.
		if (string.IsNullOrEmpty(_saveWeekData))
		{
			_saveWeekData = PlayerPrefs.GetString("_userSpecialModeWeek" + UserDataManager.UserData.GetUserIndex());
		}
		// When the date differs, the growth mode is flagged as new and the new date is stored.
		// This happens at most once per date.
		if (_saveWeekData != GlobalDateManager.GetTodayDate())
		{
			_saveWeekData = GlobalDateManager.GetTodayDate();
			SetNewStageSpecialMode(SpecialModeType.SMT_GROWTH, 1);
			SaveCheckSpecialModeWeek();
		}
	}

	public static void LoadSpecialModePlayerPrefs()
	{
		LoadSpecialModeNewStageByType(SpecialModeType.SMT_RUNE);
		LoadSpecialModeNewStageByType(SpecialModeType.SMT_EVENT);
		LoadSpecialModeNewStageByType(SpecialModeType.SMT_GROWTH);
		LoadSpecialModePlayIndexPlayerPrefsByType(SpecialModeType.SMT_RUNE);
		LoadSpecialModePlayIndexPlayerPrefsByType(SpecialModeType.SMT_EVENT);
		LoadSpecialModePlayIndexPlayerPrefsByType(SpecialModeType.SMT_GROWTH);
	}

	private static void LoadSpecialModeNewStageByType(SpecialModeType _type)
	{
		// A missing key reads as 0, which means not new.
		int state = PlayerPrefs.GetInt("_specialModeNewStageState_" + ((int)_type).ToString() + "_" + UserDataManager.UserData.GetUserIndex());
		switch (_type)
		{
		case SpecialModeType.SMT_RUNE:
			_newStageRuneState = state;
			break;
		case SpecialModeType.SMT_EVENT:
			_newStageEventState = state;
			break;
		case SpecialModeType.SMT_GROWTH:
			_newStageGrowthState = state;
			break;
		}
	}

	/// <summary>
	/// Rebuilds one mode's list from chunk keys numbered from 1 upward. Reading stops at the first
	/// empty chunk or at a chunk with fewer than _collectionSplitSize comma pieces. Saved text ends
	/// with a comma, so a full chunk of 30 values splits into 31 pieces and reading continues to
	/// the next key.
	/// </summary>
	private static void LoadSpecialModePlayIndexPlayerPrefsByType(SpecialModeType _type)
	{
		List<int> playIndexList = null;
		switch (_type)
		{
		case SpecialModeType.SMT_RUNE:
			playIndexList = _runeModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_EVENT:
			playIndexList = _eventModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_GROWTH:
			playIndexList = _growthModeItemPlayIndexList;
			break;
		}
		if (playIndexList == null)
		{
			return;
		}
		playIndexList.Clear();
		int chunkNumber = 0;
		while (true)
		{
			chunkNumber++;
			string key = "_SpecialModePlayIndexList_" + ((int)_type).ToString() + "_" + chunkNumber + "_" + UserDataManager.UserData.GetUserIndex();
			string savedText = PlayerPrefs.GetString(key);
			if (string.IsNullOrEmpty(savedText))
			{
				break;
			}
			string[] savedPieces = savedText.Split(',');
			for (int i = 0; i < savedPieces.Length; i++)
			{
				if (!string.IsNullOrEmpty(savedPieces[i]))
				{
					// int.Parse throws if a stored piece is not a number.
					playIndexList.Add(int.Parse(savedPieces[i]));
				}
			}
			if (savedPieces.Length < _collectionSplitSize)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Writes one mode's flag under the same key that LoadSpecialModeNewStageByType reads.
	/// </summary>
	public static void SaveSpecialModeNewStageState(SpecialModeType _type)
	{
		string key = "_specialModeNewStageState_" + ((int)_type).ToString() + "_" + UserDataManager.UserData.GetUserIndex();
		int state = 0;
		switch (_type)
		{
		case SpecialModeType.SMT_RUNE:
			state = _newStageRuneState;
			break;
		case SpecialModeType.SMT_EVENT:
			state = _newStageEventState;
			break;
		case SpecialModeType.SMT_GROWTH:
			state = _newStageGrowthState;
			break;
		}
		PlayerPrefs.SetInt(key, state);
		GameUtil.Log(key + " : " + state);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Rewrites only the last chunk, the one holding the newest entries. This works because
	/// AddPlayIndexListByType appends one entry at a time and saves after each append. Chunks
	/// before it are left untouched.
	/// </summary>
	public static void SaveSpecialModePlayIndexPlayerPrefs(SpecialModeType _type)
	{
		List<int> playIndexList = null;
		switch (_type)
		{
		case SpecialModeType.SMT_RUNE:
			playIndexList = _runeModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_EVENT:
			playIndexList = _eventModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_GROWTH:
			playIndexList = _growthModeItemPlayIndexList;
			break;
		}
		// Chunk index of the last element. For example, with 30 entries it is 29/30 = 0, so key
		// chunk 1 holds items 0 to 29. With 31 entries it is 30/30 = 1, so key chunk 2 holds item
		// 30. An empty list gives chunk 0 and an empty string.
		int chunkIndex = Mathf.Max(0, playIndexList.Count - 1) / _collectionSplitSize;
		string key = "_SpecialModePlayIndexList_" + ((int)_type).ToString() + "_" + (chunkIndex + 1) + "_" + UserDataManager.UserData.GetUserIndex();
		string separator = ",";
		string savedText = string.Empty;
		for (int i = chunkIndex * _collectionSplitSize; i < playIndexList.Count; i++)
		{
			// Each value is followed by a comma, including the last one. The loader skips the
			// empty piece this leaves.
			savedText = savedText + playIndexList[i] + separator;
		}
		PlayerPrefs.SetString(key, savedText);
		GameUtil.Log(key + " : " + savedText);
		PlayerPrefs.Save();
	}

	public static bool IsSpecialDungunClear(SpecialModeType _type, int _index)
	{
		SpecialModeBattleBasic battleBasicByTypeAndIndex = SpecialModeData.GetBattleBasicByTypeAndIndex(_type, _index);
		if (battleBasicByTypeAndIndex == null)
		{
			return false;
		}
		// Position of this battle within its type's data, as returned by SpecialModeData.
		int basicArrayByTypeAndBasic = SpecialModeData.GetBasicArrayByTypeAndBasic(_type, battleBasicByTypeAndIndex);
		int value = 0;
		// Progress is read from the rune tab map whatever _type is. The stage counts as cleared
		// only when the stored value exceeds that position plus one. For example, position 2 needs
		// a stored value of 4 or more.
		if (_runeModeStageClearList.TryGetValue(battleBasicByTypeAndIndex._tabIndex, out value) && value > basicArrayByTypeAndBasic + 1)
		{
			return true;
		}
		return false;
	}

	public static bool IsPlayIndexCheck(SpecialModeType _t, int _index)
	{
		List<int> playIndexList = null;
		switch (_t)
		{
		case SpecialModeType.SMT_RUNE:
			playIndexList = _runeModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_EVENT:
			playIndexList = _eventModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_GROWTH:
			playIndexList = _growthModeItemPlayIndexList;
			break;
		}
		if (playIndexList == null)
		{
			return false;
		}
		if (playIndexList.Contains(_index))
		{
			return true;
		}
		return false;
	}

	public static bool IsSpecialModeNewStageByType(SpecialModeType _t)
	{
		int specialModeMinLimitCampaignStage = SpecialModeData.GetSpecialModeMinLimitCampaignStage(_t);
		// Only modes whose minimum campaign stage is strictly below the player's current stage can
		// show as new.
		if (specialModeMinLimitCampaignStage < UserCampaignManager.GetStageNumber())
		{
			int newStageState = 0;
			switch (_t)
			{
			case SpecialModeType.SMT_RUNE:
				newStageState = _newStageRuneState;
				break;
			case SpecialModeType.SMT_EVENT:
				newStageState = _newStageEventState;
				break;
			case SpecialModeType.SMT_GROWTH:
				newStageState = _newStageGrowthState;
				break;
			}
			if (newStageState == 1)
			{
				return true;
			}
		}
		return false;
	}

	public static void SetNewStageSpecialMode(SpecialModeType _t, int _state)
	{
		switch (_t)
		{
		case SpecialModeType.SMT_RUNE:
			_newStageRuneState = _state;
			break;
		case SpecialModeType.SMT_EVENT:
			_newStageEventState = _state;
			break;
		case SpecialModeType.SMT_GROWTH:
			_newStageGrowthState = _state;
			break;
		}
		// Each change is persisted immediately.
		SaveSpecialModeNewStageState(_t);
	}

	public static void AddPlayIndexListByType(SpecialModeType _t, int _index)
	{
		List<int> playIndexList = null;
		switch (_t)
		{
		case SpecialModeType.SMT_RUNE:
			playIndexList = _runeModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_EVENT:
			playIndexList = _eventModeItemPlayIndexList;
			break;
		case SpecialModeType.SMT_GROWTH:
			playIndexList = _growthModeItemPlayIndexList;
			break;
		}
		if (playIndexList == null)
		{
			return;
		}
		// Duplicates are ignored, so each index appears once and no save happens for a repeat.
		if (playIndexList.Contains(_index))
		{
			return;
		}
		playIndexList.Add(_index);
		SaveSpecialModePlayIndexPlayerPrefs(_t);
	}

	public static void SetRuneStageClearData(int _tabIndex, int _stageIndex)
	{
		if (_runeModeStageClearList.ContainsKey(_tabIndex))
		{
			_runeModeStageClearList[_tabIndex] = _stageIndex;
		}
		else
		{
			_runeModeStageClearList.Add(_tabIndex, _stageIndex);
		}
	}

	public static bool IsRuneStagePossibillty(SpecialModeBattleBasic _modeBattleBasic)
	{
		// A stage is enterable when its index does not exceed the tab's stored value. A tab with
		// no entry allows nothing.
		if (_runeModeStageClearList.ContainsKey(_modeBattleBasic._tabIndex) && _modeBattleBasic._stageIndex <= _runeModeStageClearList[_modeBattleBasic._tabIndex])
		{
			return true;
		}
		return false;
	}

	public static void UpdateRuneStageClearData(SpecialModeBattleBasic _modeBattleBasic)
	{
		if (!_runeModeStageClearList.ContainsKey(_modeBattleBasic._tabIndex))
		{
			return;
		}
		// Progress advances by one only when the battle just played is the current frontier stage.
		// Replaying an earlier stage changes nothing.
		if (_modeBattleBasic._stageIndex != _runeModeStageClearList[_modeBattleBasic._tabIndex])
		{
			return;
		}
		_runeModeStageClearList[_modeBattleBasic._tabIndex] = _modeBattleBasic._stageIndex + 1;
	}
}
