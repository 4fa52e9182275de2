/// <summary>
/// Holds arena tournament state and runs repeated background battles, all in memory on the client.
/// ArenaTournamentManager keeps static fields: tournament info, countdowns measured against
/// DateTime.Now ticks, group lists per round, and cheer picks keyed by group index plus one
/// separate champion pick. Its open-state and cheer checks are derived from these fields on each
/// call. BackgroundBattleRepeatData describes one repeated run: its repeat counters, the seconds
/// each run takes, its end type, and reward totals merged under packed long keys.
/// BackgroundBattleManager is a persistent MonoBehaviour created on first use. It refuses a second
/// run for a mode it already lists, and counts down each run in a coroutine before sending a
/// term-result request. When the request completes, it either repeats the run or sends a cancel.
/// </summary>
public static class ArenaTournamentManager
{
	public static ArenaTournamentInfo ArenaTournamentInfo
	{
		get => _arenaTournamentInfo;
		set
		{
			_arenaTournamentInfo = value;
		}
	}
	public static bool IsExistTournamentCheerHitReward
	{
		get => _isExistTournamentCheerHitReward;
		set => _isExistTournamentCheerHitReward = value;
	}
	public static int MatchInfoRefreshCoolTime
	{
		get
		{
			// Remaining cooldown is the stored seconds minus the whole seconds elapsed since the
			// setter ran, floored at 0. One second is 10,000,000 ticks. For example, if the setter
			// stored 30 and 12.7 s have passed, integer division gives 12, so the result is 18.
			return (int)UnityEngine.Mathf.Max(0f, _matchInfoRefreshCoolTime - (System.DateTime.Now.Ticks - _matchInfoRefreshTicks) / 10000000L);
		}
		set
		{
			// The setter stamps the current time, so the getter counts down from this moment.
			_matchInfoRefreshTicks = System.DateTime.Now.Ticks;
			_matchInfoRefreshCoolTime = value;
		}
	}
	public static bool IsPossibleAlarmMessage
	{
		get
		{
			return _isPossibleAlarmMessage;
		}
		set
		{
			_isPossibleAlarmMessage = value;
		}
	}
	public static bool IsUpperRoundAdvance
	{
		get
		{
			// The stored flag is reported only while the step is between 3 and 14 inclusive.
			// Outside that range the result is false, whatever was stored.
			if ((int)ArenaTournamentInfo.GetCurrentStep() >= 15 || (int)ArenaTournamentInfo.GetCurrentStep() < 3)
			{
				return false;
			}
			return _isUpperRoundAdvance;
		}
		set
		{
			_isUpperRoundAdvance = value;
		}
	}
	/// <summary>
	/// This is the stored value minus the seconds elapsed since SetEntryWeekRemainSeconds,
	/// truncated and not clamped, so it goes negative once the moment has passed. For example, a
	/// stored 100 with 250.4 s elapsed gives 100 - 250 = -150. Later checks rely on that negative
	/// overrun.
	/// </summary>
	public static int EntryWeekStartRemainSeconds => _entryWeekStartRemainSeconds - (int)((System.DateTime.Now.Ticks - _entryWeekRemainSecondsTicks) / 10000000f);
	public static int EntryWeekEndRemainSeconds => _entryWeekEndRemainSeconds - (int)((System.DateTime.Now.Ticks - _entryWeekRemainSecondsTicks) / 10000000f);

	/// <summary>
	/// Returns every static field to its initial value. The two tables are cleared in place rather
	/// than replaced.
	/// </summary>
	public static void ReGameInit()
	{
		_arenaTournamentInfo = null;
		_isUpperRoundAdvance = false;
		_isExistCheerCompleteReward = false;
		_isExistTournamentCheerHitReward = false;
		_isPossibleAlarmMessage = false;
		_matchInfoRefreshTicks = 0L;
		_matchInfoRefreshCoolTime = 0;
		_entryWeekRemainSecondsTicks = 0L;
		_entryWeekStartRemainSeconds = 0;
		_entryWeekEndRemainSeconds = 0;
		_groupInfoTable.Clear();
		_currentCheerCompleteUserCount = 0;
		_prevCheerCompleteUserCount = 0;
		_prevCheerRightCount = 0;
		_prevCheerRightUserCount = 0;
		_championCheerTargetOwnerIndex = 0u;
		_currentSeasonChampionOwnerIndex = 0u;
		_cheerInfoTable.Clear();
	}

