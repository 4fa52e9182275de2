/*
 * Keeps observer-mode state for watching an arena match. One ArenaObserverUserInfo per team holds
 * that side's profile and parsed deck. The static ArenaObserverManager holds the observer flags,
 * the room and server address to join, and the two team infos. The team infos are created once
 * with fixed teams and reused, so ReGameInit clears them in place instead of replacing them.
 */
using UnityEngine;
using System.Collections.Generic;

//-------------------------------------------------------------------------------
//-- 옵저버 관련 클래스
//-------------------------------------------------------------------------------
public class ArenaObserverUserInfo
{
	#region 고유번호---------------
	uint _ownerIndex		= 0;
	int _rank				= 0;
	int _rating				= 0;
	short _level			= 0;
	string _userID			= string.Empty;
	int _leaderCode			= 0;
	int _leaderFrameCode	= 0;
	int _leaderCostumeCode	= 0;
	int _fixedCharCount		= 0;

	TeamType _teamType;

	List<SimpleBattleData> _usableCharList = new List <SimpleBattleData>();   //상대방 char리스트..
	
	#endregion


	public uint OwnerIndex		{ get {return _ownerIndex; } }
	public int  Rank			{ get {return _rank; } }
	public int  Rating			{ get {return _rating; } }
	public short Level			{ get {return _level; } }
	public string UserID		{ get {return _userID; } }
	public int LeaderCode		{ get {return _leaderCode; } }
	public int LeaderFrameCode	{ get {return _leaderFrameCode; } }
	public int LeaderCostumeCode{ get {return _leaderCostumeCode; } }
	public int FixedCharCount	{ get { return _fixedCharCount; } set { _fixedCharCount = value; } }
	public TeamType TeamType	{ get { return _teamType; }}


	public ArenaObserverUserInfo(TeamType _teamType) { this._teamType = _teamType; }

	public List<SimpleBattleData> GetUsableCharList() { return _usableCharList; }
	
	/// <summary>
	/// Uses the same nine-field '*'-separated format as the enemy deck parse: each character takes
	/// code, level, HP, two items, costume, skin, event code and grade. The field count must be a
	/// multiple of nine, or indexing throws.
	/// </summary>
	public void ParseUsableDeck( string _parseDeck )
	{
		_usableCharList.Clear();
		if( string.IsNullOrEmpty(_parseDeck) == true )
			return;
		
		string[] splitList = _parseDeck.Split(new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries);
		int index = 0;
		
		while(index < splitList.Length )
		{
			_usableCharList.Add( new SimpleBattleData( System.Convert.ToInt32( splitList[index++] ),		// aCode
			                                           System.Convert.ToInt16( splitList[index++] ), 		// aLv
			                                           System.Convert.ToInt32( splitList[index++] ), 		// aHp
			                                           System.Convert.ToInt32( splitList[index++] ), 		// aItemA
			                                           System.Convert.ToInt32( splitList[index++] ), 		// aItemB
			                                           0, 													// aLinkSkillLv
			                                           ( byte )0, 											// aSlotIndex
			                                           System.Convert.ToInt32( splitList[index++] ), 		// aCostumCode
			                                           System.Convert.ToInt32(splitList[index++]),			//--skincode
			                                           System.Convert.ToInt32(splitList[index++]),			//--eventcode
			                                           System.Convert.ToInt32(splitList[index++]),			//--grade   ev
			                                           false, 0, 											//leader
			                                           0));												//lssr
		}
	}

	//--set value
	public void SetInfo( uint _ownerIndex, string _userID, int _rank, int _rating, short _level, int _leaderCode, int _leaderFrameCode, int _leaderCostumeCode)
	{
		// Overwrites the profile fields only; the team, the fixed character count and the deck are
		// set elsewhere.
		this._ownerIndex		= _ownerIndex;
		this._rank				= _rank;
		this._rating			= _rating;
		this._level				= _level;
		this._userID			= _userID;
		this._leaderCode		= _leaderCode;
		this._leaderFrameCode	= _leaderFrameCode;
		this._leaderCostumeCode	= _leaderCostumeCode;
	}

