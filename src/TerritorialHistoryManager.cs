/*
 * Holds the player's territorial battle history records in memory. InsertHistory adds each record
 * once per battle index, loads its saved deck from local storage, and may raise a defeat alarm.
 * CheckForRemoveExpireLogData drops records older than the replay limit and asks the server to
 * delete them.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TerritorialHistoryManager
{
	private static int _receivableRewardCount = 0;

	/// <summary>
	/// While true, InsertHistory raises no alarms. ReGameInit resets it to true.
	/// </summary>
	public static bool _isLoginUpdate = true;

	private static List<TerritoryHistoryBasic> _battleHistoryList = new List<TerritoryHistoryBasic>();

	public static void ReGameInit()
	{
		_receivableRewardCount = 0;
		_isLoginUpdate = true;
		_battleHistoryList.Clear();
	}

	public static List<TerritoryHistoryBasic> GetHistoryList()
	{
		return _battleHistoryList;
	}

	public static uint GetLastIndex()
	{
		// Starts at 0, so an empty list returns 0.
		uint lastIndex = 0u;
		for (int i = 0; i < _battleHistoryList.Count; i++)
		{
			if (lastIndex < _battleHistoryList[i].GetBattleIndex())
			{
				lastIndex = _battleHistoryList[i].GetBattleIndex();
			}
		}
		return lastIndex;
	}

	public static int GetCount()
	{
		return _battleHistoryList.Count;
	}

	public static TerritoryHistoryBasic GetTerritoryHistoryBasicByArray(int _array)
	{
		// Returns null for positions at or past the end of the list.
		if (_array >= GetCount())
		{
			return null;
		}
		return _battleHistoryList[_array];
	}

	public static TerritoryHistoryBasic GetTerritoryHistoryBasicByIndex(uint _battleIndex)
	{
		for (int i = 0; i < _battleHistoryList.Count; i++)
		{
			if (_battleIndex == _battleHistoryList[i].GetBattleIndex())
			{
				return _battleHistoryList[i];
			}
		}
		return null;
	}

	public static void InsertHistory(TerritoryHistoryBasic _basic)
	{
		for (int i = 0; i < _battleHistoryList.Count; i++)
		{
			if (_basic.GetBattleIndex() == _battleHistoryList[i].GetBattleIndex())
			{
				return;
			}
		}
		// Restores the deck from PlayerPrefs before the record is added.
		_basic.LoadBattleDeck();
		_battleHistoryList.Add(_basic);
		// An alarm is considered only after the login load and only for records where the current
		// user is on the red side.
		if (_isLoginUpdate || _basic.GetRedIndex() != UserDataManager.UserData.GetUserIndex())
		{
			return;
		}
		string arg = string.Format("{0} {1}", LocalTextData.GetLocalText(1326), _basic.GetBlueID());
		// Raised only when the blue team won.
		if (_basic.GetWinTeam() == (int)TeamType.TEAM_BLUE)
		{
			EventAlarmManager.InsertEventAlarmItem(new EventAlarmBasic(0, EventAlarmType.ET_TERRITORIAL_DEFEAT, arg, LocalTextData.GetLocalText(1325)));
		}
	}

	public static void InsertBattleHistory(int _balanceVer, uint _battleIndex, int _randSeed, string _blueDeck, string _redDeck)
	{
		TerritoryHistoryBasic territoryHistoryBasicByIndex = GetTerritoryHistoryBasicByIndex(_battleIndex);
		if (territoryHistoryBasicByIndex != null)
		{
			territoryHistoryBasicByIndex.SetBattleHistory(_balanceVer, _randSeed, _blueDeck, _redDeck);
		}
	}

	public static void CheckForRemoveExpireLogData()
	{
		List<TerritoryHistoryBasic> expiredList = new List<TerritoryHistoryBasic>();
		// The replay limit is multiplied by 3600, so it is treated as hours. For example, a limit
		// of 24 gives 86400 seconds.
		long expireSeconds = 3600 * TerritorialData.GetReplayLimitTime();
		for (int i = 0; i < _battleHistoryList.Count; i++)
		{
			if (_battleHistoryList[i].GetLastSeconds() >= expireSeconds)
			{
				expiredList.Add(_battleHistoryList[i]);
			}
		}
		if (expiredList.Count > 0)
		{
			System.Collections.ArrayList expiredIndexList = new System.Collections.ArrayList();
			while (expiredList.Count > 0)
			{
				expiredIndexList.Add(expiredList[expiredList.Count - 1].GetBattleIndex());
				_battleHistoryList.Remove(expiredList[expiredList.Count - 1]);
				expiredList.RemoveAt(expiredList.Count - 1);
			}
			// One request carries the battle indices of every removed record.
			WebServerModule.instance.Request(new TerritoryHistoryDelete(expiredIndexList));
		}
	}

	public static int GetReceivableRewardCount()
	{
		return _receivableRewardCount;
	}

	public static void UpdateReceivableRewardCount()
	{
		_receivableRewardCount = 0;
	}
}
