/*
 * Tracks timed events in two lists: _allEventList keeps every inserted event until a clear, while
 * _eventDateDataList is the working list that UpdateEventDateDataList prunes. Queries filter the
 * working list by event type, code or index. Most of them rely on IsLiveEvent, which reflects the
 * last CheckChangeEvent run by UpdateEventDateDataList; a few call CheckEvent(true) to test the
 * current time directly. The growth dungeon and equip upgrade lookups first take a code from the
 * EventData table for a fixed type, then look for a live game event with that code.
 */
using System.Collections.Generic;
using UnityEngine;

public static class EventDateManager
{
	/// <summary>
	/// Event type numbers of EventDateData.GetEventType; 2 is the event dungeon.
	/// </summary>
	public static class EventType
	{
		public const int ET_SPECIAL_MODE = (int)EventDateType.EDT_DUNGEON;
	}

	public static class eEVENT_TYPE_TIME
	{
		public const int EET_DUNGEON = (int)EventDateType.EDT_DUNGEON;
	}

	private static List<EventDateData> _eventDateDataList = new List<EventDateData>();

	/// <summary>
	/// Scratch list, so removals happen after the scan rather than during it.
	/// </summary>
	private static List<EventDateData> _deleteList = new List<EventDateData>();

	private static List<EventDateData> _allEventList = new List<EventDateData>();

	public static List<EventDateData> GetAllEventList()
	{
		return EventDateManager._allEventList;
	}

	/// <summary>
	/// Clears the same two lists as EventDateClear; _deleteList is already emptied at the end of
	/// each update.
	/// </summary>
	public static void ReGameInit()
	{
		EventDateManager._allEventList.Clear();
		EventDateManager._eventDateDataList.Clear();
	}

	public static void EventDateClear()
	{
		EventDateManager._allEventList.Clear();
		EventDateManager._eventDateDataList.Clear();
	}

