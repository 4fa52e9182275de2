/*
 * Reports a finished duel battle to the server with the client-chosen result and a PvP-bonus event
 * flag. On success it applies the outcome: rating change, attack win/loss counters, server-given
 * defence totals, tier, honor points, reward goods and a mission completion. The GameObject given
 * at construction receives "SetResultType" during parsing, so it has to be non-null and alive when
 * the reply arrives. Result 1 calls the not-match handlers on WebServerModule and
 * BrowndustPluginManager. Every result ends at RequestComplete.
 */
using UnityEngine;

public class OwnerNewStarDuelClearRequest : WebRequestBasic
{
    private GameObject _objectEventTrigger = null;

    public OwnerNewStarDuelClearRequest(int _battleResult, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("newStarDuelBattleClear", _onDelegate)
    {
        // 1. event check
        int eventCheck = 0;
        // event_check is 1 when at least one PvP bonus event is counted, otherwise 0.
        if (EventDateManager.GetEventCountByEventType((int)EventTerritoryID.ETI_PVP_BONUS, -1) > 0)
            eventCheck = 1;

        _objectEventTrigger = _object;

        // battleResult는 ResultType을 직접 넣지 말고 클라이언트가 골라서 보낸다.
        _requestJson.AddField("battle_result", _battleResult.ToString());
        // Both values are sent as strings.
        _requestJson.AddField("event_check", eventCheck.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case 0:
                int battleResult = System.Convert.ToInt32(GetJsonToString(_json, "battle_result"));
                int honorPoint = System.Convert.ToInt32(GetJsonToString(_json, "honor_point"));
                int changeRating = System.Convert.ToInt32(GetJsonToString(_json, "change_rating"));

                // The owner's team, as an integer, is compared with the server's battle_result.
                // Equal means a win; any other value counts as a loss.
                int myTeam = (int)BattlePlayManager.GetOwnerTeam();

                // The global week from the reply is stored on WeekBoostData.
                WeekBoostData.CrrentWeek = System.Convert.ToInt32(GetJsonToString(_json, "global_week"));

                // 신성 레이팅증감치
                if (myTeam == battleResult)
                {
                    NewStarDuelManager.SetIncreaseRating(changeRating);

                    // 신성 역대 결투
                    NewStarDuelManager.UserInfo.WeekAttackWinCount += 1;
                    NewStarDuelManager.UserInfo.TotalAttackWinCount += 1;
                }
                else
                {
                    // The loss branch negates change_rating, so the reply's value is treated as a
                    // magnitude. For example, 12 becomes -12 here, while a win with 12 passes +12.
                    NewStarDuelManager.SetIncreaseRating(-changeRating);

                    // 신성 역대 결투
                    NewStarDuelManager.UserInfo.WeekAttackLoseCount += 1;
                    NewStarDuelManager.UserInfo.TotalAttackLoseCount += 1;
                }

                // Defence totals are overwritten from the server, while attack counters above are
                // incremented locally.
                NewStarDuelManager.UserInfo.TotalDefenceWinCount = System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_total_defence_win_count"));
                NewStarDuelManager.UserInfo.TotalDefenceLoseCount = System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_total_defence_lose_count"));

                // The rating is adjusted by GetIncreaseRating() after SetIncreaseRating above. The
                // tier index is rebuilt only after that update.
                NewStarDuelManager.UserInfo.DuelRating += NewStarDuelManager.GetIncreaseRating();
                NewStarDuelManager.CreateCurrentDuelTierIndex();

                // The result is cast to ResultType and delivered through Unity's SendMessage to
                // the stored trigger object.
                _objectEventTrigger.SendMessage("SetResultType", (ResultType)battleResult);

                // Honor points are the only currency set here; the other slots are 0.
                BattlePlayManager.ResultData.SetCurrency(0, 0, 0, honorPoint, 0);

                // Children that have a "count" field are reward items. Each one is added to the
                // user's items client-side and to the battle result data.
                for (int i = 0; i < _json.Count; ++i)
                {
                    JSONObject itemObject = _json[i];
                    if (itemObject.GetField("count") == null)
                        continue;

                    RandomGoodsBasic rewardGoods = new RandomGoodsBasic();

                    uint index = System.Convert.ToUInt32(GetJsonToString(itemObject, "index"));
                    rewardGoods._type = System.Convert.ToInt32(GetJsonToString(itemObject, "type"));
                    rewardGoods._code = System.Convert.ToInt32(GetJsonToString(itemObject, "code"));
                    rewardGoods._count = System.Convert.ToInt32(GetJsonToString(itemObject, "count"));

                    UserDataManager.AddUserItemByClient(index, rewardGoods._type, rewardGoods._code, rewardGoods._count, false);

                    BattlePlayManager.ResultData.AddGoodsBasic(rewardGoods);
                }
                // 미션
                MissionManager.CompleteMission(MissionManager.MissionType.RankMatch);
                break;
            // The not-match handlers run, and the code still reaches RequestComplete below.
            case 1:
                WebServerModule.instance.ExceptionXigncodeNotMatch();
                BrowndustPluginManager.Instance.OnNotMatch();
                break;
        }

        return RequestComplete(requestResult);
    }
}
