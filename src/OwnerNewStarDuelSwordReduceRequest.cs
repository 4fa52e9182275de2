/*
 * Sends a sword check to the server. On a zero result it overwrites the client's new-star duel
 * sword count and its seconds value with the server's values. Every result, including failures,
 * ends at RequestComplete.
 */
using UnityEngine;

/// <summary>
/// 신성 차감이 일어나는 요청
/// </summary>
public class OwnerNewStarDuelSwordReduceRequest : WebRequestBasic
{
    public OwnerNewStarDuelSwordReduceRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("newStarDuelSwordCheck", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case 0:
                // The full reply object is written to the warning log.
                GameUtil.LogWarning("OwnerNewStarDuelSwordReduceRequest : " + _json);
                UserDataManager.UserData.SetNewStarDuelSword(System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_sword")));
                UserDataManager.UserData.SetNewStarDuelSwordSeconds(System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_sword_seconds")));
                break;
        }

        return RequestComplete(requestResult);
    }
}
