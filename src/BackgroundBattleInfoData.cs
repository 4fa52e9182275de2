/*
 * Lazily loads the background battle settings table. It answers whether a battle mode may run in
 * the background, whether the app-quit process is on, how long to wait and what the count limit
 * is. Each query calls LoadXML first, and ReGameInit nulls the table so the next query reloads it.
 */
using UnityEngine;

public static class BackgroundBattleInfoData
{
    private static BackgroundBattleBasicList _backgroundBattleBasicList;

    private static void LoadXML()
    {
        if(_backgroundBattleBasicList == null)
        {
            _backgroundBattleBasicList = XmlManager.LoadXML("BackgroundBattleBasicList", typeof(BackgroundBattleBasicList)) as BackgroundBattleBasicList;            
        }
    }

    public static void ReGameInit()
    {
        _backgroundBattleBasicList = null;
    }

    public static bool IsAbleBackgroundBattleMode(int _modeType)
    {
        LoadXML();        

        // Only rune, event and growth dungeons can qualify, each allowed unless its switch is 0;
        // every other mode returns false.
        switch((BattleModeType)_modeType)
        {
            case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
                {
                    if (_backgroundBattleBasicList._modeOpenRune == 0)
                        return false;
                }
                break;
            case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
                {
                    if (_backgroundBattleBasicList._modeOpenEvent == 0)
                        return false;
                }
                break;
            case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
                {
                    if (_backgroundBattleBasicList._modeOpenGrowth == 0)
                        return false;
                }
                break;
            default:
                return false;
        }
        return true;
    }

    public static bool IsAppQuitPlayProcess()
    {
        LoadXML();

        // Only the value 1 counts as on.
        return _backgroundBattleBasicList._appQuitProcess == 1;
    }

    public static int GetWaitSec(int _recordTurn)
    {
        LoadXML();

        // The wait grows linearly with the turn: a default of 10 and 2 per turn give 10 + 5 × 2 =
        // 20 seconds at turn 5.
        int result = _backgroundBattleBasicList._defaultSec + _recordTurn * _backgroundBattleBasicList._addPerSec;

        return result;
    }

    public static int GetMaxLimit()
    {
        LoadXML();
        return _backgroundBattleBasicList._countLimit;
    }
}
