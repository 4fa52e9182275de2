/*
 * Static battle helpers for a grid of characters stored in flat lists, where a list position
 * divided by the grid height gives its line and the remainder gives its slot. Init must run first:
 * it sets that height, loads the ban-buff entry for the current battle mode, and empties the
 * per-team inducing-chaos lists that the target searches consult. CallTurnTargetList picks an
 * enemy or ally list from the owner's buffs, finds a primary position through SearchEnemyTarget or
 * SearchOwnerTarget and the SearchType routines, then widens it into an area with
 * SearchMultiTarget. ProcessAttack and ProcessBuff apply damage and buffs to such a list through
 * CreateBuffProcess. GetUITargetListUtil repeats the targeting without random picks for display,
 * and TurnEndDieCharSort moves dead characters to the back of each slot column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BattlePlayLibrary
{
	/// <summary>
	/// Grid height, the number of slots in one line; it stays 3 until Init replaces it. Adding it
	/// to a position moves to the same slot on the next line.
	/// </summary>
	private static int _maxHeightLine = 3;

	/// <summary>
	/// Scratch buffer shared by every SearchTypeRandom call; it is cleared at the start of each
	/// call, so its contents mean nothing between calls.
	/// </summary>
	private static List<int> _searchGridList = new List<int>();

	/// <summary>
	/// Ban entry for the current battle mode, loaded by Init; while it is null, CreateBuffProcess
	/// bans no buff code.
	/// </summary>
	private static BanBuffBasic _banBuffBasic = null;

	/// <summary>
	/// Blue characters registered through AddInducingChaosChar, kept in ascending grid-index order
	/// so element 0 has the lowest index; while the list is non-empty, blue's owner and enemy
	/// searches all resolve to that element.
	/// </summary>
	private static List<BattleCharData> _blueInducingChaosCharList = new List<BattleCharData>();

	/// <summary>
	/// Red counterpart of the blue list, kept in the same ascending grid-index order.
	/// </summary>
	private static List<BattleCharData> _redInducingChaosCharList = new List<BattleCharData>();

	/// <summary>
	/// Element 0 is the lowest grid index after sorting. An empty list throws, so callers check
	/// IsInducingChaosChar first, as SearchOwnerTarget and SearchEnemyTarget do. Any team value
	/// other than blue reads the red list.
	/// </summary>
	public static int GetInducingChaosCharGridIndex(TeamType _teamType)
	{
		if (_teamType == TeamType.TEAM_BLUE)
		{
			return _blueInducingChaosCharList[0].GetGridIndex();
		}
		return _redInducingChaosCharList[0].GetGridIndex();
	}

	/// <summary>
	/// Any team value other than blue is answered from the red list.
	/// </summary>
	public static bool IsInducingChaosChar(TeamType _teamType)
	{
		if (_teamType == TeamType.TEAM_BLUE)
		{
			return 0 < _blueInducingChaosCharList.Count;
		}
		return 0 < _redInducingChaosCharList.Count;
	}

	/// <summary>
	/// A character already in its team's list is not added again, and characters on neither team
	/// are ignored. Each add re-sorts so element 0 stays the lowest grid index.
	/// </summary>
	public static void AddInducingChaosChar(BattleCharData _battleCharData)
	{
		TeamType team = _battleCharData.GetTeam();
		if (team == TeamType.TEAM_BLUE)
		{
			if (!_blueInducingChaosCharList.Contains(_battleCharData))
			{
				_blueInducingChaosCharList.Add(_battleCharData);
				SortInducingChaosCharList(_blueInducingChaosCharList);
			}
		}
		else if (team == TeamType.TEAM_RED && !_redInducingChaosCharList.Contains(_battleCharData))
		{
			_redInducingChaosCharList.Add(_battleCharData);
			SortInducingChaosCharList(_redInducingChaosCharList);
		}
	}

	/// <summary>
	/// Removing a character that is not listed changes nothing.
	/// </summary>
	public static void RemoveInducingChaosChar(BattleCharData _battleCharData)
	{
		TeamType team = _battleCharData.GetTeam();
		if (team == TeamType.TEAM_BLUE)
		{
			if (_blueInducingChaosCharList.Contains(_battleCharData))
			{
				_blueInducingChaosCharList.Remove(_battleCharData);
				SortInducingChaosCharList(_blueInducingChaosCharList);
			}
		}
		else if (team == TeamType.TEAM_RED && _redInducingChaosCharList.Contains(_battleCharData))
		{
			_redInducingChaosCharList.Remove(_battleCharData);
			SortInducingChaosCharList(_redInducingChaosCharList);
		}
	}

	private static void SortInducingChaosCharList(List<BattleCharData> _sortList)
	{
		// Orders by the grid index read at sort time. DieCharSort later rewrites grid indices
		// without re-sorting these lists, so the order is only refreshed on the next add or
		// remove.
		_sortList.Sort((BattleCharData x, BattleCharData y) => x.GetGridIndex().CompareTo(y.GetGridIndex()));
	}

	/// <summary>
	/// Must run before any search: the height feeds every position calculation below, the ban entry
	/// comes from the mode reported by BattlePlayManager, and clearing both chaos lists keeps
	/// characters from a previous battle out of this one.
	/// </summary>
	public static void Init(int _height)
	{
		_maxHeightLine = _height;
		_banBuffBasic = BanBuffInfoData.GetBanBuffBasicByBattleModeType(BattlePlayManager.GetBattleModeType());
		_blueInducingChaosCharList.Clear();
		_redInducingChaosCharList.Clear();
	}

	public static int GetGridHeight()
	{
		return _maxHeightLine;
	}

	/// <summary>
	/// Returns false as soon as one escort character is dead. Null entries, entries without
	/// character data and non-escort characters are skipped, so an empty list or one with no escort
	/// returns true.
	/// </summary>
	public static bool IsEscortModeLiveTarget(List<BattleCharData> _battleCharList)
	{
		int count = _battleCharList.Count;
		for (int i = 0; i < count; i++)
		{
			BattleCharData battleCharData = _battleCharList[i];
			if (battleCharData == null || battleCharData.GetChar() == null || !battleCharData.IsBattleCharByEscort())
			{
				continue;
			}
			if (battleCharData.IsDie())
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Counts characters that are alive, have character data and are not CT_RECOVERY; for example a
	/// living attacker, a dead attacker and a living recovery character give 1.
	/// </summary>
	public static int GetBattleCharLiveAttackerCount(List<BattleCharData> _battleCharList)
	{
		int liveCount = 0;
		for (int i = 0; i < _battleCharList.Count; i++)
		{
			if (!_battleCharList[i].IsDie() && _battleCharList[i].GetChar() != null && _battleCharList[i].GetChar()._type != (int)CharType.CT_RECOVERY)
			{
				liveCount++;
			}
		}
		return liveCount;
	}

	/// <summary>
	/// The turn is skipped when the owner has buff sub-type 12, has no character data, or is a
	/// recovery character that also has sub-type 14.
	/// </summary>
	public static bool IsTurnPass(BattleCharData _ownerData)
	{
		if (_ownerData.IsBuffSubType(12))
		{
			return true;
		}
		if (_ownerData.GetChar() == null || (_ownerData.GetChar()._type == (int)CharType.CT_RECOVERY && _ownerData.IsBuffSubType(14)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The enemy list is handed back as the owner's side only when the owner has sub-type 10 and
	/// has neither sub-type 28 nor a chaos character on its team; every other case keeps the
	/// owner's own list.
	/// </summary>
	public static List<BattleCharData> GetOwnerList(BattleCharData _ownerData, List<BattleCharData> _ownerList, List<BattleCharData> _enemyList)
	{
		if (!_ownerData.IsBuffSubType(28) && !IsInducingChaosChar(_ownerData.GetTeam()) && _ownerData.IsBuffSubType(10))
		{
			return _enemyList;
		}
		return _ownerList;
	}

	/// <summary>
	/// Any of sub-type 28, sub-type 10 or a chaos character on the owner's team makes the owner's
	/// own list the enemy side. With sub-type 28 or a chaos character, this and GetOwnerList both
	/// return the owner's list.
	/// </summary>
	public static List<BattleCharData> GetEnemyList(BattleCharData _ownerData, List<BattleCharData> _ownerList, List<BattleCharData> _enemyList)
	{
		if (_ownerData.IsBuffSubType(28) || _ownerData.IsBuffSubType(10) || IsInducingChaosChar(_ownerData.GetTeam()))
		{
			return _ownerList;
		}
		return _enemyList;
	}

	/// <summary>
	/// Scans for the character with this sequence and returns its grid index; if that character is
	/// dead, the scan restarts from the top with sequence + 1. Example: sequence 1 dead, sequence 2
	/// alive at grid index 4, so 4 is returned. When no character has the sequence, it logs and
	/// returns 0, the same value as grid index 0.
	/// </summary>
	public static int SearchLiveCharIndexBySequence(List<BattleCharData> _gridList, byte _sequence)
	{
		for (int i = 0; i < _gridList.Count; i++)
		{
			if (_gridList[i].GetSequence() != _sequence)
			{
				continue;
			}
			if (_gridList[i].IsDie())
			{
				return SearchLiveCharIndexBySequence(_gridList, ++_sequence);
			}
			return _gridList[i].GetGridIndex();
		}
		GameUtil.Log("SearchLiveCharIndexBySequence : Error - " + _sequence + " - " + _gridList.Count);
		return 0;
	}

	/// <summary>
	/// A position outside the list starts from sequence 1. Otherwise it follows the GetNextTurnChar
	/// link of the character at that position, recursing from a dead character's grid index, which
	/// is used directly as a list position.
	/// </summary>
	public static int SearchSequenceTurnChar(List<BattleCharData> _gridList, int _gridID)
	{
		if (_gridID < 0 || _gridID >= _gridList.Count)
		{
			return SearchLiveCharIndexBySequence(_gridList, 1);
		}
		BattleCharData battleCharData = _gridList[_gridID];
		BattleCharData nextTurnChar = battleCharData.GetNextTurnChar();
		if (nextTurnChar.IsDie())
		{
			return SearchSequenceTurnChar(_gridList, nextTurnChar.GetGridIndex());
		}
		return nextTurnChar.GetGridIndex();
	}

	/// <summary>
	/// Walks one slot column from _gridID toward later lines and returns the first living position,
	/// or -1. Example with height 3 and 9 entries, starting at 1: checks 1, 4, 7.
	/// </summary>
	public static int SearchTargetGridNextLiveFirst(List<BattleCharData> _gridList, int _gridID)
	{
		int count = _gridList.Count;
		int gridIndex = _gridID;
		while (gridIndex < count)
		{
			BattleCharData battleCharData = _gridList[gridIndex];
			if (!battleCharData.IsDie())
			{
				return gridIndex;
			}
			gridIndex += _maxHeightLine;
		}
		return -1;
	}

	/// <summary>
	/// Returns the second living position in the column, or the only living one when just one is
	/// alive, or -1. Example: 1 dead, 4 and 7 alive gives 7; only 1 alive gives 1.
	/// </summary>
	public static int SearchTargetGridNextLiveSecond(List<BattleCharData> _gridList, int _gridID)
	{
		int result = -1;
		int count = _gridList.Count;
		int gridIndex = _gridID;
		while (gridIndex < count)
		{
			BattleCharData battleCharData = _gridList[gridIndex];
			if (!battleCharData.IsDie())
			{
				if (result == -1)
				{
					result = gridIndex;
				}
				else
				{
					result = gridIndex;
					break;
				}
			}
			gridIndex += _maxHeightLine;
		}
		return result;
	}

	/// <summary>
	/// Returns the living position furthest down the column, or -1 when the column has no living
	/// character.
	/// </summary>
	public static int SearchTargetGridNextLiveLast(List<BattleCharData> _gridList, int _gridID)
	{
		int result = -1;
		int count = _gridList.Count;
		int gridIndex = _gridID;
		while (gridIndex < count)
		{
			BattleCharData battleCharData = _gridList[gridIndex];
			if (!battleCharData.IsDie())
			{
				result = gridIndex;
			}
			gridIndex += _maxHeightLine;
		}
		return result;
	}

	/// <summary>
	/// Tries the given column first, then the later columns up to height - 1, then every column
	/// from 0 again, including the ones already tried. Example with height 3, starting column 1: 1,
	/// 2, then 0, 1, 2. It returns -1 only when no column holds a living character.
	/// </summary>
	public static int SearchTypeFirst(List<BattleCharData> _gridList, int _gridID)
	{
		int targetIndex = SearchTargetGridNextLiveFirst(_gridList, _gridID);
		if (targetIndex == -1)
		{
			for (_gridID++; _gridID < _maxHeightLine; _gridID++)
			{
				targetIndex = SearchTargetGridNextLiveFirst(_gridList, _gridID);
				if (targetIndex != -1)
				{
					break;
				}
			}
			if (targetIndex == -1)
			{
				for (_gridID = 0; _gridID < _maxHeightLine; _gridID++)
				{
					targetIndex = SearchTargetGridNextLiveFirst(_gridList, _gridID);
					if (targetIndex != -1)
					{
						break;
					}
				}
			}
		}
		return targetIndex;
	}

	/// <summary>
	/// Uses the same column fallback order as SearchTypeFirst but takes the last living position in
	/// each column.
	/// </summary>
	public static int SearchTypeLast(List<BattleCharData> _gridList, int _gridID)
	{
		int targetIndex = SearchTargetGridNextLiveLast(_gridList, _gridID);
		if (targetIndex == -1)
		{
			for (_gridID++; _gridID < _maxHeightLine; _gridID++)
			{
				targetIndex = SearchTargetGridNextLiveLast(_gridList, _gridID);
				if (targetIndex != -1)
				{
					break;
				}
			}
			if (targetIndex == -1)
			{
				for (_gridID = 0; _gridID < _maxHeightLine; _gridID++)
				{
					targetIndex = SearchTargetGridNextLiveLast(_gridList, _gridID);
					if (targetIndex != -1)
					{
						break;
					}
				}
			}
		}
		return targetIndex;
	}

	/// <summary>
	/// Uses the same column fallback order as SearchTypeFirst but takes the second living position
	/// in each column.
	/// </summary>
	public static int SearchTypeSecond(List<BattleCharData> _gridList, int _gridID)
	{
		int targetIndex = SearchTargetGridNextLiveSecond(_gridList, _gridID);
		if (targetIndex == -1)
		{
			for (_gridID++; _gridID < _maxHeightLine; _gridID++)
			{
				targetIndex = SearchTargetGridNextLiveSecond(_gridList, _gridID);
				if (targetIndex != -1)
				{
					break;
				}
			}
			if (targetIndex == -1)
			{
				for (_gridID = 0; _gridID < _maxHeightLine; _gridID++)
				{
					targetIndex = SearchTargetGridNextLiveSecond(_gridList, _gridID);
					if (targetIndex != -1)
					{
						break;
					}
				}
			}
		}
		return targetIndex;
	}

	/// <summary>
	/// Collects the list positions of living characters, not their GetGridIndex values, and picks
	/// one by indexing the buffer with PlayRandomManager.GetRandom(0, Count). Returns -1 when
	/// nobody is alive.
	/// </summary>
	public static int SearchTypeRandom(List<BattleCharData> _gridList)
	{
		_searchGridList.Clear();
		for (int i = 0; i < _gridList.Count; i++)
		{
			if (!_gridList[i].IsDie())
			{
				_searchGridList.Add(i);
			}
		}
		if (_searchGridList.Count == 0)
		{
			return -1;
		}
		return _searchGridList[PlayRandomManager.GetRandom(0, _searchGridList.Count)];
	}

	/// <summary>
	/// Returns the grid index of the living character with the lowest sequence, or -1. The strict
	/// comparison keeps the first of equal sequences, and a character whose sequence is
	/// byte.MaxValue is never chosen because the start value is already that.
	/// </summary>
	public static int SearchTypeFirstSequence(List<BattleCharData> _gridList)
	{
		int result = -1;
		byte minSequence = byte.MaxValue;
		for (int i = 0; i < _gridList.Count; i++)
		{
			if (!_gridList[i].IsDie() && _gridList[i].GetSequence() < minSequence)
			{
				minSequence = _gridList[i].GetSequence();
				result = _gridList[i].GetGridIndex();
			}
		}
		return result;
	}

	/// <summary>
	/// Sub-type 18 on the owner forces the First search whatever the skill asks for. Next-sequence
	/// searches start from the owner's own grid index, not _gridID, and any search type not matched
	/// here, random included, ends in SearchTypeRandom.
	/// </summary>
	public static int SearchTarget(BattleCharData _ownerData, List<BattleCharData> _gridList, int _gridID, int _searchType)
	{
		if (_ownerData.IsBuffSubType(18) || _searchType == (int)SkillTargetSearchType.STST_FIRST)
		{
			return SearchTypeFirst(_gridList, _gridID);
		}
		if (_searchType == (int)SkillTargetSearchType.STST_LAST)
		{
			return SearchTypeLast(_gridList, _gridID);
		}
		if (_searchType == (int)SkillTargetSearchType.STST_SECOND)
		{
			return SearchTypeSecond(_gridList, _gridID);
		}
		if (_searchType == (int)SkillTargetSearchType.STST_SUPPORT_NEXT_SEQUENCE)
		{
			return SearchSequenceTurnChar(_gridList, _ownerData.GetGridIndex());
		}
		return SearchTypeRandom(_gridList);
	}

	/// <summary>
	/// Precedence: sub-type 28 targets the owner itself, then a chaos character on the owner's
	/// team, then the skill's normal search.
	/// </summary>
	public static int SearchOwnerTarget(BattleCharData _ownerData, List<BattleCharData> _gridList, int _gridID, SkillBasic _skillBasic)
	{
		if (_ownerData.IsBuffSubType(28))
		{
			return _ownerData.GetGridIndex();
		}
		TeamType team = _ownerData.GetTeam();
		if (IsInducingChaosChar(team))
		{
			return GetInducingChaosCharGridIndex(team);
		}
		return SearchTarget(_ownerData, _gridList, _gridID, _skillBasic._searchType);
	}

	/// <summary>
	/// Precedence: sub-type 28 targets the owner itself, then the team's chaos character, then the
	/// first living character with sub-type 9, then, unless the owner has sub-type 24, the first
	/// living one with sub-type 17, then the skill's normal search. The scans return list
	/// positions.
	/// </summary>
	public static int SearchEnemyTarget(BattleCharData _ownerData, List<BattleCharData> _gridList, int _gridID, SkillBasic _skillBasic)
	{
		int gridIndex = 0;
		if (_ownerData.IsBuffSubType(28))
		{
			return _ownerData.GetGridIndex();
		}
		TeamType team = _ownerData.GetTeam();
		if (IsInducingChaosChar(team))
		{
			return GetInducingChaosCharGridIndex(team);
		}
		for (gridIndex = 0; gridIndex < _gridList.Count; gridIndex++)
		{
			if (!_gridList[gridIndex].IsDie() && _gridList[gridIndex].IsBuffSubType(9))
			{
				return gridIndex;
			}
		}
		if (!_ownerData.IsBuffSubType(24))
		{
			for (gridIndex = 0; gridIndex < _gridList.Count; gridIndex++)
			{
				if (!_gridList[gridIndex].IsDie() && _gridList[gridIndex].IsBuffSubType(17))
				{
					return gridIndex;
				}
			}
		}
		return SearchTarget(_ownerData, _gridList, _gridID, _skillBasic._searchType);
	}

	/// <summary>
	/// Element 0 is always the primary target, even when dead. The area grows by action type, with
	/// _diePass letting dead characters in; an action type with no branch below returns only the
	/// primary. All positions here are list positions.
	/// </summary>
	public static List<BattleCharData> SearchMultiTarget(BattleCharData _ownerData, List<BattleCharData> _gridList, int _gridID, SkillBasic _skillBasic, bool _diePass)
	{
		List<BattleCharData> list = new List<BattleCharData>();
		list.Add(_gridList[_gridID]);
		// Sub-type 19 on the owner limits the skill to the primary target.
		if (_ownerData != null && _ownerData.IsBuffSubType(19))
		{
			return list;
		}
		// A primary with sub-type 26 also limits the hit to itself, unless the owner is a recovery
		// character or the skill is a boss skill.
		if (list[0].IsBuffSubType(26) && _ownerData.GetChar()._type != (int)CharType.CT_RECOVERY && _skillBasic._isBoss == 0)
		{
			return list;
		}
		// Walks forward along the primary's slot for up to _actionTypeValue lines; the step count
		// includes skipped dead cells, so the value is a distance, not a hit count. Example with
		// height 3, 9 entries, primary 1, value 2: adds 4 and 7.
		if (_skillBasic._actionType == (int)SkillActionType.SAT_PIERCING)
		{
			if (0 < _skillBasic._actionTypeValue)
			{
				int stepCount = 0;
				int count = _gridList.Count;
				int gridIndex = _gridID + _maxHeightLine;
				while (gridIndex < count)
				{
					BattleCharData battleCharData = _gridList[gridIndex];
					if (!battleCharData.IsDie() || _diePass)
					{
						list.Add(_gridList[gridIndex]);
					}
					gridIndex += _maxHeightLine;
					if (++stepCount >= _skillBasic._actionTypeValue)
					{
						break;
					}
				}
			}
			return list;
		}
		// Mirror of piercing toward earlier lines. Example with height 3, primary 7, value 1: adds
		// 4.
		if (_skillBasic._actionType == (int)SkillActionType.SAT_REVERSE_PIERCING)
		{
			if (0 < _skillBasic._actionTypeValue)
			{
				int stepCount = 0;
				int gridIndex = _gridID - _maxHeightLine;
				while (gridIndex >= 0)
				{
					BattleCharData battleCharData = _gridList[gridIndex];
					if (!battleCharData.IsDie() || _diePass)
					{
						list.Add(_gridList[gridIndex]);
					}
					gridIndex -= _maxHeightLine;
					if (++stepCount >= _skillBasic._actionTypeValue)
					{
						break;
					}
				}
			}
			return list;
		}
		// Cross shape: the first loop covers 2 × value + 1 lines in the primary's slot, and the
		// second covers 2 × value + 1 slots in the primary's line, skipping the primary both
		// times. Example with height 3, 9 entries, primary 4, value 1: adds 1 and 7, then 3 and 5.
		if (_skillBasic._actionType == (int)SkillActionType.SAT_RANGE1)
		{
			if (0 < _skillBasic._actionTypeValue)
			{
				int gridIndex = 0;
				int stepCount = 0;
				int count = _gridList.Count;
				// The start can be negative near the top of the grid; such positions are skipped
				// but still count as steps.
				gridIndex = _gridID - _maxHeightLine * _skillBasic._actionTypeValue;
				while (gridIndex < count)
				{
					if (gridIndex != _gridID && gridIndex >= 0 && gridIndex < _gridList.Count)
					{
						BattleCharData battleCharData = _gridList[gridIndex];
						if (!battleCharData.IsDie() || _diePass)
						{
							list.Add(_gridList[gridIndex]);
						}
					}
					gridIndex += _maxHeightLine;
					if (++stepCount >= _skillBasic._actionTypeValue * 2 + 1)
					{
						break;
					}
				}
				stepCount = 0;
				gridIndex = _gridID - _skillBasic._actionTypeValue;
				for (; gridIndex < count; gridIndex++)
				{
					if (0 <= gridIndex && gridIndex / _maxHeightLine == _gridID / _maxHeightLine && gridIndex != _gridID)
					{
						BattleCharData battleCharData = _gridList[gridIndex];
						if (!battleCharData.IsDie() || _diePass)
						{
							list.Add(_gridList[gridIndex]);
						}
					}
					if (++stepCount >= _skillBasic._actionTypeValue * 2 + 1)
					{
						break;
					}
				}
			}
			return list;
		}
		// Square: for each of 2 × value + 1 lines centred on the primary's line, adds 2 × value +
		// 1 slots centred on the primary's slot, clipped to that line, skipping the primary.
		// Example with height 3, primary 4, value 1: adds 0, 1, 2, 3, 5, 6, 7, 8.
		if (_skillBasic._actionType == (int)SkillActionType.SAT_RANGE2)
		{
			if (0 < _skillBasic._actionTypeValue)
			{
				int lineCenter = 0;
				int lineCount = 0;
				int count = _gridList.Count;
				lineCenter = _gridID - _maxHeightLine * _skillBasic._actionTypeValue;
				while (lineCenter < count)
				{
					int slotCount = 0;
					for (int i = lineCenter - _skillBasic._actionTypeValue; i < count; i++)
					{
						if (lineCenter >= 0 && 0 <= i && i / _maxHeightLine == lineCenter / _maxHeightLine && i != _gridID)
						{
							BattleCharData battleCharData = _gridList[i];
							if (!battleCharData.IsDie() || _diePass)
							{
								list.Add(_gridList[i]);
							}
						}
						if (++slotCount >= _skillBasic._actionTypeValue * 2 + 1)
						{
							break;
						}
					}
					lineCenter += _maxHeightLine;
					if (++lineCount >= _skillBasic._actionTypeValue * 2 + 1)
					{
						break;
					}
				}
			}
			return list;
		}
		if (_skillBasic._actionType == (int)SkillActionType.SAT_SPREAD)
		{
			if (0 < _skillBasic._actionTypeValue)
			{
				int gridIndex = 0;
				int stepCount = 0;
				int count = _gridList.Count;
				for (gridIndex = _gridID - _skillBasic._actionTypeValue; gridIndex < count; gridIndex++)
				{
					if (0 <= gridIndex && gridIndex / _maxHeightLine == _gridID / _maxHeightLine && gridIndex != _gridID)
					{
						BattleCharData battleCharData = _gridList[gridIndex];
						if (!battleCharData.IsDie() || _diePass)
						{
							list.Add(_gridList[gridIndex]);
						}
					}
					if (++stepCount >= _skillBasic._actionTypeValue * 2 + 1)
					{
						break;
					}
				}
			}
			return list;
		}
		// Diagonal neighbours with a fixed radius of 1, ignoring _actionTypeValue: in the 3 × 3
		// block around the primary, cells sharing its line or its slot are dropped. Example with
		// height 3, primary 4: adds 0, 2, 6, 8.
		if (_skillBasic._actionType == (int)SkillActionType.SAT_RANGE_X)
		{
			int lineCenter = 0;
			int lineCount = 0;
			int radius = 1;
			int count = _gridList.Count;
			int centerLine = _gridID / _maxHeightLine;
			int centerSlot = _gridID % _maxHeightLine;
			lineCenter = _gridID - _maxHeightLine;
			while (lineCenter < count)
			{
				int slotCount = 0;
				for (int j = lineCenter - radius; j < count; j++)
				{
					if (0 <= lineCenter && 0 <= j && j / _maxHeightLine == lineCenter / _maxHeightLine && j != _gridID && centerLine != j / _maxHeightLine && centerSlot != j % _maxHeightLine)
					{
						BattleCharData battleCharData = _gridList[j];
						if (!battleCharData.IsDie() || _diePass)
						{
							list.Add(_gridList[j]);
						}
					}
					if (++slotCount >= radius * 2 + 1)
					{
						break;
					}
				}
				lineCenter += _maxHeightLine;
				if (++lineCount >= radius * 2 + 1)
				{
					break;
				}
			}
		}
		else if (_skillBasic._actionType == (int)SkillActionType.SAT_RANGE_TRIANGLE)
		{
			// Starting one line forward, line n adds the two cells n slots either side of the
			// primary's slot when they stay on that line. It stops once n exceeds the value,
			// checked after each line, so a value of 0 or 1 still yields the first line. Example
			// with height 5, primary 2, value 2: adds 6, 8, then 10, 14.
			int lineCenter = 0;
			int distance = 1;
			int count = _gridList.Count;
			lineCenter = _gridID + _maxHeightLine;
			while (lineCenter < count)
			{
				int slotCount = 0;
				for (int k = lineCenter - distance; k < count; k++)
				{
					if (0 <= lineCenter && 0 <= k && k / _maxHeightLine == lineCenter / _maxHeightLine && (k == lineCenter + distance || k == lineCenter - distance))
					{
						BattleCharData battleCharData = _gridList[k];
						if (!battleCharData.IsDie() || _diePass)
						{
							list.Add(_gridList[k]);
						}
					}
					if (++slotCount >= distance * 2 + 1)
					{
						break;
					}
				}
				lineCenter += _maxHeightLine;
				if (++distance > _skillBasic._actionTypeValue)
				{
					break;
				}
			}
		}
		else if (_skillBasic._actionType == (int)SkillActionType.SAT_SPREAD_HORIZONTAL && 0 < _skillBasic._actionTypeValue)
		{
			// Moves by whole lines while keeping the slot, value lines either side of the primary.
			// Example with height 3, primary 4, value 1: adds 1 and 7.
			int gridIndex = 0;
			int stepCount = 0;
			int count = _gridList.Count;
			for (gridIndex = _gridID - _skillBasic._actionTypeValue * _maxHeightLine; gridIndex < count; gridIndex += _maxHeightLine)
			{
				if (0 <= gridIndex && gridIndex % _maxHeightLine == _gridID % _maxHeightLine && gridIndex != _gridID)
				{
					BattleCharData battleCharData = _gridList[gridIndex];
					if (!battleCharData.IsDie() || _diePass)
					{
						list.Add(_gridList[gridIndex]);
					}
				}
				if (++stepCount >= _skillBasic._actionTypeValue * 2 + 1)
				{
					break;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Searches start in the owner's own slot (_gridIndex % height). The result is null when no
	/// primary is found or the skill type is unknown, and the area includes dead cells because
	/// _diePass is true.
	/// </summary>
	public static List<BattleCharData> CallTurnTargetList(BattleCharData _ownerData, List<BattleCharData> _ownerList, List<BattleCharData> _enemyList, int _gridIndex)
	{
		SkillBasic skill = _ownerData.GetSkill();
		int targetIndex = -1;
		List<BattleCharData> result = null;
		SkillType skillType = (SkillType)skill._type;
		switch (skillType)
		{
		case SkillType.ST_ATTACK:
		case SkillType.ST_MISSILE:
		case SkillType.ST_DEBUFF:
		{
			List<BattleCharData> enemyList = GetEnemyList(_ownerData, _ownerList, _enemyList);
			targetIndex = SearchEnemyTarget(_ownerData, enemyList, _gridIndex % _maxHeightLine, skill);
			if (targetIndex != -1)
			{
				result = SearchMultiTarget(_ownerData, enemyList, targetIndex, skill, true);
			}
			break;
		}
		case SkillType.ST_BUFF:
		{
			List<BattleCharData> ownerList = GetOwnerList(_ownerData, _ownerList, _enemyList);
			targetIndex = SearchOwnerTarget(_ownerData, ownerList, _gridIndex % _maxHeightLine, skill);
			if (targetIndex != -1)
			{
				result = SearchMultiTarget(_ownerData, ownerList, targetIndex, skill, true);
			}
			break;
		}
		default:
			GameUtil.Log("CallTurnTargetList SkillType Unknown : " + skill._type);
			break;
		}
		return result;
	}

	/// <summary>
	/// Calls UpdateBuff(0) on every character, dead ones included.
	/// </summary>
	public static void BattleCharUpdateBuff(List<BattleCharData> _battleCharList)
	{
		for (int i = 0; i < _battleCharList.Count; i++)
		{
			_battleCharList[i].UpdateBuff(0);
		}
	}

	/// <summary>
	/// Buffs are checked against ignore code 15 and debuffs against 16, each with the buff's
	/// sub-type and group; any other buff type is never blocked.
	/// </summary>
	private static bool IsBuffImmune(BattleCharData _checkCharBasic, BuffBasic _buffBasic)
	{
		if (_buffBasic._type == BuffType.BUFF)
		{
			return _checkCharBasic.IsBuffIgnoreCheck(_buffBasic._subType, 15, _buffBasic._groupCode);
		}
		if (_buffBasic._type == BuffType.DEBUFF)
		{
			return _checkCharBasic.IsBuffIgnoreCheck(_buffBasic._subType, 16, _buffBasic._groupCode);
		}
		return false;
	}

	/// <summary>
	/// A debuff that is not reflect-ignored, aimed at a target with sub-type 20, swaps owner and
	/// target before the recipient is chosen, so the swapped owner is also the creator passed to
	/// BuffManager. _targetType 1 picks the owner and 2 the target; any other value logs and stops.
	/// </summary>
	private static void CreateBuffParent(BuffBasic _buffBasic, BattleCharData _ownerData, BattleCharData _targetData, float _magicValue, bool _dodge, bool _critical)
	{
		if (_buffBasic == null)
		{
			return;
		}
		if (_buffBasic._type == BuffType.DEBUFF && !_buffBasic.IsReflectIgnore() && _targetData.IsBuffSubType(20))
		{
			BattleCharData ownerData = _ownerData;
			_ownerData = _targetData;
			_targetData = ownerData;
		}
		BattleCharData buffTarget = null;
		if (_buffBasic._targetType == 1)
		{
			buffTarget = _ownerData;
		}
		else if (_buffBasic._targetType == 2)
		{
			buffTarget = _targetData;
		}
		if (buffTarget == null)
		{
			GameUtil.Log("버프 적용 대상이 없습니다.");
			return;
		}
		if (IsBuffImmune(buffTarget, _buffBasic))
		{
			return;
		}
		BuffParent buffParent = BuffManager.CreateBuff(_buffBasic, buffTarget, _ownerData, _magicValue, _dodge, _critical);
		if (buffParent != null)
		{
			// Start runs only on a buff that BuffManager actually created.
			buffParent.Start();
		}
	}

	/// <summary>
	/// Checks in order: no buff, a code banned for this mode, then silence (an owner with sub-type
	/// 14 creates nothing unless the buff or the caller ignores silence). The sub buff passes its
	/// own CheckApplyType test and can be created even when the main buff is filtered out.
	/// </summary>
	public static void CreateBuffProcess(BattleCharData _ownerData, BattleCharData _targetData, BuffBasic _buffBasic, BuffBasic _buffSubBasic, float _magicValue, bool _dodge, bool _critical, bool _mainTarget = true, bool _copySilenceIgnore = false)
	{
		if (_buffBasic == null)
		{
			return;
		}
		if (_banBuffBasic != null && _banBuffBasic._banBuffCode.Contains(_buffBasic._code))
		{
			return;
		}
		if (!_copySilenceIgnore && !_buffBasic.IsSilenceIgnore() && _ownerData.IsBuffSubType(14))
		{
			return;
		}
		if (_buffBasic != null)
		{
			if (CheckApplyType(_mainTarget, _buffBasic))
			{
				CreateBuffParent(_buffBasic, _ownerData, _targetData, _magicValue, _dodge, _critical);
			}
			if (_buffSubBasic != null && CheckApplyType(_mainTarget, _buffSubBasic))
			{
				CreateBuffParent(_buffSubBasic, _ownerData, _targetData, _magicValue, _dodge, _critical);
			}
		}
	}

	/// <summary>
	/// Damage is computed once for all targets and only the critical roll is shared; dodge,
	/// reduction and protection are per target. Owner-created buffs are skipped during union
	/// attacks. Always returns true.
	/// </summary>
	public static bool ProcessAttack(BattleCharData _ownerData, List<BattleCharData> _targetList)
	{
		SkillBasic skill = _ownerData.GetSkill();
		if (skill._actionType != (int)SkillActionType.SAT_NORMAL)
		{
			BattleSummaryManager.SetAttackRange(_ownerData, _targetList.Count);
		}
		float damage = _ownerData.GetDamageValue();
		bool isCritical = false;
		// GetRandom(0, 10000) / 10000 gives a roll in steps of 0.0001. Example: a critical rate of
		// 0.25 succeeds on rolls below 0.25, and an effect rate of 0.5 turns 100 damage into 150.
		float roll = (float)PlayRandomManager.GetRandom(0, 10000) / 10000f;
		if (roll < _ownerData.GetCriticalRate())
		{
			isCritical = true;
			damage += damage * _ownerData.GetCriticalEffectRate();
		}
		int i = 0;
		if (!_ownerData.IsCurrentUnionAttack())
		{
			List<CreateBuffStruct> beforeAttackCreateBuffList = _ownerData.GetBeforeAttackCreateBuffList();
			for (i = 0; i < beforeAttackCreateBuffList.Count; i++)
			{
				// Non-debuff pre-attack buffs go onto the owner once, before any target is
				// handled.
				if (beforeAttackCreateBuffList[i].GetBuffBasic() != null && beforeAttackCreateBuffList[i].GetBuffBasic()._type != BuffType.DEBUFF)
				{
					CreateBuffProcess(_ownerData, _ownerData, beforeAttackCreateBuffList[i].GetBuffBasic(), beforeAttackCreateBuffList[i].GetBuffSubBasic(), damage, false, isCritical, true);
				}
			}
		}
		for (int j = 0; j < _targetList.Count; j++)
		{
			// Dead targets are skipped, but the main target is still position 0, so a dead primary
			// leaves no target counted as main.
			if (_targetList[j].IsDie())
			{
				continue;
			}
			bool isMainTarget = j == 0;
			if (!_ownerData.IsCurrentUnionAttack())
			{
				if (isMainTarget)
				{
					List<CreateBuffStruct> duelAddCreateBuffList = _ownerData.GetDuelAddCreateBuffList();
					for (i = 0; i < duelAddCreateBuffList.Count; i++)
					{
						// Duel buffs apply only against the character that created them and only
						// on the main target; target type 1 goes on the owner and 2 on this
						// target.
						if (duelAddCreateBuffList[i].GetBuffCreator() != _targetList[j])
						{
							continue;
						}
						BuffBasic buffBasic = duelAddCreateBuffList[i].GetBuffBasic();
						if (buffBasic._targetType == 1)
						{
							CreateBuffProcess(_ownerData, _ownerData, duelAddCreateBuffList[i].GetBuffBasic(), duelAddCreateBuffList[i].GetBuffSubBasic(), damage, false, isCritical, isMainTarget);
						}
						else if (buffBasic._targetType == 2)
						{
							CreateBuffProcess(_ownerData, _targetList[j], duelAddCreateBuffList[i].GetBuffBasic(), duelAddCreateBuffList[i].GetBuffSubBasic(), damage, false, isCritical, isMainTarget);
						}
					}
				}
				List<CreateBuffStruct> beforeAttackCreateBuffList = _ownerData.GetBeforeAttackCreateBuffList();
				for (i = 0; i < beforeAttackCreateBuffList.Count; i++)
				{
					// Entries that are not BUFF type are applied to each living target in turn.
					if (beforeAttackCreateBuffList[i].GetBuffBasic()._type != BuffType.BUFF)
					{
						CreateBuffProcess(_ownerData, _targetList[j], beforeAttackCreateBuffList[i].GetBuffBasic(), beforeAttackCreateBuffList[i].GetBuffSubBasic(), damage, false, isCritical, isMainTarget);
					}
				}
			}
			bool critical = false;
			float targetDamage = damage;
			// Independent dodge roll per target. Example: 150 damage, dodge reduce 0.3 gives 105,
			// a damage reduce of 0.2 gives 84, and a protect rate of 0.5 gives 42; results never
			// drop below 0.
			roll = (float)PlayRandomManager.GetRandom(0, 10000) / 10000f;
			float dodgeRate = _targetList[j].GetDodgeRate();
			if (roll < dodgeRate)
			{
				critical = true;
				targetDamage -= targetDamage * _targetList[j].GetDodgeReduceDamageRate();
			}
			if (!_ownerData.DamageReduceIgnore)
			{
				targetDamage -= targetDamage * _targetList[j].GetDamageReduce();
			}
			if (_ownerData.ProtectIgnore)
			{
				targetDamage = Mathf.Max(0f, targetDamage * _targetList[j].GetReciveDamageRate());
			}
			else
			{
				targetDamage = Mathf.Max(0f, targetDamage * _targetList[j].GetProtectRate());
			}
			// Thorns are worked out from the final per-target damage, before SetDamage runs.
			_targetList[j].ProcessThorns(_ownerData, targetDamage);
			List<CreateBuffStruct> beforeWoundedCreateBuffList = _targetList[j].GetBeforeWoundedCreateBuffList();
			for (i = 0; i < beforeWoundedCreateBuffList.Count; i++)
			{
				// Before-wounded buffs are created by the target against the attacker, with the
				// final damage as magic value.
				CreateBuffProcess(_targetList[j], _ownerData, beforeWoundedCreateBuffList[i].GetBuffBasic(), beforeWoundedCreateBuffList[i].GetBuffSubBasic(), targetDamage, false, false, true);
			}
			List<CreateBuffStruct> afterWoundedCreateBuffList = _targetList[j].GetAfterWoundedCreateBuffList();
			for (i = 0; i < afterWoundedCreateBuffList.Count; i++)
			{
				// Each after-wounded entry is stamped with magic value 1 before SetDamage.
				// Afterwards only entries still carrying 1 are reset to 0 and fired, so an entry
				// whose value changes during SetDamage does not fire here.
				afterWoundedCreateBuffList[i] = new CreateBuffStruct(afterWoundedCreateBuffList[i]._type, afterWoundedCreateBuffList[i].GetBuffBasic(), afterWoundedCreateBuffList[i].GetBuffSubBasic(), afterWoundedCreateBuffList[i].GetBuffCreator(), 1);
			}
			// isCritical is the critical roll, shared by all targets. The next argument is true when
			// this target's dodge roll succeeded. The last value is the pre-reduction damage.
			_targetList[j].SetDamage(_ownerData, isCritical, critical, targetDamage, damage);
			for (i = 0; i < afterWoundedCreateBuffList.Count; i++)
			{
				if (afterWoundedCreateBuffList[i].GetMagicValue() == 1)
				{
					afterWoundedCreateBuffList[i] = new CreateBuffStruct(afterWoundedCreateBuffList[i]._type, afterWoundedCreateBuffList[i].GetBuffBasic(), afterWoundedCreateBuffList[i].GetBuffSubBasic(), afterWoundedCreateBuffList[i].GetBuffCreator(), 0);
					CreateBuffProcess(_targetList[j], _ownerData, afterWoundedCreateBuffList[i].GetBuffBasic(), afterWoundedCreateBuffList[i].GetBuffSubBasic(), targetDamage, false, false, true);
				}
			}
			// Runs after damage and the after-wounded buffs for this target.
			_targetList[j].ProcessWoundedAddBuff();
			if (!_ownerData.IsCurrentUnionAttack())
			{
				// The union bubble rises by one per living target hit; three living targets add 3.
				_ownerData.SetUnionAttackBubble(_ownerData.GetUnionAttackBubble() + 1);
				List<CreateBuffStruct> attackCreateBuffList = _ownerData.GetAttackCreateBuffList();
				for (i = 0; i < attackCreateBuffList.Count; i++)
				{
					// Attack buffs receive this target's final damage, its dodge result and the
					// shared critical roll.
					CreateBuffProcess(_ownerData, _targetList[j], attackCreateBuffList[i].GetBuffBasic(), attackCreateBuffList[i].GetBuffSubBasic(), targetDamage, critical, isCritical, isMainTarget);
				}
			}
			// Runs for each living target, union attacks included.
			_ownerData.ProcessNormalAttackAddBuff();
		}
		// Checked after all targets, so an owner that died during the loop has its union sequence
		// reset to 0 and its death buffs processed.
		if (_ownerData.IsDie())
		{
			_ownerData.SetCurrentUnionSequence(0);
			_ownerData.ProcessDiedAddBuff();
		}
		return true;
	}

	/// <summary>
	/// Each living target is both creator and recipient, with magic value 0 and counted as main
	/// target.
	/// </summary>
	public static void ProcessBuffList(List<BattleCharData> _targetList, BuffBasic _buffBasic)
	{
		if (_buffBasic == null)
		{
			return;
		}
		for (int i = 0; i < _targetList.Count; i++)
		{
			if (!_targetList[i].IsDie())
			{
				CreateBuffProcess(_targetList[i], _targetList[i], _buffBasic, null, 0f, false, false);
			}
		}
	}

	/// <summary>
	/// No damage is dealt. Recovery characters record their buff range, and each living target gets
	/// the owner's attack buffs, with only position 0 counted as main.
	/// </summary>
	public static void ProcessBuff(BattleCharData _ownerData, List<BattleCharData> _targetList)
	{
		SkillBasic skill = _ownerData.GetSkill();
		if (skill == null)
		{
			return;
		}
		if (_ownerData.GetChar() != null && _ownerData.GetChar()._type == (int)CharType.CT_RECOVERY)
		{
			BattleSummaryManager.SetBuffRange(_ownerData, _targetList.Count);
		}
		for (int i = 0; i < _targetList.Count; i++)
		{
			if (!_targetList[i].IsDie())
			{
				List<CreateBuffStruct> attackCreateBuffList = _ownerData.GetAttackCreateBuffList();
				for (int j = 0; j < attackCreateBuffList.Count; j++)
				{
					CreateBuffProcess(_ownerData, _targetList[i], attackCreateBuffList[j].GetBuffBasic(), attackCreateBuffList[j].GetBuffSubBasic(), 0f, false, false, i == 0);
				}
			}
		}
	}

	/// <summary>
	/// UI preview that picks sides by team alone: an attacking non-blue owner targets the blue
	/// list, ignoring the buff and chaos swaps of GetEnemyList. When no primary is found, as with
	/// random or start-buff searches, every living grid index on that side is returned.
	/// </summary>
	public static List<int> GetUITargetListUtil(BattleCharData _ownerData, List<BattleCharData> _blueList, List<BattleCharData> _redList)
	{
		SkillBasic skill = _ownerData.GetSkill();
		int targetIndex = -1;
		List<int> list = new List<int>();
		SkillType skillType = (SkillType)skill._type;
		switch (skillType)
		{
		case SkillType.ST_ATTACK:
		case SkillType.ST_MISSILE:
		case SkillType.ST_DEBUFF:
		{
			List<BattleCharData> battleCharDataList = (_ownerData.GetTeam() != TeamType.TEAM_BLUE) ? _blueList : _redList;
			targetIndex = GetUISearchEnemyTarget(_ownerData, battleCharDataList, _ownerData.GetGridIndex() % _maxHeightLine, skill);
			if (targetIndex != -1)
			{
				List<BattleCharData> targetList = SearchMultiTarget(_ownerData, battleCharDataList, targetIndex, skill, true);
				for (int j = 0; j < targetList.Count; j++)
				{
					list.Add(targetList[j].GetGridIndex());
				}
			}
			else
			{
				for (int k = 0; k < battleCharDataList.Count; k++)
				{
					if (!battleCharDataList[k].IsDie())
					{
						list.Add(battleCharDataList[k].GetGridIndex());
					}
				}
			}
			break;
		}
		case SkillType.ST_BUFF:
		{
			// Buff skills use the owner's own side but still go through GetUISearchEnemyTarget.
			List<BattleCharData> battleCharDataList = (_ownerData.GetTeam() != TeamType.TEAM_BLUE) ? _redList : _blueList;
			targetIndex = GetUISearchEnemyTarget(_ownerData, battleCharDataList, _ownerData.GetGridIndex() % _maxHeightLine, skill);
			if (targetIndex != -1)
			{
				List<BattleCharData> targetList = SearchMultiTarget(_ownerData, battleCharDataList, targetIndex, skill, true);
				for (int i = 0; i < targetList.Count; i++)
				{
					list.Add(targetList[i].GetGridIndex());
				}
			}
			else
			{
				for (int l = 0; l < battleCharDataList.Count; l++)
				{
					if (!battleCharDataList[l].IsDie())
					{
						list.Add(battleCharDataList[l].GetGridIndex());
					}
				}
			}
			break;
		}
		default:
			GameUtil.Log("UITargetListUtil SkillType Unknown : " + skill._type);
			break;
		}
		return list;
	}

	/// <summary>
	/// Deterministic counterpart of the live search: sub-type 18, the sub-type 9 and 17 priorities
	/// and chaos characters are not considered, and random or start-buff searches return -1. A
	/// search type not listed here also returns -1.
	/// </summary>
	private static int GetUISearchEnemyTarget(BattleCharData _ownerData, List<BattleCharData> _gridList, int _gridID, SkillBasic _skillBasic)
	{
		if (_ownerData.IsBuffSubType(28))
		{
			return _ownerData.GetGridIndex();
		}
		if (_skillBasic._searchType == (int)SkillTargetSearchType.STST_FIRST)
		{
			return SearchTypeFirst(_gridList, _gridID);
		}
		if (_skillBasic._searchType == (int)SkillTargetSearchType.STST_LAST)
		{
			return SearchTypeLast(_gridList, _gridID);
		}
		if (_skillBasic._searchType == (int)SkillTargetSearchType.STST_RANDOM || _skillBasic._searchType == (int)SkillTargetSearchType.STST_STARTBUFF)
		{
			return -1;
		}
		if (_skillBasic._searchType == (int)SkillTargetSearchType.STST_SECOND)
		{
			return SearchTypeSecond(_gridList, _gridID);
		}
		if (_skillBasic._searchType == (int)SkillTargetSearchType.STST_SUPPORT_NEXT_SEQUENCE)
		{
			// Finds the position in this list sharing the owner's sequence, then follows that
			// character's next-turn link.
			for (int i = 0; i < _gridList.Count; i++)
			{
				if (_ownerData.GetSequence() == _gridList[i].GetSequence())
				{
					return SearchSequenceTurnChar(_gridList, i);
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Apply type 0 applies everywhere, 1 only to the main target and 2 only to the others; any
	/// other value never applies.
	/// </summary>
	private static bool CheckApplyType(bool _mainTarget, BuffBasic _buffBasic)
	{
		if (_buffBasic._applyType == 0)
		{
			return true;
		}
		return (!_mainTarget) ? (_buffBasic._applyType == 2) : (_buffBasic._applyType == 1);
	}

	/// <summary>
	/// Counts living characters; an empty list gives 0.
	/// </summary>
	public static int GetBattleCharLiveCount(List<BattleCharData> _battleCharList)
	{
		int liveCount = 0;
		for (int i = 0; i < _battleCharList.Count; i++)
		{
			if (!_battleCharList[i].IsDie())
			{
				liveCount++;
			}
		}
		return liveCount;
	}

	/// <summary>
	/// True when no living character has a higher sequence than the one at _gridID, whether or not
	/// that one is alive. Example: sequences 1, 2, 3 with 3 dead, checking 2 gives true.
	/// </summary>
	public static bool CheckLastTurn(List<BattleCharData> _gridList, int _gridID)
	{
		BattleCharData battleCharData = _gridList[_gridID];
		bool result = false;
		int count = _gridList.Count;
		for (int i = 0; i < count; i++)
		{
			BattleCharData otherCharData = _gridList[i];
			if (!otherCharData.IsDie() && otherCharData.GetSequence() > battleCharData.GetSequence())
			{
				result = true;
				break;
			}
		}
		return !result;
	}

	/// <summary>
	/// Compacts every slot column from 0 to height - 1.
	/// </summary>
	public static void TurnEndDieCharSort(List<BattleCharData> _battleCharList)
	{
		int slot = 0;
		for (slot = 0; slot < _maxHeightLine; slot++)
		{
			DieCharSort(_battleCharList, slot);
		}
	}

	/// <summary>
	/// Stable reordering of one slot column: living characters keep their order at the front and
	/// dead ones follow, and each moved character gets its new grid index so GetGridIndex matches
	/// its list position. Example with height 3: dead A at 0 and living B at 3, C at 6 become B at
	/// 0, C at 3, A at 6.
	/// </summary>
	public static void DieCharSort(List<BattleCharData> _gridList, int _gridID)
	{
		int i = 0;
		List<int> gridIndexList = new List<int>();
		for (i = _gridID; i < _gridList.Count; i += _maxHeightLine)
		{
			gridIndexList.Add(i);
		}
		List<BattleCharData> liveList = new List<BattleCharData>();
		List<BattleCharData> deadList = new List<BattleCharData>();
		for (i = 0; i < gridIndexList.Count; i++)
		{
			BattleCharData battleCharData = _gridList[gridIndexList[i]];
			if (!battleCharData.IsDie())
			{
				liveList.Add(battleCharData);
			}
			else
			{
				deadList.Add(battleCharData);
			}
		}
		for (i = 0; i < gridIndexList.Count; i++)
		{
			int index = gridIndexList[i];
			if (i < liveList.Count)
			{
				_gridList[index] = liveList[i];
			}
			else
			{
				_gridList[index] = deadList[i - liveList.Count];
			}
			_gridList[index].SetGridIndex(index);
		}
	}
}
