/*
 * Loads the owner's duel record into NewStarDuelManager: current, weekly and last-week-end ratings
 * and ranks, the weekly reward flag, the season best rating and the restart delay. The tier index
 * is rebuilt last, after all of these are set. Nonzero results skip parsing and go straight to
 * RequestComplete. NewbieIDRequest queues this request last and passes it its own completion
 * delegate.
 */
using UnityEngine;

public class OwnerNewStarDuelDataRequest : WebRequestBasic
{
    public OwnerNewStarDuelDataRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("userNewStarDuelData", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                    // 신성 레이팅 변화치 체크
                    NewStarDuelManager.UserInfo.DuelRating = System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_rating"));
                    NewStarDuelManager.UserInfo.DuelRank = System.Convert.ToInt32(GetJsonToString(_json, "user_rank"));

                    // 주간 기록
                    NewStarDuelManager.UserInfo.WeekRating = System.Convert.ToInt32(GetJsonToString(_json, "week_rating"));
                    NewStarDuelManager.UserInfo.WeekRank = System.Convert.ToInt32(GetJsonToString(_json, "week_rank"));

                    // 지난주 최단계
                    NewStarDuelManager.UserInfo.EndTopRating = System.Convert.ToInt32(GetJsonToString(_json, "end_top_new_star_duel_rating"));
                    NewStarDuelManager.UserInfo.EndTopRank = System.Convert.ToInt32(GetJsonToString(_json, "end_top_new_star_duel_rank"));

                    // 주간 보상 획득 여부
                    NewStarDuelManager.UserInfo.WeekRewardAcquire = System.Convert.ToInt32(GetJsonToString(_json, "week_reward_acquire"));

                    // 시즌 중 최고 기록
                    NewStarDuelManager.UserInfo.TopDuelRating = System.Convert.ToInt32(GetJsonToString(_json, "top_new_star_duel_rating"));

                    // 대전 종료 후 대전 재시작 가능한 시간입니다.
                    NewStarDuelManager.SetRestartableSec(System.Convert.ToInt32(GetJsonToString(_json, "battle_delay_time")));

                    // 현재 신성 결투 티어.
                    NewStarDuelManager.CreateCurrentDuelTierIndex();
                }
                break;

            default:
                return RequestComplete(result);
        }

        // Reached only after a zero result; both branches end in RequestComplete.
        return RequestComplete(result);
    }
}
