/*
 * Collects the rewards of a finished background repeat battle and records them both in the user's
 * local data and in the repeat data's result list. On success it adds experience, gold and each
 * item entry, advances mission counters for two mode types, and notifies BackgroundBattleManager.
 * Three failure codes end the battle through a follow-up BackgroundBattleCancelRequest that reuses
 * this request's completion delegate. An end type is set first, so the cancel skips its own
 * user-cancel branch. A missing record removes the data from the manager instead.
 */
using UnityEngine;

public class BackgroundBattleTermResultRequest : WebRequestBasic
{
    private enum BackgroundBattleTermResultRequestType
    {
        BBSRT_NOT_READY_RESULT = 1,
        BBSRT_TIME_CLOSE = 2,
        BBSRT_ALREADY_END = 3,
        BBSRT_NOT_FOUND_INFO = 4,
    }

    private BackgroundBattleRepeatData _backgroundBattleRepeatData        = null;

    public BackgroundBattleTermResultRequest(BackgroundBattleRepeatData _data, RequestCompleteDelegate _onDelegate)
        :base("backgroundBattleTermResult", _onDelegate)
    {
        _backgroundBattleRepeatData                     = _data;

        _requestJson.AddField("mode_type", _backgroundBattleRepeatData.GetModeType().ToString());
        _requestJson.AddField("xml_index", _backgroundBattleRepeatData.GetIndex().ToString());

        // Same flag as the start request, except that event dungeons always send 1 here.
        int eventCheck = 0;
        switch( (BattleModeType)_data.GetModeType() )
        {
            case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
                if( EventDateManager.GetEventCountByEventType((int)EventDateBasic.EventType.TYPE_PLAY_STAGE_RUNE) > 0 )
                    eventCheck = 1;
                break;
            case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
                if( EventDateManager.isEventGrowthDungeon() == true )
                    eventCheck = 1;
                break;        
            case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
                eventCheck = 1;
                break;
        }

        _requestJson.AddField("event_check", eventCheck.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch((BackgroundBattleTermResultRequestType)result)
        {
            case 0:
                {
                    uint exp = System.Convert.ToUInt32(GetJsonToString(_json, "clear_exp"));
                    // Zero experience or gold adds nothing, so no empty reward line appears in the
                    // results.
                    if (exp != 0)
                    {
                        RandomGoodsBasic basic = new RandomGoodsBasic();
                        basic._type = (int)RandomGoodsModuleType.RGMT_ADD_USER_EXP;
                        basic._code = 0;
                        basic._count = (int)exp;
                        _backgroundBattleRepeatData.AddRepeatResult(basic);

                        UserDataManager.UserData.AddExpByClient(exp);
                    }

                    int gold = System.Convert.ToInt32(GetJsonToString(_json, "clear_gold"));
                    if (gold != 0)
                    {
                        RandomGoodsBasic basic = new RandomGoodsBasic();
                        basic._type     = (int)RandomGoodsModuleType.RGMT_ADD_USER_GOLD;
                        basic._code     = 0;
                        basic._count    = gold;
                        _backgroundBattleRepeatData.AddRepeatResult(basic);

                        UserDataManager.UserData.AddGoldByClient(gold);
                    }
                    
                    // Items come from the root object's elements. Only elements with a count field
                    // are treated as rewards, and each one is added to the inventory by its index
                    // and recorded.
                    for (int i = 0; i < _json.Count; ++i)
                    {
                        JSONObject arraySingle = _json[i];
                        if (arraySingle.GetField("count") == null)
                            continue;

                        RandomGoodsBasic basic = new RandomGoodsBasic();
                        uint index = System.Convert.ToUInt32(GetJsonToString(arraySingle, "index"));
                        basic._type = System.Convert.ToInt32(GetJsonToString(arraySingle, "type"));
                        basic._code = System.Convert.ToInt32(GetJsonToString(arraySingle, "code"));
                        basic._count = System.Convert.ToInt32(GetJsonToString(arraySingle, "count"));

                        UserDataManager.AddUserItemByClient(index, basic._type, basic._code, basic._count);
                        _backgroundBattleRepeatData.AddRepeatResult(basic);
                    }

                    // Mode types 10 and 9 each advance two mission counters by one: one with code
                    // 0 and one keyed by the special-mode battle index.
                    if( _backgroundBattleRepeatData.GetModeType() == 10 )
                    {
                        MissionManager.CompleteMission(37, 0, 1);
                        MissionManager.CompleteMission(38, _backgroundBattleRepeatData.GetSpecialModeBattleBasic()._index, 1);
                    }
                    else if( _backgroundBattleRepeatData.GetModeType() == 9 )
                    {
                        MissionManager.CompleteMission(39, 0, 1);
                        MissionManager.CompleteMission(40, _backgroundBattleRepeatData.GetSpecialModeBattleBasic()._index, 1);
                    }
                    
                    // The manager is notified only after every reward has been applied and
                    // recorded.
                    if (BackgroundBattleManager.Instance)
                        BackgroundBattleManager.Instance.OnCompleteBackgroundBattleTermResultRequest(_backgroundBattleRepeatData);
                }
                break;

            case BackgroundBattleTermResultRequestType.BBSRT_NOT_READY_RESULT:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2287),
                             (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                              string.Empty, "GUI1*textbar_char1"));
                    }

