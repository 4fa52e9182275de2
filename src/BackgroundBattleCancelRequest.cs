/*
 * Cancels one background repeat battle, identified by mode type and XML index, and brings local
 * state in line with the server's reply. A success records the refund and marks the battle as
 * user-cancelled unless an end reason is already set. It then writes back the total for the
 * resource the mode uses. BackgroundBattleTermResultRequest also sends this request, after setting
 * an end type first.
 */
using UnityEngine;

public class BackgroundBattleCancelRequest : WebRequestBasic
{
    private BackgroundBattleRepeatData _backgroundBattleRepeatData        = null;

    /// <summary>
    /// Server result codes other than success; 0 is matched through a cast in the switch.
    /// </summary>
    private enum BackgroundBattleCancelRequestType
    {
        BBCRT_ALREADY_COMPLETE          = 1,
        BBCRT_FAIL                      = -10,
    }

    public BackgroundBattleCancelRequest(BackgroundBattleRepeatData _data, RequestCompleteDelegate _onDelegate)
        :base("backgroundBattleCancel", _onDelegate)
    {
        _backgroundBattleRepeatData                     = _data;

        _requestJson.AddField("mode_type", _backgroundBattleRepeatData.GetModeType().ToString());
        _requestJson.AddField("xml_index", _backgroundBattleRepeatData.GetIndex().ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch ((BackgroundBattleCancelRequestType)result)
        {
            case 0:
                {
                    int totalCount = System.Convert.ToInt32(GetJsonToString(_json, "total_count"));
                    _backgroundBattleRepeatData.SetRefundCount(System.Convert.ToInt32(GetJsonToString(_json, "refund_item_count")));

                    // Only a battle with no end reason yet becomes a user cancel and gets its
                    // repeat count restored; an end type set earlier is kept as it is.
                    if (_backgroundBattleRepeatData.GetEndType() == BackgroundBattleEndType.BBET_NOT)
                    {
                        _backgroundBattleRepeatData.SetEndType(BackgroundBattleEndType.BBET_USER_CANCLE);
                        _backgroundBattleRepeatData.RestoreRepeatCount();
                    }

                    // total_count is the server's new total for whichever resource the mode uses:
                    // movement for rune and event dungeons, the daily growth limit for growth
                    // dungeons. Other modes ignore it.
                    switch (((BattleModeType)_backgroundBattleRepeatData.GetModeType()))
                    {
                        case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:              UserDataManager.UserData.SetMovement(totalCount); break;
                        case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:             UserDataManager.UserData.SetMovement(totalCount); break;
                        case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON: UserDataManager.DailyData.SetGrowthModeWinLimitCount(totalCount); break;
                    }
                }
                break;
            case BackgroundBattleCancelRequestType.BBCRT_ALREADY_COMPLETE:
                _backgroundBattleRepeatData.SetEndType(BackgroundBattleEndType.BBET_COMPLETE_COUNT); //결과 받기 전인데, 남은 횟수가 0이 되어서 종료된 경우.
                break;

            case BackgroundBattleCancelRequestType.BBCRT_FAIL:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(0),
                             (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                              string.Empty, "GUI1*textbar_char1"));
                    }
                }
                // A failure shows a generic message and returns without calling RequestComplete.
                return result;
        }

        return RequestComplete(result);
    }    
}
