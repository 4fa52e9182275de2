/*
 * Reports the result of the current arena match for the room held by ArenaManager and applies the
 * server's answer. On success it updates rating, rank and the win or loss count, and sends the
 * result to the given object. It then adds daily currency and item rewards to the user and to the
 * battle result, and completes a PvP mission. A specific failure code instead reports a mismatch
 * to WebServerModule and the plugin manager. Every path ends in RequestComplete.
 */
using UnityEngine;

public class OwnerArenaBattleClear : WebRequestBasic {
    /// <summary>
    /// The object that receives the battle result through SendMessage.
    /// </summary>
    private GameObject _obj;

    public OwnerArenaBattleClear(int _battleResult, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("arenaBattleClear", _onDelegate) {
        _obj = _object;
        this._requestJson.AddField("battle_result", _battleResult.ToString());
        this._requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
    }

    // 응답 파일 파싱.
    public override int OnRequestParse(JSONObject _json)
    {
        int resultCode = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (resultCode)
        {
            case (int)ArenaBattleResultResult.RESULT_SUCCESS:
                // battle_result is compared with the owner's team number: a match counts as a win,
                // and any other value counts as a loss.
                int battleResult = System.Convert.ToInt32(GetJsonToString(_json, "battle_result"));
                int userRating = System.Convert.ToInt32(GetJsonToString(_json, "user_rating"));
                int userRank = System.Convert.ToInt32(GetJsonToString(_json, "user_rank"));

                int ownerTeam = (int)BattlePlayManager.GetOwnerTeam();
                // The increase is taken from the rating still stored, so this line must stay ahead
                // of SetArenaRating: a stored 1500 and a returned 1520 give +20.
                ArenaManager.SetIncreaseRating(userRating - ArenaManager.GetArenaRating());
                ArenaManager.SetArenaRank(userRank);
                ArenaManager.SetArenaRating(userRating);

                if (battleResult == ownerTeam)
                {
                    ArenaManager.SetWinCountAddByClient();
                }
                else
                {
                    ArenaManager.SetLoseCountAddByClient();
                }

                // The same number is cast to ResultType for the receiver, which needs a
                // SetResultType method taking that type.
                _obj.SendMessage("SetResultType", (ResultType)battleResult);

                int goldCurrency = System.Convert.ToInt32(GetJsonToString(_json, "daily_reward_gold"));
                // Each currency is added to the user only when positive, but SetCurrency below
                // gets the raw values.
                if (goldCurrency > 0)
                {
                    UserDataManager.UserData.AddGoldByClient(goldCurrency);
                }
                int jewCurrency = System.Convert.ToInt32(GetJsonToString(_json, "daily_reward_jewelry"));
                if (jewCurrency > 0)
                {
                    UserDataManager.UserData.AddJewelryByClient(jewCurrency);
                }
                int honorPointCurrency = System.Convert.ToInt32(GetJsonToString(_json, "daily_reward_honor"));
                if (honorPointCurrency > 0)
                {
                    UserDataManager.UserData.AddHonorPointByClient(honorPointCurrency);
                }

                // SetCurrency takes gold, two zeros, honor and jewelry, in that order.
                BattlePlayManager.ResultData.SetCurrency(goldCurrency, 0, 0, honorPointCurrency, jewCurrency);
                for (int i = 0; i < _json.Count; i++)
                {
                    JSONObject itemInfo = _json[i];
                    // Only members with a count are reward items; each goes both to the user's
                    // inventory and to the result data.
                    if (itemInfo.GetField("count") == null)
                    {
                        continue;
                    }

                    RandomGoodsBasic goods = new RandomGoodsBasic();

                    uint index = System.Convert.ToUInt32(this.GetJsonToString(itemInfo, "index"));

                    goods._type = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "type"));
                    goods._code = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "code"));
                    goods._count = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "count"));

                    UserDataManager.AddUserItemByClient(index, goods._type, goods._code, goods._count);
                    BattlePlayManager.ResultData.AddGoodsBasic(goods);
                }
                // Counts one PvP play whether the match was won or lost.
                MissionManager.CompleteMission((int)MissionRequirementType.Play_pvp, 0, 1);
                break;

            case (int)ArenaBattleResultResult.RESULT_FALIE_HACK:

                // On this code both the web server module and the plugin manager are notified, and
                // RequestComplete still runs afterwards.
                WebServerModule.instance.ExceptionXigncodeNotMatch();

                BrowndustPluginManager.Instance.OnNotMatch();
                break;
        }

        return RequestComplete(resultCode);
    }
}
