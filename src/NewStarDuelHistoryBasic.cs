/*
 * Holds one New Star duel record for the local player: battle index, winning team, and each side's
 * index, rank, rating, rating change and ID. It also holds the replay data: balance version,
 * random seed and both decks. That data comes from SetBattleHistory, which parses the decks and
 * saves them to PlayerPrefs under a key built from the user index and the battle index, or from
 * LoadBattleDeck, which reads that key back. IsDBDeckRequest joins the two paths: a random seed of
 * 0 means the replay data is not available locally.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewStarDuelHistoryBasic
{
	public NewStarDuelHistoryBasic(
		uint _bi, byte _wt, 
		uint _bIndex, int _bRank, int _bRating, int _bIncreaceRating, string _bID, 
		uint _rIndex, int _rRank, int _rRating, int _rIncreaceRating, string _rID, int _sec )
	{
		_battleIndex = _bi;
		_winTeam = _wt;

		_blueIndex = _bIndex	;
		_blueRank = _bRank;
		_blueRating = _bRating;
		_blueIncreaceRating = _bIncreaceRating;
		_blueID = _bID;

		_redIndex = _rIndex;
		_redRank = _rRank;
		_redRating = _rRating;
		_redIncreaceRating = _rIncreaceRating;
		_redID = _rID;

		_dateSec = _sec;
		// Wall-clock ticks taken at creation let GetDateSeconds advance _dateSec as time passes.
		_dateTicks = System.DateTime.Now.Ticks;

		_randSeed = 0;
		_dbDeckDelete = false;
	}
	
	public void LoadBattleDeck()
	{
		string txt;
		string key = UserDataManager.UserData.GetUserIndex() + "_newStarDuelHistory_v1_" + GetBattleIndex();
		txt = PlayerPrefs.GetString( key );
		if( string.IsNullOrEmpty( txt ) )
			return;

		// Expects the layout SaveBattleDeck writes: version, seed, blue deck, red deck. The
		// trailing comma leaves an empty fifth field, which is ignored. A non-numeric first or
		// second field throws FormatException.
		string[] parser = txt.Split( ',' );
		int idx = 0;
		_battleBalanceVersion = System.Convert.ToInt32( parser[idx++] );
		_randSeed = System.Convert.ToInt32( parser[idx++] );
		_blueDeck = parser[idx++];
		ParseDeck( TeamType.TEAM_BLUE, _blueDeck );
		_redDeck = parser[idx++];
		ParseDeck( TeamType.TEAM_RED, _redDeck );
	}
	
	public void SaveBattleDeck()
	{
		string joinChar = ",";
		string txt = string.Empty;
		txt += _battleBalanceVersion + joinChar;
		txt += _randSeed + joinChar;
		txt += _blueDeck + joinChar;
		// The trailing comma is part of the stored format. Deck strings must not contain commas,
		// since LoadBattleDeck splits on them.
		txt += _redDeck + joinChar;

		PlayerPrefs.SetString( UserDataManager.UserData.GetUserIndex() + "_newStarDuelHistory_v1_" + GetBattleIndex(), txt );
		PlayerPrefs.Save();
	}
	
	public uint GetBattleIndex()
	{
		return _battleIndex;
	}
		
	public byte GetWinTeam()
	{
		return _winTeam;
	}
	
	public int GetRandSeed()
	{
		return _randSeed;
	}

	public uint GetBlueIndex()
	{
		return _blueIndex;
	}
		
	public int GetBlueRank()
	{
		return _blueRank;
	}
		
	public int GetBlueRating()
	{
		return _blueRating;
	}
		
	public int GetBlueIncreaceRating()
	{
		return _blueIncreaceRating;
	}
	
	public int GetBlueResultRating()
	{
		// Winner flag 1 adds the change and any other value subtracts it; for example, rating 1500
		// with change 20 gives 1520 on a win and 1480 otherwise.
		if( GetWinTeam() == 1 )
			return _blueRating + _blueIncreaceRating;
		else
			return _blueRating - _blueIncreaceRating;
	}
		
	public string GetBlueID()
	{
		// For the local player, the current account ID is returned instead of the one stored with
		// the battle.
		if( UserDataManager.UserData.GetUserIndex() == _blueIndex )
			return UserDataManager.UserData.GetID();
		else
			return _blueID;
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
		
	public int GetRedRank()
	{
		return _redRank;
	}
		
	public int GetRedRating()
	{
		return _redRating;
	}
		
	public int GetRedIncreaceRating()
	{
		return _redIncreaceRating;
	}
		
	public int GetRedResultRating()
	{
		if( GetWinTeam() == 2 )
			return _redRating + _redIncreaceRating;
		else
			return _redRating - _redIncreaceRating;
	}
	
	public string GetRedID()
	{
		if( UserDataManager.UserData.GetUserIndex() == _redIndex )
			return UserDataManager.UserData.GetID();
		else
			return _redID;
	}
	
	public string GetRedDeck()
	{
		return _redDeck;
	}

	public List<SimpleBattleData> GetRedBattleDeck()
	{
		return _redBattleDeck;
	}

	public void SetDBDeckDelete()
	{
		_dbDeckDelete = true;
	}
	
	public bool IsDBDeckDelete()
	{
		return _dbDeckDelete;
	}
	
	public bool IsDBDeckRequest()
	{
		// True only when the deck was not deleted and neither memory nor PlayerPrefs holds a seed,
		// so the replay has to be requested. As a side effect, it loads any saved deck.
		if( _dbDeckDelete )
			return false;
			
		if( GetRandSeed() == 0 )
		{
			LoadBattleDeck();
			if( GetRandSeed() == 0 )
				return true;
		}
		return false;
	}
	
	public void SetBattleHistory( int _balanceVer, int _rs, string _bDeck, string _rDeck )
	{
		_battleBalanceVersion = _balanceVer;
		_randSeed = _rs;
		_blueDeck = _bDeck;
		// Each deck is parsed before the BattlePlayManager call, because that call receives the
		// parsed list. Saving comes last, so the stored string matches what was parsed.
		ParseDeck( TeamType.TEAM_BLUE, _blueDeck );
		BattlePlayManager.SetDeckAutoSequenceExceptionToSimple( GetBlueBattleDeck() );
		_redDeck = _rDeck;
		ParseDeck( TeamType.TEAM_RED, _redDeck );
		BattlePlayManager.SetDeckAutoSequenceExceptionToSimple( GetRedBattleDeck() );
		SaveBattleDeck();
	}
	
	public void ParseDeck( TeamType _teamType, string _parseTxt )
	{
		// Deck entries are separated by '*'; a team type other than blue or red leaves both lists
		// unchanged.
		string[] decks = _parseTxt.Split( '*' );
		if( _teamType == TeamType.TEAM_BLUE ) {
			_blueBattleDeck = null;
			_blueBattleDeck = GameUtil.ConvertSimpleListByString( decks, 0 );
		}
		else if( _teamType == TeamType.TEAM_RED ) {
			_redBattleDeck = null;
			_redBattleDeck = GameUtil.ConvertSimpleListByString( decks, 0 );
		}
	}
	
	public long GetDateSeconds()
	{
		// Example: created with _sec 100, this returns 105 five seconds later.
		return _dateSec + (System.DateTime.Now.Ticks - _dateTicks) / System.TimeSpan.TicksPerSecond;
	}
	
	public void SetUIState(int _state)
	{
		_uiState = _state;
	}
	
	public int GetUIState()
	{
		return _uiState;
	}
	
	public bool IsOwnerHistory()
	{
		// True when the local user fought on either side.
		if( _blueIndex == UserDataManager.UserData.GetUserIndex() || _redIndex == UserDataManager.UserData.GetUserIndex() )
			return true;
		
		return false;
	}	
	
	public int GetBattleBalanceVersion()
	{
		return _battleBalanceVersion;
	}
	
	int _uiState = 0;
	uint _battleIndex = 0;
	byte _winTeam = 0;

	uint _blueIndex = 0;
	int _blueRank = 0;
	int _blueRating = 0;
	int _blueIncreaceRating = 0;
	string _blueID = null;

	uint _redIndex = 0;
	int _redRank = 0;
	int _redRating = 0;
	int _redIncreaceRating = 0;
	string _redID = null;

	int _dateSec = 0;
	long _dateTicks = 0;
	
	int _battleBalanceVersion = 0;
	bool _dbDeckDelete = false;
	int _randSeed = 0;
	string _blueDeck = string.Empty;
	string _redDeck = string.Empty;
	List<SimpleBattleData> _blueBattleDeck = new List<SimpleBattleData>();
	List<SimpleBattleData> _redBattleDeck = new List<SimpleBattleData>();
}
