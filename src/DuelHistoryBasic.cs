/*
 * Holds one duel replay record with both sides' index, rank, rating, rating change and ID, plus
 * the winner. Deck data arrives through SetBattleHistory, which parses both decks and stores the
 * raw strings in PlayerPrefs under a per-user, per-battle key. LoadBattleDeck reads that entry
 * back later. IsDBDeckRequest uses a random seed of 0 to mean "no deck data yet": it tries the
 * local store first and reports a need for server data only when that also fails. Display values
 * such as result ratings, IDs and elapsed time are computed when they are read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DuelHistoryBasic
{
  /// <summary>
  /// A free slot the UI sets and reads through SetUIState and GetUIState; this class never
  /// interprets it.
  /// </summary>
  private int _uiState;
  private uint _battleIndex;
  private byte _winTeam;

  private uint _blueIndex;
  private int _blueRank;
  private int _blueRating;
  private int _blueIncreaceRating;
  private string _blueID;
  private string _blueDeck = string.Empty;
  private List<SimpleBattleData> _blueBattleDeck = new List<SimpleBattleData>();

  private uint _redIndex;
  private int _redRank;
  private int _redRating;
  private int _redIncreaceRating;
  private string _redID;
  private string _redDeck = string.Empty;
  private List<SimpleBattleData> _redBattleDeck = new List<SimpleBattleData>();

  /// <summary>
  /// _dateSec is the seconds value given at construction. _dateTicks records the local time of
  /// construction so that GetDateSeconds can keep that value growing.
  /// </summary>
  private int _dateSec;
  private long _dateTicks;
  private int _battleBalanceVersion;

  private bool _dbDeckDelete;
  /// <summary>
  /// A value of 0 stands for "no deck data loaded"; IsDBDeckRequest depends on this.
  /// </summary>
  private int _randSeed;

  public DuelHistoryBasic(uint _bi, byte _wt,
   uint _bIndex, int _bRank, int _bRating, int _bIncreaceRating, string _bID,
   uint _rIndex, int _rRank, int _rRating, int _rIncreaceRating, string _rID, int _sec)
  {
    this._battleIndex = _bi;
    this._winTeam = _wt;

    this._blueIndex = _bIndex;
    this._blueRank = _bRank;
    this._blueRating = _bRating;
    this._blueIncreaceRating = _bIncreaceRating;
    this._blueID = _bID;

    this._redIndex = _rIndex;
    this._redRank = _rRank;
    this._redRating = _rRating;
    this._redIncreaceRating = _rIncreaceRating;
    this._redID = _rID;
    this._dateSec = _sec;
    this._dateTicks = System.DateTime.Now.Ticks;

    this._randSeed = 0;
    this._dbDeckDelete = false;
  }

  public void LoadBattleDeck()
  {
    // The key is user index + "_duelHistory_v1_" + battle index, the same key SaveBattleDeck
    // writes. If no entry exists, every field keeps its current value and the seed stays 0.
    string _battleResult = PlayerPrefs.GetString(UserDataManager.UserData.GetUserIndex().ToString() + "_duelHistory_v1_" + GetBattleIndex().ToString());
    if(string.IsNullOrEmpty(_battleResult)){
        return;
    }
    // The fields are read in the order SaveBattleDeck writes them: balance version, seed, blue
    // deck, red deck. At least four fields are expected. The empty fifth field left by the
    // trailing comma is ignored.
    string[] _resultArrStr = _battleResult.Split(',');
    int _index = 0;
    _battleBalanceVersion = System.Convert.ToInt32(_resultArrStr[_index++]);
    _randSeed = System.Convert.ToInt32(_resultArrStr[_index++]);
    _blueDeck = _resultArrStr[_index++];
    ParseDeck(TeamType.TEAM_BLUE, _blueDeck);
    _redDeck = _resultArrStr[_index++];
    ParseDeck(TeamType.TEAM_RED, _redDeck);
  }

  public void SaveBattleDeck()
  {
    string comma = ",";
    string _strdata = string.Empty;
    // Changing this order breaks LoadBattleDeck. The deck strings are separated by commas here, so
    // they must not contain a comma themselves.
    _strdata += _battleBalanceVersion.ToString() + comma;
    _strdata += _randSeed.ToString() + comma;
    _strdata += _blueDeck + comma;
    _strdata += _redDeck + comma;
    PlayerPrefs.SetString(UserDataManager.UserData.GetUserIndex().ToString() + "_duelHistory_v1_" + GetBattleIndex().ToString(), _strdata);
    PlayerPrefs.Save();
  }

  public uint GetBattleIndex(){
    return _battleIndex;
  }

  public byte GetWinTeam(){
    return _winTeam;
  }

  public int GetRandSeed()
  {
    return _randSeed;
  }

  public uint GetBlueIndex(){
    return _blueIndex;
  }
  public int GetBlueRank(){
    return _blueRank;
  }
  public int GetBlueRating(){
    return _blueRating;
  }
  public int GetBlueIncreaceRating(){
    return _blueIncreaceRating;
  }
  public int GetBlueResultRating(){
    // Team 1 means blue won. Example: rating 1500, change 20, team 2 won gives 1480. Any value
    // other than 1 counts as a loss for blue.
    if(GetWinTeam() == 1){
      return _blueRating + _blueIncreaceRating;
    }
    return _blueRating - _blueIncreaceRating;
  }
  public string GetBlueID(){
    // When the current user is on this side, the live ID from UserDataManager is shown in place of
    // the ID stored with the record.
    if(UserDataManager.UserData.GetUserIndex() == _blueIndex){
      return UserDataManager.UserData.GetID();
    }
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
  /// <summary>
  /// The leader shown for the blue side: its deck's first character, or 0 while the deck is empty.
  /// </summary>
  public int GetBlueLeaderCode()
  {
    return _blueBattleDeck.Count > 0 ? _blueBattleDeck[0]._code : 0;
  }

  public uint GetRedIndex(){
    return _redIndex;
  }
  public int GetRedRank(){
    return _redRank;
  }
  public int GetRedRating(){
    return _redRating;
  }
  public int GetRedIncreaceRating(){
    return _redIncreaceRating;
  }
  public int GetRedResultRating(){
    // Team 2 means red won. Here any value other than 2 counts as a loss for red, so a winTeam of
    // 0 lowers both sides.
    if(GetWinTeam() == 2){
      return _redRating + _redIncreaceRating;
    }
    return _redRating - _redIncreaceRating;
  }
  public string GetRedID(){
    if(UserDataManager.UserData.GetUserIndex() == _redIndex){
      return UserDataManager.UserData.GetID();
    }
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
  /// <summary>
  /// The leader shown for the red side: its deck's first character, or 0 while the deck is empty.
  /// </summary>
  public int GetRedLeaderCode()
  {
    return _redBattleDeck.Count > 0 ? _redBattleDeck[0]._code : 0;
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
    if(_dbDeckDelete){
      return false;
    }
    // A seed of 0 in memory triggers a load from PlayerPrefs. Only if the seed is still 0
    // afterwards does the method report that server data is needed. A successful load also fills
    // both decks as a side effect. A record marked with SetDBDeckDelete never asks.
    if (GetRandSeed() == 0){
      LoadBattleDeck();
      if(GetRandSeed() == 0){
        return true;
      }
    }
    return false;
  }

  public void SetBattleHistory(int _balanceVer, int _rs, string _bDeck, string _rDeck)
  {
    _battleBalanceVersion = _balanceVer;
    _randSeed = _rs;
    _blueDeck = _bDeck;
    ParseDeck(TeamType.TEAM_BLUE, _blueDeck);
    // The auto-sequence adjustment is applied only to the parsed lists. The raw strings are saved
    // unchanged, and LoadBattleDeck re-parses them without this call.
    BattlePlayManager.SetDeckAutoSequenceExceptionToSimple(GetBlueBattleDeck());
    _redDeck = _rDeck;
    ParseDeck(TeamType.TEAM_RED, _redDeck);
    BattlePlayManager.SetDeckAutoSequenceExceptionToSimple(GetRedBattleDeck());
    SaveBattleDeck();
  }

  public void ParseDeck(TeamType _teamType, string _parseTxt)
  {
    // Characters in a deck are separated by '*', and conversion starts at element 0. A team type
    // other than blue or red leaves both lists unchanged.
    string[] _arrStr = _parseTxt.Split('*');
    if (_teamType == TeamType.TEAM_BLUE)
    {
      _blueBattleDeck = null;
      _blueBattleDeck = GameUtil.ConvertSimpleListByString(_arrStr, 0);
    }
    else if(_teamType == TeamType.TEAM_RED)
    {
      _redBattleDeck = null;
      _redBattleDeck = GameUtil.ConvertSimpleListByString(_arrStr, 0);
    }
  }

  public long GetDateSeconds()
  {
    // The age grows by the whole seconds elapsed since construction. Example: _dateSec 100, read
    // 5.9 s later, gives 105.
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
    // True when the current user played on either side.
    if(_blueIndex == UserDataManager.UserData.GetUserIndex() ||
      _redIndex == UserDataManager.UserData.GetUserIndex()){
      return true;
    }
    return false;
  }

  public int GetBattleBalanceVersion()
  {
    return _battleBalanceVersion;
  }
}
