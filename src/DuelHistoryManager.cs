/*
 * Keeps the current user's duel history in two lists: attacks (the user was blue) and defences
 * (everyone else). It also tracks two battle indexes. _lastSelectBattleIndex is the highest index
 * inserted. _lastUpdateBattleIndex is the highest index the UI has marked as seen, stored per user
 * in PlayerPrefs. GUIGetHistoryTabIndex compares the two to pick which tab opens first, and
 * CheckUILastUpdateIndex later moves the seen mark forward. InsertBattleHistory only adds deck
 * data to records already added through InsertHistory.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DuelHistoryManager
{
  private static List<DuelHistoryBasic> _defenceHistoryList = new List<DuelHistoryBasic>();
  private static List<DuelHistoryBasic> _attackHistoryList = new List<DuelHistoryBasic>();
  /// <summary>
  /// Both indexes only move upward, apart from ReGameInit resetting them to 0.
  /// </summary>
  private static uint _lastSelectBattleIndex = 0;
  private static uint _lastUpdateBattleIndex = 0;
  /// <summary>
  /// A one-shot flag: GUIGetHistoryTabIndex reads it and clears it on every call, whatever tab it
  /// returns.
  /// </summary>
  private static bool _battleOutToDuelMainMove = false;

  public static void ReGameInit()
  {
    _defenceHistoryList.Clear();
    _attackHistoryList.Clear();
    _lastUpdateBattleIndex = 0;
    _lastSelectBattleIndex = 0;
  }

  public static List<DuelHistoryBasic> GetDefenceHistoryList()
  {
    return _defenceHistoryList;
  }

  public static List<DuelHistoryBasic> GetAttackHistoryList()
  {
    return _attackHistoryList;
  }

  public static uint GetLastUpdateBattleIndex()
  {
    return _lastUpdateBattleIndex;
  }

  public static void SetBattleOutToDuelMainMove(bool _move)
  {
    _battleOutToDuelMainMove = _move;
  }

  public static uint GetLastIndex()
  {
    return _lastSelectBattleIndex;
  }

  public static int GUIGetHistoryTabIndex(int _defaultTabIndex)
  {
    bool _moveExpandCheck = _battleOutToDuelMainMove;
    _battleOutToDuelMainMove = false;
    // Only when a battle newer than the last seen index exists: defence takes priority if any
    // unseen defence battle is in the list, then attack when coming from battle.
    if( GetLastIndex() > GetLastUpdateBattleIndex() )
    {
      // Walks every entry, because the list order depends on where the battles came from.
      for (int i = _defenceHistoryList.Count - 1; i >=0; i --){
        if(_defenceHistoryList[i].GetBattleIndex()<=GetLastUpdateBattleIndex()){
          continue;
        }else if(_defenceHistoryList[i].GetBattleIndex() > GetLastUpdateBattleIndex()){
          // Example: last seen 40 and defence indexes 38 and 42; the entry with 42 returns tab 0
          // (defence).
          return 0;
        }
      }

      // Reached only when no defence entry is newer than the last seen index.
      if(_moveExpandCheck && 0 < _attackHistoryList.Count)
      {
        return 1;
      }
    }

    return _defaultTabIndex;
  }

  public static DuelHistoryBasic GetDuelHistoryBasicByIndex(uint _battleIndex)
  {
    int _ct = 0;
    int _max = 0;
    _ct = 0;
    // Defence is searched before attack, so a battle index found in both lists returns the defence
    // entry. Returns null when neither list has it.
    _max = _defenceHistoryList.Count;
    for(; _ct < _max; ++_ct)
    {
      if( _battleIndex == _defenceHistoryList[_ct].GetBattleIndex()){
        return _defenceHistoryList[_ct];
      }
    }
    _ct = 0;
    _max = _attackHistoryList.Count;
    for(; _ct < _max; ++_ct)
    {
      if( _battleIndex == _attackHistoryList[_ct].GetBattleIndex()){
        return _attackHistoryList[_ct];
      }
    }
    return null;
  }

  public static void InsertHistory(DuelHistoryBasic _basic)
  {
    // The maximum is updated even when the record turns out to be a duplicate and is discarded
    // below.
    if(_lastSelectBattleIndex <= _basic.GetBattleIndex())
    {
      _lastSelectBattleIndex = _basic.GetBattleIndex();
    }
    // The current user on the blue side marks an attack; every other record is filed as a defence.
    // A duplicate battle index is ignored only within the target list.
    if (_basic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
    {
      for (int i = 0, max=_attackHistoryList.Count; i < max; ++i)
      {
        if (_attackHistoryList[i].GetBattleIndex()==_basic.GetBattleIndex())
        {
          return;
        }
      }
      _attackHistoryList.Add(_basic);
    }
    else
    {
      for (int i = 0, max=_defenceHistoryList.Count; i < max; ++i)
      {
        if (_defenceHistoryList[i].GetBattleIndex()==_basic.GetBattleIndex())
        {
          return;
        }
      }
      _defenceHistoryList.Add(_basic);
    }
  }

  public static void InsertBattleHistory(int _balanceVer, uint _battleIndex, int _randSeed, string _blueDeck, string _redDeck)
  {
    DuelHistoryBasic _basic = GetDuelHistoryBasicByIndex( _battleIndex );
    // An unknown battle index drops the deck data without creating a record.
    if(_basic == null){
      return;
    }
    _basic.SetBattleHistory(_balanceVer, _randSeed, _blueDeck, _redDeck);
  }

  public static void LoadDuelHistoryUINewLastIndex()
  {
    // PlayerPrefs.GetInt returns 0 when the key is absent, so all history then counts as unseen.
    // The value is stored as int and cast back to uint.
    _lastUpdateBattleIndex = (uint)PlayerPrefs.GetInt(UserDataManager.UserData.GetUserIndex().ToString() + "_duelHistoryUINewLastIndex2");
  }

  public static void CheckUILastUpdateIndex()
  {
    // The mark only moves forward, and it marks everything inserted so far as seen.
    if( GetLastUpdateBattleIndex() < GetLastIndex() )
    {
      _lastUpdateBattleIndex = GetLastIndex();
      PlayerPrefs.SetInt(UserDataManager.UserData.GetUserIndex().ToString() + "_duelHistoryUINewLastIndex2", (int)GetLastUpdateBattleIndex());
      PlayerPrefs.Save();
    }
  }
}
