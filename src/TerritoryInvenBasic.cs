/*
 * Represents one territorial slot: its object, its looting count, its state, a completion
 * countdown, and the defending deck as SimpleBattleData. The countdown stores the seconds received
 * together with a local tick stamp, and GetCompleteSeconds subtracts the time elapsed since then.
 * GetBattlePlayData builds a reusable BattlePlayData from this slot for the current territory
 * owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TerritoryInvenBasic
{
	private int _objectIndex;

	private int _lootedCount;

	private int _completeSeconds;

	/// <summary>
	/// Tick stamp set together with _completeSeconds. SetCompleteSeconds keeps the two in step.
	/// </summary>
	private long _completeCheckTicks;

	private byte _invenState;

	private List<SimpleBattleData> _battleDeck = new List<SimpleBattleData>();

	private bool _boostFlag;

	private int _winCount;

	private int _loseCount;

	private int _weekRank;

	private int _weekRating;

	/// <summary>
	/// Value for display only, set from outside and never derived here.
	/// </summary>
	private int _remainCompleteSeconds;

	private int _rewardLootingCount;

	private bool _isChangeRewardLootingCount;

	private BattlePlayData _battlePlayData;

	private TerritorialObjectBasic _objectBasic;

	public TerritoryInvenBasic(int _objectIndex, int _lootedCount, int _completeSeconds, byte _invenState, int _boostflag)
	{
		this._objectIndex = _objectIndex;
		this._lootedCount = _lootedCount;
		this._invenState = _invenState;
		this._completeSeconds = _completeSeconds;
		_boostFlag = Convert.ToBoolean(_boostflag);
		_completeCheckTicks = DateTime.Now.Ticks;
		// The object record is looked up once, at construction.
		_objectBasic = TerritorialData.GetObjectData(_objectIndex);
	}

	public void Clear()
	{
		WeekRank = 0;
		WeekRating = 0;
		WinCount = 0;
		LoseCount = 0;
		SetLootCount(0);
		SetCompleteSeconds(0);
		SetDeckInfo(string.Empty);
		SetInvenState(TerritoryInvenState.TIS_EMPTY);
	}

	public void SetDeckInfo(string _deckInfo, bool _exceptionCheck = false)
	{
		ParseDeck(_deckInfo);
		if (_exceptionCheck)
		{
			BattlePlayManager.SetDeckAutoSequenceExceptionToSimple(GetDeckList());
		}
	}

	public int WinCount
	{
		get
		{
			return _winCount;
		}
		set
		{
			_winCount = value;
		}
	}

	public int LoseCount
	{
		get
		{
			return _loseCount;
		}
		set
		{
			_loseCount = value;
		}
	}

	public int WeekRating
	{
		get
		{
			return _weekRating;
		}
		set
		{
			_weekRating = value;
		}
	}

	public int WeekRank
	{
		get
		{
			return _weekRank;
		}
		set
		{
			_weekRank = value;
		}
	}

	private void ParseDeck(string _parseTxt)
	{
		GameUtil.Log(_parseTxt);
		// The old list is emptied before it is replaced, so any list obtained earlier from
		// GetDeckList also ends up empty.
		_battleDeck.Clear();
		string[] deckEntries = _parseTxt.Split('*');
		_battleDeck = null;
		_battleDeck = GameUtil.ConvertSimpleListByString(deckEntries);
	}

	public void ChangeDeck(List<BattleCharData> _listBattleCharData)
	{
		_battleDeck.Clear();
		for (int i = 0; i < _listBattleCharData.Count; i++)
		{
			CharBasic charBasic = _listBattleCharData[i].GetChar();
			// Entries without a character are skipped.
			if (charBasic != null)
			{
				_battleDeck.Add(GameUtil.ConvertSimpleByBattleCharData(_listBattleCharData[i]));
			}
		}
	}

	public void SetRewardLootingCount(int _rewardLootingCount, bool _isCheck = false)
	{
		if (_isCheck)
		{
			// The change flag is computed only when _isCheck is true. It becomes true when the new
			// count is lower than the previous one. Otherwise the earlier flag is kept.
			_isChangeRewardLootingCount = this._rewardLootingCount > _rewardLootingCount;
		}
		this._rewardLootingCount = _rewardLootingCount;
	}

	public bool GetChangeLootingCount()
	{
		return _isChangeRewardLootingCount;
	}

	public int GetRewardLootingCount()
	{
		return _rewardLootingCount;
	}

	public bool IsComplete()
	{
		// Uses the raw stored seconds, not the elapsed-adjusted value, together with state byte 1.
		if (_invenState == 1 && _completeSeconds <= 0)
		{
			return true;
		}
		return false;
	}

	public TerritoryInvenState GetInvenState()
	{
		return (TerritoryInvenState)_invenState;
	}

	public void SetInvenState(TerritoryInvenState _tis)
	{
		_invenState = (byte)_tis;
	}

	public void SetCompleteSeconds(int _seconds)
	{
		_completeSeconds = _seconds;
		_completeCheckTicks = DateTime.Now.Ticks;
	}

	public int GetCompleteSeconds()
	{
		// Remaining time is clamped at zero. For example, 600 seconds set with 250 seconds elapsed
		// gives 350.
		return Mathf.Max(0, _completeSeconds - (int)((DateTime.Now.Ticks - _completeCheckTicks) / 10000000));
	}

	public void SetLootCount(int _lootedCount)
	{
		this._lootedCount = _lootedCount;
	}

	public int GetLootCount()
	{
		return _lootedCount;
	}

	public void SetUIRemainCompleteSeconds(int _sec)
	{
		_remainCompleteSeconds = _sec;
	}

	public int GetUIRemainCompleteSeconds()
	{
		return _remainCompleteSeconds;
	}

	public List<SimpleBattleData> GetDeckList()
	{
		return _battleDeck;
	}

	public int GetObjectIndex()
	{
		return _objectIndex;
	}

	public TerritorialObjectBasic GetObjectBasic()
	{
		return _objectBasic;
	}

	public bool GetBoostFlag()
	{
		return _boostFlag;
	}

	public void SetBoostFlag(int _boostFlag)
	{
		this._boostFlag = Convert.ToBoolean(_boostFlag);
	}

	public BattlePlayData GetBattlePlayData()
	{
		bool isMyTerritory = TerritorialManager.IsMyTerritory();
		// The team is chosen only when the object is first created. Later calls reuse it, but
		// reinitialize it and reload this slot's deck.
		if (_battlePlayData == null)
		{
			_battlePlayData = new BattlePlayData((!isMyTerritory) ? TeamType.TEAM_RED : TeamType.TEAM_BLUE);
		}
		_battlePlayData.Initialize();
		_battlePlayData.SetDefaultData(1, TerritorialManager.CurrentOwnerIndex, TerritorialManager.CurrentOwnerID, UserDataManager.UserData.GetLevel());
		_battlePlayData.SetTerritorialExpansionDeck(this);
		return _battlePlayData;
	}

	public bool CheckImmediatelyReturn()
	{
		// Elapsed time equals the object's total duration minus the time remaining. For example, a
		// total of 3600 with 3000 remaining gives 600, which is compared against the allowed
		// threshold.
		return GetObjectBasic()._successSeconds - GetCompleteSeconds() >= TerritorialData.GetImmediatelyReturnPossibleTime();
	}
}
