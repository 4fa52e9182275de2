/*
 * Holds one arena battle record for a blue and a red side and rebuilds each side's battle deck
 * from text. Usable character lists are parsed in the constructor. Battle decks come either from
 * SetBattleHistory, which also caches them in PlayerPrefs, or from that cache when IsDBDeckRequest
 * runs. A random seed of zero marks decks as not yet loaded. The viewed flag is kept per user and
 * per battle in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class ArenaBattleHistoryBasic {


	uint _battleIndex;
	public uint BattleIndex			{ get { return _battleIndex; } }

	byte _winTeam;
	public byte WinTeam					{ get { return _winTeam; } }

	/// <summary>
	/// Has a setter so BattleHistoryManager.SetArenaBattleHistoryViewCount can change it after
	/// construction.
	/// </summary>
	int _viewCount						= 0;
	public int ViewCount				{ get { return _viewCount; } set { _viewCount = value; } }

	int _stepType;
	public int StepType					{ get { return _stepType; } }


	uint _blueIndex;
	public uint BlueIndex				{ get { return _blueIndex; } }

	int _blueRank;
	public int BlueRank					{ get { return _blueRank; } }

	int _blueRating;
	public int BlueRating				{ get { return _blueRating; } }

	int _blueChangeRating;
	public int BlueChangeRating			{ get { return _blueChangeRating; } }

	string _blueID						= string.Empty;
	public string BlueID				{ get { return _blueID; } }

	string _blueUsableDeck				= string.Empty;
	public string BlueUsableDeck		{ get { return _blueUsableDeck; } }


	uint _redIndex;
	public uint RedIndex				{ get { return _redIndex; } }

	int _redRank;
	public int RedRank					{ get { return _redRank; } }

	int _redRating;
	public int RedRating				{ get { return _redRating; } }

	int _redChangeRating;
	public int RedChangeRating			{ get { return _redChangeRating; } }

	string _redID						= string.Empty;
	public string RedID					{ get { return _redID; } }

	string _redUsableDeck				= string.Empty;
	public string RedUsableDeck			{ get { return _redUsableDeck; } }


	int _uiDisplayIndex					= -1;
	public int UIDisplayIndex			{ get { return _uiDisplayIndex; } set { _uiDisplayIndex = value; } }

	bool _isView;
	/// <summary>
	/// Once true, later sets are ignored, so the flag never goes back to false. The first set
	/// writes 1 under the same per-user, per-battle key that the constructor reads.
	/// </summary>
	public bool IsView					{
											get {
												return _isView;
											}
											set {
												if( _isView == true )
													return;

												_isView = value;
												PlayerPrefs.SetInt( UserDataManager.UserData.GetUserIndex() + "_abh_v_" + _battleIndex, 1 );
												PlayerPrefs.Save();
											}
										}


	GamePlayerInfoCardBasic _bluePlayerInfoBasic;
	public GamePlayerInfoCardBasic BluePlayerInfoBasic	{ get { return _bluePlayerInfoBasic; } }

	GamePlayerInfoCardBasic _redPlayerInfoBasic;
	public GamePlayerInfoCardBasic RedPlayerInfoBasic	{ get { return _redPlayerInfoBasic; } }


	int _battleBalanceVersion			= 0;
	public int BattleBalanceVersion		{ get { return _battleBalanceVersion; } }

	/// <summary>
	/// Zero means no battle deck has been set or loaded yet, and IsDBDeckRequest depends on this.
	/// </summary>
	int _randSeed						= 0;
	public int RandSeed					{ get { return _randSeed; } }

	string _blueDeck					= string.Empty;
	string _redDeck						= string.Empty;

	bool _dbDeckDelete					= false;



	List<SimpleBattleData> _blueUsableCharList = new List<SimpleBattleData>();
	List<SimpleBattleData> _redUsableCharList = new List<SimpleBattleData>();

	List<SimpleBattleData> _blueBattleDeck = new List<SimpleBattleData>();
	List<SimpleBattleData> _redBattleDeck = new List<SimpleBattleData>();



	public ArenaBattleHistoryBasic
	( uint _bi, byte _wt, int _vc, int _st, uint _bIndex, int _bRank, int _bRating, int _bChangeRating, string _bID, string _bUsableDeck, int _bLeaderCode, int _bFrameCode, int _bCostumeCode
	, uint _rIndex, int _rRank, int _rRating, int _rChangeRating, string _rID, string _rUsableDeck, int _rLeaderCode, int _rFrameCode, int _rCostumeCode )
	{
		_battleIndex					= _bi;
		_winTeam						= _wt;
		_viewCount						= _vc;
		_stepType						= _st;

		_blueIndex						= _bIndex;
		_blueRank						= _bRank;
		_blueRating						= _bRating;
		_blueChangeRating				= _bChangeRating;
		_blueID							= _bID;
		_blueUsableDeck					= _bUsableDeck;
		// The usable lists are filled here, but the battle decks stay empty until SetBattleHistory
		// or LoadBattleDeck runs.
		ParseUsableCharList( _blueUsableCharList, _blueUsableDeck );

		_redIndex						= _rIndex;
		_redRank						= _rRank;
		_redRating						= _rRating;
		_redChangeRating				= _rChangeRating;
		_redID							= _rID;
		_redUsableDeck					= _rUsableDeck;
		ParseUsableCharList( _redUsableCharList, _redUsableDeck );

		_randSeed						= 0;
		_dbDeckDelete					= false;

		// PlayerPrefs.GetInt returns 0 for a missing key, so a battle that was never marked starts
		// unviewed.
		_isView							= ( PlayerPrefs.GetInt( UserDataManager.UserData.GetUserIndex() + "_abh_v_" + _battleIndex ) == 1 );

		// The card comes from GamePlayerInfoManager, and its leader character is overwritten with
		// this battle's leader, frame and costume codes.
		_bluePlayerInfoBasic			= GamePlayerInfoManager.GetPlayerInfoCardByIndex( _bIndex );
		_bluePlayerInfoBasic.SetPlayerLeaderChar( GameUtil.CreateSimpleByLeaderInfo( _bLeaderCode, _bFrameCode, _bCostumeCode ) );

		_redPlayerInfoBasic				= GamePlayerInfoManager.GetPlayerInfoCardByIndex( _rIndex );
		_redPlayerInfoBasic.SetPlayerLeaderChar( GameUtil.CreateSimpleByLeaderInfo( _rLeaderCode, _rFrameCode, _rCostumeCode ) );
	}



	public List<SimpleBattleData> GetBlueUsableCharList()
	{
		return _blueUsableCharList;
	}



	public List<SimpleBattleData> GetRedUsableCharList()
	{
		return _redUsableCharList;
	}



	public List<SimpleBattleData> GetBlueBattleDeck()
	{
		return _blueBattleDeck;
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

	/// <summary>
	/// Returns true only when the decks are not marked deleted and neither memory nor the
	/// PlayerPrefs cache holds a non-zero seed. A cached seed of 0 also counts as missing. When the
	/// cache has a seed, both decks are loaded as a side effect.
	/// </summary>
	public bool IsDBDeckRequest()
	{
		if( _dbDeckDelete == true )
			return false;

		if( _randSeed == 0 ) {
			LoadBattleDeck();

			if( _randSeed == 0 )
				return true;
		}

		return false;
	}

	public bool IsTournamentMode()
	{
		return ( _stepType >= 0 );
	}



	/// <summary>
	/// Reads the comma list written by SaveBattleDeck in this order: balance version, seed, blue
	/// deck text, red deck text. The empty field after the trailing comma is ignored. A missing key
	/// changes nothing, and fewer than four fields throws.
	/// </summary>
	void LoadBattleDeck()
	{
		string saveTxt;

		uint userIndex = UserDataManager.UserData.GetUserIndex();
		saveTxt = PlayerPrefs.GetString( userIndex.ToString() + "_arenaHistory_v1_" + _battleIndex.ToString() );
		if( string.IsNullOrEmpty( saveTxt ) == true )
			return;

		string[] splitTxt = saveTxt.Split(',');
		int parseIndex = 0;

		_battleBalanceVersion = Convert.ToInt32(splitTxt[parseIndex++]);
		_randSeed = Convert.ToInt32(splitTxt[parseIndex++]);
		_blueDeck = splitTxt[parseIndex++];
		ParseDeck( TeamType.TEAM_BLUE, _blueDeck );

		_redDeck = splitTxt[parseIndex++];
		ParseDeck( TeamType.TEAM_RED, _redDeck );
	}

	/// <summary>
	/// Every field ends with a separator, so the saved text looks like "3,12345,blue,red,". A deck
	/// text that contains a comma would be split wrongly on load.
	/// </summary>
	void SaveBattleDeck()
	{
		string separator = ",";
		string saveTxt = string.Empty;

		saveTxt += _battleBalanceVersion.ToString() + separator;
		saveTxt += _randSeed.ToString() + separator;
		saveTxt += _blueDeck + separator;
		saveTxt += _redDeck + separator;

		uint userIndex = UserDataManager.UserData.GetUserIndex();
		PlayerPrefs.SetString( userIndex.ToString() + "_arenaHistory_v1_" + _battleIndex.ToString(), saveTxt );
		PlayerPrefs.Save();
	}

	public void SetBattleHistory( int _balanceVer, int _rs, string _bDeck, string _rDeck )
	{
		_battleBalanceVersion = _balanceVer;
		_randSeed = _rs;
		_blueDeck = _bDeck;
		ParseDeck( TeamType.TEAM_BLUE, _blueDeck );
		// This runs only on the freshly parsed lists. The cache keeps the raw deck strings, so
		// decks rebuilt by LoadBattleDeck skip this step.
		BattlePlayManager.SetDeckAutoSequenceExceptionToSimple( GetBlueBattleDeck() );

		_redDeck = _rDeck;
		ParseDeck( TeamType.TEAM_RED, _redDeck );
		BattlePlayManager.SetDeckAutoSequenceExceptionToSimple( GetRedBattleDeck() );


		SaveBattleDeck();
	}



	void ParseDeck( TeamType _teamType, string _parseTxt )
	{
		string[] cardCount = _parseTxt.Split( '*' );
		if( _teamType == TeamType.TEAM_BLUE ) {
			// The list is replaced rather than refilled, so lists already returned by
			// GetBlueBattleDeck or GetRedBattleDeck keep their old contents. Any other team type
			// changes nothing.
			_blueBattleDeck = null;
			_blueBattleDeck = GameUtil.ConvertSimpleListByString( cardCount, 0 );
		} else if( _teamType == TeamType.TEAM_RED ) {
			_redBattleDeck = null;
			_redBattleDeck = GameUtil.ConvertSimpleListByString( cardCount, 0 );
		}
	}



	void ParseUsableCharList( List<SimpleBattleData> _list, string _parseTxt )
	{
		// Empty text returns before Clear, so the list keeps whatever it already held.
		if( string.IsNullOrEmpty( _parseTxt ) == true )
			return;

		_list.Clear();
		string[] splitTxt = _parseTxt.Split( new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries );

		int parseIndex = 0;
		// Each entry uses nine values. For example, "1*2*3*4*5*6*7*8*9" gives one entry, with
		// zeros filled into the sixth and seventh arguments and false, 0, 0 at the end. A count
		// that is not a multiple of nine throws partway through, after the earlier entries have
		// been added.
		while( parseIndex < splitTxt.Length ) {
			_list.Add(
				new SimpleBattleData(
					Convert.ToInt32(splitTxt[parseIndex++]),
					Convert.ToInt16(splitTxt[parseIndex++]),
					Convert.ToInt32(splitTxt[parseIndex++]),
					Convert.ToInt32(splitTxt[parseIndex++]),
					Convert.ToInt32(splitTxt[parseIndex++]),
					0,
					(byte)0,
					Convert.ToInt32(splitTxt[parseIndex++]),
					Convert.ToInt32(splitTxt[parseIndex++]),
					Convert.ToInt32(splitTxt[parseIndex++]),
					Convert.ToInt32(splitTxt[parseIndex++]),
					false,
					0,
					0
				)
			);
		}
	}
}