	/// <summary>
	/// Both countdowns share one timestamp, so they always age together from the moment of this
	/// call.
	/// </summary>
	public static void SetEntryWeekRemainSeconds(int _startRemainSeconds, int _endRemainSeconds)
	{
		_entryWeekStartRemainSeconds = _startRemainSeconds;
		_entryWeekEndRemainSeconds = _endRemainSeconds;
		_entryWeekRemainSecondsTicks = System.DateTime.Now.Ticks;
	}

	public static ArenaTournamentOpenState GetOpenState()
	{
		// Both stored values being zero, as after ReGameInit, is treated as a free week before any
		// elapsed time is considered.
		if (_entryWeekStartRemainSeconds == 0 && _entryWeekEndRemainSeconds == 0)
		{
			return ArenaTournamentOpenState.ATOS_FREE_WEEK;
		}
		// The order matters here. Before the entry start the result is a free week; between start
		// and end it is the entry week.
		if (EntryWeekStartRemainSeconds > 0)
		{
			return ArenaTournamentOpenState.ATOS_FREE_WEEK;
		}
		if (EntryWeekEndRemainSeconds > 0)
		{
			return ArenaTournamentOpenState.ATOS_ENTRY_WEEK;
		}
		// Once both entry counters have run out, the state depends on the tournament step; with
		// no tournament info yet, the open week is assumed.
		if (ArenaTournamentInfo == null)
		{
			return ArenaTournamentOpenState.ATOS_OPEN_WEEK;
		}
		ArenaTournamentStep currentStep = ArenaTournamentInfo.GetCurrentStep();
		// Steps 1 through 17 count as the open week. Step 0 or step 18 and above falls back to a
		// free week.
		if ((int)currentStep >= 1 && (int)currentStep < 18)
		{
			return ArenaTournamentOpenState.ATOS_OPEN_WEEK;
		}
		return ArenaTournamentOpenState.ATOS_FREE_WEEK;
	}

	public static void AddGroupInfo(ArenaTournamentMatchRoundType _roundType, ArenaTournamentGroupInfo _groupInfo)
	{
		// An entry is added only if a list already exists for the round, and only GetGroupInfo
		// creates that list. Without an earlier GetGroupInfo call for the round, the group is
		// silently dropped.
		if (_groupInfoTable.ContainsKey(_roundType))
		{
			_groupInfoTable[_roundType].Add(_groupInfo);
		}
	}

	public static ArenaTournamentGroupInfo GetGroupInfo(ArenaTournamentMatchRoundType _roundType, int _groupIndex)
	{
		if (_groupInfoTable.ContainsKey(_roundType))
		{
			System.Collections.Generic.List<ArenaTournamentGroupInfo> list = _groupInfoTable[_roundType];
			int i = 0;
			for (int count = list.Count; i < count; i++)
			{
				if (list[i].GroupIndex == _groupIndex)
				{
					return list[i];
				}
			}
		}
		else
		{
			// The first lookup for an unknown round creates its empty list, so later AddGroupInfo
			// calls are kept; null is still returned.
			_groupInfoTable.Add(_roundType, new System.Collections.Generic.List<ArenaTournamentGroupInfo>());
		}
		return null;
	}

	public static int CurrentCheerCompleteUserCount
	{
		get
		{
			return _currentCheerCompleteUserCount;
		}
		set
		{
			_currentCheerCompleteUserCount = value;
		}
	}
	public static int PrevCheerCompleteUserCount
	{
		get
		{
			return _prevCheerCompleteUserCount;
		}
		set
		{
			_prevCheerCompleteUserCount = value;
		}
	}
	public static int PrevCheerRightCount
	{
		get
		{
			return _prevCheerRightCount;
		}
		set
		{
			_prevCheerRightCount = value;
		}
	}
	public static int PrevCheerRightUserCount
	{
		get
		{
			return _prevCheerRightUserCount;
		}
		set
		{
			_prevCheerRightUserCount = value;
		}
	}
	public static bool IsExistCheerCompleteReward
	{
		set
		{
			_isExistCheerCompleteReward = value;
		}
	}
	public static uint ChampionCheerTargetOwnerIndex
	{
		get
		{
			return _championCheerTargetOwnerIndex;
		}
		set
		{
			_championCheerTargetOwnerIndex = value;
		}
	}
	public static uint CurrentSeasonChampionOwnerIndex
	{
		get
		{
			return _currentSeasonChampionOwnerIndex;
		}
		set
		{
			_currentSeasonChampionOwnerIndex = value;
		}
	}
	public static System.Collections.Generic.Dictionary<int, ArenaTournamentCheerInfo> CheerInfoTable => _cheerInfoTable;