                    // The end type is set before the cancel is sent, so the cancel request keeps
                    // it instead of overwriting it with a user cancel; the repeat count is
                    // restored here instead.
                    _backgroundBattleRepeatData.SetEndType(BackgroundBattleEndType.BBET_NOT_READYRESULT);
                    _backgroundBattleRepeatData.RestoreRepeatCount();

                    // The cancel receives this request's completion delegate, and this case
                    // returns without calling RequestComplete.
                    WebServerModule.instance.Request(new BackgroundBattleCancelRequest(_backgroundBattleRepeatData, GetCompleteDelegate()));
                }
                return result;

            case BackgroundBattleTermResultRequestType.BBSRT_TIME_CLOSE:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2298),
                             (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                              string.Empty, "GUI1*textbar_char1"));
                    }

                    _backgroundBattleRepeatData.SetEndType(BackgroundBattleEndType.BBET_MODE_CLOSE);
                    _backgroundBattleRepeatData.RestoreRepeatCount();

                    WebServerModule.instance.Request(new BackgroundBattleCancelRequest(_backgroundBattleRepeatData, GetCompleteDelegate()));
                }
                // Like the not-ready case, the caller is notified once the follow-up cancel
                // completes rather than now.
                return result;

            case BackgroundBattleTermResultRequestType.BBSRT_ALREADY_END:
                _backgroundBattleRepeatData.SetEndType(BackgroundBattleEndType.BBET_COMPLETE_COUNT); //결과 받기 전인데, 남은 횟수가 0이 되어서 종료된 경우.
                // Both values are set before the cancel request is built, so the cancel sees the
                // complete-count end type and skips its own restore.
                _backgroundBattleRepeatData.SetExceptionCount();
                WebServerModule.instance.Request(new BackgroundBattleCancelRequest(_backgroundBattleRepeatData, GetCompleteDelegate()));
                // Unlike the other cancel paths, this case breaks, so RequestComplete runs now and
                // the cancel later reports through the same delegate.
                break;

            case BackgroundBattleTermResultRequestType.BBSRT_NOT_FOUND_INFO:                
                // The unknown record is dropped from the manager and the method returns without
                // calling RequestComplete.
                if (_backgroundBattleRepeatData != null && BackgroundBattleManager.Instance)
                    BackgroundBattleManager.Instance.RemoveBackgroundBattleRepeatData(_backgroundBattleRepeatData);
                return result;
        }

        return RequestComplete(result);
    }    
}
