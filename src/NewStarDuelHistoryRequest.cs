using UnityEngine;

public class NewStarDuelHistoryRequest : WebRequestBasic
{
    /// <summary>
    /// _lastIndex is sent as a paging cursor for the battle history.
    /// </summary>
    public NewStarDuelHistoryRequest(uint _lastIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("selectNewStarDuelBattleHistory", _onDelegate)
    {
        _requestJson.AddField("last_index", _lastIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                // The weekly win and loss counts are overwritten with the server's values on every
                // page, not added to.
                NewStarDuelManager.UserInfo.WeekAttackWinCount = System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_week_attack_win_count"));
                NewStarDuelManager.UserInfo.WeekAttackLoseCount = System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_week_attack_lose_count"));
                NewStarDuelManager.UserInfo.WeekDefenceWinCount = System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_week_defence_win_count"));
                NewStarDuelManager.UserInfo.WeekDefenceLoseCount = System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_week_defence_lose_count"));

                // 신성 역대 결투
                // 시간 역순으로 오며 가장 위에는 최근 데이트의 히스토리 번호 존재
                //     0: {battle_index: "70", win_team: "1", blue_index: "416590", blue_rank: "17826", blue_rating: "1515",…}
                //     1: {battle_index: "69", win_team: "0", blue_index: "416590", blue_rank: "17826", blue_rating: "1515",…}
                //     2: {battle_index: "65", win_team: "1", blue_index: "416590", blue_rank: "17826", blue_rating: "1515",…}
                //     3: {battle_index: "164", win_team: "1", blue_index: "416590", blue_rank: "10779", blue_rating: "1515",…}
                //     4: {battle_index: "162", win_team: "0", blue_index: "416590", blue_rank: "10781", blue_rating: "1515",…}
                for (int i = 0; i < _json.Count; ++i)
                {
                    // Entries without "battle_index" are skipped, which leaves out the scalar
                    // fields of the same object, such as "result" and the weekly counts.
                    JSONObject _jsonHistroy = _json[i];
                    if (_jsonHistroy.GetField("battle_index") == null)
                        continue;

                    // Entries are inserted in reply order, most recent first. The battle index is
                    // not strictly decreasing; in the sample, 65 is followed by 164.
                    NewStarDuelHistoryManager.InsertHistory(
                        new NewStarDuelHistoryBasic(System.Convert.ToUInt32(GetJsonToString(_jsonHistroy, "battle_index"))         // 역대 결투 순번 (선공,후공을 합친 순서 번호)
                        , System.Convert.ToByte(GetJsonToString(_jsonHistroy, "win_team"))                   // 승자 팀 (1=blue, 2=red)
                        , System.Convert.ToUInt32(GetJsonToString(_jsonHistroy, "blue_index"))               // BLUE 플레이어OWNER_INDEX
                        , System.Convert.ToInt32(GetJsonToString(_jsonHistroy, "blue_rank"))                 // BLUE 플레이어 랭킹
                        , System.Convert.ToInt32(GetJsonToString(_jsonHistroy, "blue_rating"))               // BLUE 플레이어 점수
                        , System.Convert.ToInt32(GetJsonToString(_jsonHistroy, "blue_change_rating"))        // BLUE 플레이어 승패에 따른 점수변화 (마이너스 점수는 변하지 않는다.)
                        , GetJsonToString(_jsonHistroy, "blue_id")                                           // BLUE 플레이어 ID
                        , System.Convert.ToUInt32(GetJsonToString(_jsonHistroy, "red_index"))                // RED 플레이어 OWNER_INDEX
                        , System.Convert.ToInt32(GetJsonToString(_jsonHistroy, "red_rank"))                  // RED 플레이어 랭킹 (전투 직후)
                        , System.Convert.ToInt32(GetJsonToString(_jsonHistroy, "red_rating"))                // RED 플레이어 점수
                        , System.Convert.ToInt32(GetJsonToString(_jsonHistroy, "red_change_rating"))         // RED 플레이어 승패에 따른 점수변화 (마이너스 점수는 변하지 않는다.)
                        , GetJsonToString(_jsonHistroy, "red_id")                                            // RED 플레이어 ID
                        , System.Convert.ToInt32(GetJsonToString(_jsonHistroy, "date"))                      // 전투 종료 일시
                        ));
                }
                break;
            default:
                return RequestComplete(result);
        }
        return RequestComplete(result);
    }
}