	public static void AddCheerInfo(int _groupIndex, uint _ownerIndex, string _playerName, int _advanceStatus, int _cheerType = 1)
	{
		// For a group already present, only the advance status is updated; the owner and name stay
		// as they were. Cheer type 2 sets the champion target only on this path. A new group gets
		// a fresh entry and never touches the champion target.
		if (_cheerInfoTable.ContainsKey(_groupIndex))
		{
			_cheerInfoTable[_groupIndex].AdvanceStatus = _advanceStatus;
			if (_cheerType == 2)
			{
				_championCheerTargetOwnerIndex = _ownerIndex;
			}
		}
		else
		{
			_cheerInfoTable.Add(_groupIndex, new ArenaTournamentCheerInfo(_groupIndex, _ownerIndex, _playerName, _advanceStatus));
		}
	}

	public static void RemoveCheerInfo(int _groupIndex, int _cheerType)
	{
		// Both types need the group key to be present. Type 1 removes the entry; type 2 only
		// clears the champion target and keeps the entry.
		if (_cheerInfoTable.ContainsKey(_groupIndex))
		{
			if (_cheerType == 1)
			{
				_cheerInfoTable.Remove(_groupIndex);
			}
			else if (_cheerType == 2)
			{
				_championCheerTargetOwnerIndex = 0u;
			}
		}
	}

	public static ArenaTournamentCheerInfo GetCheerInfo(int _groupIndex)
	{
		if (_cheerInfoTable.ContainsKey(_groupIndex))
		{
			return _cheerInfoTable[_groupIndex];
		}
		return null;
	}

