/*
 * Fetches the player's duel attack and defence win and loss totals and, on success, stores all
 * four in NewStarDuelManager.UserInfo before RequestComplete fires the caller's delegate; other
 * results leave the totals unchanged.
 */
using UnityEngine;
using System;

/// <summary>
/// NewStarDuel Tab의 정보를 받는 리퀘이트
/// </summary>
public class UserNewStarDuelWinLoseInfoRequest : WebRequestBasic
{
    public UserNewStarDuelWinLoseInfoRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("userNewStarDuelWinLoseInfo", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));

        switch ((RequestResult)result)
        {
            // ? 성공했으면.
            case RequestResult.RR_OK:
                // Each total goes through Convert.ToInt32, so a non-numeric value throws here and
                // leaves any totals already written in place.
                NewStarDuelManager.UserInfo.TotalAttackWinCount = Convert.ToInt32(GetJsonToString(_json, "new_star_duel_total_attack_win_count"));
                NewStarDuelManager.UserInfo.TotalAttackLoseCount = Convert.ToInt32(GetJsonToString(_json, "new_star_duel_total_attack_lose_count"));
                NewStarDuelManager.UserInfo.TotalDefenceWinCount = Convert.ToInt32(GetJsonToString(_json, "new_star_duel_total_defence_win_count"));
                NewStarDuelManager.UserInfo.TotalDefenceLoseCount = Convert.ToInt32(GetJsonToString(_json, "new_star_duel_total_defence_lose_count"));
                break;
        }

        return RequestComplete(result);
    }
}
