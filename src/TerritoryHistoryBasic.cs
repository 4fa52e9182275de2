/*
 * Describes one territorial battle record: the two sides, the result, the seconds elapsed, and the
 * data needed to replay it. That data is a balance version, a random seed and the two deck
 * strings. SetBattleHistory stores the replay data, parses each deck string into SimpleBattleData
 * lists and saves it to PlayerPrefs. LoadBattleDeck reads it back under a key built from the user
 * index and the battle index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TerritoryHistoryBasic
{
	private uint _battleIndex;

	private int _objectIndex;

	private bool _isPossibleRevenge;

	private byte _winTeam;

	private byte _winStar;

	private uint _lastSeconds;

	/// <summary>
	/// Local clock ticks taken when _lastSeconds was set, so elapsed time can be added later.
	/// </summary>
	private long _lastSecondsCheckTicks;

	private int _lootedCount;

	private uint _blueIndex;

	private string _blueID;

	private short _blueLevel;

	private string _blueDeck = string.Empty;

	private List<SimpleBattleData> _blueBattleDeck = new List<SimpleBattleData>();

	private uint _redIndex;

	private string _redID;

	private short _redLevel;

	private string _redDeck = string.Empty;

	private List<SimpleBattleData> _redBattleDeck = new List<SimpleBattleData>();

	private int _battleBalanceVersion;

	private int _randSeed;

	public TerritoryHistoryBasic(uint _battleIndex, int _objectIndex, int _revenge, int _lootedCount, uint _lastSeconds, byte _winTeam, byte _winStar, uint _bIndex, string _bID, short _bLevel, uint _rIndex, string _rID, short _rLevel)
	{
		this._battleIndex = _battleIndex;
		this._objectIndex = _objectIndex;
		this._winTeam = _winTeam;
		this._winStar = _winStar;
		this._lastSeconds = _lastSeconds;
		_lastSecondsCheckTicks = DateTime.Now.Ticks;
		this._lootedCount = _lootedCount;
		// A zero value from the server means revenge is possible.
		_isPossibleRevenge = _revenge == 0;
		_blueIndex = _bIndex;
		_blueID = _bID;
		_blueLevel = _bLevel;
		_redIndex = _rIndex;
		_redID = _rID;
		_redLevel = _rLevel;
		_randSeed = 0;
	}

	public bool IsPossibleRevenge
	{
		get
		{
			return _isPossibleRevenge;
		}
		set
		{
			_isPossibleRevenge = value;
		}
	}

	public void LoadBattleDeck()
	{
		uint battleIndex = GetBattleIndex();
		string savedText = PlayerPrefs.GetString(UserDataManager.UserData.GetUserIndex() + "_territoryHistory_v1_" + battleIndex);
		if (string.IsNullOrEmpty(savedText))
		{
			return;
		}
		// The expected layout is balance version, seed, blue deck and red deck, separated by
		// commas, as SaveBattleDeck writes it. Convert.ToInt32 throws on a non-numeric field.
		string[] savedFields = savedText.Split(',');
		int fieldIndex = 0;
		_battleBalanceVersion = Convert.ToInt32(savedFields[fieldIndex++]);
		_randSeed = Convert.ToInt32(savedFields[fieldIndex++]);
		_blueDeck = savedFields[fieldIndex++];
		ParseDeck(TeamType.TEAM_BLUE, _blueDeck);
		_redDeck = savedFields[fieldIndex++];
		ParseDeck(TeamType.TEAM_RED, _redDeck);
	}

	public void SaveBattleDeck()
	{
		string separator = ",";
		string savedText = string.Empty;
		savedText = savedText + _battleBalanceVersion + separator;
		savedText = savedText + _randSeed + separator;
		savedText = savedText + _blueDeck + separator;
		// The trailing comma leaves an empty fifth field, which LoadBattleDeck ignores.
		savedText = savedText + _redDeck + separator;
		PlayerPrefs.SetString(UserDataManager.UserData.GetUserIndex() + "_territoryHistory_v1_" + GetBattleIndex(), savedText);
		PlayerPrefs.Save();
	}

	public uint GetBattleIndex()
	{
		return _battleIndex;
	}

	public int GetObjectIndex()
	{
		return _objectIndex;
	}

	public byte GetWinTeam()
	{
		return _winTeam;
	}

	public byte GetWinStar()
	{
		return _winStar;
	}

	public int GetRandSeed()
	{
		return _randSeed;
	}

	public long GetLastSeconds()
	{
		// DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. For example,
		// 100 stored seconds plus 30 local seconds gives 130.
		return (long)_lastSeconds + (DateTime.Now.Ticks - _lastSecondsCheckTicks) / 10000000;
	}

	public uint GetBlueIndex()
	{
		return _blueIndex;
	}

	public string GetBlueID()
	{
		return _blueID;
	}

	public short GetBlueLevel()
	{
		return _blueLevel;
	}

	public string GetBlueDeck()
	{
		return _blueDeck;
	}

	public List<SimpleBattleData> GetBlueBattleDeck()
	{
		return _blueBattleDeck;
	}

	public uint GetRedIndex()
	{
		return _redIndex;
	}

	public string GetRedID()
	{
		return _redID;
	}

	public short GetRedLevel()
	{
		return _redLevel;
	}

	public string GetRedDeck()
	{
		return _redDeck;
	}

	public List<SimpleBattleData> GetRedBattleDeck()
	{
		return _redBattleDeck;
	}

	public int GetBattleBalanceVersion()
	{
		return _battleBalanceVersion;
	}

	public bool HasBattleDeck()
	{
		// Replay data is treated as present only when both decks parsed to at least one entry.
		return _blueBattleDeck.Count > 0 && _redBattleDeck.Count > 0;
	}

	public int GetLootedCount()
	{
		return _lootedCount;
	}

	public void SetBattleHistory(int _balanceVer, int _rs, string _bDeck, string _rDeck)
	{
		_battleBalanceVersion = _balanceVer;
		_randSeed = _rs;
		_blueDeck = _bDeck;
		ParseDeck(TeamType.TEAM_BLUE, _blueDeck);
		// Each deck is parsed first and then passed to BattlePlayManager for its sequence
		// adjustment, before the record is saved.
		BattlePlayManager.SetDeckAutoSequenceExceptionToSimple(GetBlueBattleDeck());
		_redDeck = _rDeck;
		ParseDeck(TeamType.TEAM_RED, _redDeck);
		BattlePlayManager.SetDeckAutoSequenceExceptionToSimple(GetRedBattleDeck());
		SaveBattleDeck();
	}

	public void ParseDeck(TeamType _teamType, string _parseTxt)
	{
		// Deck entries are separated by '*'. Each entry is converted by
		// GameUtil.ConvertSimpleListByString, and the result replaces the list for that team.
		string[] deckEntries = _parseTxt.Split('*');
		if (_teamType == TeamType.TEAM_BLUE)
		{
			_blueBattleDeck = null;
			_blueBattleDeck = GameUtil.ConvertSimpleListByString(deckEntries);
		}
		else if (_teamType == TeamType.TEAM_RED)
		{
			_redBattleDeck = null;
			_redBattleDeck = GameUtil.ConvertSimpleListByString(deckEntries);
		}
	}

	public int GetSortPoint()
	{
		// For example, battle index 5 gives 500.
		return (int)_battleIndex * 100;
	}

	public bool IsOwnerHistory()
	{
		if (_blueIndex == UserDataManager.UserData.GetUserIndex() || _redIndex == UserDataManager.UserData.GetUserIndex())
		{
			return true;
		}
		return false;
	}
}