	public static ArenaTournamentCheerInfo GetCheerInfoByOwnerIndex(uint _ownerIndex)
	{
		// Linear scan that returns the first entry with a matching target owner. Dictionary order
		// is unspecified, so if several entries match, which one is returned is not defined.
		System.Collections.Generic.Dictionary<int, ArenaTournamentCheerInfo>.Enumerator enumerator = _cheerInfoTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			System.Collections.Generic.KeyValuePair<int, ArenaTournamentCheerInfo> current = enumerator.Current;
			if (current.Value.TargetOwnerIndex == _ownerIndex)
			{
				return enumerator.Current.Value;
			}
		}
		return null;
	}

	public static bool IsCompleteGroupCheer()
	{
		// Counts group entries only; the champion pick does not count toward the group limit.
		if (_cheerInfoTable.Count >= ArenaTournamentData.GetMaxCheerGroupCount())
		{
			return true;
		}
		return false;
	}

	public static bool IsCheerPossible()
	{
		// Cheering is allowed only in the open week. Without tournament info, it closes once the
		// time past the entry-week end reaches step 2's duration. For example, with _minute 30 the
		// limit is 1800 s, so a value of -1900 returns false. With tournament info, cheering
		// closes from step 2 on.
		if (GetOpenState() != ArenaTournamentOpenState.ATOS_OPEN_WEEK)
		{
			return false;
		}
		if (_arenaTournamentInfo == null)
		{
			if (EntryWeekEndRemainSeconds < 0)
			{
				int remainSeconds = ArenaTournamentData.GetArenaTournamentStepBasicByStep(2)._minute * 60;
				if (UnityEngine.Mathf.Abs(EntryWeekEndRemainSeconds) >= remainSeconds)
				{
					return false;
				}
			}
		}
		else if ((int)_arenaTournamentInfo.GetCurrentStep() >= 2)
		{
			return false;
		}
		// Total slots are the group maximum plus the final maximum. Used slots are the entries
		// plus one if a champion is set. For example, with 4 + 1 = 5 slots, 3 entries and a
		// champion use 4, so cheering is still possible.
		int maxCheerCount = ArenaTournamentData.GetMaxCheerGroupCount() + ArenaTournamentData.GetMaxCheerFinalCount();
		if (maxCheerCount > _cheerInfoTable.Count + ((ChampionCheerTargetOwnerIndex == 0) ? 0 : 1))
		{
			return true;
		}
		return false;
	}

	public static bool IsCheerCompleteGetReward()
	{
		// The reward flag is required first. Timing gates apply only in the open week; in other
		// weeks only the slot check below decides.
		if (!_isExistCheerCompleteReward)
		{
			return false;
		}
		if (GetOpenState() == ArenaTournamentOpenState.ATOS_OPEN_WEEK)
		{
			if (_arenaTournamentInfo == null)
			{
				if (EntryWeekEndRemainSeconds < 0)
				{
					ArenaTournamentStepBasic step2Basic = ArenaTournamentData.GetArenaTournamentStepBasicByStep(2);
					ArenaTournamentStepBasic step3Basic = ArenaTournamentData.GetArenaTournamentStepBasicByStep(3);
					// Without info, the reward stays locked until steps 2 and 3 together have
					// elapsed past the entry end. For example, _minute values of 30 and 20 give
					// 3000 s, so a value of -2500 is still locked.
					int lockSeconds = step2Basic._minute * 60 + step3Basic._minute * 60;
					if (UnityEngine.Mathf.Abs(EntryWeekEndRemainSeconds) < lockSeconds)
					{
						return false;
					}
				}
			}
			else if (3 > (int)_arenaTournamentInfo.GetCurrentStep())
			{
				return false;
			}
		}
		int maxCheerCount = ArenaTournamentData.GetMaxCheerGroupCount() + ArenaTournamentData.GetMaxCheerFinalCount();
		// The reward is available only when every slot, champion included, is filled.
		if (maxCheerCount > _cheerInfoTable.Count + ((ChampionCheerTargetOwnerIndex == 0) ? 0 : 1))
		{
			return false;
		}
		return true;
	}

	public static int GetCurrentCheerCount()
	{
		// Counts slots the same way as the two checks above.
		return _cheerInfoTable.Count + ((_championCheerTargetOwnerIndex == 0) ? 0 : 1);
	}

	public static bool IsTournamentPlayer()
	{
		if (_arenaTournamentInfo == null)
		{
			return false;
		}
		return _arenaTournamentInfo.IsTournamentPlayer();
	}

	public static bool IsPossibleMatchReady()
	{
		if (!IsTournamentPlayer())
		{
			return false;
		}
		// A negative win count, or one at or above the maximum, means no further match to prepare
		// for.
		if (_arenaTournamentInfo.WinCount < 0 || _arenaTournamentInfo.WinCount >= ArenaTournamentData.GetMaxWinCount())
		{
			return false;
		}
		int currentStep = (int)_arenaTournamentInfo.GetCurrentStep();
		// The ready step is 2 + 2 × WinCount, so 0 wins is ready at step 2 and 1 win at step 4.
		// Odd steps are never ready.
		int readyStep = 1 + _arenaTournamentInfo.WinCount * 2 + 1;
		if (currentStep != readyStep)
		{
			return false;
		}
		return true;
	}

	public static string GetGroupTitle(int _groupIndex, ArenaTournamentMatchRoundType _matchRoundType)
	{
		switch (_matchRoundType)
		{
		case ArenaTournamentMatchRoundType.ATMRT_ROUND_GROUP:
			// Group rounds put the group number in place of "@". Round-16 indices 1 and 2 use
			// other local texts, and any other index there yields an empty string.
			return LocalTextData.GetLocalText(1887).Replace("@", _groupIndex.ToString());
		case ArenaTournamentMatchRoundType.ATMRT_ROUND_16:
			if (_groupIndex == 1)
			{
				return LocalTextData.GetLocalText(1887).Replace("@", LocalTextData.GetLocalText(734));
			}
			if (_groupIndex == 2)
			{
				return LocalTextData.GetLocalText(1887).Replace("@", LocalTextData.GetLocalText(735));
			}
			return string.Empty;
		case ArenaTournamentMatchRoundType.ATMRT_ROUND_FINAL:
			return LocalTextData.GetLocalText(476);
		default:
			return string.Empty;
		}
	}

	private static ArenaTournamentInfo _arenaTournamentInfo = null;
	private static bool _isExistTournamentCheerHitReward = false;
	private static long _matchInfoRefreshTicks = 0L;
	private static int _matchInfoRefreshCoolTime = 0;
	private static bool _isPossibleAlarmMessage = false;
	private static bool _isUpperRoundAdvance = false;
	private static long _entryWeekRemainSecondsTicks = 0L;
	private static int _entryWeekStartRemainSeconds = 0;
	private static int _entryWeekEndRemainSeconds = 0;
	private static System.Collections.Generic.Dictionary<ArenaTournamentMatchRoundType, System.Collections.Generic.List<ArenaTournamentGroupInfo>> _groupInfoTable = new System.Collections.Generic.Dictionary<ArenaTournamentMatchRoundType, System.Collections.Generic.List<ArenaTournamentGroupInfo>>();
	private static int _currentCheerCompleteUserCount = 0;
	private static int _prevCheerCompleteUserCount = 0;
	private static int _prevCheerRightCount = 0;
	private static int _prevCheerRightUserCount = 0;
	private static bool _isExistCheerCompleteReward = false;
	private static uint _championCheerTargetOwnerIndex = 0u;
	private static uint _currentSeasonChampionOwnerIndex = 0u;
	private static System.Collections.Generic.Dictionary<int, ArenaTournamentCheerInfo> _cheerInfoTable = new System.Collections.Generic.Dictionary<int, ArenaTournamentCheerInfo>();
}