	/// <summary>
	/// Resets the profile to defaults but leaves the team, the fixed character count and the parsed
	/// deck as they are.
	/// </summary>
	public void Clear() {
		_ownerIndex			= 0;
		_rank				= 0;
		_rating				= 0;
		_level				= 0;
		_userID				= string.Empty;
		_leaderCode			= 0;
		_leaderFrameCode	= 0;
		_leaderCostumeCode	= 0;
	}
}

public static class ArenaObserverManager 
{
	static bool _isObserverAuthority = false;
	static bool _isObserverMode = false;

	static uint _matchRoomIndex = 0;
	static int _matchServerPort = 0;
	static string _matchServerIP = string.Empty;
	static int _detachInfoType = 0;

	static ArenaObserverUserInfo _redUserInfo = new ArenaObserverUserInfo(TeamType.TEAM_RED);
	static ArenaObserverUserInfo _blueUserInfo = new ArenaObserverUserInfo(TeamType.TEAM_BLUE);

	public static bool IsObserverMode { get { return _isObserverMode; } set { _isObserverMode = value; } }
	public static uint MatchRoomIndex { get { return _matchRoomIndex; } }
	public static int MatchServerPort { get { return _matchServerPort; } }
	public static string MatchServerIP { get { return _matchServerIP; } }
	public static int DetachInfoType {	get { return _detachInfoType; } set { _detachInfoType = value; } }
	public static ArenaObserverUserInfo RedUserInfo { get { return _redUserInfo; } }
	public static ArenaObserverUserInfo BlueUserInfo { get { return _blueUserInfo; } }
	
	public static bool IsObserverAuthority() { return _isObserverAuthority; }
	/// <summary>
	/// Any nonzero value grants authority.
	/// </summary>
	public static void SetObserverAuthority(int _ob) { _isObserverAuthority = _ob == 0 ? false : true; }
	  
	/// <summary>
	/// Clears the room address, the authority flag and both team profiles; IsObserverMode and
	/// DetachInfoType keep their values.
	/// </summary>
	public static void ReGameInit() 
	{
		_matchRoomIndex = 0;
		_matchServerPort = 0;
		_matchServerIP = string.Empty;

		_isObserverAuthority = false;

		_redUserInfo.Clear();
		_blueUserInfo.Clear();
	}

	/// <summary>
	/// Gets the user identifier by team type.
	/// </summary>
	/// <returns>The user identifier by team type.</returns>
	/// <param name="_teamType">Team type.</param>
	public static string GetUserIDByTeamType(TeamType _teamType)
	{
		// Any team other than blue or red, such as TEAM_NONE, yields an empty string.
		if(_teamType == TeamType.TEAM_BLUE)
		{
			return _blueUserInfo.UserID;
		}
		else if(_teamType == TeamType.TEAM_RED)
		{
			return _redUserInfo.UserID;
		}

		return string.Empty;
	}

	public static void SetMatchInfo(uint _mri, string _ip, int _port) {
		_matchRoomIndex = _mri;
		_matchServerIP = _ip;
		_matchServerPort = _port;
	}

    /// <summary>
    /// Despite the name, returns the team whose stored owner index equals the argument, checking
    /// blue first. After Clear both indices are 0, so an argument of 0 then matches blue. An
    /// unknown index gives TEAM_NONE.
    /// </summary>
    public static TeamType GetEnemyTeamByIndex(uint _ownerIndex)
    {
        uint blueUser = _blueUserInfo.OwnerIndex;

        if(blueUser.CompareTo(_ownerIndex)==0) return TeamType.TEAM_BLUE;
        else if(_redUserInfo.OwnerIndex.CompareTo(_ownerIndex)==0) return TeamType.TEAM_RED;
        return TeamType.TEAM_NONE;
    }
}
