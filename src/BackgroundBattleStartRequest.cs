/*
 * Starts a background repeat battle for the given data and, on success, charges the cost locally
 * and registers the battle with BackgroundBattleManager. The constructor sends the mode, XML
 * index, requested repeat count and an event flag. Most failure codes show a message and close the
 * owning UI object; for a battle that is already running, the object is asked to refresh its list
 * instead. Each of the five listed failures returns the raw result without calling
 * RequestComplete, while unlisted codes still reach it.
 */
using UnityEngine;

public class BackgroundBattleStartRequest : WebRequestBasic
{
    /// <summary>
    /// Failure codes from the server; success is 0 and is matched through a cast in the switch.
    /// </summary>
    private enum BackgroundBattleStartRequestType
    {
        BBSRT_NOT_ENOUGH_AP = 1,
        BBSRT_NOT_PLAYABLE = 2,
        BBSRT_ALREADY_BATTLE_INFO = 3,
        BBSRT_TIME_CLOSE = 4,
        BBSRT_NOT_FIND_INFO_RECORD = 5,
    }

    private BackgroundBattleRepeatData _backgroundBattleRepeatData = null;
    /// <summary>
    /// The UI object that opened the request; on failure it receives OnClose or
    /// UpdatePlayBackgroundBattleList through SendMessage.
    /// </summary>
    private GameObject _object = null;

    public BackgroundBattleStartRequest(BackgroundBattleRepeatData _data, GameObject _obj, RequestCompleteDelegate _onDelegate)
        :base("backgroundBattleStart", _onDelegate)
    {
        _object = _obj;
        _backgroundBattleRepeatData     = _data;

        _requestJson.AddField("mode_type",              _backgroundBattleRepeatData.GetModeType().ToString());
        _requestJson.AddField("xml_index",              _backgroundBattleRepeatData.GetIndex().ToString());
        _requestJson.AddField("repeat_battle_count",    _backgroundBattleRepeatData.GetMaxRepeatCount().ToString());

        // event_check is 1 only while a matching event is active: any rune stage event for rune
        // dungeons, or the growth event for growth dungeons. Every other mode, event dungeons
        // included, sends 0.
        int eventCheck = 0;
        switch( (BattleModeType)_data.GetModeType() )
        {
            case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
                if( EventDateManager.GetEventCountByEventType((int)EventDateBasic.EventType.TYPE_PLAY_STAGE_RUNE) > 0 )
                    eventCheck = 1;
                break;
            case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
                if (EventDateManager.isEventGrowthDungeon() == true)
                    eventCheck = 1;
                break;
        }

        _requestJson.AddField("event_check", eventCheck.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch ((BackgroundBattleStartRequestType)result)
        {
            case 0:
                {
                    // The server reports what was spent and the client subtracts it rather than
                    // reading back a total: rune and event dungeons lose movement, and growth
                    // dungeons lose daily limit count. Example: a limit of 5 and use_item_count 3
                    // leave 2.
                    int useItemCount    = System.Convert.ToInt32(GetJsonToString(_json, "use_item_count"));

                    switch ( (BattleModeType)_backgroundBattleRepeatData.GetModeType() )
                    {
                        case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
                        case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
                            UserDataManager.UserData.AddMovementByClient( -useItemCount );
                            break; 
                        case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON: UserDataManager.DailyData.SetGrowthModeWinLimitCount(UserDataManager.DailyData.GetGrowthModeWinLimitCount() - useItemCount); break;
                    }

                    // The repeat count is advanced before the data is inserted into the manager's
                    // list.
                    _backgroundBattleRepeatData.IncrementRepeatCount();
                    BackgroundBattleManager.Instance.InsertBackgroundBattleRepeatDataList(_backgroundBattleRepeatData);
                }
                break;
   
            case BackgroundBattleStartRequestType.BBSRT_NOT_ENOUGH_AP:
                {
                    if (FindObjectManager.instance != null)
                    {
                        // Growth dungeons get their own not-enough text; every other mode shares a
                        // single one.
                        if( _backgroundBattleRepeatData.GetModeType() == (uint)BattleModeType.BATTLE_MODE_GROWTH_DUNGEON)
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2287),
                                    (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                                    string.Empty, "GUI1*textbar_char1"));
                        else
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2283),
                                    (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                                    string.Empty, "GUI1*textbar_char1"));
                    }

                    // Unity's null check also treats a destroyed owner as null, and OnClose is
                    // only sent while the object is active in the hierarchy.
                    if (_object != null && _object.activeInHierarchy == true)
                        _object.SendMessage("OnClose");
                }
                return result;

            case BackgroundBattleStartRequestType.BBSRT_NOT_PLAYABLE:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1788),
                                (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                                string.Empty, "GUI1*textbar_char1"));
                    }

                    if (_object != null && _object.activeInHierarchy == true)
                        _object.SendMessage("OnClose");
                }
                return result;

            case BackgroundBattleStartRequestType.BBSRT_ALREADY_BATTLE_INFO:
                {
                    // No message is shown here; the owner is only asked to reload its list of
                    // running battles.
                    if (_object != null && _object.activeInHierarchy == true)
                        _object.SendMessage("UpdatePlayBackgroundBattleList");
                }
                return result;

            case BackgroundBattleStartRequestType.BBSRT_TIME_CLOSE:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2298),
                             (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                              string.Empty, "GUI1*textbar_char1"));
                    }

                    if (_object != null && _object.activeInHierarchy == true)
                        _object.SendMessage("OnClose");
                }
                return result;

            case BackgroundBattleStartRequestType.BBSRT_NOT_FIND_INFO_RECORD:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1786),
                                (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                                string.Empty, "GUI1*textbar_char1"));
                    }

                    if (_object != null && _object.activeInHierarchy == true)
                        _object.SendMessage("OnClose");
                }
                return result;
        }

        return RequestComplete(result);
    }
}