public class BackgroundBattleRepeatData
{
	private int _modeType;

	private int _index;

	private int _maxRepeatCount;

	private int _currentRepeatCount;

	/// <summary>
	/// Seconds each repeat waits before its result is requested.
	/// </summary>
	private int _termSec;

	/// <summary>
	/// NONE while the run is live; any other value marks it ended.
	/// </summary>
	private BackgroundBattleEndType _type;

	/// <summary>
	/// Cached lookup, filled on the first successful GetSpecialModeBattleBasic.
	/// </summary>
	private SpecialModeBattleBasic _basic;

	private int _refundCount;

	/// <summary>
	/// Merged rewards across repeats, keyed by the packed key built in AddRepeatResult.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, BattleRewardBasic> _resultDictionary = new System.Collections.Generic.Dictionary<long, BattleRewardBasic>();

	public BackgroundBattleRepeatData(int _modeType, int _index, int _maxRepeatCount, int _currentRepeatCount, int _repeatSec)
	{
		this._modeType = _modeType;
		this._index = _index;
		this._maxRepeatCount = _maxRepeatCount;
		this._currentRepeatCount = _currentRepeatCount;
		_termSec = _repeatSec;
		_type = BackgroundBattleEndType.NONE;
	}

	public int GetModeType()
	{
		return _modeType;
	}

	public int GetIndex()
	{
		return _index;
	}

	public int GetMaxRepeatCount()
	{
		return _maxRepeatCount;
	}

	public int GetCurrentRepeatCount()
	{
		return _currentRepeatCount;
	}

	public void SetMaxRepeatCount(int _count)
	{
		_maxRepeatCount = _count;
	}

	public void IncrementRepeatCount()
	{
		_currentRepeatCount++;
	}

	/// <summary>
	/// Undoes one increment with no lower bound.
	/// </summary>
	public void RestoreRepeatCount()
	{
		_currentRepeatCount--;
	}

	public void SetCurrentRepeatCount(int _count)
	{
		_currentRepeatCount = _count;
	}

	/// <summary>
	/// Setting current equal to max makes IsAbleBackgroundBattle end the run with
	/// BBET_COMPLETE_COUNT.
	/// </summary>
	public void SetExceptionCount()
	{
		_currentRepeatCount = _maxRepeatCount;
	}

	public void SetEndType(BackgroundBattleEndType _type)
	{
		this._type = _type;
	}

	public BackgroundBattleEndType GetEndType()
	{
		return _type;
	}

	public SpecialModeBattleBasic GetSpecialModeBattleBasic()
	{
		// Only rune, event and growth modes map to a special type. Other modes return null and
		// nothing is cached. A null lookup result is also retried on the next call.
		if (_basic == null)
		{
			SpecialModeType type = SpecialModeType.NONE;
			switch ((BattleModeType)_modeType)
			{
			case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
				type = SpecialModeType.SMT_RUNE;
				break;
			case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
				type = SpecialModeType.SMT_EVENT;
				break;
			case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
				type = SpecialModeType.SMT_GROWTH;
				break;
			default:
				return null;
			}
			_basic = SpecialModeData.GetBattleBasicByTypeAndIndex(type, _index);
		}
		return _basic;
	}

	public int GetTermSec()
	{
		return _termSec;
	}

