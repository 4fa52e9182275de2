/*
 * Loads the player's own arena record and hands it to ArenaManager and ArenaObserverManager. On
 * success ten values are parsed and passed in one SetArenaData call, followed by the observer
 * flag. On failure the given object is told by message, and the code is returned without
 * RequestComplete.
 */
using UnityEngine;

public class OwnerArenaDataRequest : WebRequestBasic {
    /// <summary>
    /// The object notified through SendMessage when the request fails; it may be null.
    /// </summary>
    private GameObject _objectEventTrigger;

    public OwnerArenaDataRequest(GameObject _objectEventTrigger, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("userArenaData", _onDelegate) {
        this._objectEventTrigger = _objectEventTrigger;
    }

    // 응답 파일 파싱.
    public override int OnRequestParse(JSONObject _json) {
        int resultCode = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (resultCode) {
            case (int)OwnerArenaDataRequestResult.RESULT_SUCCESS:
                
                // Arguments follow SetArenaData's parameter order, from top_arena_rating through
                // phase_ranking_index; any missing or non-numeric field makes int.Parse throw
                // before anything is stored.
                ArenaManager.SetArenaData(
                    int.Parse(GetJsonToString(_json, "top_arena_rating")),
                    int.Parse(GetJsonToString(_json, "arena_rating")),                     
                    int.Parse(GetJsonToString(_json, "user_rank")),                   
                    int.Parse(GetJsonToString(_json, "week_rank")),
                    int.Parse(GetJsonToString(_json, "week_rating")),
                    int.Parse(GetJsonToString(_json, "week_reward_acquire")),
                    int.Parse(GetJsonToString(_json, "arena_total_win_count")),
                    int.Parse(GetJsonToString(_json, "arena_total_lose_count")),
                    int.Parse(GetJsonToString(_json, "daily_win_count")),                    
                    int.Parse(GetJsonToString(_json, "phase_ranking_index")));
                                                                                                           
                ArenaObserverManager.SetObserverAuthority(int.Parse(GetJsonToString(_json, "is_observer")));
                break;

            case (int)OwnerArenaDataRequestResult.RESULT_FAIL:
                // The message is sent only when the object exists and is active in the hierarchy.
                if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
                {
                    _objectEventTrigger.SendMessage("OnRequestFailed");
                }
                return resultCode;
        }

        return RequestComplete(resultCode);
    }
}
