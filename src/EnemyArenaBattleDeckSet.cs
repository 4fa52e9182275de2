/*
 * Asks the server for the opponent's deck in the current arena match room and routes the reply to
 * ArenaBattleManager. Success parses the deck and refreshes the UI for the requested room state.
 * Codes 1 to 4 are handled here and return without calling RequestComplete.
 */
using System;

public class EnemyArenaBattleDeckSet : WebRequestBasic
{
    /// <summary>
    /// Sent with the request and reused on success, cast to ArenaRoomState, to choose the UI
    /// update.
    /// </summary>
    private int _roomState;

    public EnemyArenaBattleDeckSet(int _roomState, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("arenaMatchEnemyDeckData", _onDelegate)
    {
        this._roomState = _roomState;
        // The room index is read from ArenaManager when the request is built, so the match room
        // must already be set by then.
        base._requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
        base._requestJson.AddField("room_state", _roomState.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (_returnCode)
        {
            case 0:
                if (ArenaBattleManager.instance)
                {
                    ArenaBattleManager.instance.ParseEnemyDeck(base.GetJsonToString(_json, "deck_info"));
                    ArenaBattleManager.instance.UpdateUI((ArenaRoomState)this._roomState);
                }
                break;

            case 1:
                if (ArenaBattleManager.instance)
                {
                    ArenaBattleManager.instance.ExceptionDisconnectServer();
                }
                return _returnCode;

            // Codes 2 and 3 both end in OnEnemyGiveUp, while code 4 only logs a warning.
            case 2:
            case 3:
                if (ArenaBattleManager.instance)
                {
                    ArenaBattleManager.instance.OnEnemyGiveUp();
                }
                return _returnCode;
            case 4:
                GameUtil.LogWarning("EnemyArenaBattleDeckSet - EABDSR_ALREADY_OWNER_GIVEUP");
                return _returnCode;

            default:
                return base.RequestComplete(_returnCode);
        }
        
        return base.RequestComplete(_returnCode);
    }
}