	/// <summary>
	/// Stores the count and records it as a reward of the mode's refund type. Because it goes
	/// through AddRepeatResult, calling it twice adds the count twice.
	/// </summary>
	public void SetRefundCount(int _count)
	{
		_refundCount = _count;
		int refundType = (int)ElementType.ET_EX_REFUND_MOMENT;
		if (_modeType == (int)BattleModeType.BATTLE_MODE_GROWTH_DUNGEON)
		{
			refundType = (int)ElementType.ET_EX_REFUND_GROWTH_DAILYWIN;
		}
		RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
		randomGoodsBasic._type = refundType;
		randomGoodsBasic._count = _refundCount;
		AddRepeatResult(randomGoodsBasic);
	}

	public void AddRepeatResult(RandomGoodsBasic _reward)
	{
		// The type is placed at 10^16. Equipment adds equipType × 100 + star, so every item with
		// the same type and star merges regardless of code. Characters and goods add type × 10^10
		// + code. For example, type 5 and code 7 gives 5×10^16 + 5×10^10 + 7. Unlisted types keep
		// the type-only key and a count of 0.
		long rewardKey = (long)_reward._type * 10000000000000000L;
		int _magicValue = 0;
		int _magicValue2 = 0;
		int _count = 0;
		EquipmentBasic _equipmentBasic = null;
		// Only the low byte of the type picks the case, while the key uses the full value.
		ElementType type = (ElementType)(byte)_reward._type;
		switch (type)
		{
		case ElementType.ET_EQUIP:
		{
			_equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_reward._code);
			if (_equipmentBasic == null)
			{
				// Unknown equipment, or equipment without main data, is dropped without being
				// recorded.
				return;
			}
			EquipMainBasic mainBasic = _equipmentBasic._mainBasic;
			if (mainBasic == null)
			{
				return;
			}
			rewardKey += mainBasic._equipType * 100L;
			rewardKey += mainBasic._star;
			_count = _reward._count;
			break;
		}
		case ElementType.ET_CHAR:
			rewardKey += (long)_reward._type * 10000000000L;
			rewardKey += (long)_reward._code;
			// Each character reward counts as one, whatever count it carries.
			_count = 1;
			break;
		case ElementType.ET_CASH:
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_EXP:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
		case ElementType.ET_EX_REFUND_MOMENT:
		case ElementType.ET_EX_REFUND_GROWTH_DAILYWIN:
			rewardKey += (long)_reward._type * 10000000000L;
			rewardKey += (long)_reward._code;
			_count = _reward._count;
			break;
		default:
			break;
		}
		if (!_resultDictionary.ContainsKey(rewardKey))
		{
			// The first reward for a key creates the entry. Later ones add their count and magic
			// values, which are always 0 on this path.
			_resultDictionary.Add(rewardKey, new BattleRewardBasic(_reward._type, _reward._code, _count, _equipmentBasic, _magicValue, _magicValue2));
		}
		else
		{
			_resultDictionary[rewardKey]._count += _count;
			_resultDictionary[rewardKey]._magicValue1 += _magicValue;
			_resultDictionary[rewardKey]._magicValue2 += _magicValue2;
		}
	}

	public System.Collections.Generic.Dictionary<long, BattleRewardBasic> GetRepeatResultList()
	{
		return _resultDictionary;
	}

	public bool IsAbleMinusRepeatCount()
	{
		// The floor is 1, so a run can never drop below one repeat.
		if (1 < _currentRepeatCount)
		{
			return true;
		}
		return false;
	}

	public void MinusRepeatOptionCount(int _count)
	{
		if (IsAbleMinusRepeatCount())
		{
			// For example, current 5 minus 10 is clamped to 1.
			_currentRepeatCount = UnityEngine.Mathf.Max(1, _currentRepeatCount - _count);
		}
	}

	public bool IsAblePlusRepeatCount()
	{
		if (_currentRepeatCount < _maxRepeatCount)
		{
			return true;
		}
		return false;
	}

	public void PlusRepeatOptionCount(int _count)
	{
		if (IsAblePlusRepeatCount())
		{
			// For example, max 10, current 8 plus 5 is clamped to 10.
			_currentRepeatCount = UnityEngine.Mathf.Min(_maxRepeatCount, _currentRepeatCount + _count);
		}
	}
}