	/// <summary>
	/// Only events of the given type are refreshed, and the result is true when any of them changed
	/// its live or ended state. Ended events are removed from the working list only. An event
	/// counts as ended whenever it is outside its window, so one that has not started yet is
	/// removed too.
	/// </summary>
	public static bool UpdateEventDateDataList(EventDateType _eType)
	{
		EventDateManager._deleteList.Clear();
		bool result = false;
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == (int)_eType)
			{
				if (EventDateManager._eventDateDataList[i].CheckChangeEvent())
				{
					result = true;
				}
				if (EventDateManager._eventDateDataList[i].IsEndEvent())
				{
					EventDateManager._deleteList.Add(EventDateManager._eventDateDataList[i]);
				}
			}
			i++;
		}
		if (EventDateManager._deleteList.Count > 0)
		{
			int j = 0;
			int count2 = EventDateManager._deleteList.Count;
			while (j < count2)
			{
				EventDateManager.RemoveEventDateData(EventDateManager._deleteList[j]);
				j++;
			}
			EventDateManager._deleteList.Clear();
		}
		return result;
	}

	public static void InsertEventDateData(EventDateData _eventDateData)
	{
		// Each event goes into both lists; adding the same event twice creates duplicates in both.
		EventDateManager._allEventList.Add(_eventDateData);
		EventDateManager._eventDateDataList.Add(_eventDateData);
	}

	private static void RemoveEventDateData(EventDateData _eventDateData)
	{
		EventDateManager._eventDateDataList.Remove(_eventDateData);
	}

	/// <summary>
	/// Tests the current time directly, so it does not wait for UpdateEventDateDataList.
	/// </summary>
	public static bool IsEventCheckByTypeAndCode(int _type, uint _code)
	{
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == _type)
			{
				if (EventDateManager._eventDateDataList[i].GetCode() == _code)
				{
					if (EventDateManager._eventDateDataList[i].CheckEvent(true))
					{
						return true;
					}
				}
			}
			i++;
		}
		return false;
	}

	/// <summary>
	/// Returns the largest remaining time among live matches, or 0 when none match.
	/// </summary>
	public static int GetEventRemainSecByTypeAndCode(int _type, uint _code)
	{
		int result = 0;
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == _type)
			{
				if (EventDateManager._eventDateDataList[i].GetCode() == _code)
				{
					if (EventDateManager._eventDateDataList[i].IsLiveEvent())
					{
						int eventRemainSec = EventDateManager._eventDateDataList[i].GetEventRemainSec();
						if (result < eventRemainSec)
						{
							result = eventRemainSec;
						}
					}
				}
			}
			i++;
		}
		return result;
	}

	public static int GetEventDungeonLowRemainSec(int _tabIndex)
	{
		// int.MaxValue marks that no match was found and is turned into 0 below.
		int lowRemainSec = 2147483647;
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == (int)EventDateType.EDT_DUNGEON)
			{
				if (EventDateManager._eventDateDataList[i].IsLiveEvent())
				{
					// The event code also serves as the special mode battle index; events without
					// a matching battle entry are skipped.
					SpecialModeBattleBasic battleBasicByTypeAndIndex = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_EVENT, (int)EventDateManager._eventDateDataList[i].GetCode());
					if (battleBasicByTypeAndIndex != null)
					{
						if (battleBasicByTypeAndIndex._tabIndex == _tabIndex)
						{
							if (lowRemainSec > EventDateManager._eventDateDataList[i].GetEventRemainSec())
							{
								lowRemainSec = EventDateManager._eventDateDataList[i].GetEventRemainSec();
							}
						}
					}
				}
			}
			i++;
		}
		if (lowRemainSec == 2147483647)
		{
			lowRemainSec = 0;
		}
		return lowRemainSec;
	}

	public static bool isEventGrowthDungeon()
	{
		bool result = false;
		int count = EventDateManager._eventDateDataList.Count;
        int code = 0;
        // Only the code of the last non-null type-5 entry survives the loop; if there is none, the
        // code stays 0.
        List<EventDataBasic> eventDataBasicListByType = EventData.GetEventDataBasicListByType(5);
		int i = 0;
		int count2 = eventDataBasicListByType.Count;
		while (i < count2)
		{
			if (eventDataBasicListByType[i] != null)
			{
				code = eventDataBasicListByType[i]._code;
			}
			i++;
		}
		// The result is true when any live game event carries that code.
		for (int j = 0; j < count; j++)
		{
			if (EventDateManager._eventDateDataList[j].GetEventType() == (int)EventDateType.EDT_GAME_EVENT)
			{
				if (EventDateManager._eventDateDataList[j].IsLiveEvent())
				{
					if (EventDateManager._eventDateDataList[j].GetCode() == code)
					{
						result = true;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Uses the same code lookup as isEventGrowthDungeon and returns the smallest remaining seconds
	/// among matching live game events, or 0 when none match.
	/// </summary>
	public static int GetEventGrowthDungeonLowRemainSec()
	{
		int result = 2147483647;
		int count = EventDateManager._eventDateDataList.Count;
        int code = 0;
        List<EventDataBasic> eventDataBasicListByType = EventData.GetEventDataBasicListByType(5);
        for (int i = 0, basicCount = eventDataBasicListByType.Count; i < basicCount; i++)
        {
            if (eventDataBasicListByType[i] != null)
            {
                code = eventDataBasicListByType[i]._code;
            }
        }
        for (int j = 0; j < count; j++)
		{
			if (EventDateManager._eventDateDataList[j].GetEventType() == (int)EventDateType.EDT_GAME_EVENT)
			{
				if (EventDateManager._eventDateDataList[j].IsLiveEvent())
				{
					if (EventDateManager._eventDateDataList[j].GetCode() == code)
					{
						if (result > EventDateManager._eventDateDataList[j].GetEventRemainSec())
						{
							result = EventDateManager._eventDateDataList[j].GetEventRemainSec();
						}
					}
				}
			}
		}
		if (result == 2147483647)
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns _magicValue1 of the last non-null type-6 entry when a live game event has that
	/// entry's code, and 1 otherwise. lowRemainSec only records that a match was found. Example: a
	/// value of 0.8 with a matching live event returns 0.8.
	/// </summary>
	public static float GetEventEquipUpgradeSale() {
        int lowRemainSec = 2147483647;
        int count = EventDateManager._eventDateDataList.Count;
        float result = 1f;

        int code = 0;
        float value = 0f;

        List<EventDataBasic> eventDataBasicListByType = EventData.GetEventDataBasicListByType(6);
        for (int i = 0, basicCount = eventDataBasicListByType.Count; i < basicCount; i++) {
            if (eventDataBasicListByType[i] != null) {
                code = eventDataBasicListByType[i]._code;
                value = eventDataBasicListByType[i]._magicValue1;
            }
        }

        for (int j = 0; j < count; j++) {
            if (EventDateManager._eventDateDataList[j].GetEventType() == (int)EventDateType.EDT_GAME_EVENT) {
                if (EventDateManager._eventDateDataList[j].IsLiveEvent()) {
                    if (EventDateManager._eventDateDataList[j].GetCode() == code) {
                        if (lowRemainSec > EventDateManager._eventDateDataList[j].GetEventRemainSec()) {
                            lowRemainSec = EventDateManager._eventDateDataList[j].GetEventRemainSec();
                        }
                        result = value;
                    }
                }
            }
        }

        if (lowRemainSec == 2147483647) {
            result = 1f;
        }
        return result;
    }

	/// <summary>
	/// The _dataType filter applies only when _type is the game event type; for other types every
	/// live match is counted. This method relies on the cached live flag.
	/// </summary>
	public static int GetEventCountByEventType(int _type, int _dataType = -1)
	{
		int eventCount = 0;
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == _type)
			{
				if (EventDateManager._eventDateDataList[i].IsLiveEvent())
				{
					if (_dataType != -1)
					{
						if (EventDateManager._eventDateDataList[i].GetEventType() == (int)EventDateType.EDT_GAME_EVENT)
						{
							EventDataBasic eventDataBasicByCode = EventData.GetEventDataBasicByCode((int)EventDateManager._eventDateDataList[i].GetCode());
							if (eventDataBasicByCode == null || eventDataBasicByCode._eventDataType != _dataType)
							{
								i++;
								continue;
							}
						}
					}
					eventCount++;
				}
			}
			i++;
		}
		return eventCount;
	}

	public static int GetEventLowIndexByDungeon()
	{
		// Unlike the remaining-time lookups, no match returns int.MaxValue rather than 0.
		int lowIndex = 2147483647;
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == (int)EventDateType.EDT_DUNGEON)
			{
				if (EventDateManager._eventDateDataList[i].IsLiveEvent())
				{
					// Compares against the event code, so the result is the lowest code among live
					// dungeon events.
					if (lowIndex > EventDateManager._eventDateDataList[i].GetCode())
					{
						lowIndex = (int)EventDateManager._eventDateDataList[i].GetCode();
					}
				}
			}
			i++;
		}
		return lowIndex;
	}

	/// <summary>
	/// Returns a new list on each call. It uses CheckEvent(true), so an event can appear here
	/// before UpdateEventDateDataList marks it live. As in GetEventCountByEventType, the _dataType
	/// filter applies only to game events.
	/// </summary>
	public static List<EventDateData> GetEventListByType(int _type, int _dataType = -1)
	{
		List<EventDateData> eventList = new List<EventDateData>();
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == _type)
			{
				if (EventDateManager._eventDateDataList[i].CheckEvent(true))
				{
					if (_dataType != -1)
					{
						if (EventDateManager._eventDateDataList[i].GetEventType() == (int)EventDateType.EDT_GAME_EVENT)
						{
							EventDataBasic eventDataBasicByCode = EventData.GetEventDataBasicByCode((int)EventDateManager._eventDateDataList[i].GetCode());
							if (eventDataBasicByCode == null || eventDataBasicByCode._eventDataType != _dataType)
							{
								i++;
								continue;
							}
						}
					}
					eventList.Add(EventDateManager._eventDateDataList[i]);
				}
			}
			i++;
		}
		return eventList;
	}

	/// <summary>
	/// _code is an int and GetCode returns a uint, so both widen to long and a negative _code never
	/// matches. The first event that is live at the current time wins.
	/// </summary>
	public static EventDateData GetEventDateData(int _type, int _code)
	{
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == _type)
			{
				if (EventDateManager._eventDateDataList[i].GetCode() == _code)
				{
					if (EventDateManager._eventDateDataList[i].CheckEvent(true))
					{
						return EventDateManager._eventDateDataList[i];
					}
				}
			}
			i++;
		}
		return null;
	}

	/// <summary>
	/// Matches live game events by event index, not by code.
	/// </summary>
	public static EventDateData GetReocveryEventData(int _eventIndex)
	{
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == (int)EventDateType.EDT_GAME_EVENT)
			{
				if (EventDateManager._eventDateDataList[i].IsLiveEvent())
				{
					if (EventDateManager._eventDateDataList[i].GetIndex() == _eventIndex)
					{
						return EventDateManager._eventDateDataList[i];
					}
				}
			}
			i++;
		}
		return null;
	}

	/// <summary>
	/// If several live entries match, the last one's remaining time wins; the result is 0 when none
	/// match.
	/// </summary>
	public static int GetEventRemainSecByTypeAndIndex(int _type, uint _eventIndex)
	{
		int result = 0;
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == _type)
			{
				if (EventDateManager._eventDateDataList[i].GetIndex() == _eventIndex)
				{
					if (EventDateManager._eventDateDataList[i].IsLiveEvent())
					{
						result = EventDateManager._eventDateDataList[i].GetEventRemainSec();
					}
				}
			}
			i++;
		}
		return result;
	}

	/// <summary>
	/// True when a live game event has data type 8 and RecoveryRewardManager does not report its
	/// index; the first such event ends the scan.
	/// </summary>
	public static bool IsRecoveryEvent()
	{
		int i = 0;
		int count = EventDateManager._eventDateDataList.Count;
		while (i < count)
		{
			if (EventDateManager._eventDateDataList[i].GetEventType() == (int)EventDateType.EDT_GAME_EVENT)
			{
				if (EventDateManager._eventDateDataList[i].IsLiveEvent())
				{
					EventDataBasic eventDataBasicByCode = EventData.GetEventDataBasicByCode((int)EventDateManager._eventDateDataList[i].GetCode());
					if (eventDataBasicByCode != null)
					{
						if (eventDataBasicByCode._eventDataType == 8)
						{
							if (!RecoveryRewardManager.IsRecoveryEventData(EventDateManager._eventDateDataList[i].GetIndex()))
							{
								return true;
							}
						}
					}
				}
			}
			i++;
		}
		return false;
	}
}