public class BackgroundBattleManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Created on demand by Instance and kept across scene loads by Awake.
	/// </summary>
	private static BackgroundBattleManager _instance;

	/// <summary>
	/// Lowest clear turn seen for each battle index.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, int> _modeStageClearStateList = new System.Collections.Generic.Dictionary<int, int>();

	/// <summary>
	/// Holds both live and ended runs. A run stays here after ending until
	/// RemoveBackgroundBattleRepeatData removes it.
	/// </summary>
	private System.Collections.Generic.List<BackgroundBattleRepeatData> _backgroundBattleRepeatData = new System.Collections.Generic.List<BackgroundBattleRepeatData>();

	public static BackgroundBattleManager Instance
	{
		get
		{
			if (_instance == null)
			{
				UnityEngine.GameObject managerObject = new UnityEngine.GameObject();
				if (managerObject != null)
				{
					managerObject.name = "_BackgroundBattleRepeatManager";
					// AddComponent runs Awake at once, so the object is already marked persistent
					// when it is returned.
					_instance = managerObject.AddComponent<BackgroundBattleManager>();
				}
			}
			return _instance;
		}
	}

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		GameUtil.AddDontDestroyObject(base.gameObject);
	}

	public void ReGameInit()
	{
		// Coroutines are stopped first, so countdowns of cleared runs cannot send requests
		// afterward.
		StopAllCoroutines();
		_modeStageClearStateList.Clear();
		_backgroundBattleRepeatData.Clear();
	}

	public int GetClearTurnByBattleIndex(int _battleIndex)
	{
		int value = 0;
		// An unknown battle index yields 0.
		_modeStageClearStateList.TryGetValue(_battleIndex, out value);
		return value;
	}

	public bool IsLiveBackgroundBattle()
	{
		int i = 0;
		for (int count = _backgroundBattleRepeatData.Count; i < count; i++)
		{
			if (_backgroundBattleRepeatData[i].GetEndType() == BackgroundBattleEndType.NONE)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when some ended run has collected at least one reward; live runs are skipped.
	/// </summary>
	public bool IsEndTypeBackgoundBattleByReward()
	{
		int i = 0;
		for (int count = _backgroundBattleRepeatData.Count; i < count; i++)
		{
			if (_backgroundBattleRepeatData[i].GetEndType() == BackgroundBattleEndType.NONE)
			{
				continue;
			}
			if (_backgroundBattleRepeatData[i].GetRepeatResultList().Count != 0)
			{
				return true;
			}
		}
		return false;
	}

	public void SetClearTurnByBattleIndex(int _battleIndex, int _turnCount)
	{
		// Zero index or zero turns are ignored. Otherwise the minimum is kept: a stored 5 becomes
		// 3 on a new 3, and ignores a new 7.
		if (_battleIndex == 0 || _turnCount == 0)
		{
			return;
		}
		if (!_modeStageClearStateList.ContainsKey(_battleIndex))
		{
			_modeStageClearStateList.Add(_battleIndex, _turnCount);
			return;
		}
		int value = 0;
		_modeStageClearStateList.TryGetValue(_battleIndex, out value);
		if (value > _turnCount)
		{
			_modeStageClearStateList[_battleIndex] = _turnCount;
		}
	}

	public void InsertBackgroundBattleRepeatDataList(BackgroundBattleRepeatData _data)
	{
		if (_data == null)
		{
			return;
		}
		int i = 0;
		for (int count = _backgroundBattleRepeatData.Count; i < count; i++)
		{
			// One run per mode type. A duplicate is logged and dropped, and no coroutine is
			// started for it.
			if (_backgroundBattleRepeatData[i].GetModeType() == _data.GetModeType())
			{
				GameUtil.Log("Already BackgroundBattle Repeat Mode" + _data.GetModeType());
				return;
			}
		}
		_backgroundBattleRepeatData.Add(_data);
		// Started by name with the run as its argument; the same coroutine is restarted for each
		// repeat.
		StartCoroutine("BackgroundBattleProcess", _data);
	}

	public BackgroundBattleRepeatData GetBackgroundBattleRepeatDataByMode(int _modeType)
	{
		int i = 0;
		for (int count = _backgroundBattleRepeatData.Count; i < count; i++)
		{
			if (_backgroundBattleRepeatData[i].GetModeType() == _modeType)
			{
				return _backgroundBattleRepeatData[i];
			}
		}
		return null;
	}

	public void RemoveBackgroundBattleRepeatData(BackgroundBattleRepeatData _data)
	{
		// Only removes the run from the list; any countdown already running for it continues.
		_backgroundBattleRepeatData.Remove(_data);
	}

	private System.Collections.IEnumerator BackgroundBattleProcess(BackgroundBattleRepeatData _data)
	{
		if (_data == null)
		{
			yield break;
		}
		// Counts down once per real-time second, unaffected by time scale. An end type other than
		// zero stops the loop without a request. For example, a term of 3 requests after about 3
		// s, and a term of 0 requests at once.
		int _remainSec = _data.GetTermSec();
		while (true)
		{
			if (_data.GetEndType() != 0)
			{
				yield break;
			}
			if (_remainSec <= 0)
			{
				break;
			}
			yield return new UnityEngine.WaitForSecondsRealtime(1f);
			_remainSec--;
		}
		BackgroundBattleRewardRequest(_data);
	}

	private void BackgroundBattleRewardRequest(BackgroundBattleRepeatData _data)
	{
		if (_data != null)
		{
			BackgroundBattleTermResultRequest req = new BackgroundBattleTermResultRequest(_data, null);
			// Sends one term-result request per completed countdown; a null run sends nothing.
			WebServerModule.instance.Request(req);
		}
	}

	public void OnCompleteBackgroundBattleTermResultRequest(BackgroundBattleRepeatData _data)
	{
		if (_data == null)
		{
			return;
		}
		// The listed end types stop the cycle with no further request. Any other value, NONE
		// included, checks eligibility: if it passes, the count is raised and a new countdown
		// starts; if not, a cancel is sent with the end type set by the check.
		switch (_data.GetEndType())
		{
		case BackgroundBattleEndType.BBET_NOT_SUPPORT:
		case BackgroundBattleEndType.BBET_MODE_CLOSE:
		case BackgroundBattleEndType.BBET_ENOUGH_AP:
		case BackgroundBattleEndType.BBET_COMPLETE_COUNT:
		case BackgroundBattleEndType.BBET_FULL_INVENTORY:
		case BackgroundBattleEndType.BBET_USER_CANCLE:
			break;
		default:
			if (IsAbleBackgroundBattle(_data))
			{
				_data.IncrementRepeatCount();
				StartCoroutine("BackgroundBattleProcess", _data);
			}
			else
			{
				BackgroundBattleCancelRequest req = new BackgroundBattleCancelRequest(_data, null);
				WebServerModule.instance.Request(req);
			}
			break;
		}
	}

	private bool IsAbleBackgroundBattle(BackgroundBattleRepeatData _data)
	{
		// Checks run in order, and the first one to fail records its end type. For example, a run
		// that has reached its count while the inventory is also full records BBET_COMPLETE_COUNT.
		if (_data == null)
		{
			return false;
		}
		if (!BackgroundBattleInfoData.IsAbleBackgroundBattleMode(_data.GetModeType()))
		{
			_data.SetEndType(BackgroundBattleEndType.BBET_NOT_SUPPORT);
			return false;
		}
		if (_data.GetCurrentRepeatCount() >= _data.GetMaxRepeatCount())
		{
			_data.SetEndType(BackgroundBattleEndType.BBET_COMPLETE_COUNT);
			return false;
		}
		// The inventory check is skipped when no InventoryMaxCheckManager exists.
		if ((bool)InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsAbleBackgroundBattleStart())
		{
			_data.SetEndType(BackgroundBattleEndType.BBET_FULL_INVENTORY);
			return false;
		}
		switch ((BattleModeType)_data.GetModeType())
		{
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
		{
			// The event dungeon closes when the event for the battle's index is no longer active.
			// Without battle data this check is skipped.
			if (_data.GetSpecialModeBattleBasic() != null && !EventDateManager.IsEventCheckByTypeAndCode(2, (uint)_data.GetSpecialModeBattleBasic()._index))
			{
				_data.SetEndType(BackgroundBattleEndType.BBET_MODE_CLOSE);
				return false;
			}
			break;
		}
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
		{
			// The growth dungeon closes when both today's remaining seconds and the event time are
			// zero. It also closes when its tab differs from today's week value and no event time
			// remains.
			if (GlobalDateManager.GetTodayRemainSeconds() == 0 && EventDateManager.GetEventGrowthDungeonLowRemainSec() == 0)
			{
				_data.SetEndType(BackgroundBattleEndType.BBET_MODE_CLOSE);
				return false;
			}
			if (_data.GetSpecialModeBattleBasic() != null && _data.GetSpecialModeBattleBasic()._tabIndex != GlobalDateManager.GetTodayWeek() && EventDateManager.GetEventGrowthDungeonLowRemainSec() == 0)
			{
				_data.SetEndType(BackgroundBattleEndType.BBET_MODE_CLOSE);
				return false;
			}
			break;
		}
		}
		return true;
	}
}
